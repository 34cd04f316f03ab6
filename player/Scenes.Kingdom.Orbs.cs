// The kingdom scene in play: what the weapon orbs fire at each level (WeaponOrbLevelControl and
// the weaponControl projectiles), the orbs' grip that the mouse pointer picks up (weaponOrbCollider), the quadrant
// highlight (higlightControl) and a level with farms (FarmCreator, FarmControl). The HUD (GUIButtons), the camera and
// the mouse pointer (mouseControl) stand in Scenes.Kingdom.cs.
using UnityEngine;

namespace GamePlayer
{
	static partial class Scenes
	{
		// The level whose ground has farms: tapping one gives gold, and its monsters give half their gold.
		const int FarmLevel = 3;

		// Per weapon kind (arrow, mage, spear, axe, catapult, ballista), as OrbSelector.GetTheOrb: the damage of a
		// level 1 shot, its speed, the delay between shots and the reach (in quadrants), and how the kind fires.
		static readonly float[] orbDamage = { 20, 30, 35, 25, 40, 15 };
		/// <summary>
		/// Each array has six entries, one per kind, read by the orb's index, so the index runs
		/// from 0 to 5.
		/// </summary>
		static readonly float[] orbShotSpeed = { 25, 20, 25, 20, 15, 30 };
		static readonly float[] orbDelay = { 1.5f, 2, 1, 1.2f, 4, 3 };
		static readonly int[] orbRange = { 2, 2, 1, 1, 3, 3 };

		/// <summary>
		/// Enum.Parse takes the whole object name, so that name must spell a WeaponsEnumeration
		/// member exactly; an unknown name throws ArgumentException. kind is the same name with
		/// every "Orb" removed.
		/// </summary>
		static partial void AddWeaponOrb(GameObject orb, int index)
		{
			// Only direct children are looked at; a tagged grip deeper down gets no
			// weaponOrbCollider.
			foreach (Transform child in orb.transform)
				if (child.tag == "weaponOrbCollider") child.gameObject.AddComponent<weaponOrbCollider>();
			string kind = orb.name.Replace("Orb", "");
			var levels = Build.Script<WeaponOrbLevelControl>(orb, c => c.TheWeaponOrb = (WeaponsEnumeration)System.Enum.Parse(typeof(WeaponsEnumeration), orb.name));
			levels.Level1 = OrbLevel(kind, index, 1);
			levels.Level2 = OrbLevel(kind, index, 2);
			levels.Level3 = OrbLevel(kind, index, 3);
			levels.Level4 = OrbLevel(kind, index, 4);
			levels.Level5 = OrbLevel(kind, index, 5);

			// The prefab itself holds the first level's values (what WeaponOrbLevelControl sets when the orb is owned).
			var weapon = orb.GetComponent<weaponOrb>();
			LevelDefinerWeaponOrb first = levels.Level1;
			weapon.activeWeapon = first.ActiveWeapon;
			weapon.ChargedWeapon = first.ChargedWeapon;
			weapon.speed = first.Speed;
			weapon.ChargeParticles1 = first.ChargeParticles1;
			weapon.ChargeParticles2 = first.ChargeParticles2;
			weapon.ChargeParticles3 = first.ChargeParticles3;
			weapon.weaponAttack.CanAttackFlying = first.CanAttackFlying;
			weapon.weaponAttack.MinRange = first.MinRange;
			weapon.weaponAttack.chargeable = first.Chargeable;
			weapon.weaponAttack.maxChargeDelay = first.MaxChargeDelay;
			weapon.weaponAttack.multiple = first.Multiple;
			weapon.weaponAttack.maxAttackCount = first.MaxAttackCount;
			weapon.weaponAttack.multiRange = first.MultiRange;
			weapon.weaponAttack.AttacksAllQuadrants = first.AttacksAllQuadrants;
		}

