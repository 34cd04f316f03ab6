// The EndScreen scene, the end of the lite game (a storyboard leading to level 10 or past loads it): the promotion
// of the full game, where a tap opens its store page and the return button goes back to level select.
using UnityEngine;

namespace GamePlayer
{
	public static partial class Scenes
	{
		static void EndScreen()
		{
			Build.Camera("EndScreenCamera", new Vector3(0, 0, -10), 10, "MainCamera");
			// At z 2 the promotion image sits behind the text (z 1) and the return buttons (z -1).
			Build.Sprite("PromoImage", new Vector3(0, 0, 2), MenuScreenSize, null, false);
			Build.Text("PromoText", new Vector3(0, 6, 1), "Get the full game!");
			Build.Script<PromoScreenControl>(Build.Object("PromoScreenControl", Vector3.zero), p =>
			{
				// Both return buttons share one place and size, so showing one instead of the
				// other stays in place.
				p.UpReturnButton = Build.Sprite("ReturnButton", new Vector3(10.5f, -8, -1), new Vector3(4, 2, 1));
				p.DownReturnButton = Build.Sprite("ReturnButtonDown", new Vector3(10.5f, -8, -1), new Vector3(4, 2, 1), null, false);
			});
		}
	}
}
