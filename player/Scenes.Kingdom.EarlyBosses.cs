// The kingdom scene's first three bosses, each on its kingdom's last level: the Pumpking on
// level 10, the Gray Ogre on level 20, the Horned Turtle on level 30. The boss waits outside the field in its
// level's piece of the level manager, which shows it with the piece; beside it the boss intro (BossAppearsEvent)
// holds the level in state 0 while the camera looks at the boss walking in. Its holes are prefabs, its minions the
// waves' minion prefabs (Scenes.Kingdom.Waves.cs).
using UnityEngine;

namespace GamePlayer
{
	static partial class Scenes
	{
		// The parts every boss prefab has: two sprite meshes (one for each atlas), the shield, the HP bar and blood.
		class BossParts
		{
			/// <summary>
			/// Every part is a GameObject except the meshes and the green bar, which the boss
			/// controls take as Transforms.
			/// </summary>
			public GameObject Root, Shield, Impact, RedBar, BloodFloor, BloodParticles;
			public Transform Mesh1, Mesh2, GreenBar;
		}

		static BossParts BossBody(string name, Vector3 position, Transform parent, float size)
		{
			var b = new BossParts();
			b.Root = Build.Object(name, position, parent);
			// The hit box is size by size; for example, size 6 gives 6 by 6.
			b.Root.AddComponent<BoxCollider>().size = new Vector3(size, size, 1);
			// Both meshes get the boss name's walking atlas, so they only differ by the atlas each
			// one holds.
			b.Mesh1 = BossMesh("SummonMesh1", name, b.Root.transform, size);
			b.Mesh2 = BossMesh("SummonMesh2", name, b.Root.transform, size);
			// The shield is 1.2 times the body. For example, size 5 gives a 6 by 6 shield, drawn
			// 0.3 in front of the body.
			b.Shield = Build.Sprite("BossShield", position + new Vector3(0, 0, -0.3f), new Vector3(size * 1.2f, size * 1.2f, 1), b.Root.transform, false);
			b.Impact = Build.Sprite("ImpactShieldEffect", position + new Vector3(0, 0, -0.4f), new Vector3(size * 1.2f, size * 1.2f, 1), b.Root.transform, false);
			// The impact effect stays hidden until a hit lands on the shield.
			b.Impact.SetActive(false);
			// The red bar sits 1 above the boss. The green bar goes 0.2 nearer the camera so it
			// covers the red one.
			b.RedBar = Build.Sprite("RedBar", position + new Vector3(0, 1, -0.5f), new Vector3(3.6f, 0.3f, 1), b.Root.transform, false);
			b.GreenBar = Build.Sprite("GreenBar", position + new Vector3(0, 1, -0.7f), new Vector3(0.5f, 1, 0.5f), b.Root.transform, false).transform;
			// The blood floor is half as tall as wide; for example, size 6 gives 6 by 3. It lies
			// 0.2 behind the body.
			b.BloodFloor = Build.Sprite("BloodFloor", position + new Vector3(0, -1, 0.2f), new Vector3(size, size / 2, 1), b.Root.transform, false);
			b.BloodParticles = Build.Sprite("BloodParticles", position, Vector3.one, b.Root.transform, false);
			b.BloodParticles.AddComponent<ParticleSystem>();
			return b;
		}

		static Transform BossMesh(string meshName, string name, Transform parent, float size)
		{
			// The mesh is raised by a quarter of the size; for example, size 6 lifts it by 1.5.
			var mesh = Build.Sprite(meshName, parent.position + new Vector3(0, size / 4, 0), new Vector3(size, size, 1), parent, false);
			WalkingAtlas(mesh, name);
			return mesh.transform;
		}