		// One level of a weapon orb: each level hits harder and shoots a little faster. The mage charges a beam, the
		// spear and catapult cannot hit fliers, the axe also strikes the directions beside its own, the catapult
		// hits every quadrant of its direction (not the nearest), the ballista shoots three bolts in a row.
		static LevelDefinerWeaponOrb OrbLevel(string kind, int index, int level)
		{
			var d = new LevelDefinerWeaponOrb();
			// Damage rises by a quarter of the level 1 value per level: the arrow's 20 becomes 30
			// at level 3 and 40 at level 5.
			d.ActiveWeapon = Projectile(kind + "Shot" + level, index, orbDamage[index] * (1 + 0.25f * (level - 1)));
			d.Speed = 5;
			// Indices 2 and 4 are the spear and the catapult. Projectile repeats the same test for
			// the shot, and the two must agree.
			d.CanAttackFlying = index != 2 && index != 4;
			// The delay drops 5% per level: the arrow's 1.5 becomes 1.2 at level 5.
			d.WeaponDelay = orbDelay[index] * (1 - 0.05f * (level - 1));
			// The catapult's shots start at the second quadrant.
			d.MinRange = index == 4 ? 2 : 1;
			d.Range = orbRange[index];
			d.Chargeable = index == 1;
			d.MaxChargeDelay = 3;
			d.Multiple = index == 5;
			d.MaxAttackCount = 3;
			d.MultiRange = index == 3;
			d.AttacksAllQuadrants = index == 4;
			if (d.Chargeable)
			{
				// The mage's beam does twice the shot's damage: 60 at level 1 and 90 at level 3.
				d.ChargedWeapon = Projectile(kind + "Beam" + level, index, orbDamage[index] * 2 * (1 + 0.25f * (level - 1)));
				d.ChargeParticles1 = Build.Prefab(Build.Sprite(kind + "Charge1", Vector3.zero, new Vector3(0.5f, 0.5f, 1), null, false));
				d.ChargeParticles2 = Build.Prefab(Build.Sprite(kind + "Charge2", Vector3.zero, new Vector3(0.8f, 0.8f, 1), null, false));
				d.ChargeParticles3 = Build.Prefab(Build.Sprite(kind + "Charge3", Vector3.zero, new Vector3(1.1f, 1.1f, 1), null, false));
			}
			return d;
		}

		static GameObject Projectile(string name, int index, float damage)
		{
			var shot = Build.Object(name, Vector3.zero);
			Build.Sprite(name + "Mesh", Vector3.zero, new Vector3(0.4f, 1, 1), shot.transform, false);
			Build.Script<weaponControl>(shot, w =>
			{
				w.weaponData = new WeaponData();
				w.weaponData.damage = damage;
				w.weaponData.speed = orbShotSpeed[index];
				w.weaponData.attackQuantity = 1;
				w.weaponData.CanAttackFlying = index != 2 && index != 4;
				w.weaponData.AttacksAllQuadrants = index == 4;
				// These reductions are the same for every kind and every level.
				w.weaponData.SecondQuadrantReduction = 0.75f;
				w.weaponData.ThirdQuadrantReduction = 0.5f;
			});
			return Build.Prefab(shot);
		}

