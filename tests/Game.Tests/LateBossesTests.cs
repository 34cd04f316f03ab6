// The kingdom scene's last bosses on their levels, played through the player's builder and frames.
// A boss takes its damage through its SetDamage, as the weapons' hits call it.
using System;
using System.Linq;
using GamePlayer;
using UnityEngine;
using Xunit;
using Host = UnityEngine.Player;

namespace Game.Tests
{
	public class LateBossesTests : GameTest
	{
		// A boss level reached as LoadingScreen adds it: its three orbs (arrow, mage, spear) let the loadout start by itself.
		static void LoadBossLevel(int level)
		{
			LoadKingdomLevel(level, level);
			Commands.Wait(0.5f);
		}

		static int Count(string prefix)
		{
			return Host.SceneObjects().Count(go => go.activeInHierarchy && go.name.StartsWith(prefix));
		}

		static float CastleHP()
		{
			return Host.SceneObjects().First(go => go.name == "_Castle").GetComponent<castleControl>().currentHP;
		}

		// Waits until the condition holds, at most the given seconds.
		static bool WaitFor(Func<bool> condition, float seconds)
		{
			for (float t = 0; t < seconds && !condition(); t += 0.5f) Commands.Wait(0.5f);
			return condition();
		}

		// Waits until the castle is hit, killing the minions that have come (as the orbs would) so that the hit is the
		// boss's; returns the HP the castle lost.
		static float StrikeOnTheCastle(float seconds)
		{
			float hp = CastleHP();
			for (float t = 0; t < seconds && CastleHP() == hp; t += 0.5f)
			{
				foreach (var m in Host.SceneObjects().Select(go => go.GetComponent<monsterControl>()).Where(m => m != null && m.GetHP() > 0))
					m.setDamage(10000);
				Commands.Wait(0.5f);
			}
			return hp - CastleHP();
		}

		// The Sand Golem walks in from the north-east and raises sand walls; beaten once it sinks away and
		// comes back stronger from the north, calls minions from its holes and strikes the castle; beaten again
		// it wins the level.
		[Fact]
		public void SandGolemFightsInTwoPhasesAndItsDeathWinsTheLevel()
		{
			LoadBossLevel(40);
			var golem = Host.SceneObjects().First(go => go.name == "SandGolem").GetComponent<SandGolemControl>();
			Commands.Wait(5);
			Assert.True(golem.transform.position.x > 0 && golem.transform.position.y > 0);
			Assert.True(Count("SandWall(Clone)") >= 1);
			Assert.Equal(1000, golem.GetCurrentMaxHP());

			golem.SetDamage(1000);
			Assert.True(WaitFor(() => golem.GetCurrentMaxHP() == 1500, 10));
			Assert.Equal(new Vector3(0, 30, -2), golem.transform.position);
			Assert.True(Count("SandHole") >= 2);
			Assert.True(WaitFor(() => Count("MinionSandling(Clone)") >= 1, 20));
			Assert.Equal(golem.State2.AttackValue, StrikeOnTheCastle(40));
			Assert.False(ManageLevel.isGameEnded);

			golem.SetDamage(1500);
			Commands.Wait(4);
			Assert.True(ManageLevel.isGameEnded && ManageLevel.isGameWon);
			Assert.Equal(2, GUIControl.currentState);
			NoErrors();
		}

		// The Ice Bear walks in from the north, opens its holes, leaves a tundra aura and throws frozen mist
		// that slows an orb; under half health it opens new holes and casts a frost nova that freezes the orbs
		// under crystals, and it strikes the castle; its death wins the level.
		[Fact]
		public void IceBearSlowsAndFreezesTheOrbsStrikesTheCastleAndItsDeathWinsTheLevel()
		{
			LoadBossLevel(50);
			var bear = Host.SceneObjects().First(go => go.name == "IceBear").GetComponent<IceBearControl>();
			var orb = Host.SceneObjects().First(go => go.activeInHierarchy && go.name == "ArrowOrb(Clone)").GetComponent<weaponOrb>();
			float delay = orb.weaponAttack.weaponDelay;
			Commands.Wait(5);
			Assert.Equal(2, Count("IceHole"));
			Assert.Equal(1, Count("TundraAura(Clone)"));
			Assert.True(WaitFor(() => orb.weaponAttack.weaponDelay == delay * 2, 30));

			bear.SetDamage(700);
			Assert.True(WaitFor(() => Count("FrostNovaTapArea") == 1, 10));
			Assert.Equal(new[] { "E", "W" }, Host.SceneObjects().Where(go => go.activeInHierarchy && go.name.StartsWith("IceHole"))
				.Select(go => go.GetComponent<HoleControl>().GetOrientation()).OrderBy(o => o).ToArray());
			int orbs = Host.SceneObjects().Count(go => go.activeInHierarchy && go.GetComponent<weaponOrb>() != null);
			Assert.Equal(orbs, Count("CrystalOverOrb(Clone)"));
			Vector3 tap = Commands.ScreenPosition(Host.SceneObjects().First(go => go.activeInHierarchy && go.name == "FrostNovaTapArea").transform);
			for (int i = 0; i < 7; i++) Commands.Click(tap.x, tap.y);
			Assert.Equal(orbs, Count("CrystalOverOrb(Clone)"));
			Commands.Click(tap.x, tap.y);
			Assert.Equal(0, Count("CrystalOverOrb(Clone)"));
			Assert.Equal(0, Count("FrostNovaTapArea"));
			Assert.True(WaitFor(() => Count("MinionIceling(Clone)") >= 1, 20));
			// In its second state it comes back from the north and strikes with that state's attack.
			Assert.Equal(bear.State2.AttackValue, StrikeOnTheCastle(40));
			bear.SetDamage(600);
			Commands.Wait(4);
			Assert.True(ManageLevel.isGameEnded && ManageLevel.isGameWon);
			NoErrors();
		}

		// One blow from full health kills the bear in its first state: it dies and wins the level all the same.
		[Fact]
		public void IceBearKilledAtOneBlowWinsTheLevel()
		{
			LoadBossLevel(50);
			var bear = Host.SceneObjects().First(go => go.name == "IceBear").GetComponent<IceBearControl>();
			Commands.Wait(5);
			bear.SetDamage(bear.State1.HealthPoints);
			Commands.Wait(4);
			Assert.True(ManageLevel.isGameEnded && ManageLevel.isGameWon);
			NoErrors();
		}
	}
}
