// The kingdom scene's summons, hazards and info bar: the tiger's cage on level 6 and the
// dragon's egg on level 16 (children of their level objects, so that levelManager.SetStartElements starts the
// level with them), the tiger and dragon prefabs with their tray icons (TigerSummonIcon, DragonSummonIcon),
// the hazards of the levels that have them (forests, hell spikes, mountains, sand mountains, rotting ground),
// the tundra aura the ice bear leaves, and the info bar (InfoBarControl).
using UnityEngine;

namespace GamePlayer
{
	static partial class Scenes
	{
		// Prefabs the tests (and the bosses' parts) may clone: a goblin minion (the waves' kind) and the ice bear's tundra aura.
		public static GameObject SummonsMonster;
		/// <summary>
		/// Cached so that the cage, the egg and the tray icons share one tiger prefab and one
		/// dragon prefab.
		/// </summary>
		static GameObject tigerPrefab;
		static GameObject dragonPrefab;

		/// <summary>
		/// Every level goes through AddHazards; only levels 6 and 16 add a summon's starting place.
		/// </summary>
		static partial void AddLevelSummons(KingdomScene scene, GameObject level, int levelNumber)
		{
			if (levelNumber == 6) TigerCage(level.transform);
			if (levelNumber == 16) DragonEgg(level.transform);
			AddHazards(scene, levelNumber);
		}

		// The tray icons of the tiger (12) and the dragon (13): they show the summon's health and claw, select it
		// by their own collider and send it where the next tap lands; the tray's button parts are not theirs.
		static partial void AddSummonDefense(GameObject icon, GameObject defense, int index)
		{
			// Icons other than the tiger's and the dragon's are left as they are.
			if (index != 12 && index != 13) return;
			// The children are copied to a list first, because reparenting them while iterating
			// the transform would change what the loop walks over.
			var parts = new System.Collections.Generic.List<Transform>();
			foreach (Transform child in icon.transform) parts.Add(child);
			foreach (Transform child in parts)
			{
				// Each old child is detached and turned into a prefab, so the icon keeps only the
				// parts made below.
				child.parent = null;
				Build.Prefab(child.gameObject);
			}
			// The collider matches the 3 x 3 health circle.
			icon.AddComponent<BoxCollider>().size = new Vector3(3, 3, 1);
			// Circle, mask and claw step forward on z by 0.1 each (0, -0.1, -0.2), so they stack
			// in that order.
			var circle = Build.Sprite("HpCircle", Vector3.zero, new Vector3(3, 3, 1), icon.transform, false);
			var mask = Build.Sprite("HpMask", new Vector3(0, 0, -0.1f), new Vector3(3, 3, 1), icon.transform, false);
			var claw = Build.Sprite("ClawIcon", new Vector3(0, 0, -0.2f), new Vector3(2, 2, 1), icon.transform, false);
			if (index == 12)
			{
				Build.Script<TigerSummonIcon>(icon, t =>
				{
					t.TigerToSummon = TigerPrefab();
					t.TigerHpCircle = circle;
					t.TigerHpMask = mask;
					t.TigerClawIcon = claw;
					t.TigerHealthyColor = Color.green;
					t.TigerHurtColor = Color.yellow;
					t.TigerDyingColor = Color.red;
				});
			}
			else
			{
				Build.Script<DragonSummonIcon>(icon, d =>
				{
					d.DragonToSummon = DragonPrefab();
					d.DragonHpCircle = circle;
					d.DragonHpMask = mask;
					d.DragonClawIcon = claw;
					d.DragonHealthyColor = Color.green;
					d.DragonHurtColor = Color.yellow;
					d.DragonDyingColor = Color.red;
				});
			}
		}

		static partial void AddKingdomSummons(KingdomScene scene)
		{
			// Reassigning this field replaces the prefab that the tests and the bosses' parts
			// clone.
			SummonsMonster = Minion("MinionGoblin", 200, 10, 1.5f, 10);
			InfoBar();
		}

		/// <summary>
		/// Every part made here starts inactive.
		/// </summary>
		static GameObject Hidden(string name, Transform parent, Vector3 scale)
		{
			var go = Build.Sprite(name, Vector3.zero, scale, parent, false);
			go.SetActive(false);
			return go;
		}

