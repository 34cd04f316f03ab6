// The kingdom scene's last three bosses, each on its kingdom's last level: the Sand Golem on
// level 40 (the desert kingdom, Kingdom4), the Ice Bear on level 50 (the winter kingdom, Kingdom5, where the
// weapons throw ice), the Banshee on level 51 (KingdomFinal). Each waits inactive in its level's piece of the level
// manager beside the boss intro (BossAppearsEvent, which holds state 0 while it walks in) until the manager shows
// them with the piece (Scenes.Kingdom.EarlyBosses.cs's BossIntro). Its walls and spells are prefabs; its holes are
// EarlyBosses' BossHole, its minions the waves' Minion prefab (Scenes.Kingdom.Waves.cs).
using UnityEngine;

namespace GamePlayer
{
	static partial class Scenes
	{
		/// <summary>
		/// Only levels 40 and 50 add a boss here; any other level number adds nothing.
		/// </summary>
		static partial void AddLateBosses(KingdomScene scene, GameObject level, int levelNumber)
		{
			if (levelNumber == 40) AddSandGolem(level.transform, scene.MainCamera);
			else if (levelNumber == 50) AddIceBear(level.transform, scene.MainCamera);
			
		}

		// A placeholder part of a boss: a sprite with no collider, placed relative to its parent.
		static GameObject Part(string name, Transform parent, Vector3 offset, Vector3 scale)
		{
			// The offset is added to the parent's position at the time of the call, so a part is
			// placed where its parent stands when the part is built.
			return Build.Sprite(name, parent.position + offset, scale, parent, false);
		}

		// A boss's figure: the root (its collider is where taps and hits find it), its animated meshes (the waves'
		// walking atlases and a third atlas, which the Banshee's third mesh turns to), the red and green HP bar over
		// it, its blood on the floor and its blood particles.
		class Boss2Figure
		{
			public GameObject Root, RedBar, BloodFloor, BloodParticles;
			public Transform GreenBar;
			public Transform[] Meshes;
		}

		/// <summary>
		/// Meshes keeps the order of the names given, and both bosses read Meshes[0] and Meshes[1],
		/// so a caller passes at least two names. With width and height 6 this gives a 6 x 6
		/// collider, 6 x 6 meshes raised 1.5, bars 3 above the centre and a 6 x 3 blood patch 3
		/// below it.
		/// </summary>
		static Boss2Figure BossFigure(string name, Vector3 position, Transform parent, float width, float height, params string[] meshes)
		{
			var b = new Boss2Figure();
			b.Root = Build.Object(name, position, parent);
			b.Root.AddComponent<BoxCollider>().size = new Vector3(width, height, 1);
			Transform root = b.Root.transform;
			b.Meshes = new Transform[meshes.Length];
			for (int i = 0; i < meshes.Length; i++)
			{
				var mesh = Part(meshes[i], root, new Vector3(0, width / 4, 0), new Vector3(width, width, 1));
				WalkingAtlas(mesh, meshes[i]);
				// Each mesh gets its own blank third atlas, named after the mesh, so no two meshes
				// share that material.
				mesh.GetComponent<animationControl>().atlas3 = new Material { name = meshes[i] + "_atlas3" };
				b.Meshes[i] = mesh.transform;
			}
			b.RedBar = Part("RedBar", root, new Vector3(0, height / 2, -0.5f), new Vector3(3.6f, 0.3f, 1));
			// The green bar stands at z -0.7 and the red bar at -0.5, so the two never share a
			// depth.
			b.GreenBar = Part("GreenBar", root, new Vector3(0, height / 2, -0.7f), new Vector3(0.5f, 1, 0.5f)).transform;
			b.BloodFloor = Part("BloodFloor", root, new Vector3(0, -height / 2, 0.2f), new Vector3(height, height / 2, 1));
			b.BloodParticles = Effect("BloodParticles", root, 1);
			return b;
		}

		/// <summary>
		/// This is not the summons' Effect(string, float), which makes a timed prefab. This one is
		/// a particle object left as a child of its parent.
		/// </summary>
		static GameObject Effect(string name, Transform parent, float size)
		{
			var effect = Part(name, parent, Vector3.zero, new Vector3(size, size, 1));
			effect.AddComponent<ParticleSystem>();
			return effect;
		}

		static GameObject EffectPrefab(string name, float size)
		{
			var effect = Build.Sprite(name, Vector3.zero, new Vector3(size, size, 1), null, false);
			effect.AddComponent<ParticleSystem>();
			return Build.Prefab(effect);
		}

