// In a level: the tiger and the dragon, the hazards and the info bar, played through the player's kingdom
// builder, frames and input.
using System.Linq;
using GamePlayer;
using UnityEngine;
using Xunit;
using Host = UnityEngine.Player;

namespace Game.Tests
{
	public class SummonsTests : GameTest
	{
		// The level reached as LoadingScreen would add it, with the monsters' and defenses' quadrants emptied as it
		// does (played before, so no banner or tutorial holds it).
		static void LoadLevel(int level)
		{
			// Emptied before each load, as this test class loads several levels one after another.
			MonsterPosition.cleanArray();
			UsedDefenses.cleanQuadrants();
			// 50 reached marks the level as played before.
			LoadKingdomLevel(level, 50);
			Commands.Wait(0.5f);
		}

		// A minion come out of a hole on a road's quadrant, as the spawner sets one there.
		static monsterControl Monster(string orientation, int position)
		{
			var monster = (GameObject)Object.Instantiate(Scenes.SummonsMonster, LevelQuadrants.getFromQuadrant(orientation, position), Quaternion.identity);
			var control = monster.GetComponent<monsterControl>();
			control.monsterData.setPosition(position);
			control.monsterData.setOrigin(orientation);
			control.monsterData.monsterState = 1;
			control.ForcePositionUpdate();
			return control;
		}

		// Taps a tray icon where the GUI camera shows it, then a point of the level where the main camera shows it.
		static void TapIconThenLevel(GameObject icon, Vector3 world)
		{
			// Tray icons are shown by the GUI camera and the level by the main camera, so each
			// point goes through its own camera.
			var p = GameObject.Find("GUI CAMERA").camera.WorldToScreenPoint(icon.transform.position);
			Commands.Click(p.x, p.y);
			var q = Camera.main.WorldToScreenPoint(world);
			Commands.Click(q.x, q.y);
		}

		// On level 6 the tiger waits in its cage; the orbs' hits (fire twice as hard) break it and the tiger is
		// found; its tray icon selects it, a tap on the east road sends it there, and it and a minion come that way fight.
		[Fact]
		public void TigerIsFreedAndFights()
		{
			GUIControl.MaxBarricadeLevel = 1;
			LoadLevel(6);
			var cage = GameObject.Find("TigerCage").GetComponent<CageControl>();
			var tiger = GameObject.FindWithTag("summon").GetComponent<SummonMonster>();
			Assert.True(tiger.CheckIfCaged());
			Assert.Null(GameObject.Find("ClawIcon"));

			// 30 leaves the cage standing with damaged logs, and 40 more breaks it.
			cage.SetDamage(30, 1);
			Assert.True(GameObject.Find("DamagedLogs") != null);
			cage.SetDamage(40, 0);
			Commands.Wait(1.5f);
			// Destroyed after the wait, so the reference compares equal to null.
			Assert.True(cage == null);
			Assert.True(GUIControl.TigerFound);
			Assert.Equal(1, GUIControl.MaxTigerLevel);
			Assert.False(tiger.CheckIfCaged());
			Assert.NotNull(GameObject.Find("ClawIcon"));

			TapIconThenLevel(GameObject.Find("TigerSummonIcon(Clone)"), LevelQuadrants.getFromQuadrant("E", 2));
			var minion = Monster("E", 3);
			Commands.Wait(6);
			var attacker = Monster("S", 1);
			Commands.Wait(4);
			Assert.Equal("E", LevelQuadrants.getOrientation(LevelQuadrants.getClosestQuadrant(tiger.transform.position)));
			Assert.True(minion.GetHP() < 200);
			// 250 is the tiger's untouched health, as level 8 below shows.
			Assert.True(tiger.GetTheHP() < 250);

			// Sent south, where a minion now hits the castle's wall, the tiger claws and strikes it from the inner quadrant.
			Assert.Equal(GameObject.Find("_Castle"), attacker.monsterTarget);
			float hp = attacker.GetHP();
			TapIconThenLevel(GameObject.Find("TigerSummonIcon(Clone)"), LevelQuadrants.getFromQuadrant("S", 1));
			Commands.Wait(5);
			Assert.True(attacker.GetHP() < hp - 50);
			NoErrors();
		}