		/// <summary>
		/// This is not LateBosses' Effect(string, Transform, float). This one is unparented,
		/// becomes a prefab and is destroyed after the given seconds.
		/// </summary>
		static GameObject Effect(string name, float seconds)
		{
			var go = Build.Sprite(name, Vector3.zero, new Vector3(2, 2, 1), null, false);
			Build.Script<DestroyAfterTime>(go, d => d.SecondsToDestroy = seconds);
			return Build.Prefab(go);
		}

		// A sprite sheet mesh (animationControl reads its three atlases, 8 x 8 frames).
		static GameObject Sheet(string name, Vector3 position, float size, Transform parent)
		{
			// 8 x 8 tiles make 64 frames per atlas, played at 10 a second. All three atlases start
			// as plain white.
			var go = Build.Sprite(name, position, new Vector3(size, size, 1), parent, false);
			Build.Script<animationControl>(go, a =>
			{
				a.framesPerSecond = 10;
				a.atlas1 = Colour(Color.white);
				a.atlas2 = Colour(Color.white);
				a.atlas3 = Colour(Color.white);
				a.atlasTileX = 8;
				a.atlasTileY = 8;
				a.walkAnimationEnd = 8;
			});
			return go;
		}

		static SoundControl Grunts(GameObject go)
		{
			return Build.Script<SoundControl>(go, s => s.SoundList = new AudioClip[0]);
		}

		static SummonTigerContents TigerLevel(int level)
		{
			var c = new SummonTigerContents();
			// Level 1 gives 250 health, 25 attack, 40 special and 2 healing a second, the prefab's
			// own values. Level 5 gives 450, 45, 80 and 10.
			c.HealthPoints = 200 + 50 * level;
			c.Attack = 20 + 5 * level;
			c.AttackDelay = 1;
			c.MaxMonstersToAttack = 1;
			c.AttackDistance = 6;	// from a side's inner quadrant (9.2 out) to a monster at the castle's wall (4.4 out)
			c.Speed = 6;
			c.RespawnTime = 10;
			c.SpecialAttack = 30 + 10 * level;
			c.SpecialAttackRadius = 6;
			c.SpecialAttackCooldown = 6;
			c.SpecialAttackStunTime = 2;
			c.SpecialAttackMaxMonsters = 3;
			c.IdleHealPerSecond = 2 * level;
			return c;
		}

		// The tiger: the root (tag summon) walks and fights; three direction meshes and the appear mesh show it.
		static GameObject TigerPrefab()
		{
			// Unity's null test is also true for a destroyed object, so if the cached prefab has
			// been destroyed it is built again.
			if (tigerPrefab != null) return tigerPrefab;
			var tiger = Build.Object("TigerSummon", Vector3.zero);
			tiger.tag = "summon";
			var t = tiger.transform;
			var appear = Sheet("TigerAppearMesh", new Vector3(0, 1, 0), 3, t);
			var mesh1 = Sheet("TigerMesh1", new Vector3(0, 1, 0), 3, t);
			var mesh2 = Sheet("TigerMesh2", new Vector3(0, 1, 0), 3, t);
			var mesh3 = Sheet("TigerMesh3", new Vector3(0, 1, 0), 3, t);
			var body = Build.Object("TigerCollider", Vector3.zero, t);
			body.AddComponent<BoxCollider>().size = new Vector3(3, 3, 1);
			var special = Effect("TigerClawStrike", 3);
			Build.Script<SummonSpecialAttack>(special);
			Build.Script<healthControl>(tiger, h => h.healthPoints = 250);
			Build.Script<SummonMonster>(tiger, s =>
			{
				s.Attack = 25;
				s.AttackDelay = 1;
				s.MaxMonstersToAttack = 1;
				s.AttackDistance = 6;
				s.Speed = 6;
				s.RespawnTime = 10;
				s.SpawnEffect = Hidden("TigerSpawnEffect", t, new Vector3(3, 3, 1));
				s.DieEffect = Hidden("TigerDieEffect", t, new Vector3(3, 3, 1));
				s.SpawnSelection = Hidden("TigerSelection", t, new Vector3(4, 2, 1));
				s.SelectedSummonLight = Hidden("TigerSelectedLight", t, new Vector3(4, 4, 1));
				s.SummonAppearMesh = appear.transform;
				s.SummonMesh1 = mesh1.transform;
				s.SummonMesh2 = mesh2.transform;
				s.SummonMesh3 = mesh3.transform;
				s.SummonCollider = body;
				s.RedBar = Hidden("TigerRedBar", t, new Vector3(2, 0.2f, 1));
				s.GreenBar = Hidden("TigerGreenBar", t, new Vector3(2, 0.2f, 1)).transform;
				s.IdleStartHealingTime = 3;
				s.IdleHealPerSecond = 2;
				s.DestinationParticles = Effect("TigerDestination", 1);
			});
			Build.Script<SpecialSkill>(tiger, k =>
			{
				k.Attack = 40;
				k.AttackRadius = 6;
				k.AttackCooldown = 6;
				k.AttackEffects = special;
				k.StunTime = 2;
				k.MaxMonstersToAttack = 3;
			});
			Build.Script<TigerSummonLevelControl>(tiger, l =>
			{
				l.Level1 = TigerLevel(1); l.Level2 = TigerLevel(2); l.Level3 = TigerLevel(3);
				l.Level4 = TigerLevel(4); l.Level5 = TigerLevel(5);
			});
			Grunts(tiger);
			tigerPrefab = Build.Prefab(tiger);
			return tigerPrefab;
		}