		// The boss intro: state 0 while the camera looks where the boss comes from, then state 1.
		// The boss and its intro wait inactive, as the scene keeps a level's pieces, until the level manager shows them.
		static void BossIntro(Transform piece, Camera camera, string orientation, GameObject boss)
		{
			var intro = Build.Object("BossAppears", Vector3.zero, piece);
			Build.Script<BossAppearsEvent>(intro, e => {
				e.MainCamera = camera;
				e.OrientationToLook = orientation;
			});
			// Both stay inactive until the level manager shows the piece, so the intro cannot
			// start early.
			intro.SetActive(false);
			boss.SetActive(false);
		}

		// A hole a boss opens in the ground (HoleControl), from which its bossHoleSpawner brings minions:
		// between minimum and maximum by itself, or one each time the boss forces it.
		static GameObject BossHole(string name, GameObject minion, int minimum, int maximum)
		{
			var hole = Build.Object(name, Vector3.zero);
			var mesh = Build.Sprite("HoleMesh", Vector3.zero, new Vector3(3, 3, 1), hole.transform, false);
			Build.Script<HoleControl>(hole, h => h.HoleMesh = mesh);
			Build.Script<bossHoleSpawner>(hole, s => {
				s.MonstersToSpawn = minion;
				s.Minimum = minimum;
				s.Maximum = maximum;
			});
			return Build.Prefab(hole);
		}

		// The Pumpking comes from the north; it summons pumpkin minions from holes, runs away and comes
		// back twice (from the south, then the north with four lasting holes), and dies on its third defeat.
		static GameObject AddPumpking(Transform piece, Camera camera)
		{
			GameObject minion = Minion("MinionPumpkin", 60, 10, 3, 10);
			// With a minimum and maximum of 1, each of these holes brings exactly one minion by
			// itself.
			GameObject holes1 = BossHole("PumpkinHole", minion, 1, 1);
			// With a minimum and maximum of 0, a lasting hole brings minions only when the boss
			// forces them.
			GameObject holes3 = BossHole("PumpkinLastingHole", minion, 0, 0);
			// y 30 puts the boss north of the field, matching the "N" intro. The turtle's y -30
			// matches its "S" intro.
			BossParts b = BossBody("PumpkinKing", new Vector3(0, 30, -2), piece, 5);
			Build.Script<PumpkingControl>(b.Root, p => {
				p.BossShield = b.Shield;
				p.ImpactShieldEffect = b.Impact;
				p.SummonMesh1 = b.Mesh1;
				p.SummonMesh2 = b.Mesh2;
				p.RedBar = b.RedBar;
				p.GreenBar = b.GreenBar;
				p.BloodFloor = b.BloodFloor;
				p.BloodParticles = b.BloodParticles;
				p.BloodColor = new Color(1, 0.5f, 0, 1);
				// From one state to the next the HP grows from 400 to 500 to 600 and the attack
				// from 20 to 30 to 40. Only the third state uses the lasting hole.
				p.State1 = new FirstPumpkinKingState { HealthPoints = 400, Speed = 3, AttackRange = 3, AttackValue = 20, AttackDelay = 2, HolesToSpawn = holes1 };
				p.State2 = new SecondPumpkinKingState { HealthPoints = 500, Speed = 3, AttackRange = 3, AttackValue = 30, AttackDelay = 2, HolesToSpawn = holes1 };
				p.State3 = new ThirdPumpkinKingState { HealthPoints = 600, Speed = 3, AttackRange = 3, AttackValue = 40, AttackDelay = 2, HolesToSpawn = holes3 };
				p.SpawnGruntDelay = 1;
				p.RandomGruntChance = 0.3f;
				p.RandomGruntEach = 5;
				p.SpawnGrunt = new AudioClip { name = "PumpkingSpawn" };
				p.RandomGrunt = new AudioClip { name = "PumpkingGrunt" };
				p.AttackGrunt = new AudioClip { name = "PumpkingAttack" };
				p.SummonGrunt = new AudioClip { name = "PumpkingSummon" };
				p.SummonMagicNoise = new AudioClip { name = "SummonMagic" };
				p.DeathGrunt = new AudioClip { name = "PumpkingDeath" };
			});
			BossIntro(piece, camera, "N", b.Root);
			return b.Root;
		}

