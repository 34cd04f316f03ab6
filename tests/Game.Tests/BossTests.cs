// Each boss through the kingdom builder and frames: it walks in during the boss intro, goes through its
// phases, attacks the castle, and at 0 health in its last phase ends the level won. The test plays the orbs' part:
// it hits the boss through its SetDamage and the minions through their setDamage, as a weapon's hit does.
using System.Linq;
using GamePlayer;
using UnityEngine;
using Xunit;
using Host = UnityEngine.Player;

namespace Game.Tests
{
	public class BossTests : GameTest
	{
		// The boss level loaded as LevelSelect leaves it; with three orbs or fewer the level starts by itself.
		static T PlayBossLevel<T>(int level) where T : Component
		{
			LoadKingdomLevel(level, level);
			Commands.Wait(1);
			return Host.SceneObjects().Select(o => o.GetComponent<T>()).First(c => c != null && c.gameObject.activeInHierarchy);
		}

		// Wait until the condition holds, killing every minion that has come (as the orbs would) unless told not to.
		static void WaitUntil(System.Func<bool> condition, float seconds, bool killMinions = true)
		{
			for (float t = 0; t < seconds && !condition(); t += 0.5f)
			{
				if (killMinions) foreach (var m in Host.SceneObjects().Select(o => o.GetComponent<monsterControl>()).Where(m => m != null && m.GetHP() > 0))
					m.setDamage(10000);
				Commands.Wait(0.5f);
			}
			Assert.True(condition(), "timed out");
		}

		static castleControl Castle()
		{
			return GameObject.FindWithTag("castle").GetComponent<castleControl>();
		}

		// The boss's next hit on the castle takes one attack off its health.
		static void CastleHitOnce(int attack, float seconds)
		{
			float hp = Castle().currentHP;
			WaitUntil(() => Castle().currentHP < hp, seconds);
			Assert.Equal(hp - attack, Castle().currentHP);
		}

		// The level goes on until the last blow (the boss's SetDamage, as a weapon's hit), which wins it.
		static void LastBlowWins(System.Action blow)
		{
			Assert.False(ManageLevel.isGameEnded);
			blow();
			WaitUntil(() => GUIControl.currentState == 2, 5);
			Assert.True(ManageLevel.isGameWon);
			NoErrors();
		}

		[Fact]
		public void PumpkingWalksInAttacksTheCastleInItsPhasesAndDiesWinningTheLevel()
		{
			var boss = PlayBossLevel<PumpkingControl>(10);
			// The intro holds the level while the camera looks north, where the boss comes to its middle quadrant.
			Assert.Equal(0, GUIControl.currentState);
			Assert.Equal(14.5f, Camera.main.transform.position.y);
			WaitUntil(() => GUIControl.currentState == 1, 10);
			Assert.Equal(LevelQuadrants.getFromQuadrant("N", 2), boss.transform.position);
			// Phase 1 opens holes whose spawners bring minions.
			WaitUntil(() => Host.SceneObjects().Any(o => o.GetComponent<bossHoleSpawner>() != null), 5);
			boss.SetDamage(boss.State1.HealthPoints);
			Commands.Step(1);
			Assert.True(boss.BossShield.activeInHierarchy);
			// Phase 2: it comes back from the south to the castle, hits it once and steps back out to call minions.
			WaitUntil(() => boss.GetCurrentMaxHP() == boss.State2.HealthPoints, 20);
			CastleHitOnce(boss.State2.AttackValue, 30);
			float hp = Castle().currentHP;
			WaitUntil(() => boss.transform.position == LevelQuadrants.getFromQuadrant("S", 3), 10);
			Assert.Equal(hp, Castle().currentHP);
			boss.SetDamage(boss.State2.HealthPoints);
			// Phase 3: from the north, with four lasting holes it forces minions from, then the castle again.
			WaitUntil(() => boss.GetCurrentMaxHP() == boss.State3.HealthPoints, 20);
			CastleHitOnce(boss.State3.AttackValue, 60);
			LastBlowWins(() => boss.SetDamage(boss.State3.HealthPoints));
		}

