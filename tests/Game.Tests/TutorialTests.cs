// The tutorials, played through the kingdom builder, frames and taps: each runs on its level the first
// time that level is played, holds the state at -1 while it shows its steps, and lets the level play at its end.
using System.Linq;
using GamePlayer;
using UnityEngine;
using Xunit;
using Host = UnityEngine.Player;

namespace Game.Tests
{
	public class TutorialTests : GameTest
	{
		static bool Shown(string name)
		{
			return Host.SceneObjects().Any(go => go.name == name && go.activeInHierarchy);
		}

		static string Text()
		{
			// GameObject.Find sees only active objects, so this throws once the text has gone.
			return GameObject.Find("TutorialText").GetComponent<TextMesh>().text;
		}

		static string Talk()
		{
			return GameObject.Find("TalkText").GetComponent<GUIText>().text;
		}

		// Level 1, first time: a monster walks in from the east to a barricade while the camera follows it; the banner
		// holds the level until a tap, which shows the arrow orb; dropped elsewhere it goes back, dragged east it shoots
		// the monster, the camera comes back and the level's talk begins (state 0): each line is written, a tap goes to
		// the next, and after the last the level plays; five seconds on, Tutorial_1a's hint shows. Played again, none of it.
		[Fact]
		public void FirstLevelTutorialAndTalkRunOnce()
		{
			LoadKingdomLevel(1, 1);
			Commands.Wait(2);
			Assert.Equal(-1, GUIControl.currentState);
			Assert.True(Shown("TutorialBarricade(Clone)") && Shown("TutorialMinion(Clone)"));
			Assert.False(Shown("ArrowOrb(Clone)"));
			// 10.5 s in all: the monster reaches the barricade and the camera has followed it
			// east.
			Commands.Wait(8.5f);
			Assert.Equal("A monster is coming from the east!\nDrag your orb towards it.", Text());
			Assert.True(Shown("TapToContinue"));
			Assert.True(Camera.main.transform.position.x >= 8);

			Commands.Click(800, 600);
			Commands.Wait(1.5f);
			Assert.False(Shown("TapToContinue"));
			Assert.True(Shown("FingerMesh"));
			var orb = GameObject.Find("ArrowOrb(Clone)");
			TurnArrowOrb("W");
			// Dropped anywhere but east, the orb returns to its place in the north.
			Assert.Equal(new Vector3(0, 4.5f, -5.5f), orb.transform.position);	// only the east will do: back north
			Assert.True(Shown("FingerMesh"));
			TurnArrowOrb("E");
			Assert.False(Shown("FingerMesh"));
			Assert.Equal("E", orb.GetComponent<weaponOrb>().weaponAttack.orientation);
			Commands.Wait(3);
			Assert.Equal(0, GameObject.Find("TutorialMinion(Clone)").GetComponent<monsterControl>().GetHP());
			Assert.Equal(110, MoneyControl.getMoney());
			// The monster is dead, but the tutorial still holds the state at -1 until the camera
			// comes back.
			Assert.Equal(-1, GUIControl.currentState);

			Commands.Wait(6);
			Assert.Equal(0, GUIControl.currentState);
			Assert.Equal(0, Camera.main.transform.position.x);
			Assert.True(Shown("King") && !Shown("Knight"));
			Commands.Wait(2);
			Assert.Equal("Well done! That monster will\nnot trouble my castle again.", Talk());
			Commands.Click(512, 384);
			Commands.Wait(2.5f);
			Assert.True(Shown("Knight") && !Shown("King"));
			Assert.Equal("More are coming, my King. We\nwill turn the orbs towards them.", Talk());
			Commands.Click(512, 384);
			Commands.Wait(1.5f);
			Assert.Equal("Then let the battle begin!", Talk());
			Assert.Equal(0, GUIControl.currentState);
			Commands.Click(512, 384);
			Commands.Wait(0.5f);
			// Only the tap after the last line moves the state from 0 to 1.
			Assert.Equal(1, GUIControl.currentState);
			Assert.False(Shown("TalkText") || Shown("King"));
			Assert.False(Shown("OrbsHintText(Clone)"));
			Commands.Wait(5);
			Assert.True(Shown("OrbsHintText(Clone)"));
			NoErrors();

			Host.Reset();
			Scenes.RegisterAll();
			// Highest reached is 2, so level 1 is not a first play and its tutorial, talk and hint
			// stay off.
			LoadKingdomLevel(1, 2);
			Commands.Wait(6);
			Assert.Equal(1, GUIControl.currentState);
			Assert.False(Shown("TutorialMinion(Clone)") || Shown("TutorialText") || Shown("TalkText") || Shown("OrbsHintText(Clone)"));
			NoErrors();
		}

