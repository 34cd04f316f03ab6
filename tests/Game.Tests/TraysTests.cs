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

		// Level 8 of Kingdom1, owning three items or fewer so that it starts by itself, once the camera has zoomed out
		// (mouseControl follows the pointer only then).
		static void StartLevel()
		{
			GUIControl.levelToLoad = 8;
			GUIControl.highestLevelLoaded = 8;
			GUIControl.sceneToLoad = "Kingdom1";
			Host.LoadScene("Kingdom1");
			Commands.Wait(3);
			Assert.Equal(1, GUIControl.currentState);
		}

		// Press a tray button, hold it (the defense tray lets a button go after 0.3 s), carry it over the field, stay
		// there a moment and let go.
		static void DragTo(float x, float y, Vector2 to, float hold)
		{
			Host.SetMouse(x, y);
			Host.SetButton(0, true);
			Commands.Step(1);
			Commands.Wait(hold);
			Host.SetMouse(to.x, to.y);
			Commands.Step(3);
			Host.SetButton(0, false);
			Commands.Step(2);
		}

		// The plainest monster, as monsterSpawner sets one walking in from a side (the real ones are issue 6's, not
		// built yet): monsterControl with its data, its shape and health bars.
		static monsterControl Monster(string orientation, Vector3 at, float hp, float speed)
		{
			var go = Build.Object("Monster", at);
			go.AddComponent<BoxCollider>();
			var shape = Build.Sprite("Shape", at, new Vector3(2, 2, 1), go.transform, false);
			shape.tag = "shape";
			var atlas = new Material();
			Build.Script<animationControl>(shape, a => { a.atlas1 = atlas; a.atlas2 = atlas; a.atlas3 = atlas; a.framesPerSecond = 8; a.atlasTileX = 8; a.atlasTileY = 8; });
			var bar = Build.Sprite("GUI_hp_blue_small_mesh", at, new Vector3(1, 0.2f, 1), go.transform, false);
			bar.tag = "hpBar";
			var green = Build.Sprite("GUI_hp_green_small_mesh", at, new Vector3(1, 0.2f, 1), go.transform, false);
			foreach (var name in new[] { "particles_Blood_Animated", "particles_Blood_Floor" })
			{
				var blood = Build.Sprite(name, at, Vector3.one, go.transform, false);
				blood.AddComponent<ParticleSystem>();
			}
			var number = Build.Text("DamageNumber", Vector3.zero, "");
			Build.Script<GenericAnimations>(number);
			Build.Script<DestroyAfterTime>(number, d => d.SecondsToDestroy = 1);
			var monster = Build.Script<monsterControl>(go, m =>
			{
				m.monsterData = new MonsterData();
				m.monsterData.monsterHP = hp;
				m.monsterData.mov = speed;
				m.monsterData.attackRange = 2;
				m.monsterData.monsterAttackDelay = 1;
				m.monsterData.monsterAttack = 10;
				m.monsterEffect = new MonsterEffect();
				m.monsterSound = new MonsterSound();
				m.monsterHPBarRed = green;
				m.DamageNumbers = Build.Prefab(number);
			});
			monster.monsterData.setPosition(3);
			monster.monsterData.setOrigin(orientation);
			monster.monsterData.monsterState = 1;
			return monster;
		}

		// J26: with money the barricade and the thorns are held out of the tray and dropped on the east side; a monster
		// coming from the east is hurt by the thorns, stops at the barricade and hits it until it breaks, then walks
		// on. With too little money the barricade's button is off and a drag makes nothing.
		[Fact]
		public void WallsAndThornsAreBoughtFromTheTray()
		{
			GUIControl.MaxBarricadeLevel = 1;
			GUIControl.MaxThornLevel = 1;
			StartLevel();
			DragTo(880, 32, Screen(15.3f, 0), 0.4f);
			Assert.Equal(80, MoneyControl.getMoney());
			var barricade = ObjectsInLevel.GetAllObjectsFrom("E", 2).Single().GetComponent<BarricadeControl>();
			DragTo(842, 32, Screen(21.6f, 0), 0.4f);
			Assert.Equal(55, MoneyControl.getMoney());
			Assert.NotNull(ThornsInLevel.GetThornsFrom("E", 2));

			var monster = Monster("E", new Vector3(25, 0, -1), 200, 2);
			Commands.Wait(6);
			Assert.True(monster.GetHP() < 200);
			Assert.True(barricade.GetHealth() < 30);
			float stoppedAt = monster.transform.position.x;
			Assert.InRange(stoppedAt, 16, 18);
			Commands.Wait(3);
			Assert.Empty(ObjectsInLevel.GetAllObjectsFrom("E", 2));
			Commands.Wait(1);
			Assert.True(monster.transform.position.x < stoppedAt - 1);

			MoneyControl.setMoney(10);
			Commands.Step(1);
			var button = Host.SceneObjects().Where(go => go.name == "Button_asset" && go.activeInHierarchy).OrderBy(go => -go.transform.position.x).First();
			Assert.False(button.renderer.enabled);
			DragTo(880, 32, Screen(-15.3f, 0), 0.4f);
			Assert.Equal(10, MoneyControl.getMoney());
			Assert.Empty(ObjectsInLevel.GetAllObjectsFrom("W", 2));
			NoErrors();
		}

		static GameObject[] With<T>() where T : Component
		{
			return Host.SceneObjects().Where(go => go.GetComponent<T>() != null).ToArray();
		}

		// J27: the fire seal dragged to the east's inner quadrant costs its price; the ice seal dropped on the same
		// quadrant is refused (UsedDefenses) and costs nothing. A monster walking over the fire seal is hit, then keeps
		// burning; the ice seal on the west slows the monster that walks over it.
		[Fact]
		public void SealsBurnAndSlowTheMonstersOfTheirQuadrant()
		{
			GUIControl.MaxFireSpell = 1;
			GUIControl.MaxIceSpell = 1;
			StartLevel();
			DragTo(880, 32, Screen(9.2f, 0), 0.4f);
			Assert.Equal(70, MoneyControl.getMoney());
			Assert.Equal(new Vector3(9.2f, 0, -0.2f), With<FireSpellControl>().Single().transform.position);
			DragTo(830, 32, Screen(9.2f, 0), 0.4f);
			Assert.Equal(70, MoneyControl.getMoney());
			Assert.Empty(With<IceSpellControl>());

			var burning = Monster("E", new Vector3(13, 0, -1), 200, 0.8f);
			Commands.Wait(2.5f);
			float hit = burning.GetHP();
			Assert.True(hit <= 190);
			Commands.Wait(2);
			Assert.True(burning.GetHP() < hit);

			DragTo(830, 32, Screen(-9.2f, 0), 0.4f);
			Assert.Equal(40, MoneyControl.getMoney());
			var slowed = Monster("W", new Vector3(-14, 0, -1), 200, 2);
			Commands.Wait(0.2f);
			float x = slowed.transform.position.x;
			Commands.Wait(0.5f);
			float before = slowed.transform.position.x - x;
			Commands.Wait(2);
			x = slowed.transform.position.x;
			Commands.Wait(0.5f);
			float after = slowed.transform.position.x - x;
			Assert.True(after < before * 0.7f);
			Assert.True(slowed.GetHP() < 200);
			NoErrors();
		}

		// J28: pressing the lightning icon buys a spark that follows the pointer; held over three monsters close together
		// on the east it strikes the nearest and chains to the two others, stunning them where they stand; a monster
		// farther out is left alone. Letting go removes the spark.
		[Fact]
		public void LightningSparkStunsAChainOfMonsters()
		{
			GUIControl.MaxLightningSpell = 1;
			StartLevel();
			var first = Monster("E", new Vector3(14, 0, -1), 100, 0.5f);
			var second = Monster("E", new Vector3(15, 1.5f, -1), 100, 0.5f);
			var third = Monster("E", new Vector3(16, -1.5f, -1), 100, 0.5f);
			var away = Monster("E", new Vector3(23, 0, -1), 100, 0.5f);
			Commands.Wait(1);

			Host.SetMouse(880, 32);
			Host.SetButton(0, true);
			Commands.Step(1);
			Assert.Equal(60, MoneyControl.getMoney());
			Host.SetMouse(Screen(14, 0).x, Screen(14, 0).y);
			Commands.Wait(0.6f);
			Host.SetButton(0, false);
			Commands.Step(2);
			Assert.Empty(With<LightningSpellControl>());

			Assert.Equal(new[] { 80f, 90f, 90f, 100f }, new[] { first.GetHP(), second.GetHP(), third.GetHP(), away.GetHP() });
			Assert.Equal(new[] { true, true, true, false }, new[] { first, second, third, away }.Select(m => m.IsMonsterStunned()).ToArray());
			float x = first.transform.position.x;
			Commands.Wait(1);
			Assert.InRange(first.transform.position.x, x - 0.15f, x + 0.15f);
			Assert.True(away.transform.position.x < 22.8f);
			NoErrors();
		}

		static GameObject Active(string name)
		{
			return Host.SceneObjects().Single(go => go.name == name && go.activeInHierarchy);
		}

		// J29: fire dragged from the elemental tray onto the arrow orb (north) adds its effect to that orb and starts the
		// button's cooldown, so a second drag does nothing; light dropped on the mage orb (south) strikes the monsters
		// of its lane (10, and they take 1.2 times the damage while lit).
		[Fact]
		public void ElementDroppedOnAnOrbAddsItsEffect()
		{
			GUIControl.MaxFireLevel = 1;
			GUIControl.MaxLightLevel = 1;
			StartLevel();
			var arrow = Active("ArrowOrb(Clone)").GetComponent<weaponOrb>();
			var mage = Active("MageOrb(Clone)").GetComponent<weaponOrb>();
			DragTo(145, 32, Screen(0, 4.5f), 0);
			Assert.Equal(WeaponAttack.EffectType.Fire, arrow.weaponAttack.effectKind);
			Assert.Equal(2, arrow.weaponAttack.damageAddition);
			Assert.Single(Host.SceneObjects().Where(go => go.name == "CooldownIndicator" && go.activeInHierarchy));
			DragTo(145, 32, Screen(0, -4.5f), 0);
			Assert.Equal(WeaponAttack.EffectType.None, mage.weaponAttack.effectKind);

			var monster = Monster("S", new Vector3(0, -23, -1), 100, 0.3f);
			DragTo(182, 32, Screen(0, -4.5f), 0);
			Assert.NotNull(mage.GetComponent<LightOrbModifier>());
			Commands.Wait(3);
			Assert.Equal(100 - 10 * 1.2f, monster.GetHP());
			Assert.NotNull(monster.GetComponent<LightMonsterModifier>());
			NoErrors();
		}
	}
}