		// Level 6: the cage on the south road; the orbs break it (fire twice as hard) and the tiger inside is found.
		static void TigerCage(Transform level)
		{
			var cage = Build.Object("TigerCage", Vector3.zero, level);
			var healthy = Build.Sprite("HealthyLogs", Vector3.zero, new Vector3(4, 4, 1), cage.transform, false);
			healthy.AddComponent<Animation>();
			// Only the healthy logs show at the start; the damaged ones begin hidden.
			var damaged = Hidden("DamagedLogs", cage.transform, new Vector3(4, 4, 1));
			damaged.AddComponent<Animation>();
			Build.Script<healthControl>(cage, h => h.healthPoints = 100);
			Build.Script<CageControl>(cage, c =>
			{
				c.TigerSummon = TigerPrefab();
				// The cage sits on the south road at position 2.
				c.Orientation = "S";
				c.Position = 2;
				// Fire damage counts double against the cage's 100 health.
				c.FireWeaknessMultiplier = 2;
				c.HealthyLogs = healthy;
				c.HealthyListOfAnimatedParts = new[] { healthy };
				c.DamagedLogs = damaged;
				c.DamagedListOfAnimatedParts = new[] { damaged };
				c.ChangeStateParticles = Hidden("CageChangeState", cage.transform, new Vector3(4, 4, 1));
				c.BurningParticles = Hidden("CageBurning", cage.transform, new Vector3(4, 4, 1));
			});
		}

		static SummonDragonContents DragonLevel(int level)
		{
			var c = new SummonDragonContents();
			// Level 1 gives 350 health, 25 attack, 70 comet, 4 burn a second and 2 healing, the
			// prefab's own values. Level 5 gives 550, 45, 110, 8 and 10.
			c.HealthPoints = 300 + 50 * level;
			c.GeneralAttack = 20 + 5 * level;
			c.GeneralAttackDelay = 1.5f;
			c.GeneralAttackDistance = 12;
			c.CometAttack = 60 + 10 * level;
			c.CometAttackDelay = 10;
			c.CometAttackRange = 20;
			c.MaxFlamePaths = 2;
			c.Speed = 8;
			c.RespawnTime = 12;
			c.BurnDamagePerSecond = 3 + level;
			c.BurnTime = 3;
			c.IdleHealPerSecond = 2 * level;
			return c;
		}

		// What the dragon throws: a projectile (weaponControl) that flies to the first monster of a quadrant.
		static GameObject DragonProjectile(string name, float speed)
		{
			// Both the fire ball (speed 20) and the comet (speed 30) are built here; only the
			// speed differs.
			var go = Build.Object(name, Vector3.zero);
			Build.Sprite(name + "Mesh", Vector3.zero, new Vector3(1.5f, 1.5f, 1), go.transform, false);
			Build.Script<weaponControl>(go, w =>
			{
				w.weaponData = new WeaponData();
				w.weaponData.speed = speed;
				w.weaponData.attackQuantity = 1;
				w.weaponData.usesMany = false;
			});
			return Build.Prefab(go);
		}