		// Level 2, first time: the level starts by itself and the tutorial's banner holds it; a tap sends the banner
		// away and shows the pointer on the defenses tray, a tap more and the tutorial places a barricade for the
		// tray's price, then the level plays. Played again, no tutorial.
		[Fact]
		public void BarricadeTutorialRunsOnceOnLevel2()
		{
			LoadKingdomLevel(2, 2);
			Commands.Wait(2);
			Assert.Equal(-1, GUIControl.currentState);
			Assert.Equal("Monsters are coming!\nBuild defenses to slow them down.", Text());

			Commands.Click(800, 600);
			Commands.Wait(1);
			// The first tap only swaps the banner for the pointer; the state stays -1.
			Assert.Equal(-1, GUIControl.currentState);
			Assert.False(Shown("TutorialText"));
			Assert.True(Shown("ArrowPointer(Clone)"));
			Assert.False(Shown("TutorialBarricade(Clone)"));

			Commands.Click(800, 600);
			Commands.Wait(8);
			Assert.Equal(-1, GUIControl.currentState);
			Assert.True(Shown("TutorialBarricade(Clone)"));
			// The tutorial's barricade is paid for: 100 - 20 = 80.
			Assert.Equal(80, MoneyControl.getMoney());
			Commands.Wait(2.5f);
			Assert.Equal(1, GUIControl.currentState);
			Assert.False(Shown("ArrowPointer(Clone)"));
			// At its end the tutorial removes its Tutorial_2 component, which is why a later load
			// does not run it.
			Assert.Null(GameObject.Find("Tutorial_2").GetComponent<Tutorial_2>());
			NoErrors();

			Host.Reset();
			Scenes.RegisterAll();
			LoadKingdomLevel(2, 3);
			Commands.Wait(2);
			Assert.Equal(1, GUIControl.currentState);
			Assert.False(Shown("TutorialText"));
			Assert.False(Shown("TutorialHorizontalBanner(Clone)"));
			NoErrors();
		}

		// A new slot, as level 1's win leaves it (the arrow orb and the barricade at level 1), wins level 2 by turning
		// the arrow orb to each minion as it comes: the level grants the fire elemental, whose end banner holds the
		// results until a tap. Enter goes on to level 3, first time: a tap sends the banner away, a tap on the pointer
		// and the tutorial drops fire on the first orb and starts the tray's cooldown; fire is found, the level plays,
		// and the orb turned east, west and south as the minions come wins it and the mage orb.
		[Fact]
		public void FireEarnedOnLevel2AndItsTutorialRunsOnLevel3()
		{
			GUIControl.CurrentSlot = 1;
			GUIControl.MaxBarricadeLevel = 1;
			LoadKingdomLevel(2, 2);
			Commands.Wait(2);
			Commands.Click(800, 600);
			Commands.Wait(1);
			Commands.Click(800, 600);
			// The timing here follows level 2's minions as they arrive: east, then west, then
			// north.
			Commands.Wait(13.5f);
			TurnArrowOrb("E");
			Commands.Wait(5);
			TurnArrowOrb("W");
			Commands.Wait(8);
			TurnArrowOrb("N");
			Commands.Wait(10);
			Assert.True(ManageLevel.isGameWon);
			Assert.Equal(1, GUIControl.MaxFireLevel);
			Assert.Equal("Unlocked: Fire elemental!", GameObject.Find("BannerText(Clone)").GetComponent<TextMesh>().text);
			// While the unlock banner holds the results, Enter is not drawn; the tap below clears
			// it.
			Assert.False(GameObject.Find("EnterButton").renderer.enabled);
			Commands.Click(512, 384);
			Commands.Wait(2);
			Assert.False(Shown("BannerText(Clone)"));
			// The unlock is saved to PlayerPrefs, not only to GUIControl.
			Assert.Equal(1, PlayerPrefs.GetInt("frOb1"));
			Tap("EnterButton");
			Commands.Wait(3);
			Assert.Equal("Kingdom1", Host.LoadedScenes.Last());
			// Enter loads Kingdom1 at level 3, which is now the highest reached, so its tutorial
			// runs.
			Assert.Equal(3, GUIControl.levelToLoad);

			Commands.Wait(2);
			Assert.Equal(-1, GUIControl.currentState);
			Assert.True(Shown("TutorialText"));
			Commands.Click(800, 600);
			Commands.Wait(1);
			Assert.True(Shown("ArrowPointer(Clone)"));
			Commands.Click(800, 600);
			Commands.Wait(4);
			Assert.Equal(-1, GUIControl.currentState);
			// FireFound is set only at the tutorial's end, when the state returns to 1, 10 s after
			// the second tap.
			Assert.False(GUIControl.FireFound);
			Commands.Wait(6);
			Assert.Equal(1, GUIControl.currentState);
			Assert.True(GUIControl.FireFound);
			var orb = GameObject.Find("_GameControl").GetComponent<orbsControl>().getOrb(1).GetComponent<weaponOrb>();
			Assert.Equal(WeaponAttack.EffectType.Fire, orb.weaponAttack.effectKind);

			Commands.Wait(2);
			TurnArrowOrb("E");
			Commands.Wait(4);
			TurnArrowOrb("W");
			Commands.Wait(5);
			TurnArrowOrb("S");
			Commands.Wait(15);
			Assert.True(ManageLevel.isGameWon);
			Assert.Equal("Unlocked: Mage orb!", GameObject.Find("BannerText(Clone)").GetComponent<TextMesh>().text);
			Assert.Equal(1, GUIControl.MaxMageOrbLevel);
			NoErrors();
		}

