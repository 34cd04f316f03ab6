// A level's trays: walls and thorns bought from the defense tray, the fire and ice seals, the lightning spark and the
// elements dropped on the weapon orbs, played through the kingdom's builder, frames and input.
using System.Linq;
using GamePlayer;
using UnityEngine;
using Xunit;
using Host = UnityEngine.Player;

namespace Game.Tests
{
	public class TraysTests : GameTest
	{
		// The main camera ends zoomed out to 30 units: a point of the field on the screen.
		static Vector2 Screen(float x, float y) { return new Vector2(512 + x * 12.8f, 384 + y * 12.8f); }

		// Level 9 of Kingdom1 (no hazard, tutorial or banner), owning three items or fewer so that it starts by itself,
		// once the camera has zoomed out (mouseControl follows the pointer only then).
		static void StartLevel()
		{
			// The second number is the highest level reached; with both at 9 this is the level's
			// first play.
			LoadKingdomLevel(9, 9);
			Commands.Wait(3);
			// State 1 is the level playing; the tutorial tests show -1 while a tutorial holds and
			// 0 during the talk.
			Assert.Equal(1, GUIControl.currentState);
		}

		// Press a tray button where `show` printed it, hold it (the defense tray lets a button go after 0.3 s), carry
		// it over the field and let go; what it made starts in the next frame.
		static void DragTo(Vector2 button, Vector2 to, float hold = 0)
		{
			Commands.Drag(button.x, button.y, to.x, to.y, hold);
			Commands.Step(1);
		}

		static monsterControl[] Monsters()
		{
			// Only active objects count, so a monster whose object is switched off is left out.
			return Host.SceneObjects().Where(go => go.activeInHierarchy).Select(go => go.GetComponent<monsterControl>()).Where(m => m != null).ToArray();
		}

		// The level's first minion from a side (its waves send one from the east at 2 s and one from the west at 3 s).
		static monsterControl FirstMinion(string orientation)
		{
			// Single throws unless exactly one monster from that side is on the field, so call it
			// before a second one arrives.
			return Monsters().Single(m => m.monsterData.monsterOrientation == orientation);
		}

		// One more of the level's minions, put where a test needs it and set walking as monsterSpawner sets those it spawns.
		static monsterControl Minion(string orientation, float x, float y)
		{
			// The first active spawner whose name starts with "Waves"; First throws if there is
			// none.
			var spawner = Host.SceneObjects().Select(go => go.GetComponent<monsterSpawner>()).First(sp => sp != null && sp.gameObject.activeInHierarchy && sp.name.StartsWith("Waves"));
			var prefab = spawner.monstersInLevel.minion1;
			var minion = (GameObject)Object.Instantiate(prefab, new Vector3(x, y, -1), prefab.transform.rotation);
			spawner.setMonsterToSpawnData(minion, orientation);
			return minion.GetComponent<monsterControl>();
		}