		static partial void AddLevelPlay(KingdomScene scene)
		{
			// The pointer moves at the orbs' depth, so that its trigger meets their grips (it leaves that depth
			// while it drags, or over the trays).
			scene.Mouse.transform.position = new Vector3(0, 0, WeaponOrbs.depth);

			// The highlight: higlightControl turns its parent to the dragged direction and puts its sprites on the
			// quadrants the dragged orb reaches (the middle one, and those beside it for a catapult).
			var highlights = Build.Object("Highlights", Vector3.zero);
			var control = Build.Object("HighlightControl", Vector3.zero, highlights.transform);
			Build.Sprite("position1", new Vector3(0, 0, -1), new Vector3(5, 5, 1), control.transform, false);
			Build.Sprite("lPosition1", new Vector3(0, 0, -1), new Vector3(5, 5, 1), control.transform, false);
			Build.Sprite("rPosition1", new Vector3(0, 0, -1), new Vector3(5, 5, 1), control.transform, false);
			Build.Script<higlightControl>(control);

			// Farms are built only when level 3 lies inside the scene's first to last level.
			if (FarmLevel >= scene.FirstLevel && FarmLevel <= scene.LastLevel)
			{
				// The name uses the same two-digit padding as the hazard pieces, which gives
				// Farms03.
				var farms = Build.Object("Farms" + (FarmLevel < 10 ? "0" : "") + FarmLevel, Vector3.zero, scene.GameControl.transform);
				Build.Script<FarmCreator>(farms, f =>
				{
					f.FarmObject = FarmPrefab();
					// Orientations and Positions are read side by side: one farm at NE position 2
					// and one at SW position 2.
					f.Orientations = new[] { "NE", "SW" };
					f.Positions = new[] { 2, 2 };
				});
				// Built inactive, like the hazard pieces.
				farms.SetActive(false);
			}
		}

		// A farm: a defense monsters may break (BarricadeControl, healthControl); its gold icon shows every GoldDelay
		// seconds, and a tap on it (within GoldCircleFrame) gives GoldProduction.
		static GameObject FarmPrefab()
		{
			var farm = Build.Object("Farm", Vector3.zero);
			var model = Build.Object("FarmModel", Vector3.zero, farm.transform);
			var perfect = Build.Sprite("PerfectFarm", Vector3.zero, new Vector3(4, 4, 1), model.transform, false);
			var damaged = Build.Sprite("DamagedFarm", Vector3.zero, new Vector3(4, 4, 1), model.transform, false);
			var broken = Build.Sprite("DestroyedFarm", Vector3.zero, new Vector3(4, 4, 1), model.transform, false);
			var icon = Build.Sprite("GoldIcon", new Vector3(0, 2, -1), Vector3.one, farm.transform, false);
			var frame = Build.Object("GoldCircleFrame", new Vector3(0, 2, -1), farm.transform);
			// The tap frame is three times the size of the gold icon.
			frame.transform.localScale = new Vector3(3, 3, 1);
			var particles = Build.Object("GoldParticles", new Vector3(0, 2, -1.5f), farm.transform);
			Build.Text("GoldText", new Vector3(0, 2, -1.5f), "", particles.transform);
			// HideInstead keeps the particles for the next payout: they are hidden after a second
			// instead of destroyed.
			Build.Script<DestroyAfterTime>(particles, d => { d.HideInstead = true; d.SecondsToDestroy = 1; });
			Build.Script<GenericAnimations>(particles, g => { g.MoveRelativeTo = new Vector3(0, 2, 0); g.MoveSpeed = 2; });
			Build.Script<SoundControl>(farm, s => s.SoundList = new AudioClip[0]);
			Build.Script<healthControl>(farm, h => h.healthPoints = 150);
			Build.Script<BarricadeControl>(farm, b =>
			{
				b.PerfectBarricades = perfect;
				b.DamagedBarricades = damaged;
				b.BrokenBarricades = broken;
				b.ChangeStateEffect = Build.Object("ChangeStateEffect", Vector3.zero, farm.transform);
			});
			Build.Script<FarmControl>(farm, f =>
			{
				// Monsters on this level pay half their usual gold.
				f.ReduceMonsterGoldTo = 0.5f;
				f.PerfectFarm = perfect;
				f.DamagedFarm = damaged;
				f.DestroyedFarm = broken;
				f.GoldIcon = icon;
				f.GoldParticles = particles;
				f.GoldCircleFrame = frame.transform;
				// 15 gold each time the icon shows, every 5 seconds, which is 180 a minute when
				// every icon is tapped.
				f.GoldProduction = 15;
				f.GoldDelay = 5;
			});
			return Build.Prefab(farm);
		}
	}
}
