// The scene builders, registered by the names the game loads. Each does what Unity's scene file does.
using UnityEngine;
using Host = UnityEngine.Player;

namespace GamePlayer
{
	public static partial class Scenes
	{
		public static void RegisterAll()
		{
		}
	}
}