		// With money the barricade, then the thorns, are held out of the tray and dropped on the east's middle
		// quadrant; the level's first minion from the east is hurt by the thorns, stops at the barricade and hits it
		// until it breaks, then walks on to the castle's wall and stays there hitting it. Two more barricades leave too
		// little money: the button is off and a drag makes nothing.
		[Fact]
		public void WallsAndThornsAreBoughtFromTheTray()
		{
			// Set before the level loads; ShownAt below expects both buttons in the tray.
			GUIControl.MaxBarricadeLevel = 1;
			GUIControl.MaxThornLevel = 1;
			StartLevel();
			Vector2 walls = ShownAt("Button_asset"), thorns = ShownAt("Button_asset", 1);
			// The 0.4 s hold is past the tray's 0.3 s, so the button lets go and the drag places
			// the barricade.
			DragTo(walls, Screen(LevelQuadrants.rect_middleDistance, 0), 0.4f);
			// Prices follow from these numbers: 100 - 20 (barricade) = 80, then - 25 (thorns) =
			// 55, then two more barricades: 55 - 40 = 15.
			Assert.Equal(80, MoneyControl.getMoney());
			// The middle distance on the east is quadrant 2 here; Single also checks that the drop
			// made exactly one object.
			var barricade = ObjectsInLevel.GetAllObjectsFrom("E", 2).Single().GetComponent<BarricadeControl>();
			DragTo(thorns, Screen(LevelQuadrants.rect_middleDistance, 0), 0.4f);
			Assert.Equal(55, MoneyControl.getMoney());
			Assert.NotNull(ThornsInLevel.GetThornsFrom("E", 1));

			var minion = FirstMinion("E");
			Commands.Wait(1.5f);
			float stoppedAt = minion.transform.position.x;
			// 1.5 s after the minion arrives it is held between 16 and 18 on x, short of the
			// castle.
			Assert.InRange(stoppedAt, 16, 18);
			Assert.True(barricade.GetHealth() < 30);
			Assert.True(minion.GetHP() < minion.monsterData.monsterHP);
			Commands.Wait(4.5f);
			Assert.Empty(ObjectsInLevel.GetAllObjectsFrom("E", 2));
			Commands.Wait(1);
			// East minions walk towards x = 0, so a fall of more than a unit means it moved on.
			Assert.True(minion.transform.position.x < stoppedAt - 1);

			DragTo(walls, Screen(LevelQuadrants.diag_middleDistance, LevelQuadrants.diag_middleDistance), 0.4f);
			DragTo(walls, Screen(LevelQuadrants.diag_middleDistance, -LevelQuadrants.diag_middleDistance), 0.4f);
			Assert.Equal(15, MoneyControl.getMoney());
			// The rightmost active Button_asset; with 15 left and a barricade at 20 it is drawn
			// off.
			var button = Host.SceneObjects().Where(go => go.name == "Button_asset" && go.activeInHierarchy).OrderBy(go => -go.transform.position.x).First();
			Assert.False(button.renderer.enabled);
			DragTo(walls, Screen(-LevelQuadrants.diag_middleDistance, LevelQuadrants.diag_middleDistance), 0.4f);
			// Money unchanged and nothing in the north-west: a drag with too little money places
			// nothing.
			Assert.Equal(15, MoneyControl.getMoney());
			Assert.Empty(ObjectsInLevel.GetAllObjectsFrom("NW", 2));

			// At the wall, as the minions with no barricade; the others are killed (as the orbs would) so that the hit is
			// its own.
			var castle = ObjectsInLevel.GetCastle().GetComponent<castleControl>();
			Commands.Wait(1);
			// State 2 with the castle as target is the minion hitting the wall; 3 to 5 on x is the
			// wall's edge.
			Assert.Equal(2, minion.monsterData.monsterState);
			Assert.Equal(castle.gameObject, minion.monsterTarget);
			Assert.InRange(minion.transform.position.x, 3, 5);
			foreach (var other in Monsters().Where(m => m != minion)) other.setDamage(10000);
			float hp = castle.currentHP;
			// 1.6 s gives the minion time for at least one hit.
			Commands.Wait(1.6f);
			Assert.True(castle.currentHP < hp);
			Assert.InRange(minion.transform.position.x, 3, 5);
			NoErrors();
		}

		static GameObject[] With<T>() where T : Component
		{
			return Host.SceneObjects().Where(go => go.GetComponent<T>() != null).ToArray();
		}

		// The fire seal dragged to the east's inner quadrant costs its price; the ice seal dropped on the same
		// quadrant is refused (UsedDefenses) and costs nothing, and once its short cooldown is over it is dropped on the
		// west. The level's first minion from the east is hit by the fire seal and keeps burning; the one from the west
		// slows down over the ice seal.
		[Fact]
		public void SealsBurnAndSlowTheMonstersOfTheirQuadrant()
		{
			GUIControl.MaxFireSpell = 1;
			GUIControl.MaxIceSpell = 1;
			StartLevel();
			Vector2 fire = ShownAt("ActiveIcon"), ice = ShownAt("ActiveIcon", 1);
			DragTo(fire, Screen(LevelQuadrants.rect_innerDistance, 0), 0.4f);
			// 100 - 30 = 70: the fire seal costs 30.
			Assert.Equal(70, MoneyControl.getMoney());
			Assert.Equal(new Vector3(9.2f, 0, -0.2f), With<FireSpellControl>().Single().transform.position);
			DragTo(ice, Screen(LevelQuadrants.rect_innerDistance, 0), 0.4f);
			// A refused drop leaves the money as it was: still 70.
			Assert.Equal(70, MoneyControl.getMoney());
			Assert.Empty(With<IceSpellControl>());

			// 1.2 s outlasts the ice seal's cooldown, so the next drop is accepted.
			Commands.Wait(1.2f);
			DragTo(ice, Screen(-LevelQuadrants.rect_innerDistance, 0), 0.4f);
			// 70 - 30 = 40: the ice seal costs the same.
			Assert.Equal(40, MoneyControl.getMoney());
			var west = FirstMinion("W");
			float x = west.transform.position.x;
			Commands.Wait(0.5f);
			// Speed before the ice: x moved in 0.5 s. West minions walk towards +x, so the number
			// is positive.
			float before = west.transform.position.x - x;

			var east = FirstMinion("E");
			Commands.Wait(1);
			float hit = east.GetHP();
			Assert.True(hit <= east.monsterData.monsterHP - 10);
			Commands.Wait(2);
			Assert.True(east.GetHP() < hit);

			x = west.transform.position.x;
			Commands.Wait(0.5f);
			float after = west.transform.position.x - x;
			// Slowed means less than 70% of the distance covered in an equal 0.5 s.
			Assert.True(after < before * 0.7f);
			Assert.True(west.GetHP() < west.monsterData.monsterHP);

			// Three more minions come on each seal at once, more than the charges it has left: each seal hits them.
			var more = new[] { Minion("E", 13, 0.5f), Minion("E", 13, -0.5f), Minion("E", 13, 0), Minion("W", -13, 0.5f), Minion("W", -13, -0.5f), Minion("W", -13, 0) };
			Commands.Wait(2);
			Assert.All(more, m => Assert.True(m.GetHP() < m.monsterData.monsterHP));
			NoErrors();
		}