		// Drags the arrow orb from where `show` prints it to a direction round the castle.
		static void TurnArrowOrb(string orientation)
		{
			Vector2 from = ShownAt("ArrowOrb(Clone)");
			Vector3 to = Commands.ScreenPosition(WeaponOrbs.GetOrbFromOrientation(orientation));
			Commands.Drag(from.x, from.y, to.x, to.y);
		}

		// Level 4, first time: three taps (banner, pointer, charged spell) and the mage orb's spell blows up the
		// pumpkin; the camera comes back, the mage orb is found and the level plays.
		[Fact]
		public void MageOrbTutorialRunsOnLevel4()
		{
			LoadKingdomLevel(4, 4);
			Commands.Wait(2);
			Assert.Equal(-1, GUIControl.currentState);
			Commands.Click(800, 600);
			Commands.Wait(1);
			Assert.Equal("Hold the Mage orb\nto charge its spell", Text());
			Commands.Click(800, 600);
			Commands.Wait(4);
			Assert.True(Shown("MageOrbCharge3(Clone)"));
			Assert.Equal("Let go to cast it!", Text());
			Commands.Click(800, 600);
			Commands.Wait(0.5f);
			Assert.Equal("350", GameObject.Find("PumpkinDamage(Clone)").GetComponent<TextMesh>().text);
			Assert.Equal(-1, GUIControl.currentState);
			Commands.Wait(3.5f);
			Assert.Equal(1, GUIControl.currentState);
			Assert.True(GUIControl.MageOrbFound);
			// The camera comes back to the centre, at z = -20.
			Assert.Equal(new Vector3(0, 0, -20), Camera.main.transform.position);
			NoErrors();
		}

		// Level 11, first time: two taps and three pumpkins walk in, the spears hit each four times and kill them;
		// the spear orb is found and the level is loaded again through LoadingScreen, this time without tutorial
		// (the spear's unlock banner shows again while the level is the highest reached: a tap and it plays).
		[Fact]
		public void SpearTutorialRunsOnLevel11ThenReloadsTheLevel()
		{
			LoadKingdomLevel(11, 11);
			Commands.Wait(1);
			Assert.Equal(-1, GUIControl.currentState);
			Commands.Click(800, 600);
			Commands.Wait(1);
			Assert.Equal("The Spear orb hits\nevery monster in its line", Text());
			Commands.Click(800, 600);
			Commands.Wait(4);
			Assert.Equal(-1, GUIControl.currentState);
			Assert.Equal(3, Host.SceneObjects().Count(go => go.name == "TutorialPumpkin(Clone)" && go.activeInHierarchy));
			Commands.Wait(5);
			// After the pumpkins die, the level is loaded again through LoadingScreen, then
			// Kingdom2 as the level's scene.
			Assert.Equal("LoadingScreen", Host.LoadedScenes.Last());
			Commands.Wait(4);
			Assert.Equal("Kingdom2", Host.LoadedScenes.Last());
			// This tap clears the spear's unlock banner; without it the state would not reach 1.
			Commands.Click(512, 384);
			Commands.Wait(1);
			Assert.Equal(1, GUIControl.currentState);
			Assert.False(Shown("TutorialText"));
			NoErrors();
		}

