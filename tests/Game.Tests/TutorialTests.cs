// The tutorials (J40), played through the kingdom builder, frames and taps: each runs on its level the first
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
		static void PlayLevel(string kingdom, int level, int highest)
		{
			GUIControl.levelToLoad = level;
			GUIControl.highestLevelLoaded = highest;
			GUIControl.sceneToLoad = kingdom;
			Host.LoadScene(kingdom);
		}

		static bool Shown(string name)
		{
			return Host.SceneObjects().Any(go => go.name == name && go.activeInHierarchy);
		}

		static string Text()
		{
			return GameObject.Find("TutorialText").GetComponent<TextMesh>().text;
		}

		// Level 2, first time: the level starts by itself and the tutorial's banner holds it; a tap sends the banner
		// away and shows the pointer on the defenses tray, a tap more and the tutorial places a barricade for the
		// tray's price, then the level plays. Played again, no tutorial.
		[Fact]
		public void BarricadeTutorialRunsOnceOnLevel2()
		{
			PlayLevel("Kingdom1", 2, 2);
			Commands.Wait(2);
			Assert.Equal(-1, GUIControl.currentState);
			Assert.Equal("Monsters are coming!\nBuild defenses to slow them down.", Text());

			Commands.Click(800, 600);
			Commands.Wait(1);
			Assert.Equal(-1, GUIControl.currentState);
			Assert.False(Shown("TutorialText"));
			Assert.True(Shown("ArrowPointer(Clone)"));
			Assert.False(Shown("TutorialBarricade(Clone)"));

			Commands.Click(800, 600);
			Commands.Wait(8);
			Assert.Equal(-1, GUIControl.currentState);
			Assert.True(Shown("TutorialBarricade(Clone)"));
			Assert.Equal(80, MoneyControl.getMoney());
			Commands.Wait(2.5f);
			Assert.Equal(1, GUIControl.currentState);
			Assert.False(Shown("ArrowPointer(Clone)"));
			Assert.Null(GameObject.Find("Tutorial_2").GetComponent<Tutorial_2>());
			NoErrors();

			Host.Reset();
			Scenes.RegisterAll();
			PlayLevel("Kingdom1", 2, 3);
			Commands.Wait(2);
			Assert.Equal(1, GUIControl.currentState);
			Assert.False(Shown("TutorialText"));
			Assert.False(Shown("TutorialHorizontalBanner(Clone)"));
			NoErrors();
		}

		// Level 3, first time, with the fire elemental earned: a tap sends the banner away, a tap on the pointer
		// and the tutorial drops fire on the first orb and starts the tray's cooldown; fire is found, the level plays.
		[Fact]
		public void FireTutorialRunsOnLevel3()
		{
			GUIControl.MaxFireLevel = 1;
			PlayLevel("Kingdom1", 3, 3);
			Commands.Wait(2);
			Assert.Equal(-1, GUIControl.currentState);
			Assert.True(Shown("TutorialText"));
			Commands.Click(800, 600);
			Commands.Wait(1);
			Assert.True(Shown("ArrowPointer(Clone)"));
			Commands.Click(800, 600);
			Commands.Wait(4);
			Assert.Equal(-1, GUIControl.currentState);
			Assert.False(GUIControl.FireFound);
			Commands.Wait(6);
			Assert.Equal(1, GUIControl.currentState);
			Assert.True(GUIControl.FireFound);
			var orb = GameObject.Find("_GameControl").GetComponent<orbsControl>().getOrb(1).GetComponent<weaponOrb>();
			Assert.Equal(WeaponAttack.EffectType.Fire, orb.weaponAttack.effectKind);
			NoErrors();
		}

		// Level 4, first time: three taps (banner, pointer, charged spell) and the mage orb's spell blows up the
		// pumpkin; the camera comes back, the mage orb is found and the level plays.
		[Fact]
		public void MageOrbTutorialRunsOnLevel4()
		{
			PlayLevel("Kingdom1", 4, 4);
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
			Assert.Equal(new Vector3(0, 0, -20), Camera.main.transform.position);
			NoErrors();
		}

		// Level 11, first time: two taps and three pumpkins walk in, the spears hit each four times and kill them;
		// the spear orb is found and the level is loaded again through LoadingScreen, this time without tutorial
		// (the spear's unlock banner, J14, shows again while the level is the highest reached: a tap and it plays).
		[Fact]
		public void SpearTutorialRunsOnLevel11ThenReloadsTheLevel()
		{
			PlayLevel("Kingdom2", 11, 11);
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
			Assert.Equal("LoadingScreen", Host.LoadedScenes.Last());
			Commands.Wait(4);
			Assert.Equal("Kingdom2", Host.LoadedScenes.Last());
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
			PlayLevel("Kingdom2", 12, 12);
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
			PlayLevel("Kingdom1", 2, 3);
			Commands.Wait(4);
			Assert.Equal(1, GUIControl.currentState);
			Assert.False(Shown("StoreTutorialArea(Clone)"));
			Kill();
			Commands.Wait(9);
			Kill();
			Commands.Wait(5);
			Kill();
			Commands.Wait(4);
			Assert.True(ManageLevel.isGameWon);
			Commands.Wait(2);
			Assert.True(Shown("StoreTutorialArea(Clone)"));
			Assert.True(Shown("ArrowPointer(Clone)"));

			Commands.Click(512, 266);
			Assert.Equal("Store", GUIControl.sceneToLoad);
			Assert.Equal("LoadingScreen", Host.LoadedScenes.Last());
			Commands.Wait(3);
			Assert.Equal("Store", Host.LoadedScenes.Last());
			NoErrors();
		}

		// The monsters on the field, killed as the orbs would (the waves are issue 6's).
		static void Kill()
		{
			foreach (var go in Host.SceneObjects().Where(go => go.activeInHierarchy).ToArray())
			{
				var m = go.GetComponent<monsterControl>();
				if (m != null && m.GetHP() > 0) m.setDamage(1000);
			}
		}
	}
}
