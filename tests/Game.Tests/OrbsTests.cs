// A level in play: the HUD's pause, restart and menu (J21), the camera's pan and zoom (J22), the weapon orbs dragged
// to a direction (J23), their shots (J24) and the gold (J25), played through the player's builder, frames and input.
using System.Linq;
using GamePlayer;
using UnityEngine;
using Xunit;
using Host = UnityEngine.Player;

namespace Game.Tests
{
	public class OrbsTests : GameTest
	{
		// A level of Kingdom1 as LoadingScreen adds it; with the mage orb owned and level 4 reached, the level starts
		// with the arrow orb to the north and the mage orb to the south. The camera's first zoom is over after 3 s.
		static void LoadLevel(int level, bool mage)
		{
			GUIControl.levelToLoad = level;
			GUIControl.highestLevelLoaded = mage ? 4 : level;
			GUIControl.sceneToLoad = "Kingdom1";
			if (mage) GUIControl.MaxMageOrbLevel = 1;
			Host.LoadScene("Kingdom1");
			Commands.Wait(3);
			Assert.Equal(1, GUIControl.currentState);
		}

		static GameObject Find(string name)
		{
			return Host.SceneObjects().First(go => go.name == name);
		}

		static weaponOrb Orb(string name)
		{
			return Find(name + "(Clone)").GetComponent<weaponOrb>();
		}

		// J21: the pause button (top right of the GUI camera) stops time and shows Enter, Restart and Menu; Enter
		// resumes; Restart goes to LoadingScreen for the same level, Menu to LoadingScreen for LevelSelect.
		[Fact]
		public void PauseResumesRestartsAndLeaves()
		{
			LoadLevel(1, false);
			Commands.Click(998, 742);
			Assert.Equal(0, Time.timeScale);
			Assert.False(Find("PauseButton").activeInHierarchy);
			Assert.True(Find("EnterButtonOff").activeInHierarchy && Find("RestartButtonOff").activeInHierarchy && Find("MenuButtonOff").activeInHierarchy);
			Commands.Click(973, 717);
			Assert.Equal(1, Time.timeScale);
			Assert.True(Find("PauseButton").activeInHierarchy);
			Assert.False(Find("EnterButtonOff").activeInHierarchy);

			Commands.Click(973, 640);
			Assert.Equal("Kingdom1", Host.LoadedScenes.Last());
			Commands.Click(998, 742);
			Commands.Click(973, 640);
			Assert.Equal(1, Time.timeScale);
			Assert.Equal("LoadingScreen", Host.LoadedScenes.Last());
			Assert.Equal("Kingdom1", GUIControl.sceneToLoad);
			Assert.Equal(1, GUIControl.levelToLoad);

			LoadLevel(1, false);
			Commands.Click(998, 742);
			Commands.Click(973, 563);
			Assert.Equal("LoadingScreen", Host.LoadedScenes.Last());
			Assert.Equal("LevelSelect", GUIControl.sceneToLoad);
			NoErrors();
		}

		// J22: the first zoom opens the view to 30; the wheel zooms in to 15; a drag pans the camera, its view held within
		// 25 units of the centre; a pinch (two touches coming together) zooms out.
		[Fact]
		public void CameraPansAndZooms()
		{
			LoadLevel(1, false);
			Camera cam = Camera.main;
			Assert.Equal(30, cam.orthographicSize);
			Commands.Scroll(-20);
			Assert.Equal(15, cam.orthographicSize);

			Commands.Drag(700, 500, 500, 300);
			Assert.Equal(5, cam.transform.position.x, 3);
			Assert.Equal(200 * 30f / 768, cam.transform.position.y, 3);

			Host.SetTouches(new Touch(new Vector2(300, 384), TouchPhase.Began), new Touch(new Vector2(724, 384), TouchPhase.Began));
			Commands.Step(1);
			Host.SetTouches(new Touch(new Vector2(400, 384), TouchPhase.Moved), new Touch(new Vector2(624, 384), TouchPhase.Moved));
			Commands.Step(1);
			Host.SetTouches();
			Assert.Equal(15 + 200 / 80f, cam.orthographicSize, 3);
			NoErrors();
		}

		// J23: the arrow orb (north) is dragged south, over the quadrants its range reaches, which the highlight shows;
		// released, it takes the south place and the mage orb there swaps to the north. A press on the castle
		// that slides onto the mage orb picks it up too; it is dropped to the east.
		[Fact]
		public void OrbsAreDraggedToADirection()
		{
			LoadLevel(2, true);
			Assert.Equal("N", Orb("ArrowOrb").weaponAttack.orientation);
			Assert.Equal("S", Orb("MageOrb").weaponAttack.orientation);

			Host.SetMouse(512, 442);
			Host.SetButton(0, true);
			Commands.Step(1);
			Host.SetMouse(512, 200);
			Commands.Step(2);
			GameObject highlight = Find("position1");
			Assert.True(highlight.activeInHierarchy);
			Assert.Equal(LevelQuadrants.getFromQuadrant("S", 2).y, highlight.transform.position.y, 3);
			Host.SetButton(0, false);
			Commands.Wait(1);
			Assert.False(highlight.activeInHierarchy);
			Assert.Equal("S", Orb("ArrowOrb").weaponAttack.orientation);
			Assert.Equal(WeaponOrbs.GetOrbFromOrientation("S"), Orb("ArrowOrb").transform.position);
			Assert.Equal("N", Orb("MageOrb").weaponAttack.orientation);
			Assert.Equal(WeaponOrbs.GetOrbFromOrientation("N"), Orb("MageOrb").transform.position);

			Host.SetMouse(512, 400);
			Host.SetButton(0, true);
			Commands.Step(1);
			Host.SetMouse(512, 430);
			Commands.Step(1);
			Host.SetMouse(650, 384);
			Commands.Step(2);
			Host.SetButton(0, false);
			Commands.Wait(1);
			Assert.Equal("E", Orb("MageOrb").weaponAttack.orientation);
			Assert.Equal(WeaponOrbs.GetOrbFromOrientation("E"), Orb("MageOrb").transform.position);
			Assert.True(Orb("MageOrb").weaponStates.isActivated);
			NoErrors();
		}
	}
}
