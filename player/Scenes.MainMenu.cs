// MainMenu: the splash screens (SplashImageControl), the slide-to-start button (IntroButtonControl), the menu
// (MainMenuControl) with the three save slots (SlotSelectControl), the name keyboard (ComputerKeyboardControl),
// the link icons (LinkIconsControl) and the slot loader (MainLoadControl). The camera shows 26.7 x 20 units.
using UnityEngine;

namespace GamePlayer
{
	static partial class Scenes
	{
		/// <summary>
		/// Full-screen size: the camera's orthographic size 10 shows 2 × 10 = 20 units of height,
		/// and 26.7 is about 20 × 4/3 wide, so backgrounds, fades and overlays of this size cover
		/// the whole view.
		/// </summary>
		static readonly Vector3 MenuScreenSize = new Vector3(26.7f, 20f, 1f);

		/// <summary>
		/// Invoked by name through Scenes.RegisterAll. Build.Script runs each fill right after
		/// adding its script, so every object a fill hands over must already exist; the slot and
		/// keyboard objects are therefore made bare before MainMenuControl and get their own
		/// scripts further down.
		/// </summary>
		static void MainMenu()
		{
			// Tagged MainCamera so that Camera.main finds it for Commands.ScreenPosition; at z -10
			// looking along +z, a lower z here is nearer the camera, so the background at 5 lies
			// behind everything.
			Build.Camera("Main Camera", new Vector3(0, 0, -10), 10, "MainCamera");
			Build.Sprite("Menu Background", new Vector3(0, 0, 5), MenuScreenSize, null, false);

			// Built first so that SlotSelectControl's fill below can hand it over as
			// TheLoadControl.
			var loader = Build.Object("MainLoadControl", Vector3.zero);
			Build.Script<MainLoadControl>(loader);

			// The menu: logo, monsters, link icons and the slots, moved into place by MainMenuControl.
			var theme = Build.Object("Main Theme", Vector3.zero);
			theme.AddComponent<AudioSource>().clip = new AudioClip { name = "MainTheme", length = 120 };
			// Below the view, which spans y -10 to 10; the frames stack 3.2 apart at y -30, -33.2
			// and -36.4, leaving a 0.4 gap between frames 2.8 high.
			var animatedSlots = Build.Object("Animated Slots", new Vector3(0, -30, 0));
			for (int i = 0; i < 3; i++)
				Build.Sprite("Slot Frame " + (i + 1), new Vector3(0, -30 - 3.2f * i, 0), new Vector3(14, 2.8f, 1), animatedSlots.transform, false);
			// Inactive from the start, so its frames are not active in the hierarchy either, and
			// Show lists none of them.
			animatedSlots.SetActive(false);

			var links = Build.Object("LinkIconsControl", Vector3.zero);
			Build.Script<LinkIconsControl>(links);
			var slots = Build.Object("SlotSelectControl", Vector3.zero);
			var keyboard = Build.Object("ComputerKeyboardControl", Vector3.zero);

			var menu = Build.Object("MainMenuControl", Vector3.zero);
			Build.Script<MainMenuControl>(menu, m => {
				m.MainThemeObject = theme;
				m.SlotSelectorControl = slots;
				m.IconLinksControl = links;
				// Each iPhone variant goes through MenuHidden and starts inactive, while its iPad
				// twin stays active with its collider; all of them sit at x -20, past the left
				// edge at about -13.35.
				m.ElrovelIconIPhone = MenuHidden(Build.Sprite("Studio Icon iPhone", new Vector3(-20, 0, 0), new Vector3(2, 2, 1)));
				m.ElrovelIconIPad = Build.Sprite("Studio Icon", new Vector3(-20, 0, 0), new Vector3(2, 2, 1));
				m.FacebookIconIPhone = MenuHidden(Build.Sprite("Facebook Icon iPhone", new Vector3(-20, 0, 0), new Vector3(2, 2, 1)));
				m.FacebookIconIPad = Build.Sprite("Facebook Icon", new Vector3(-20, 0, 0), new Vector3(2, 2, 1));
				m.YoutubeIconIPhone = MenuHidden(Build.Sprite("Youtube Icon iPhone", new Vector3(-20, 0, 0), new Vector3(2, 2, 1)));
				m.YoutubeIconIPad = Build.Sprite("Youtube Icon", new Vector3(-20, 0, 0), new Vector3(2, 2, 1));
				m.IconSpeed = 5;
				m.TextObject = MenuHidden(Build.Text("Slot Text", Vector3.zero, ""));
				m.SelectorObject = MenuHidden(Build.Sprite("Slot Selector", Vector3.zero, new Vector3(2, 2.4f, 1)));
				m.AnimatedSlots = animatedSlots;
				// The three containers start at y -30, below the view like the animated slots, and
				// have no collider.
				m.SlotContainer1 = Build.Sprite("Slot Container 1", new Vector3(0, -30, 0), new Vector3(14, 2.8f, 1), null, false);
				m.SlotContainer2 = Build.Sprite("Slot Container 2", new Vector3(0, -30, 0), new Vector3(14, 2.8f, 1), null, false);
				m.SlotContainer3 = Build.Sprite("Slot Container 3", new Vector3(0, -30, 0), new Vector3(14, 2.8f, 1), null, false);
				m.SlotSpeed = 3;
				// The logo starts above the top edge (y 30 against 10), and the monsters start
				// past the right edge (x 30 against about 13.35).
				m.LogoObject = Build.Sprite("Logo", new Vector3(0, 30, 0), new Vector3(12, 4, 1), null, false);
				m.LogoSpeed = 4;
				m.MonstersObject = Build.Sprite("Monsters", new Vector3(30, 0, 0), new Vector3(6, 10, 1), null, false);
				m.MonstersSpeed = 4;
				// At z -6 this is the nearest object the builder places, so when shown it covers
				// the whole view.
				m.FadeOutScreen = MenuHidden(Build.Sprite("Fade Out Screen", new Vector3(0, 0, -6), MenuScreenSize, null, false));
			});

			// The slots: delete buttons beside the filled ones, and the "are you sure" box.
			var sure = Build.Object("Are You Sure", new Vector3(0, 0, -2));
			// The parent is deactivated before its children are built, which keeps the box, the
			// text and the Yes and No buttons out of the hierarchy until the container is
			// activated.
			sure.SetActive(false);
			Build.Sprite("Are You Sure Box", new Vector3(0, 0, -2), new Vector3(10, 6, 1), sure.transform, false);
			Build.Text("Are You Sure Text", new Vector3(0, 1.5f, -2.5f), "Are you sure?", sure.transform);
			Build.Script<SlotSelectControl>(slots, s => {
				s.TheLoadControl = loader;
				s.TheKeyboardController = keyboard;
				// At z -0.3 the delete button sits just in front of the slot containers at 0. Its
				// Down twin has no collider, so only the up art can be hit; every Down button in
				// this builder follows that pattern.
				s.DeleteButtonUp = MenuHidden(Build.Sprite("Delete Button", new Vector3(0, -30, -0.3f), new Vector3(1, 1, 1)));
				s.DeleteButtonDown = MenuHidden(Build.Sprite("Delete Button Down", new Vector3(0, -30, -0.3f), new Vector3(1, 1, 1), null, false));
				s.AreYouSureContainer = sure;
				// At z -2.5, Yes and No are nearer the camera than the box at -2.
				s.AreYouSureYesButtonUp = Build.Sprite("Yes Button", new Vector3(-2.5f, -1, -2.5f), new Vector3(2, 1.2f, 1), sure.transform);
				s.AreYouSureYesButtonDown = MenuHidden(Build.Sprite("Yes Button Down", new Vector3(-2.5f, -1, -2.5f), new Vector3(2, 1.2f, 1), sure.transform, false));
				s.AreYouSureNoButtonUp = Build.Sprite("No Button", new Vector3(2.5f, -1, -2.5f), new Vector3(2, 1.2f, 1), sure.transform);
				s.AreYouSureNoButtonDown = MenuHidden(Build.Sprite("No Button Down", new Vector3(2.5f, -1, -2.5f), new Vector3(2, 1.2f, 1), sure.transform, false));
			});

			// The keyboard overlay for a new slot's name: an OnGUI text field with Accept and Cancel.
			Build.Script<ComputerKeyboardControl>(keyboard, k => {
				k.SlotSelectContainer = slots;
				// The keyboard layers climb toward the camera: the black screen at z -3, the tip
				// at -3.5, and Accept and Cancel at -4, all under the keyboard object.
				k.BlackScreen = MenuHidden(Build.Sprite("Keyboard Black Screen", new Vector3(0, 0, -3), MenuScreenSize, keyboard.transform, false));
				k.TipText = MenuHidden(Build.Text("Keyboard Tip", new Vector3(0, 4.5f, -3.5f), "Type your name (8 letters at most)", keyboard.transform));
				k.TextFont = new Font();
				k.TextSize = 40;
				k.TextAreaSize = new Vector2(300, 60);
				k.AcceptButtonUp = MenuHidden(Build.Sprite("Accept Button", new Vector3(-2, -2, -4), new Vector3(3, 1.5f, 1), keyboard.transform));
				k.AcceptButtonDown = MenuHidden(Build.Sprite("Accept Button Down", new Vector3(-2, -2, -4), new Vector3(3, 1.5f, 1), keyboard.transform, false));
				k.CancelButtonUp = MenuHidden(Build.Sprite("Cancel Button", new Vector3(2, -2, -4), new Vector3(3, 1.5f, 1), keyboard.transform));
				k.CancelButtonDown = MenuHidden(Build.Sprite("Cancel Button Down", new Vector3(2, -2, -4), new Vector3(3, 1.5f, 1), keyboard.transform, false));
			});

			// The slide-to-start button; its screens go with it when it is done.
			var intro = Build.Object("IntroButtonControl", Vector3.zero);
			Build.Script<IntroButtonControl>(intro, b => {
				b.MainMenuController = menu;
				// The start button at z -1 stands in front of the intro backgrounds at 2 and 1.5,
				// and the last screens at -4 come in front of it.
				b.ButtonObjectIPhone = MenuHidden(Build.Sprite("Start Button iPhone", new Vector3(0, -6, -1), new Vector3(3, 2, 1), intro.transform));
				b.ButtonObjectIPad = MenuHidden(Build.Sprite("Start Button", new Vector3(0, -6, -1), new Vector3(3, 2, 1), intro.transform));
				b.BackgroundImageIPhone = MenuHidden(Build.Sprite("Start Background iPhone", new Vector3(0, 0, 2), MenuScreenSize, intro.transform, false));
				b.BackgroundImageIPad = MenuHidden(Build.Sprite("Start Background", new Vector3(0, 0, 2), MenuScreenSize, intro.transform, false));
				b.EndBackgroundImageIPhone = Build.Sprite("Start End Background iPhone", new Vector3(0, 0, 1.5f), MenuScreenSize, intro.transform, false);
				b.EndBackgroundImageIPad = MenuHidden(Build.Sprite("Start End Background", new Vector3(0, 0, 1.5f), MenuScreenSize, intro.transform, false));
				b.LastScreenIPhone = MenuHidden(Build.Sprite("Start Last Screen iPhone", new Vector3(0, 0, -4), MenuScreenSize, intro.transform, false));
				b.LastScreenIPad = MenuHidden(Build.Sprite("Start Last Screen", new Vector3(0, 0, -4), MenuScreenSize, intro.transform, false));
				// Each 0.5 s phase is 15 frames at Commands.Frame, so `wait 0.5` steps exactly one
				// of them.
				b.FadeToEndBackgroundTime = 0.5f;
				b.FadeInLastScreenTime = 0.5f;
				b.StayLastScreenTime = 0.5f;
				b.FadeOutLastScreenTime = 0.5f;
				b.SlideText = MenuHidden(Build.Text("Slide Text", new Vector3(1, -3.5f, -1), "Slide to start >>", intro.transform));
			});

			// The splash: first screen, logo, last screen, then the start button.
			var splash = Build.Object("SplashImageControl", Vector3.zero);
			// The six splash times sum to 1 + 0.5 + 1 + 0.5 + 0.5 + 0.5 = 4 s, which is 120
			// frames; the screens at z -5 and the logos at -5.5 lie in front of the intro's
			// screens.
			Build.Script<SplashImageControl>(splash, s => {
				s.TheStartButtonController = intro;
				s.FirstScreenIPhone = MenuHidden(Build.Sprite("Splash First Screen iPhone", new Vector3(0, 0, -5), MenuScreenSize, splash.transform, false));
				s.LogoImageIPhone = MenuHidden(Build.Sprite("Splash Logo iPhone", new Vector3(0, 0, -5.5f), new Vector3(10, 6, 1), splash.transform, false));
				s.LastScreenIPhone = MenuHidden(Build.Sprite("Splash Last Screen iPhone", new Vector3(0, 0, -5), MenuScreenSize, splash.transform, false));
				s.FirstScreenIPad = MenuHidden(Build.Sprite("Splash First Screen", new Vector3(0, 0, -5), MenuScreenSize, splash.transform, false));
				s.LogoImageIPad = MenuHidden(Build.Sprite("Splash Logo", new Vector3(0, 0, -5.5f), new Vector3(10, 6, 1), splash.transform, false));
				s.LastScreenIPad = MenuHidden(Build.Sprite("Splash Last Screen", new Vector3(0, 0, -5), MenuScreenSize, splash.transform, false));
				s.FirstScreenStayTime = 1;
				s.FirstScreenFadeTime = 0.5f;
				s.LogoImageStayTime = 1;
				s.LastScreenFadeInTime = 0.5f;
				s.LastScreenStayTime = 0.5f;
				s.LastScreenFadeOutTime = 0.5f;
			});

			AddMainMenuToys();
		}

		/// <summary>
		/// Deactivates the object and returns it, so that a Build call can be wrapped inside a
		/// field assignment; Show then skips the hidden object.
		/// </summary>
		static GameObject MenuHidden(GameObject go)
		{
			go.SetActive(false);
			return go;
		}
	}
}
