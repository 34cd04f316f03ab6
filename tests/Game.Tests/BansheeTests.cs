// The Banshee on level 51 (KingdomFinal) through the kingdom builder and frames, in its three forms. The test
// plays the orbs' part: it hits the Banshee, its limbs and its head through their BansheeHealthControl.SetDamage
// and the minions through their setDamage, as a weapon's hit does.
using System;
using System.Linq;
using GamePlayer;
using UnityEngine;
using Xunit;
using Host = UnityEngine.Player;

namespace Game.Tests
{
	public class BansheeTests : GameTest
	{
		static int Count(string name)
		{
			// Only active objects whose name matches exactly are counted, so spawned objects must
			// be named with their "(Clone)" suffix.
			return Host.SceneObjects().Count(go => go.activeInHierarchy && go.name == name);
		}

		static T Find<T>() where T : Component
		{
			// Returns null when no active object carries T, so a form's presence or absence can be
			// checked.
			return Host.SceneObjects().Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null && c.gameObject.activeInHierarchy);
		}

		static BansheeHealthControl Target(string name)
		{
			// Throws when no active object has that name, so the target must already be in the
			// scene.
			return Host.SceneObjects().First(go => go.activeInHierarchy && go.name == name).GetComponent<BansheeHealthControl>();
		}

		// Whether the orbs can aim at the object: it is in MonsterPosition's list for its quadrant.
		static bool InReach(string name, string orientation, int position)
		{
			var target = Host.SceneObjects().First(go => go.activeInHierarchy && go.name == name);
			// Cast is needed because the quadrant's list is untyped; membership is by the object
			// itself, not by name.
			return MonsterPosition.getMonstersFrom(orientation, position).Cast<object>().Contains(target);
		}

		static float CastleHP()
		{
			return GameObject.FindWithTag("castle").GetComponent<castleControl>().currentHP;
		}

		// Waits until the condition holds, killing the minions that have come (as the orbs would).
		static void WaitUntil(Func<bool> condition, float seconds)
		{
			// Polls every half second, so the limit is rounded up to half seconds. Minions get
			// 10000 damage so that no castle hit or orb deny comes from them. The final check
			// fails the test with "timed out".
			for (float t = 0; t < seconds && !condition(); t += 0.5f)
			{
				foreach (var m in Host.SceneObjects().Select(go => go.GetComponent<monsterControl>()).Where(m => m != null && m.GetHP() > 0))
					m.setDamage(10000);
				Commands.Wait(0.5f);
			}
			Assert.True(condition(), "timed out");
		}