		// The Gray Ogre comes from the north to the castle's door and calls minions while it hits; beaten, it
		// hides in the forests, whose minions must die before it comes out rotting the ground, and at last it comes
		// back shielded, calling minions from the forests and from two lasting holes.
		static GameObject AddGrayOgre(Transform piece, Camera camera)
		{
			GameObject goblin = Minion("MinionGoblin", 80, 15, 3, 15);
			GameObject troll = Minion("ForestTroll", 150, 25, 2, 25);
			// The rot sprite is only made a prefab in the second state, and only that state leaves
			// it behind.
			GameObject rot = Build.Sprite("RottenParticles", Vector3.zero, new Vector3(6, 6, 1), null, false);
			Build.Script<RottingParticles>(rot, r => { r.Damage = 5; r.DamageDelay = 1; });
			GameObject lastingHole = BossHole("OgreLastingHole", goblin, 0, 0);
			BossParts b = BossBody("GrayOgre", new Vector3(0, 30, -2), piece, 6);
			Build.Script<GrayOgreControl>(b.Root, o => {
				o.ForestQuadrants = new[] { "NW", "NE" };
				o.BossShield = b.Shield;
				o.ImpactShieldEffect = b.Impact;
				o.SummonMesh1 = b.Mesh1;
				o.SummonMesh2 = b.Mesh2;
				o.RedBar = b.RedBar;
				o.GreenBar = b.GreenBar;
				o.BloodFloor = b.BloodFloor;
				o.BloodParticles = b.BloodParticles;
				o.BloodColor = new Color(0.5f, 0.5f, 0.5f, 1);
				// The second state has a MonsterToSpawn of its own as well as the pair that the
				// first state also uses.
				o.State1 = new FirstGrayOgreState { HealthPoints = 500, Speed = 3, AttackRange = 3, AttackValue = 20, AttackDelay = 2,
					MonsterToSpawn1 = goblin, MonsterToSpawn2 = troll, MinMinions = 1, MaxMinions = 2, MinEverySeconds = 6, MaxEverySeconds = 8 };
				o.State2 = new SecondGrayOgreState { HealthPoints = 550, Speed = 3, AttackRange = 3, AttackValue = 25, AttackDelay = 2,
					MonsterToSpawn = troll, RottenParticles = Build.Prefab(rot), MonsterToSpawn1 = goblin, MonsterToSpawn2 = troll,
					MinMinions = 1, MaxMinions = 2, MinEverySeconds = 6, MaxEverySeconds = 8 };
				// The third state calls more often than the first two, every 2 to 3 seconds
				// instead of 6 to 8, and adds the lasting hole.
				o.State3 = new ThirdGrayOgreState { HealthPoints = 600, Speed = 3, AttackRange = 3, AttackValue = 30, AttackDelay = 2,
					MonsterToSpawn = goblin, MinMinions = 1, MaxMinions = 2, EveryMinSeconds = 2, EveryMaxSeconds = 3, ShieldOffDuration = 5,
					HoleToSpawn = lastingHole, MinHoleMonsters = 1, MaxHoleMonsters = 3, MinHoleSeconds = 4, MaxHoleSeconds = 6 };
				o.SpawnGruntDelay = 1;
				o.RandomGruntChance = 0.3f;
				o.RandomGruntEach = 5;
				o.SpawnGrunt = new AudioClip { name = "OgreSpawn" };
				o.RandomGrunt = new AudioClip { name = "OgreGrunt" };
				o.AttackGrunt = new AudioClip { name = "OgreAttack" };
				o.SummonGrunt = new AudioClip { name = "OgreSummon" };
				o.SummonMagicNoise = new AudioClip { name = "SummonMagic" };
				o.DeathGrunt = new AudioClip { name = "OgreDeath" };
			});
			BossIntro(piece, camera, "N", b.Root);
			return b.Root;
		}

