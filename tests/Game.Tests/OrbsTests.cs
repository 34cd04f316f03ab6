// A level in play: the HUD's pause, restart and menu, the camera's pan and zoom, the weapon orbs dragged
// to a direction, their shots and the gold, played through the player's builder, frames and input.
using System.Linq;
using GamePlayer;
using UnityEngine;
using Xunit;
using Host = UnityEngine.Player;

namespace Game.Tests
{
	public class OrbsTests : GameTest
	{
		// A level of Kingdom1 already played once (no tutorial), as LoadingScreen adds it. It starts with the arrow orb
		// to the north, and from level 4 reached on (the mage orb owned, or level 3 played) the mage orb to the south.
		// The camera's first zoom is over after 3 s; the first monsters come from the east at 2 s and the west at 3 s.
		static void LoadLevel(int level, bool mage)
		{
			if (mage) GUIControl.MaxMageOrbLevel = 1;
			// Reaching 4 brings the mage orb, and level + 1 marks the level as played once without
			// it.
			LoadKingdomLevel(level, mage ? 4 : level + 1);
			Commands.Wait(3);
			// Every test starts once the first zoom is over.
			Assert.Equal(1, GUIControl.currentState);
		}

		static GameObject Find(string name)
		{
			// Searches inactive objects too, unlike GameObject.Find, as the hidden pause buttons
			// need.
			return Host.SceneObjects().First(go => go.name == name);
		}

		static monsterControl[] Monsters(string orientation)
		{
			// Only active monsters coming from that orientation.
			return Host.SceneObjects().Where(go => go.activeInHierarchy).Select(go => go.GetComponent<monsterControl>())
				.Where(m => m != null && m.monsterData.monsterOrientation == orientation).ToArray();
		}

		static weaponOrb Orb(string name)
		{
			return Find(name + "(Clone)").GetComponent<weaponOrb>();
		}