		// A wall of sand that rises in a quadrant (MountainControl): one piece for each position, along NE.
		static GameObject SandWallPrefab()
		{
			var wall = Build.Object("SandWall", Vector3.zero);
			Build.Script<MountainControl>(wall, m => {
				m.IsSand = true;
				m.IsAnimated = true;
				// The wall's root is at the origin, so the three pieces lie on the x = y diagonal
				// at the inner, middle and outer distances.
				m.Quadrant1 = Part("SandQuadrant1", wall.transform, new Vector3(LevelQuadrants.diag_innerDistance, LevelQuadrants.diag_innerDistance, 0), new Vector3(5, 2, 1));
				m.Quadrant2 = Part("SandQuadrant2", wall.transform, new Vector3(LevelQuadrants.diag_middleDistance, LevelQuadrants.diag_middleDistance, 0), new Vector3(5, 2, 1));
				m.Quadrant3 = Part("SandQuadrant3", wall.transform, new Vector3(LevelQuadrants.diag_outerDistance, LevelQuadrants.diag_outerDistance, 0), new Vector3(5, 2, 1));
			});
			return Build.Prefab(wall);
		}

		// The Sand Golem comes from the north-east, raises a wall of sand in every quadrant, opens holes and
		// calls sand minions from them; beaten once, it sinks away and comes back from the north to strike the castle.
		static GameObject AddSandGolem(Transform piece, Camera camera)
		{
			// One minion prefab serves both hole kinds.
			GameObject minion = Minion("MinionSandling", 80, 15, 3, 10);
			// (30, 30) lies on the north-east diagonal, the same direction the intro is given
			// below. The two change together.
			Boss2Figure golem = BossFigure("SandGolem", new Vector3(30, 30, -2), piece, 6, 6, "SummonMesh1", "SummonMesh2");
			Build.Script<SandGolemControl>(golem.Root, g => {
				g.TimeForWallsToAppear = 0.5f;
				g.WallDuration = 6;
				g.WallsToSpawn = SandWallPrefab();
				g.HolesToSpawn1 = BossHole("SandHole", minion, 0, 0);
				g.HolesToSpawn2 = BossHole("SandHoleBig", minion, 0, 0);
				g.SummonMesh1 = golem.Meshes[0];
				g.SummonMesh2 = golem.Meshes[1];
				g.RedBar = golem.RedBar;
				g.GreenBar = golem.GreenBar;
				g.BloodFloor = golem.BloodFloor;
				g.BloodParticles = golem.BloodParticles;
				g.BloodColor = new Color(0.8f, 0.7f, 0.4f);
				g.SpawnGruntDelay = 1;
				g.RandomGruntChance = 0.3f;
				g.RandomGruntEach = 5;
				// The second state starts with its own 1500 health points and doubles the attack
				// from 10 to 20.
				g.State1 = new FirstSandGolemState {
					HealthPoints = 1000, Speed = 6, AttackRange = 4, AttackValue = 10, AttackDelay = 1.5f,
					MinHolesToSpawn = 2, MaxHolesToSpawn = 3, MinTimeBetweenWaves = 3, MaxTimeBetweenWaves = 5,
					MinMonsters = 1, MaxMonsters = 2, MinWallsToSpawn = 1, MaxWallsToSpawn = 2,
					MinTimeBetweenWalls = 4, MaxTimeBetweenWalls = 6 };
				g.State2 = new SecondSandGolemState {
					HealthPoints = 1500, Speed = 6, AttackRange = 4, AttackValue = 20, AttackDelay = 1.5f,
					MinTimeBetweenWaves = 3, MaxTimeBetweenWaves = 5, MinMonsters = 1, MaxMonsters = 2,
					MinWallsToSpawn = 1, MaxWallsToSpawn = 2, MinTimeBetweenWalls = 4, MaxTimeBetweenWalls = 6,
					MinQuadrantsToAttack = 1, MaxQuadrantsToAttack = 2 };
			});
			BossIntro(piece, camera, "NE", golem.Root);
			return golem.Root;
		}

		// The tundra aura the Ice Bear leaves in its quadrant: it hurts the defenses there and heals the monsters.
		public static GameObject TundraAuraPrefab()
		{
			var aura = Build.Sprite("TundraAura", Vector3.zero, new Vector3(6, 6, 1), null, false);
			// At 5 damage every second, a defense that stands in the aura for 6 seconds loses 30.
			// Monsters there regain 5 a second.
			Build.Script<TundraAura>(aura, t => { t.Damage = 5; t.DamageDelay = 1; t.MonsterRegenPerSecond = 5; });
			return Build.Prefab(aura);
		}

		// The frozen mist: it flies to the castle and slows one weapon orb for a while.
		static GameObject FrozenMistPrefab()
		{
			var mist = Build.Sprite("FrozenMist", Vector3.zero, new Vector3(3, 3, 1), null, false);
			Build.Script<FrozenMistControl>(mist, f => {
				f.TheSlowEffect = EffectPrefab("OrbSlowEffect", 2);
				// The trail is a child of the mist, so it is part of the prefab and travels with
				// it.
				f.FrozenMistTravelParticles = Effect("FrozenMistTrail", mist.transform, 3);
				f.FrozenMistMovementSpeed = 15;
				// The same 2 and 5 are set on the Ice Bear as OrbSpeedReduction and
				// OrbReductionForSeconds. Changing one leaves the other as it was.
				f.OrbSpeedReductionMultiplier = 2;
				f.OrbSpeedReductionDuration = 5;
			});
			return Build.Prefab(mist);
		}