		// On level 16 the dragon sleeps in its egg; only sword-type hits crack it, and the dragon hatches
		// and is found; its tray icon selects it, a tap on the east road sends it there, and its fireballs
		// burn a minion that comes that way.
		[Fact]
		public void DragonHatchesAndFights()
		{
			GUIControl.MaxBarricadeLevel = 1;
			LoadLevel(16);
			var egg = GameObject.Find("DragonEgg").GetComponent<EggControl>();
			var dragon = GameObject.FindWithTag("summon").GetComponent<DragonSummonControl>();
			Assert.True(dragon.CheckIfCaged());

			egg.SetDamage(30, 0);
			egg.SetDamage(30, 1);
			egg.SetDamage(30, 1);
			Assert.Equal(2, egg.EggMesh.GetComponent<animationControl>().walkAnimationStart);
			egg.SetDamage(60, 1);
			Commands.Wait(1.5f);
			Assert.True(egg == null);
			Assert.True(GUIControl.DragonFound);
			Assert.Equal(1, GUIControl.MaxDragonLevel);
			Assert.False(dragon.CheckIfCaged());

			TapIconThenLevel(GameObject.Find("DragonSummonIcon(Clone)"), LevelQuadrants.getFromQuadrant("E", 2));
			var minion = Monster("E", 3);
			bool burnt = false;
			// The burn is watched on every one of the 240 frames, not only after the last.
			for (int frame = 0; frame < 240; frame++)
			{
				Commands.Step(1);
				burnt |= FireEffectMonsterControl.FindMonster(minion.gameObject);
			}
			Assert.Equal("E", LevelQuadrants.getOrientation(LevelQuadrants.getClosestQuadrant(dragon.transform.position)));
			Assert.True(minion.GetHP() < 200);
			Assert.True(burnt);
			NoErrors();
		}

		static int MountainsIn(string orientation, int position)
		{
			// Null entries are skipped.
			return ObjectsInLevel.GetAllObjectsFrom(orientation, position).Count(o => o != null && o.GetComponent<MountainControl>() != null);
		}

		// The forest on level 8 slows a minion on its quadrant and lets it dodge; the hell spikes on level 46
		// heal a hurt one; the mountains on level 13 close their quadrant so a minion turns aside; the sand
		// mountains on level 36 rise into ObjectsInLevel; the rotting ground on level 18 and the ice bear's tundra
		// aura hurt the tiger standing on their quadrant.
		[Fact]
		public void HazardsSlowHealBlockAndHurt()
		{
			LoadLevel(8);
			var slowed = Monster("E", 3);
			Commands.Wait(1);
			// The forest halves the speed and gives a 0.25 dodge chance.
			Assert.Equal(0.5f, slowed.speedModifier);
			Assert.Equal(0.25f, slowed.dodgeChance);

			LoadLevel(46);
			var healed = Monster("E", 2);
			Commands.Step(1);
			healed.setDamage(100);
			Commands.Wait(1);
			Assert.Equal(105, healed.GetHP());

			LoadLevel(13);
			Assert.Equal(4, UsedDefenses.GetFromQuadrant("E", 1));
			var turned = Monster("E", 3);
			Commands.Wait(6);
			Assert.NotEqual("E", turned.monsterData.monsterOrientation);

			LoadLevel(36);
			Commands.Wait(2);
			// At least two mountains across all 24 quadrants, 8 directions of 3 each.
			Assert.True(new[] { "N", "NE", "E", "SE", "S", "SW", "W", "NW" }.Sum(o => MountainsIn(o, 1) + MountainsIn(o, 2) + MountainsIn(o, 3)) >= 2);

			// With the tiger found, it comes into the level without its cage.
			GUIControl.TigerFound = true;
			GUIControl.MaxTigerLevel = 1;
			LoadLevel(18);
			var tiger = GameObject.FindWithTag("summon").GetComponent<SummonMonster>();
			Commands.Wait(6);
			Assert.True(tiger.GetTheHP() < 250);

			LoadLevel(8);
			tiger = GameObject.FindWithTag("summon").GetComponent<SummonMonster>();
			Commands.Wait(5);
			// On level 8 the tiger stays at its full 250, so any loss comes from the aura.
			Assert.Equal(250, tiger.GetTheHP());
			Object.Instantiate(Scenes.TundraAuraPrefab(), LevelQuadrants.getFromQuadrant("W", 1), Quaternion.identity);
			Commands.Wait(2);
			Assert.True(tiger.GetTheHP() < 250);
			NoErrors();
		}

		static string[] InfoTexts()
		{
			return Host.SceneObjects().Where(go => go.activeInHierarchy && go.name.StartsWith("InfoText") && go.GetComponent<TextMesh>() != null)
				.Select(go => go.GetComponent<TextMesh>().text).ToArray();
		}

		// A tap on the level's minion from the west (the second, at 3 s) shows its name, health and attack in the
		// info bar, a tap on an orb its name and delay; a tap on empty ground hides the bar.
		[Fact]
		public void InfoBarShowsWhatIsTapped()
		{
			LoadLevel(3);
			Assert.Empty(InfoTexts());
			Commands.Wait(3.5f);
			Tap("MonsterShape", 1);
			Commands.Wait(0.5f);
			// Its name, its health as current/max and its attack.
			Assert.Equal(new[] { "Dudders", "45/45", "6" }, InfoTexts());
			Assert.NotNull(GameObject.Find("HealthImage"));

			Tap("ArrowOrb(Clone)");
			Commands.Wait(0.5f);
			Assert.Equal("Arrow Orb", InfoTexts()[0]);
			Assert.Null(GameObject.Find("HealthImage"));

			// (100, 700) is empty ground.
			Commands.Click(100, 700);
			Commands.Wait(0.5f);
			Assert.Empty(InfoTexts());
			Assert.Null(GameObject.Find("InfoBarIpad"));
			NoErrors();
		}
	}
}