		// The pause button (top right of the GUI camera) stops time and shows Enter, Restart and Menu; Enter
		// resumes; Restart goes to LoadingScreen for the same level, Menu to LoadingScreen for LevelSelect.
		[Fact]
		public void PauseResumesRestartsAndLeaves()
		{
			LoadLevel(1, false);
			// Pause is at (998, 742), then Enter (973, 717), Restart (973, 640) and Menu (973,
			// 563).
			Commands.Click(998, 742);
			Assert.Equal(0, Time.timeScale);
			Assert.False(Find("PauseButton").activeInHierarchy);
			Assert.True(Find("EnterButtonOff").activeInHierarchy && Find("RestartButtonOff").activeInHierarchy && Find("MenuButtonOff").activeInHierarchy);
			Commands.Click(973, 717);
			Assert.Equal(1, Time.timeScale);
			Assert.True(Find("PauseButton").activeInHierarchy);
			Assert.False(Find("EnterButtonOff").activeInHierarchy);

			// Restart's place tapped while the level runs does nothing, because its button is
			// hidden.
			Commands.Click(973, 640);
			Assert.Equal("Kingdom1", Host.LoadedScenes.Last());
			Commands.Click(998, 742);
			Commands.Click(973, 640);
			// Restart sets time back to 1 after the pause stopped it.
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

		// The first zoom opens the view to 30, taller than the field, so a vertical pan leaves it centred frame after
		// frame; the wheel zooms in to 15; a drag pans the camera, its view held within 25 units of the centre; a pinch
		// (two touches coming together) zooms out.
		[Fact]
		public void CameraPansAndZooms()
		{
			LoadLevel(1, false);
			Camera cam = Camera.main;
			Assert.Equal(30, cam.orthographicSize);
			Commands.Drag(300, 600, 300, 400);
			Commands.Step(1);
			Assert.Equal(0, cam.transform.position.y);
			Commands.Step(1);
			Assert.Equal(0, cam.transform.position.y);
			Commands.Scroll(-20);
			Assert.Equal(15, cam.orthographicSize);

			Commands.Drag(700, 500, 500, 300);
			// At 15 the half width on a 1024 x 768 screen is 15 x 1024 / 768 = 20, so x stops at
			// 5, where the view meets 25. The y move of 200 px x 30 / 768 = 7.8 stays within the
			// limit.
			Assert.Equal(5, cam.transform.position.x, 3);
			Assert.Equal(200 * 30f / 768, cam.transform.position.y, 3);

			Host.SetTouches(new Touch(new Vector2(300, 384), TouchPhase.Began), new Touch(new Vector2(724, 384), TouchPhase.Began));
			Commands.Step(1);
			Host.SetTouches(new Touch(new Vector2(400, 384), TouchPhase.Moved), new Touch(new Vector2(624, 384), TouchPhase.Moved));
			Commands.Step(1);
			Host.SetTouches();
			// The touches go from 424 px apart to 224: 200 px closer over 80 zooms out by 2.5, to
			// 17.5.
			Assert.Equal(15 + 200 / 80f, cam.orthographicSize, 3);
			NoErrors();
		}

		// The arrow orb (north) is dragged south, over the quadrants its range reaches, which the highlight shows;
		// released, it takes the south place and the mage orb there swaps to the north. A press on the castle
		// that slides onto the mage orb picks it up too; it is dropped to the east.
		[Fact]
		public void OrbsAreDraggedToADirection()
		{
			LoadLevel(2, true);
			Assert.Equal("N", Orb("ArrowOrb").weaponAttack.orientation);
			Assert.Equal("S", Orb("MageOrb").weaponAttack.orientation);

			// (512, 442) is on the arrow orb north of the centre, and (512, 200) lies to the
			// south.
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

			// The press starts on the castle at (512, 400) and slides onto the mage orb, which is
			// now north at (512, 430).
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

		// The arrow orb (at its level 2: 25 a shot every 1.43 s, two quadrants) dragged east shoots the minion
		// coming from the east once it is in reach; the second shot kills it: counted, its gold paid, taken from the
		// east's quadrants, and gone 10 s later. The west minion (at 10 s) is out of the orb's direction and keeps its health.
		[Fact]
		public void OrbsShootTheClosestMonsterInTheirDirection()
		{
			GUIControl.MaxArrowOrbLevel = 2;
			LoadLevel(1, false);
			Commands.Drag(512, 442, 640, 384);
			Assert.Equal("E", Orb("ArrowOrb").weaponAttack.orientation);
			monsterControl east = Monsters("E").Single();
			Commands.Wait(2);
			// 40 HP less one 25 shot leaves 15, and the second shot takes it to 0.
			Assert.Equal(40 - 25, east.GetHP());
			Assert.Equal(0, GUIControl.DeadCounter);
			Commands.Wait(4);
			Assert.Equal(0, east.GetHP());
			Assert.Equal(1, GUIControl.DeadCounter);
			// The starting 100 plus the minion's 10.
			Assert.Equal(110, MoneyControl.getMoney());
			// 0 means no monster is left on the east's quadrants.
			Assert.Equal(0, MonsterPosition.getClosestMonsterPosition("E"));
			Commands.Wait(10);
			// A destroyed Unity object compares equal to null.
			Assert.True(east == null);
			Assert.Equal(40, Monsters("W").First().GetHP());
			NoErrors();
		}

		// On the farm level a monster's gold is halved (GoldMultiplier 0.5); the farm's gold icon shows after
		// 5 s and a tap on it gives 15; a kill then gives 10 x 0.5; the HUD counts up to the money.
		[Fact]
		public void KillsAndFarmsGiveGold()
		{
			LoadLevel(3, false);
			Assert.Equal(0.5f, GUIControl.GoldMultiplier);
			Commands.Drag(512, 442, 640, 384);
			Commands.Wait(2);
			// Still the starting 100, as the farm's icon has not yet been tapped.
			Assert.Equal(100, MoneyControl.getMoney());
			Commands.Click(652, 549);
			Assert.Equal(115, MoneyControl.getMoney());
			Commands.Wait(6);
			Assert.Equal(1, GUIControl.DeadCounter);
			// 100 + 15 from the farm + 10 x 0.5 from the kill = 120, and the HUD has counted up to
			// it after 6 s.
			Assert.Equal(120, MoneyControl.getMoney());
			Assert.Equal("120", Find("MoneyPoints").GetComponent<TextMesh>().text);
			NoErrors();
		}
	}
}
