// A level played by itself: the waves come, the monsters hit the castle, the level is lost or won, and the
// results are shown; through the kingdom builder, frames and input.
using System.Linq;
using GamePlayer;
using UnityEngine;
using Xunit;
using Host = UnityEngine.Player;

namespace Game.Tests
{
	public class WavesTests : GameTest
	{
		// A level of Kingdom1 as LoadingScreen adds it, with the highest level reached: with two weapon orbs or fewer
		// the level starts by itself. Level 3 is played again (its first play holds the tutorial).
		static void StartLevel(int level, int highest)
		{
			GUIControl.CurrentSlot = 1;
			// Favour starts at 0, so the favour checked and saved later is what this level alone
			// earned.
			GUIControl.CurrentKingsFavor = 0;
			LoadKingdomLevel(level, highest);
			Commands.Wait(0.5f);
		}

		static monsterControl[] Monsters()
		{
			return Host.SceneObjects().Where(go => go.activeInHierarchy).Select(go => go.GetComponent<monsterControl>()).Where(m => m != null).ToArray();
		}

		static void Kill(int count)
		{
			// Checks the wave's size before the kill, so a wave that came late or early fails
			// here.
			var alive = Monsters().Where(m => m.GetHP() > 0).ToArray();
			Assert.Equal(count, alive.Length);
			foreach (var m in alive) m.setDamage(1000);
		}

		static GameObject Find(string name)
		{
			// Unlike GameObject.Find this also sees inactive objects, which the WonText and
			// LoseText checks need.
			return Host.SceneObjects().First(go => go.name == name);
		}

		static string Text(string name)
		{
			return Find(name).GetComponent<TextMesh>().text;
		}

		// The first two minions come at 2 s and 3 s from the east and the west, with their arrows flashing;
		// the first wave follows at 12 s.
		[Fact]
		public void WavesSpawnAtTheirSecondsAndDirections()
		{
			StartLevel(3, 4);
			Assert.Equal(1, GUIControl.currentState);
			Commands.Wait(1);
			// At 1.5 s nothing has spawned; at 2 s the east minion is in, still beyond x = 20.
			Assert.Empty(Monsters());
			Commands.Wait(0.5f);
			var first = Monsters().Single();
			Assert.Equal("E", first.monsterData.monsterOrientation);
			Assert.True(first.transform.position.x > 20);
			Assert.Equal(1, Host.SceneObjects().Count(go => go.name == "SpawnArrow(Clone)" && go.activeInHierarchy));
			Commands.Wait(1.5f);
			// At 3.5 s both minions are in and their arrows have stopped flashing.
			Assert.Equal(0, Host.SceneObjects().Count(go => go.name == "SpawnArrow(Clone)" && go.activeInHierarchy));
			Assert.Equal(new[] { "E", "W" }, Monsters().Select(m => m.monsterData.monsterOrientation).OrderBy(o => o).ToArray());
			Commands.Wait(8);
			Assert.Equal(2, Monsters().Length);
			Commands.Wait(1);
			// 11.5 s: still two; 12.5 s: the first wave has added a third.
			Assert.Equal(3, Monsters().Length);
			NoErrors();
		}

		// The minions walk to the castle, stop at its edge and hit it; its health and the HUD's number fall.
		[Fact]
		public void MonstersWalkToTheCastleAndHitIt()
		{
			StartLevel(3, 4);
			Commands.Wait(5);
			var castle = Find("_Castle");
			Assert.Equal(100, castle.GetComponent<castleControl>().currentHP);
			Assert.True(Monsters().All(m => m.transform.position.magnitude < 20 && m.monsterData.monsterState == 1));
			Commands.Wait(4);
			var east = Monsters().First(m => m.monsterData.monsterOrientation == "E");
			Assert.Equal(2, east.monsterData.monsterState);
			Assert.Equal(castle, east.monsterTarget);
			Assert.InRange(east.transform.position.x, 2, 5);
			// The castle starts at 100; after a few hits it has fallen below 94 but not under 60.
			Assert.InRange(castle.GetComponent<castleControl>().currentHP, 60, 94);
			Commands.Wait(1);
			// The HUD can trail the health: its number lies between the current health and 94.
			Assert.InRange(int.Parse(Text("HealthPoints")), (int)castle.GetComponent<castleControl>().currentHP, 94);
			NoErrors();
		}

		// At 0 health the level is lost; the end events show the defeat, the time, the kills (the south
		// wave's minion, which walked into the mage orb's beam) and the favour, which is saved; Enter plays the level again.
		[Fact]
		public void CastleDestroyedLosesTheLevelAndEnterRetries()
		{
			StartLevel(3, 4);
			Commands.Wait(19);
			Assert.Equal(1, GUIControl.currentState);
			Commands.Wait(6);
			// The castle falls between 19.5 s and 25.5 s, which the 00:2x time agrees with.
			Assert.Equal(2, GUIControl.currentState);
			Assert.True(ManageLevel.isGameEnded);
			Assert.False(ManageLevel.isGameWon);
			Assert.True(Find("EndGameEvents").activeInHierarchy);
			Assert.True(Find("LoseText").activeInHierarchy);
			Assert.False(Find("WonText").activeInHierarchy);
			Commands.Wait(1);
			Assert.Matches("^00:2[0-9]$", Text("TimeText"));
			Assert.Equal("1", Text("CountText"));
			Assert.Equal("40", Text("FavourText"));
			Assert.Equal(40, PlayerPrefs.GetInt("kgFv1"));
			// A loss leaves the highest level reached at 4.
			Assert.Equal(4, PlayerPrefs.GetInt("mxLv1"));

			Tap("ReturnButton");
			Assert.Equal("LoadingScreen", Host.LoadedScenes.Last());
			Assert.Equal(3, GUIControl.levelToLoad);
			Assert.Equal("Kingdom1", GUIControl.sceneToLoad);
			NoErrors();
		}

		// Level 8 played for the first time (no tutorial there), its minions killed through
		// monsterControl.setDamage as they come (three a wave); when the last wave is dead the level is won, the
		// favour for a full castle with the first-time bonus is added and saved, the next level is open, Enter goes to it.
		[Fact]
		public void LastWaveKilledWinsTheLevelAndEnterGoesOn()
		{
			StartLevel(8, 8);
			Commands.Wait(3.5f);
			// 2 + 3 + 3 = 8 kills, which DeadCounter checks below.
			Kill(2);
			Commands.Wait(9);
			Kill(3);
			Assert.False(ManageLevel.isLastWave);
			Commands.Wait(11.5f);
			// The last wave has begun by 24 s.
			Assert.True(ManageLevel.isLastWave);
			Kill(3);
			// Killing the last wave does not end the level in that frame; the win shows within 4
			// s.
			Assert.False(ManageLevel.isGameEnded);
			Commands.Wait(4);
			Assert.True(ManageLevel.isGameWon);
			Assert.Equal(2, GUIControl.currentState);
			Assert.True(Find("WonText").activeInHierarchy);
			Commands.Wait(1);
			Assert.Equal(8, GUIControl.DeadCounter);
			Assert.Equal("100", Text("CountText"));
			Assert.Equal("580", Text("FavourText"));
			Assert.Equal(580, PlayerPrefs.GetInt("kgFv1"));
			// Highest reached goes from 8 to 9, and Enter loads level 9.
			Assert.Equal(9, PlayerPrefs.GetInt("mxLv1"));

			Tap("EnterButton");
			Assert.Equal("LoadingScreen", Host.LoadedScenes.Last());
			Assert.Equal(9, GUIControl.levelToLoad);
			NoErrors();
		}
	}
}