		// Level 12, first time: the camera goes up to three goblins; four taps and the lightning jumps between
		// them until they die; the spell is found and the level is loaded again, without tutorial.
		[Fact]
		public void LightningTutorialRunsOnLevel12ThenReloadsTheLevel()
		{
			LoadKingdomLevel(12, 12);
			Commands.Wait(1);
			Assert.Equal(-1, GUIControl.currentState);
			Commands.Click(800, 600);
			Commands.Wait(2.5f);
			Assert.Equal("Drag the Lightning spell\nonto a monster", Text());
			Assert.Equal(5, Camera.main.transform.position.y);
			Commands.Click(800, 600);
			Commands.Wait(4.5f);
			Assert.Equal("It stuns the monster\nand jumps to its friends", Text());
			Commands.Click(800, 600);
			Commands.Wait(1.5f);
			Assert.Equal("Each one it hits\nis hurt too", Text());
			Commands.Click(800, 600);
			Commands.Wait(6);
			Assert.Equal(-1, GUIControl.currentState);
			Assert.False(GUIControl.LightningSpellFound);
			Commands.Wait(4);
			Assert.True(GUIControl.LightningSpellFound);
			Assert.Equal("LoadingScreen", Host.LoadedScenes.Last());
			Commands.Wait(4);
			Assert.Equal("Kingdom2", Host.LoadedScenes.Last());
			Assert.Equal(1, GUIControl.currentState);
			Assert.False(Shown("TutorialText"));
			NoErrors();
		}

		// A level won while level 3 is the highest reached: the end screen's results come in, then it hands over to
		// the Store tutorial (its own buttons wait), which points at the Store; a tap on it loads the Store through
		// LoadingScreen. (The end screen sets the state to -1 for that frame; levelManager keeps an ended level at 2.)
		[Fact]
		public void StoreTutorialAfterAWinLeadsToTheStore()
		{
			GUIControl.CurrentSlot = 1;
			// Level 2 with level 3 as highest reached: no level-2 tutorial, and the win hands over
			// to the Store tutorial.
			LoadKingdomLevel(2, 3);
			Commands.Wait(4);
			Assert.Equal(1, GUIControl.currentState);
			Assert.False(Shown("StoreTutorialArea(Clone)"));
			Kill();
			Commands.Wait(9);
			Kill();
			Commands.Wait(7);
			Kill();
			Commands.Wait(7);
			Assert.True(ManageLevel.isGameWon);
			Commands.Wait(2);
			Assert.True(Shown("StoreTutorialArea(Clone)"));
			Assert.True(Shown("ArrowPointer(Clone)"));

			Tap("StoreTutorialArea(Clone)");
			Assert.Equal("Store", GUIControl.sceneToLoad);
			// The tap switches to LoadingScreen in the same frame; the Store follows after the
			// wait.
			Assert.Equal("LoadingScreen", Host.LoadedScenes.Last());
			Commands.Wait(3);
			Assert.Equal("Store", Host.LoadedScenes.Last());
			NoErrors();
		}

		// The monsters on the field, killed as the orbs would.
		static void Kill()
		{
			// ToArray makes a copy first, so objects hit in the loop do not change the sequence
			// being walked.
			foreach (var go in Host.SceneObjects().Where(go => go.activeInHierarchy).ToArray())
			{
				var m = go.GetComponent<monsterControl>();
				// Monsters already at 0 are skipped so none is hit twice.
				if (m != null && m.GetHP() > 0) m.setDamage(1000);
			}
		}
	}
}