		// The first form comes in and circles the castle throwing magic missiles; beaten, the screen goes black and the
		// second form denies an orb or a tray button, raises sand walls under half health and shields itself under a
		// third until five minions die; beaten, the screen goes white and the demon's meteors and dark beams strike the
		// castle while its hands, then its head, take the hits. Its death leaves the level won, and the ghost's text,
		// a line per tap, leads to the last storyboard.
		[Fact]
		public void BansheeFightsInThreeFormsAndItsDeathLeadsToTheLastStoryboard()
		{
			// Three defenses and three elementals: the loadout starts by itself and the trays have buttons to deny.
			GUIControl.MaxBarricadeLevel = 1;
			GUIControl.MaxThornLevel = 1;
			GUIControl.MaxFireSpell = 1;
			GUIControl.MaxFireLevel = 1;
			GUIControl.MaxIceLevel = 1;
			GUIControl.MaxWindLevel = 1;
			LoadKingdomLevel(51, 51);

			// The first form.
			Commands.Wait(5);
			Assert.Equal(0, GUIControl.currentState);
			// Exact equality: the first form must stop exactly on the north quadrant's middle
			// position.
			Assert.Equal(LevelQuadrants.getFromQuadrant("N", 2), Find<BansheeState1>().transform.position);
			Assert.Equal(2, Count("BansheeHole(Clone)"));
			WaitUntil(() => GUIControl.currentState == 1, 5);
			WaitUntil(() => Count("MagicMissile(Clone)") > 0, 20);


			// The second form.
			Target("Banshee").SetDamage(1000);
			WaitUntil(() => Find<BansheeState2>() != null, 15);
			Assert.Null(Find<BansheeState1>());
			Assert.Equal(1, Count("Banshee2Background"));
			Assert.Equal(0, Count("Banshee1Background"));
			// Exactly one deny per cast, whichever it picked: an orb or a tray button.
			WaitUntil(() => Count("OrbDenyEffect(Clone)") + Count("GUIDenyEffect(Clone)") == 1, 10);
			Target("Banshee2(Clone)").SetDamage(700);
			WaitUntil(() => Count("SandWall(Clone)") > 0, 15);
			Target("Banshee2(Clone)").SetDamage(500);
			// Under a third of its health: the shield comes within a second.
			Commands.Wait(1);
			Assert.Equal(1, Count("UpperShield"));
			Target("Banshee2(Clone)").SetDamage(300);
			// While shielded, the 300 must not end the form. WaitUntil's minion kills then drop
			// the shield, and the last 300 ends it.
			Commands.Wait(4);
			Assert.NotNull(Find<BansheeState2>());
			WaitUntil(() => Count("UpperShield") == 0, 30);
			Target("Banshee2(Clone)").SetDamage(300);
			WaitUntil(() => Find<BansheeState3>() != null && Find<BansheeState2>() == null, 10);


			// The demon: its last meteor falls on the castle (the first form's missile took the first 10), then its hands
			// and head come; a hand's spell flies to the centre and strikes the castle. The head is in reach once both
			// hands are down. A third off the head spreads its wings, whose dark beams strike the castle, and dark missiles come.
			WaitUntil(() => CastleHP() < 90, 20);
			// Each strike in this fight takes 10: 90 after the first form's missile, 80 after the
			// meteor, 70 after the hand's spell.
			Assert.Equal(80, CastleHP());
			Assert.Equal(2, Count("BansheeLimb(Clone)"));
			WaitUntil(() => CastleHP() < 80, 10);
			Assert.Equal(70, CastleHP());
			var spell = Host.SceneObjects().Single(go => go.activeInHierarchy && go.name == "HandSpell(Clone)");
			// The spell is counted as reaching the centre when it lies within 3 units of x = 0.
			Assert.True(Mathf.Abs(spell.transform.position.x) <= 3);
			Assert.False(InReach("BansheeHead(Clone)", "N", 3));
			// ToList fixes the hands before the hits, which may take them out of the scene.
			foreach (var hand in Host.SceneObjects().Where(go => go.activeInHierarchy && go.name == "BansheeLimb(Clone)").ToList())
				hand.GetComponent<BansheeHealthControl>().SetDamage(200);
			Commands.Wait(1);
			Assert.True(InReach("BansheeHead(Clone)", "N", 3));
			Target("BansheeHead(Clone)").SetDamage(800);
			WaitUntil(() => CastleHP() < 70, 15);
			// 800 off the head gives state 2 (wings), 700 more gives state 3 (inferno), and the
			// last 500 kills it.
			Assert.Equal(2, Find<BansheeState3>().GetBansheeState());
			Target("BansheeHead(Clone)").SetDamage(700);
			WaitUntil(() => Count("DarkInferno(Clone)") > 0, 15);
			Assert.Equal(3, Find<BansheeState3>().GetBansheeState());
			WaitUntil(() => Count("DarkMissile(Clone)") > 0, 10);
			Target("BansheeHead(Clone)").SetDamage(500);
			WaitUntil(() => Find<BansheeState3>() == null, 10);
			Assert.Equal(0, GUIControl.currentState);
			Assert.True(ManageLevel.isGameWon);


			// The ghost: a tap shows the whole line, the next one goes on; after the last line, the storyboard.
			var text = Find<GhostTalking>().TextObject.GetComponent<TextMesh>();
			Commands.Wait(5);
			string[] lines = Find<GhostTalking>().CharacterText;
			for (int i = 0; i < lines.Length; i++)
			{
				// Each line takes two taps. The first completes the typing, so the line is checked
				// in full; the second moves on.
				Commands.Click(700, 600);
				Assert.Equal(lines[i], text.text);
				Commands.Click(700, 600);
			}
			Commands.Wait(3);
			// The whole scene sequence is checked, so any extra scene between the fight and the
			// storyboard fails the test.
			Assert.Equal(new[] { "KingdomFinal", "LoadingScreen", "StoryBoard" }, Host.LoadedScenes);
			Assert.Equal(1, Count("Final Storyboard(Clone)"));
			NoErrors();
		}

		// With no elementals and no defenses, the second form's deny finds the chosen tray empty and denies nothing.
		[Fact]
		public void DenyOfAnEmptyTrayDeniesNothing()
		{
			// Seed 2 makes the deny choose a tray. With other seeds the test checks nothing about
			// trays.
			UnityEngine.Random.InitState(2);	// with this seed the deny picks a tray, not an orb
			LoadKingdomLevel(51, 51);
			Commands.Wait(5);
			WaitUntil(() => GUIControl.currentState == 1, 5);
			Target("Banshee").SetDamage(1000);
			// Nothing is bought, so the tray the deny chooses is empty and no GUIDenyEffect may
			// appear.
			WaitUntil(() => Find<DenyControl>() != null, 25);
			Commands.Wait(1);
			Assert.Equal(0, Count("GUIDenyEffect(Clone)"));
			NoErrors();
		}
	}
}