		// The dragon: the root (tag summon) flies and fights; two direction meshes and the spawn mesh show it.
		static GameObject DragonPrefab()
		{
			// Cached like the tiger, so later calls return the same prefab.
			if (dragonPrefab != null) return dragonPrefab;
			var dragon = Build.Object("DragonSummon", Vector3.zero);
			dragon.tag = "summon";
			var t = dragon.transform;
			var mesh1 = Sheet("DragonMesh1", Vector3.zero, 4, t);
			var mesh2 = Sheet("DragonMesh2", Vector3.zero, 4, t);
			var spawn = Sheet("DragonSpawnMesh", Vector3.zero, 4, t);
			var body = Build.Object("DragonCollider", Vector3.zero, t);
			body.AddComponent<BoxCollider>().size = new Vector3(4, 4, 1);
			var flame = Effect("FlamePath", 3);
			Build.Script<healthControl>(dragon, h => h.healthPoints = 350);
			Build.Script<DragonSummonControl>(dragon, d =>
			{
				d.SpawnEffect = Hidden("DragonSpawnEffect", t, new Vector3(4, 4, 1));
				d.DieEffect = Hidden("DragonDieEffect", t, new Vector3(4, 4, 1));
				d.Selector = Hidden("DragonSelector", t, new Vector3(5, 2, 1));
				d.SelectedSummonLight = Hidden("DragonSelectedLight", t, new Vector3(5, 5, 1));
				d.DragonMesh1 = mesh1;
				d.DragonMesh2 = mesh2;
				d.DragonSpawnMesh = spawn;
				d.DragonCollider = body;
				d.GeneralAttackData = new DragonGeneralAttack();
				d.GeneralAttackData.FireBall = DragonProjectile("DragonFireBall", 20);
				d.GeneralAttackData.Attack = 25;
				d.GeneralAttackData.AttackDelay = 1.5f;
				d.GeneralAttackData.AttackDistance = 12;
				d.SpecialAttackData = new DragonSpecialAttack();
				d.SpecialAttackData.FireComet = DragonProjectile("DragonFireComet", 30);
				d.SpecialAttackData.FireCometAttack = 70;
				d.SpecialAttackData.FireCometDelay = 10;
				d.SpecialAttackData.FireCometRange = 20;
				d.SpecialAttackData.FlamePath = flame;
				d.SpecialAttackData.MaxFlamePaths = 2;
				d.Speed = 8;
				d.RespawnTime = 12;
				d.BurnDamagePerSecond = 4;
				d.BurnTime = 3;
				d.BurnParticles = Effect("DragonBurn", 3);
				d.IdleStartHealingTime = 3;
				d.IdleHealPerSecond = 2;
				d.DestinationParticles = Effect("DragonDestination", 1);
			});
			Build.Script<DragonSummonLevelControl>(dragon, l =>
			{
				l.Level1 = DragonLevel(1); l.Level2 = DragonLevel(2); l.Level3 = DragonLevel(3);
				l.Level4 = DragonLevel(4); l.Level5 = DragonLevel(5);
			});
			Grunts(dragon);
			dragonPrefab = Build.Prefab(dragon);
			return dragonPrefab;
		}

		// Level 16: the egg on the north road; only sword-type hits (type 1) crack it, and the dragon hatches.
		static void DragonEgg(Transform level)
		{
			var egg = Build.Object("DragonEgg", Vector3.zero, level);
			var mesh = Sheet("EggMesh", new Vector3(0, 1, -0.1f), 3, egg.transform);
			// The egg's sheet uses a walk end of 1 instead of the 8 that every other sheet gets.
			mesh.GetComponent<animationControl>().walkAnimationEnd = 1;
			Build.Script<healthControl>(egg, h => h.healthPoints = 120);
			Build.Script<EggControl>(egg, e =>
			{
				e.DragonSummon = DragonPrefab();
				e.Orientation = "N";
				e.Position = 2;
				e.EggMesh = mesh;
				e.ChangeStateParticles = Hidden("EggChangeState", egg.transform, new Vector3(3, 3, 1));
				e.BreakParticles = Hidden("EggBreak", egg.transform, new Vector3(4, 4, 1));
			});
		}