		// With the dragon in the tray, sent to the south road before the Pumpking comes back that way in its second
		// phase: the boss strikes the dragon, whose icon shows it hurt.
		[Fact]
		public void PumpkingStrikesTheDragonInItsWay()
		{
			GUIControl.DragonFound = true;
			GUIControl.MaxDragonLevel = 1;
			GUIControl.LastUsedDefenses = new[] { 13, -1, -1 };
			var boss = PlayBossLevel<PumpkingControl>(10);
			WaitUntil(() => GUIControl.currentState == 1, 10);
			boss.SetDamage(boss.State1.HealthPoints);
			Commands.Wait(4);
			Tap("ClawIcon");
			Vector3 road = Camera.main.WorldToScreenPoint(LevelQuadrants.getFromQuadrant("S", 2));
			Commands.Click(road.x, road.y);
			WaitUntil(() => GameObject.Find("HpMask") != null, 30);
			NoErrors();
		}

		[Fact]
		public void GrayOgreHitsTheCastleHidesInTheForestsAndDiesWinningTheLevel()
		{
			var boss = PlayBossLevel<GrayOgreControl>(20);
			// Phase 1: it comes from the north to the castle's door and hits the castle once, then walks clockwise to
			// the east door and hits it once there.
			CastleHitOnce(boss.State1.AttackValue, 20);
			Assert.Equal(LevelQuadrants.getFromQuadrant("N", 1), boss.transform.position);
			CastleHitOnce(boss.State1.AttackValue, 20);
			Assert.Equal(LevelQuadrants.getFromQuadrant("E", 1), boss.transform.position);
			boss.SetDamage(boss.State1.HealthPoints);
			// Phase 2: gone, it calls a minion into each forest; they die, it comes back and hits the castle again.
			WaitUntil(() => boss.GetCurrentMaxHP() == boss.State2.HealthPoints, 20);
			CastleHitOnce(boss.State2.AttackValue, 60);
			boss.SetDamage(boss.State2.HealthPoints);
			// Phase 3: shielded, it calls minions from the forests and from two lasting holes.
			WaitUntil(() => boss.GetCurrentMaxHP() == boss.State3.HealthPoints, 20);
			WaitUntil(() => Host.SceneObjects().Count(o => o.GetComponent<bossHoleSpawner>() != null) == 2, 30);
			LastBlowWins(() => boss.SetDamage(boss.State3.HealthPoints));
		}

		[Fact]
		public void HornedTurtleFiresTorpedoesDivesComesUpAndDiesWinningTheLevel()
		{
			var boss = PlayBossLevel<HornedTurtleControl>(30);
			// It comes up in the south and fires torpedoes, minions that run at the castle.
			WaitUntil(() => Host.SceneObjects().Any(o => o.name.StartsWith("Torpedo(Clone)")), 20);
			Assert.Equal(LevelQuadrants.getFromQuadrant("S", 2), boss.transform.position);
			var torpedo = Host.SceneObjects().First(o => o.name.StartsWith("Torpedo(Clone)"));
			Commands.Wait(2);
			Assert.True(torpedo.transform.position.magnitude < LevelQuadrants.getFromQuadrant("S", 2).magnitude - 3);
			// A quarter of its health lost: it dives, calls minions and comes up once they are dead.
			boss.SetDamage(boss.State1.HealthPoints * 0.3f);
			Commands.Step(2);
			Assert.True(boss.UnderWaterObject.activeInHierarchy);
			Assert.False(boss.SummonMesh1.gameObject.activeInHierarchy);
			WaitUntil(() => !boss.UnderWaterObject.activeInHierarchy, 60);
			Assert.True(boss.SummonMesh1.gameObject.activeInHierarchy);
			LastBlowWins(() => boss.SetDamage(boss.State1.HealthPoints));
		}
	}
}