		// The frost nova: it flies to the castle, freezes the weapon orbs under crystals and shows a tap area
		// in the middle; enough taps break the crystals.
		static GameObject FrostNovaPrefab()
		{
			var nova = Build.Object("FrostNova", Vector3.zero);
			// The tap area is 8 x 8, the same size as the explosion effect below.
			var tapArea = Build.Sprite("FrostNovaTapArea", new Vector3(0, 0, -0.5f), new Vector3(8, 8, 1), nova.transform);
			Build.Script<FrostNovaControl>(nova, f => {
				f.FrostNovaObject = Effect("FrostNovaBall", nova.transform, 4);
				f.FrostNovaExplosion = Effect("FrostNovaExplosion", nova.transform, 8);
				f.FrostNovaMovementSpeed = 20;
				f.TapEffectArea = tapArea;
				f.CrystalOverOrbs = Build.Prefab(Build.Sprite("CrystalOverOrb", Vector3.zero, new Vector3(2, 2, 1), null, false));
				f.CrystalOverOrbsBreakEffect = EffectPrefab("CrystalBreak", 2);
				f.TapsToBreak = 8;
				f.TapText = Build.Text("FrostNovaTapText", new Vector3(0, 2, -1), "TAP!", nova.transform);
				f.TapEffectIcon = Part("FrostNovaTapIcon", nova.transform, new Vector3(0, 0, -1), new Vector3(2, 2, 1));
			});
			return Build.Prefab(nova);
		}

		// The Ice Bear comes from the north, opens two holes and walks around the castle leaving a tundra aura,
		// calling ice minions and throwing frozen mist at the orbs; under half health it opens two more holes and
		// casts frost novas, and comes in to strike the castle.
		static GameObject AddIceBear(Transform piece, Camera camera)
		{
			GameObject minion = Minion("MinionIceling", 100, 15, 3, 10);
			// Built once and given only to the second state.
			GameObject frostNova = FrostNovaPrefab();
			// (0, 30) lies due north, matching the "N" given to the intro below.
			Boss2Figure bear = BossFigure("IceBear", new Vector3(0, 30, -2), piece, 6, 6, "SummonMesh1", "SummonMesh2");
			Build.Script<IceBearControl>(bear.Root, b => {
				b.HolesToSpawn1 = BossHole("IceHole", minion, 0, 0);
				b.HolesToSpawn2 = BossHole("IceHoleBig", minion, 0, 0);
				b.FrozenMistObject = FrozenMistPrefab();
				b.OrbSpeedReduction = 2;
				b.OrbReductionForSeconds = 5;
				b.SummonMesh1 = bear.Meshes[0];
				b.SummonMesh2 = bear.Meshes[1];
				b.RedBar = bear.RedBar;
				b.GreenBar = bear.GreenBar;
				b.BloodFloor = bear.BloodFloor;
				b.BloodParticles = bear.BloodParticles;
				b.BloodColor = new Color(0.5f, 0.7f, 1f);
				b.SpawnGruntDelay = 1;
				b.RandomGruntChance = 0.3f;
				b.RandomGruntEach = 5;
				// HoleOrientations, HolePositions and HoleToUse are read side by side, one entry
				// per hole, so they keep the same length.
				b.State1 = new FirstIceBearState {
					HealthPoints = 1200, Speed = 6, AttackRange = 4, AttackValue = 10, AttackDelay = 1.5f,
					HoleOrientations = new[] { "NW", "NE" }, HolePositions = new[] { 3, 3 }, HoleToUse = new[] { 1, 2 },
					MinTimeBetweenWaves = 4, MaxTimeBetweenWaves = 6, MinMonsters = 1, MaxMonsters = 2,
					TundraAuraObject = TundraAuraPrefab(), FrozenMistEveryQuadrants = 2 };
				b.State2 = new SecondIceBearState {
					FrostNovaObject = frostNova, Speed = 6, AttackRange = 4, AttackValue = 20, AttackDelay = 1.5f,
					MinQuadrantsToAttack = 1, MaxQuadrantsToAttack = 3,
					HoleOrientations = new[] { "W", "E" }, HolePositions = new[] { 3, 3 }, HoleToUse = new[] { 1, 2 },
					MinTimeBetweenWaves = 4, MaxTimeBetweenWaves = 6, MinMonsters = 1, MaxMonsters = 2,
					MinFrozenMistAndNovaEveryQuadrants = 2, MaxFrozenMistAndNovaEveryQuadrants = 3 };
			});
			BossIntro(piece, camera, "N", bear.Root);
			return bear.Root;
		}
	}
}