		// The levels with hazards: forests slow (levels 8 and 27), mountains block (13 and 33), rotting ground
		// hurts defenses (18), sand mountains rise and fall (36), hell spikes heal monsters (46 and 48).
		static void AddHazards(KingdomScene scene, int n)
		{
			// Level numbers are padded to two digits: 8 gives Forest08 and 27 gives Forest27.
			string number = (n < 10 ? "0" : "") + n;
			// Stays null on a level without a hazard, so nothing is built or turned off.
			GameObject piece = null;
			if (n == 8 || n == 27)
			{
				piece = Build.Object("Forest" + number, Vector3.zero, scene.GameControl.transform);
				Build.Script<ForestGenerator>(piece, f =>
				{
					f.ForestPrefab = ForestPrefab();
					f.ForestOrientations = new[] { "E", "NW" };
					f.ForestPositions = new[] { 3, 2 };
				});
			}
			else if (n == 13 || n == 33)
			{
				piece = Build.Object("Mountains" + number, Vector3.zero, scene.GameControl.transform);
				Build.Script<MountainGenerator>(piece, m =>
				{
					m.MountainPrefab = MountainPrefab(false);
					m.MountainsOrientation = new[] { "E", "SW" };
					m.MountainsPosition = new[] { 2, 3 };
				});
			}
			else if (n == 18)
			{
				// The rotting ground sits on the negative x axis at the inner quadrant distance.
				piece = Build.Sprite("RottingGround" + number, QuadrantPoint(-LevelQuadrants.rect_innerDistance, 0), new Vector3(5, 5, 1), scene.GameControl.transform, false);
				Build.Script<RottingParticles>(piece, r => { r.Damage = 10; r.DamageDelay = 1; });
			}
			else if (n == 36)
			{
				piece = Build.Object("SandMountains" + number, Vector3.zero, scene.GameControl.transform);
				// The storm is 40 x 30 and is built as its own prefab.
				var storm = Build.Prefab(Build.Sprite("SandStorm", Vector3.zero, new Vector3(40, 30, 1), null, false));
				Build.Script<SandMountainGenerator>(piece, s =>
				{
					s.MountainObject = MountainPrefab(true);
					s.SandStormParticles = storm;
					// Two or three mountains change every 20 to 30 seconds, each change taking 2
					// seconds. The level opens with the mountains up.
					s.MinMountains = 2;
					s.MaxMountains = 3;
					s.MinTimeToChange = 20;
					s.MaxTimeToChange = 30;
					s.ChangeDuration = 2;
					s.StartWithMountains = true;
				});
			}
			else if (n == 46 || n == 48)
			{
				piece = Build.Object("HellSpikes" + number, Vector3.zero, scene.GameControl.transform);
				// HellSpikesControl goes on the spike prefab, so every spike made from it heals
				// monsters by 5 a second.
				var spike = Build.Prefab(Build.Sprite("HellSpikes", Vector3.zero, new Vector3(4, 4, 1), null, false));
				Build.Script<HellSpikesControl>(spike, h => h.MonsterRegenPerSecond = 5);
				Build.Script<HellSpikesGenerator>(piece, h =>
				{
					h.HellSpikePrefab = spike;
					h.Orientations = new[] { "E", "W" };
					h.Positions = new[] { 2, 2 };
				});
			}
			// Every hazard piece is built inactive.
			if (piece != null) piece.SetActive(false);
		}

		// A point of the level's grid as LevelQuadrants makes it (the centre at 0, 0, the roads at z -2).
		static Vector3 QuadrantPoint(float x, float y)
		{
			return new Vector3(x, y, LevelQuadrants.z_center);
		}