		// Pressing the lightning icon buys a spark that follows the pointer; held over three minions close together
		// on the south-east it strikes the nearest and chains to the two others, stunning them where they stand; a
		// minion farther out is left alone. Letting go removes the spark.
		[Fact]
		public void LightningSparkStunsAChainOfMonsters()
		{
			GUIControl.MaxLightningSpell = 1;
			StartLevel();
			// The second and third are about 1.4 and 1.8 units from the first; `away` is about 5.7
			// units off, beyond the chain.
			var first = Minion("SE", 15, -15);
			var second = Minion("SE", 16, -14);
			var third = Minion("SE", 14, -16.5f);
			var away = Minion("SE", 19, -19);
			Commands.Wait(1);

			Vector2 icon = ShownAt("ActiveIcon");
			Host.SetMouse(icon.x, icon.y);
			Host.SetButton(0, true);
			// Pressing the icon buys the spark in that frame: 100 - 40 = 60.
			Commands.Step(1);
			Assert.Equal(60, MoneyControl.getMoney());
			// Taken from the first minion's position now, after a second of walking.
			Vector2 over = Screen(first.transform.position.x, first.transform.position.y);
			Host.SetMouse(over.x, over.y);
			Commands.Wait(0.6f);
			Host.SetButton(0, false);
			Commands.Step(2);
			Assert.Empty(With<LightningSpellControl>());

			float full = first.monsterData.monsterHP;
			// The struck minion loses 20, each one chained to loses 10, and the one farther out
			// keeps full health.
			Assert.Equal(new[] { full - 20, full - 10, full - 10, full }, new[] { first.GetHP(), second.GetHP(), third.GetHP(), away.GetHP() });
			Assert.Equal(new[] { true, true, true, false }, new[] { first, second, third, away }.Select(m => m.IsMonsterStunned()).ToArray());
			float stunnedAt = first.transform.position.x;
			float awayAt = away.transform.position.x;
			Commands.Wait(1);
			// In 1 s a stunned minion stays within 0.15 of where it stood, while `away` walks more
			// than a unit.
			Assert.InRange(first.transform.position.x, stunnedAt - 0.15f, stunnedAt + 0.15f);
			Assert.True(away.transform.position.x < awayAt - 1);
			NoErrors();
		}

		static GameObject Active(string name)
		{
			return Host.SceneObjects().Single(go => go.name == name && go.activeInHierarchy);
		}

		// Fire dragged from the elemental tray onto the arrow orb (north) adds its effect to that orb and starts the
		// button's cooldown, so a second drag does nothing; light dropped on the mage orb (south) strikes the monsters
		// of its lane.
		[Fact]
		public void ElementDroppedOnAnOrbAddsItsEffect()
		{
			GUIControl.MaxFireLevel = 1;
			GUIControl.MaxLightLevel = 1;
			StartLevel();
			var arrow = Active("ArrowOrb(Clone)").GetComponent<weaponOrb>();
			var mage = Active("MageOrb(Clone)").GetComponent<weaponOrb>();
			Vector2 fire = ShownAt("ButtonMesh"), light = ShownAt("ButtonMesh", 1);
			// No hold: the elemental tray takes a plain drag.
			DragTo(fire, ShownAt("ArrowOrb(Clone)"));
			Assert.Equal(WeaponAttack.EffectType.Fire, arrow.weaponAttack.effectKind);
			Assert.Equal(2, arrow.weaponAttack.damageAddition);
			Assert.Single(Host.SceneObjects(), go => go.name == "CooldownIndicator" && go.activeInHierarchy);
			DragTo(fire, ShownAt("MageOrb(Clone)"));
			// Fire's cooldown is running, so this second drag leaves the mage orb with no effect.
			Assert.Equal(WeaponAttack.EffectType.None, mage.weaponAttack.effectKind);

			var minion = Minion("S", 0, -24);
			// The light button is not held back by fire's cooldown: each button has its own.
			DragTo(light, ShownAt("MageOrb(Clone)"));
			Assert.NotNull(mage.GetComponent<LightOrbModifier>());
			Commands.Wait(3);
			Assert.NotNull(minion.GetComponent<LightMonsterModifier>());
			Assert.True(minion.GetHP() < minion.monsterData.monsterHP);
			NoErrors();
		}
	}
}