		// The Horned Turtle comes up from the southern water and fires torpedoes (minions that run at the
		// castle) from around the field; each share of its health lost makes it dive, call minions and come up
		// elsewhere, stronger, once they are nearly all dead.
		static GameObject AddHornedTurtle(Transform piece, Camera camera)
		{
			GameObject torpedo = Minion("Torpedo", 200, 15, 3, 5);
			GameObject toad = Minion("GiantToad", 120, 20, 2, 20);
			GameObject fish = Minion("MinionFish", 70, 15, 3, 10);
			BossParts b = BossBody("HornedTurtle", new Vector3(0, -30, -2), piece, 6);
			GameObject underWater = Build.Sprite("UnderWater", b.Root.transform.position + new Vector3(0, 0, 0.3f), new Vector3(6, 3, 1), b.Root.transform, false);
			underWater.SetActive(false);
			GameObject splash = Build.Sprite("Splash", b.Root.transform.position + new Vector3(0, 0, -0.3f), new Vector3(6, 6, 1), b.Root.transform, false);
			splash.SetActive(false);
			Build.Script<HornedTurtleControl>(b.Root, t => {
				t.BossShield = b.Shield;
				t.ImpactShieldEffect = b.Impact;
				t.SummonMesh1 = b.Mesh1;
				t.SummonMesh2 = b.Mesh2;
				t.RedBar = b.RedBar;
				t.GreenBar = b.GreenBar;
				t.BloodFloor = b.BloodFloor;
				t.BloodParticles = b.BloodParticles;
				t.BloodColor = new Color(0.2f, 0.6f, 0.2f, 1);
				t.UnderWaterObject = underWater;
				t.SplashEffect = splash;
				// The five State arrays run in parallel, four entries each. Entry i holds the
				// speed, torpedoes, minions and attack for the stage whose damage share is
				// StateDamagePercentages[i]. For example, stage 2 (0.5) has speed 3.5 and attack
				// 25.
				t.State1 = new HornedTurtleState {
					HealthPoints = 1200,
					StateDamagePercentages = new[] { 0.25f, 0.5f, 0.75f, 1f },
					StateSpeeds = new[] { 3f, 3.5f, 4f, 4.5f },
					StateTorpedoesQuatities = new[] { 2, 2, 3, 3 },
					StateMonstersQuantities = new[] { 2, 3, 3, 4 },
					StateAttacks = new[] { 20, 25, 30, 35 },
					AttackDelay = 1.5f,
					AttackRange = 3,
					Torpedoes = torpedo,
					Monsters = new[] { toad, fish }
				};
				t.SpawnGruntDelay = 1;
				t.RandomGruntChance = 0.3f;
				t.RandomGruntEach = 5;
				t.SpawnGrunt = new AudioClip { name = "TurtleSpawn" };
				t.RandomGrunt = new AudioClip { name = "TurtleGrunt" };
				t.AttackGrunt = new AudioClip { name = "TurtleAttack" };
				t.SummonGrunt = new AudioClip { name = "TurtleSummon" };
				t.DeathGrunt = new AudioClip { name = "TurtleDeath" };
			});
			BossIntro(piece, camera, "S", b.Root);
			return b.Root;
		}

		// Each boss on its kingdom's last level.
		static partial void AddEarlyBosses(KingdomScene scene, GameObject level, int levelNumber)
		{
			// Any level other than 10, 20 or 30 gets no early boss.
			if (levelNumber == 10) AddPumpking(level.transform, scene.MainCamera);
			else if (levelNumber == 20) AddGrayOgre(level.transform, scene.MainCamera);
			else if (levelNumber == 30) AddHornedTurtle(level.transform, scene.MainCamera);
		}
	}
}