		// A forest: ForestSetup places one patch (ForestControl with its trees and leaves) on its quadrant.
		static GameObject ForestPrefab()
		{
			var patch = Build.Object("ForestPatch", Vector3.zero);
			// Three trees stand side by side at x -1, 0 and 1, each 2 x 3.
			var trees = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				trees[i] = Build.Sprite("Tree" + i, new Vector3(i - 1, 0, -0.1f), new Vector3(2, 3, 1), patch.transform, false);
				trees[i].AddComponent<Animation>();
			}
			var leaves = Build.Sprite("Leaves", new Vector3(0, 1, -0.2f), new Vector3(4, 3, 1), patch.transform, false);
			Build.Script<ForestControl>(patch, f => { f.LeavesParticles = leaves; f.TreePrefabs = trees; });
			Build.Prefab(patch);
			var forest = Build.Object("Forest", Vector3.zero);
			Build.Script<ForestSetup>(forest, s =>
			{
				// Speed is halved and the dodge chance is one in four.
				s.SpeedMultiplier = 0.5f;
				s.DodgeChance = 0.25f;
				// The same patch fills all sixteen slots: eight directions, each at positions 3
				// and 2.
				s.PrefabN3 = patch; s.PrefabN2 = patch; s.PrefabNE3 = patch; s.PrefabNE2 = patch;
				s.PrefabE3 = patch; s.PrefabE2 = patch; s.PrefabSE3 = patch; s.PrefabSE2 = patch;
				s.PrefabS3 = patch; s.PrefabS2 = patch; s.PrefabSW3 = patch; s.PrefabSW2 = patch;
				s.PrefabW3 = patch; s.PrefabW2 = patch; s.PrefabNW3 = patch; s.PrefabNW2 = patch;
			});
			return Build.Prefab(forest);
		}

		// A mountain: its three quadrant pieces drawn on the north-east road; MountainControl turns it to its road.
		static GameObject MountainPrefab(bool sand)
		{
			var mountain = Build.Object(sand ? "SandMountain" : "Mountain", Vector3.zero);
			var t = mountain.transform;
			// The pieces grow outward, 4, 5 and 6 units at the inner, middle and outer distances
			// on the x = y diagonal.
			var q1 = Build.Sprite("Quadrant1", QuadrantPoint(LevelQuadrants.diag_innerDistance, LevelQuadrants.diag_innerDistance), new Vector3(4, 4, 1), t, false);
			var q2 = Build.Sprite("Quadrant2", QuadrantPoint(LevelQuadrants.diag_middleDistance, LevelQuadrants.diag_middleDistance), new Vector3(5, 5, 1), t, false);
			var q3 = Build.Sprite("Quadrant3", QuadrantPoint(LevelQuadrants.diag_outerDistance, LevelQuadrants.diag_outerDistance), new Vector3(6, 6, 1), t, false);
			Build.Script<MountainControl>(mountain, m =>
			{
				// A sand mountain is also animated; a plain one is neither sand nor animated.
				m.IsSand = sand;
				m.IsAnimated = sand;
				m.Quadrant1 = q1;
				m.Quadrant2 = q2;
				m.Quadrant3 = q3;
			});
			return Build.Prefab(mountain);
		}

		// The info bar: the iPad bar, the text cloned for the four values and the images beside them.
		static void InfoBar()
		{
			var bar = Build.Object("InfoBar", Vector3.zero);
			var t = bar.transform;
			var text = Build.Object("InfoText", Vector3.zero, t);
			Build.Text("InfoTextMesh", Vector3.zero, "", text.transform);
			Build.Script<InfoBarControl>(bar, i =>
			{
				// Both bars are built at the same size, 24 x 2.
				i.IpadBar = Build.Sprite("InfoBarIpad", Vector3.zero, new Vector3(24, 2, 1), t, false);
				i.IphoneBar = Build.Sprite("InfoBarIphone", Vector3.zero, new Vector3(24, 2, 1), t, false);
				i.TextObject = text;
				i.CooldownImage = Build.Sprite("CooldownImage", Vector3.zero, Vector3.one, t, false);
				i.HealthImage = Build.Sprite("HealthImage", Vector3.zero, Vector3.one, t, false);
				i.MeleeAttackImage = Build.Sprite("MeleeAttackImage", Vector3.zero, Vector3.one, t, false);
				i.BurnImage = Build.Sprite("BurnImage", Vector3.zero, Vector3.one, t, false);
				i.SlowImage = Build.Sprite("SlowImage", Vector3.zero, Vector3.one, t, false);
			});
		}
	}
}
