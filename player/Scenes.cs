// The scene builders, registered by the names the game loads, in the order of the game's build settings.
// Each scene's builder is a static method of Scenes named after it (Kingdom1..5 and KingdomFinal share
// Kingdom(int)); it does what Unity's scene file does. A scene without a builder is only shown by name.
using System.Reflection;
using Host = UnityEngine.Player;

namespace GamePlayer
{
	public static partial class Scenes
	{
		static readonly string[] names = {
			"MainMenu", "LoadingScreen", "StoryBoard", "LevelSelect",
			"Kingdom1", "Kingdom2", "Kingdom3", "Kingdom4", "Kingdom5", "KingdomFinal",
			"Store", "Credits", "EndScreen" };

		public static void RegisterAll()
		{
			for (int i = 0; i < names.Length; i++)
			{
				string name = names[i];
				int kingdom = name.StartsWith("Kingdom") ? (name == "KingdomFinal" ? 6 : name[7] - '0') : 0;
				MethodInfo builder = typeof(Scenes).GetMethod(kingdom > 0 ? "Kingdom" : name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
				if (builder == null) Host.AddScene(name, () => { });
				else Host.AddScene(name, () => builder.Invoke(null, kingdom > 0 ? new object[] { kingdom } : null));
			}
		}

		// The main menu's extra toys (the cheat button and the ragdoll), built beside the menu.
		static partial void AddMainMenuToys();
	}
}
