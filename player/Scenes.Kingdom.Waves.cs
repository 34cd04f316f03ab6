// The kingdom scene's waves and results: each level's monster spawner with its waves
// (monsterSpawner, monstersToSpawn, the flashing arrows), holes (HoleSpawner) and dark paths (DarkPathSpawner)
// where a level has them, the minion prefabs (monsterControl and its parts), and the end screen shown
// under the level manager's EndGameEvents (endScreenControl, KingsFavourControl).
using System.Linq;
using UnityEngine;

namespace GamePlayer
{
	static partial class Scenes
	{
		/// <summary>
		/// Compass sides that waves, holes and dark paths pick by index modulo 8, so reordering
		/// this array moves every side chosen below.
		/// </summary>
		static readonly string[] waveDirections = { "E", "W", "N", "S", "NE", "SW", "SE", "NW" };

		// Each normal level gets its own piece under the level manager, named with the level's number so that
		// levelManager.SetStartElements turns it on with the level (the waves are its children, so it is a piece
		// beside the childless level object that starts the level). Boss levels end by their boss.
		static partial void AddLevelWaves(KingdomScene scene, GameObject level, int levelNumber)
		{
			// Levels 10, 20, 30, 40 and 50 and every level past 50 get no spawner, so AddWaves
			// only ever sees levels 1 to 49 outside the tens.
			if (levelNumber % 10 == 0 || levelNumber > 50) return;
			// Built inactive so its monsterSpawner does nothing until its level turns it on.
			AddWaves(scene.GameControl.transform, levelNumber).SetActive(false);
		}

		static partial void AddLevelResults(KingdomScene scene)
		{
			// The castle's damage states (castleControl.setDamage shows them through its child's stateControl).
			var states = Build.Sprite("CastleStates", scene.Castle.transform.position + new Vector3(0, 0, -0.1f), new Vector3(5, 5, 1), scene.Castle.transform, false);
			// A 2 x 2 sheet: four damage tiles in the one material the sprite already renders.
			Build.Script<stateControl>(states, st => { st.atlas1 = states.renderer.material; st.atlasTileX = 2; st.atlasTileY = 2; });
			AddEndScreen(scene.EndGameEvents, scene.GUICamera.camera);
		}

		// A minion as its prefab is made: the root walks and fights, the children show it.
		static GameObject Minion(string name, float hp, float attack, float speed, int gold)
		{
			var root = Build.Object(name, Vector3.zero);
			var box = root.AddComponent<BoxCollider>();
			box.size = new Vector3(2, 2, 1);
			var shadow = Build.Sprite("MonsterShadow", new Vector3(0, -0.8f, 0.1f), new Vector3(1.5f, 0.5f, 1), root.transform, false);
			var shape = Build.Sprite("MonsterShape", new Vector3(0, 0.5f, 0), new Vector3(2, 2, 1), root.transform, false);
			shape.tag = "shape";
			WalkingAtlas(shape, name);
			Build.Script<FadeColors>(shape, f => f.Shadow = shadow);
			var green = Build.Sprite("GUI_hp_green_small_mesh", new Vector3(0, 2, 0), new Vector3(1, 0.2f, 1), root.transform, false);
			green.tag = "hpBar";
			var frame = Build.Sprite("GUI_hp_frame_small_mesh", new Vector3(0, 2, 0.1f), new Vector3(1, 0.2f, 1), root.transform, false);
			Build.Sprite("particles_Blood_Animated", Vector3.zero, Vector3.one, root.transform, false).AddComponent<ParticleSystem>();
			var bloodFloor = Build.Sprite("particles_Blood_Floor", new Vector3(0, -0.5f, 0.2f), Vector3.one, root.transform, false);
			bloodFloor.AddComponent<ParticleSystem>();
			var coin = Build.Object("Gold", new Vector3(0, 2.5f, -0.5f), root.transform);
			Build.Text("GoldText", coin.transform.position, "", coin.transform);
			var range = Build.Object("AttackRange", Vector3.zero, root.transform);
			range.tag = "attackRange";
			range.layer = 2;	// Ignore Raycast, as Unity scenes keep trigger ranges out of taps
			range.AddComponent<BoxCollider>().isTrigger = true;
			range.AddComponent<monsterAttackCollider>();
			var body = Build.Object("MonsterCollider", Vector3.zero, root.transform);
			body.AddComponent<BoxCollider>().isTrigger = true;
			body.AddComponent<monsterCollider>();
			var burst = Build.Object("DeathBurst", Vector3.zero, root.transform);
			Build.Script<DeadMonsterExplosion>(burst, d => {
				d.TheMonsterControl = root;
				d.TheShadow = shadow;
				d.TheBlood = bloodFloor;
			});

			// Each minion gets its own explosion and damage-number prefabs. Both are unparented
			// and go one second after they are cloned (DestroyAfterTime).
			var explosion = Build.Prefab(Build.Sprite(name + "Explosion", Vector3.zero, new Vector3(3, 3, 1), null, false));
			Build.Script<DestroyAfterTime>(explosion, d => d.SecondsToDestroy = 1);
			var number = Build.Prefab(Build.Text(name + "DamageNumber", Vector3.zero, ""));
			Build.Script<GenericAnimations>(number, g => { g.MoveRelativeTo = new Vector3(0, 2, 0); g.MoveSpeed = 2; });
			Build.Script<DestroyAfterTime>(number, d => d.SecondsToDestroy = 1);

			Build.Script<monsterControl>(root, m => {
				// Every minion shares range 2, a 1.5 s attack delay and a 1 s detonation. Only HP,
				// attack, speed and gold come from the caller.
				m.monsterData = new MonsterData { monsterHP = hp, monsterAttack = attack, attackRange = 2, monsterAttackDelay = 1.5f, mov = speed, gold = gold, DetonationTime = 1, ExplosionEffect = explosion };
				m.monsterEffect = new MonsterEffect { BloodColor = Color.red };
				m.monsterSound = new MonsterSound();
				m.monsterHPBarRed = frame;
				m.monsterShadow = shadow;
				m.DamageNumbers = number;
			});
			return Build.Prefab(root);
		}

		// The sprite sheets a monster's or a boss's mesh walks through (animationControl): two 8 x 8 atlases named
		// after it, the walk in the first 8 frames.
		static void WalkingAtlas(GameObject mesh, string name)
		{
			Build.Script<animationControl>(mesh, a => {
				a.framesPerSecond = 10;
				a.atlas1 = new Material { name = name + "_atlas1" };
				a.atlas2 = new Material { name = name + "_atlas2" };
				a.atlasTileX = 8;
				a.atlasTileY = 8;
				a.walkAnimationEnd = 8;
			});
		}

		// The level's waves: a first spawn in the spawner's own data, then timed waves, the last one marked. Levels 1
		// and 2 teach the game: one weaker minion at a time, side after side, each with time for the arrow orb turned
		// towards it to kill it before the next comes. From level 3 the minions grow with the level and hit the castle
		// lightly, and the waves come every 12 s: time for the orbs turned to each side, the barricades and the
		// elementals to clear a wave before the next, while monsters left alone still take the castle.
		static GameObject AddWaves(Transform parent, int level)
		{
			// A two-digit name like its level object's: level 5 gives "Waves05", level 23
			// "Waves23".
			var spawner = Build.Object("Waves" + (level < 10 ? "0" : "") + level, Vector3.zero, parent);
			var arrow = Build.Prefab(Build.Sprite("SpawnArrow", Vector3.zero, new Vector3(3, 3, 1), null, false));
			// Monsters per wave, by integer division, restarting each kingdom. Levels 1-3 and
			// 11-13 give 1, levels 4-6 give 2, levels 7-9 give 3; level 19 gives 1 + 8 / 3 = 3.
			int count = 1 + (level - 1) % 10 / 3;
			bool teaching = level <= 2;
			// Given the early return above, this is levels 11 to 49 outside the tens.
			bool holes = level > 10 && level % 10 != 0;
			Build.Script<monsterSpawner>(spawner, s => {
				// Both prefabs are built again for each level, so every spawner owns its own pair.
				// Past the teaching levels the pumpkin has 30 + 5 HP per level (level 3: 45, level
				// 49: 275), and BigMo has 60 + 10 per level (level 3: 90).
				s.monstersInLevel = new MonstersInLevel {
					minion1 = Minion("MinionPumpkin", teaching ? 40 : 30 + level * 5, teaching ? 20 : 6, 3, 10),
					minion2 = Minion("BigMo", 60 + level * 10, 9, 2, 20)
				};
				// The three arrays are read by index together and must keep one length. They
				// describe two pumpkins: from E at 2 s, and from W at 10 s on teaching levels or
				// at 3 s otherwise.
				s.spawnData = new SpawnData {
					spawnMonster = new[] { 1, 1 },
					spawnSecond = new[] { 2f, teaching ? 10f : 3f },
					spawnDirection = new[] { "E", "W" }
				};
				s.arrowSpawn = new ArrowSpawn { spawnArrow = arrow.transform };
			});
			for (int w = 0; w < 2; w++)
			{
				var wave = Build.Object("Wave" + (w + 1), Vector3.zero, spawner.transform);
				int first = w * 2;
				Build.Script<monstersToSpawn>(wave, m => {
					// Wave times are 18 s and 26 s on levels 1 and 2, and 12 s and 24 s from level
					// 3.
					m.seconds = teaching ? 18 + w * 8 : 12 + w * 12;
					// Only the second of the two waves is marked last.
					m.isLastWave = w == 1;
					m.monsters = new int[count];
					m.orientation = new string[count];
					for (int i = 0; i < count; i++)
					{
						// Alternates pumpkin (1) and BigMo (2), so a wave of three is 1, 2, 1.
						m.monsters[i] = 1 + i % 2;
						// Sides step by one per monster, two per wave and one per level. Level 5,
						// wave 2, first monster gives (2 + 0 + 5) % 8 = 7, which is "NW". On hole
						// levels each wave's first monster takes "H0" instead of a side.
						m.orientation[i] = holes && i == 0 ? "H0" : waveDirections[(first + i + level) % waveDirections.Length];
					}
				});
			}
			if (holes)
			{
				var hole = Build.Prefab(Build.Object("Hole", Vector3.zero));
				var mesh = Build.Sprite("HoleMesh", Vector3.zero, new Vector3(3, 3, 1), hole.transform, false);
				Build.Script<HoleControl>(hole, h => h.HoleMesh = mesh);
				// One hole, with its four arrays read in parallel at length 1. Its side is
				// waveDirections[level % 8], so level 13 gives "SW".
				Build.Script<HoleSpawner>(spawner, h => {
					h.HoleObject = hole;
					h.Orientations = new[] { waveDirections[level % waveDirections.Length] };
					h.Positions = new[] { 2 };
					h.SpawnTimes = new[] { 4f };
					h.Durations = new[] { 0f };
				});
			}
			// Dark paths appear only on levels 41 to 49.
			if (level > 40 && level < 50)
			{
				var path = Build.Prefab(Build.Sprite("DarkPath", Vector3.zero, new Vector3(6, 20, 1), null, false));
				Build.Script<DarkPathControl>(path, d => { d.SpeedIncreaser = 1.5f; d.DragMovementSpeed = 10; });
				Build.Script<DarkPathSpawner>(spawner, d => {
					d.DarkPathObject = path;
					d.SpawnTimes = new[] { 6f };
					d.Durations = new[] { 15f };
					// One index past the hole's side, so the two never share a side: level 41 puts
					// the hole on "W" and the path on "N".
					d.Orientations = new[] { waveDirections[(level + 1) % waveDirections.Length] };
					d.Positions = new[] { 3 };
				});
			}
			return spawner;
		}

		// What a won level grants for good (ObjectLevelAllower raises it from level 0 to 1), by the level where the code
		// needs it or reads it as found (OrbSelector's and MagicOrbSelector's orbs, the tutorials, MainLoadControl); the
		// results screen's end banner says so. The cage, the egg and the Store grant the rest.
		static readonly int[] grantLevels = { 1, 1, 2, 3, 4, 6, 10, 11, 13, 14, 20, 21, 23 };
		/// <summary>
		/// Index i here, in grantedNames and in grantLevels describes one grant, so all three
		/// arrays must keep one length and order. Only weapon, elemental and defense enumeration
		/// values may go here; any other type is cast to DefensesEnumeration and throws.
		/// </summary>
		static readonly System.Enum[] grantedItems = {
			WeaponsEnumeration.ArrowOrb, DefensesEnumeration.WallDefense, ElementalsEnumeration.FireOrb, WeaponsEnumeration.MageOrb,
			DefensesEnumeration.ThornDefense, ElementalsEnumeration.IceOrb, WeaponsEnumeration.SpearOrb, DefensesEnumeration.LightningSpell,
			ElementalsEnumeration.AirOrb, WeaponsEnumeration.AxeOrb, WeaponsEnumeration.CatapultOrb, ElementalsEnumeration.ShadowOrb,
			WeaponsEnumeration.BallistaOrb };
		static readonly string[] grantedNames = {
			"Arrow orb", "Barricade", "Fire elemental", "Mage orb", "Thorns of Nature", "Ice elemental", "Spear orb",
			"Lightning spell", "Wind elemental", "Axe orb", "Catapult orb", "Shadow elemental", "Ballista orb" };

		static void AddLevelGrants(GameObject level, int levelNumber)
		{
			// One ObjectLevelAllower per matching grant, so level 1 carries two.
			for (int i = 0; i < grantLevels.Length; i++)
			{
				if (grantLevels[i] != levelNumber) continue;
				// Copied into a local declared in the loop body so each lambda keeps its own item.
				// A lambda reading grantedItems[i] would share the single loop variable i.
				System.Enum item = grantedItems[i];
				Build.Script<ObjectLevelAllower>(level, a =>
				{
					a.TheLevelUnlocked = 1;
					if (item is WeaponsEnumeration) a.TheWeapon = (WeaponsEnumeration)item;
					else if (item is ElementalsEnumeration) a.TheElemental = (ElementalsEnumeration)item;
					else a.TheDefense = (DefensesEnumeration)item;
				});
			}
		}

		static GameObject EndBannerPrefab(int levelNumber)
		{
			var banner = Build.Object("EndBanner" + levelNumber, Vector3.zero);
			// Names every grant of this level in grantLevels order; level 1 reads "Unlocked: Arrow
			// orb and Barricade!". Only levels taken from grantLevels come here, so the list is
			// never empty.
			var names = grantedNames.Where((name, i) => grantLevels[i] == levelNumber);
			GameObject[] parts = BannerParts("Unlocked: " + string.Join(" and ", names) + "!");
			Build.Script<GeneralEndBannerControl>(banner, b =>
			{
				b.HorizontalBanner = parts[0];
				b.VerticalBanner = parts[1];
				b.TextObject = parts[2];
				b.BannerColor = new Color(0.8f, 0.6f, 0.2f);
			});
			return Build.Prefab(banner);
		}

		// The results shown when the level ends, in front of the GUI camera; the parent is shown by the level manager.
		static void AddEndScreen(GameObject endGameEvents, Camera guiCamera)
		{
			Transform p = endGameEvents.transform;
			// Centre of the results screen, 5 units ahead of the GUI camera along z.
			Vector3 c = guiCamera.transform.position + new Vector3(0, 0, 5);
			var favour = Build.Object("KingsFavourController", c, p);
			Build.Script<KingsFavourControl>(favour, k => {
				k.Kingdom1MaxHP = k.Kingdom2MaxHP = k.Kingdom3MaxHP = k.Kingdom4MaxHP = k.Kingdom5MaxHP = k.BansheeMaxHP = 100;
				// The bonus and max-health arrays are written at indices 0 to 9 without being
				// allocated here, so each must already hold ten entries. Kingdom n's bonus at
				// index i is 100 + 200(n - 1) + 20i (Kingdom3, i = 4: 580), and its max health
				// value is always 100 above that.
				for (int i = 0; i < 10; i++)
				{
					k.Kingdom1FirstTimeBonus[i] = 100 + i * 20;
					k.Kingdom2FirstTimeBonus[i] = 300 + i * 20;
					k.Kingdom3FirstTimeBonus[i] = 500 + i * 20;
					k.Kingdom4FirstTimeBonus[i] = 700 + i * 20;
					k.Kingdom5FirstTimeBonus[i] = 900 + i * 20;
					k.Kingdom1MaxHealthValue[i] = 200 + i * 20;
					k.Kingdom2MaxHealthValue[i] = 400 + i * 20;
					k.Kingdom3MaxHealthValue[i] = 600 + i * 20;
					k.Kingdom4MaxHealthValue[i] = 800 + i * 20;
					k.Kingdom5MaxHealthValue[i] = 1000 + i * 20;
				}
				k.BansheeFirstTimeBonus = 2000;
				k.BansheeMaxHealthValue = 3000;
			});
			var screen = Build.Object("EndScreen", c, p);
			Vector3 s = new Vector3(3, 1.2f, 1);
			// Both backgrounds sit at one place, 2 units behind the buttons and texts along z.
			var won = Build.Sprite("VictoryBackground", c + new Vector3(0, 0, 2), new Vector3(20, 14, 1), p, false);
			var lost = Build.Sprite("DefeatBackground", c + new Vector3(0, 0, 2), new Vector3(20, 14, 1), p, false);
			Build.Script<endScreenControl>(screen, e => {
				e.KingsFavourController = favour;
				e.GUICamera = guiCamera;
				// The Enter and Return buttons and their On states share one spot. The z offsets,
				// from -0.2 to 0.1, give each its own depth, with the On sprites in front.
				e.EnterButton = Build.Sprite("EnterButton", c + new Vector3(4, -4, 0), s, p);
				e.EnterButtonOn = Build.Sprite("EnterButtonOn", c + new Vector3(4, -4, -0.1f), s, p, false);
				e.ReturnButton = Build.Sprite("ReturnButton", c + new Vector3(4, -4, 0.1f), s, p, false);
				e.ReturnButtonOn = Build.Sprite("ReturnButtonOn", c + new Vector3(4, -4, -0.2f), s, p, false);
				e.StoreButton = Build.Sprite("StoreButton", c + new Vector3(0, -4, 0), s, p);
				e.QuitButton = Build.Sprite("QuitButton", c + new Vector3(-4, -4, 0), s, p);
				e.QuitButtonOn = Build.Sprite("QuitButtonOn", c + new Vector3(-4, -4, -0.1f), s, p, false);
				e.LastMonsterPosition = Build.Sprite("LastMonsterPosition", c + new Vector3(-5, 1, 0), Vector3.one, p, false).transform;
				e.ResultText1 = Build.Text("TimeText", c + new Vector3(2, 2, 0), "", p);
				e.ResultText2 = Build.Text("CountText", c + new Vector3(2, 0.5f, 0), "", p);
				e.ResultText3 = Build.Text("FavourText", c + new Vector3(2, -1, 0), "", p);
				e.WonText = Build.Text("WonText", c + new Vector3(0, 4, 0), "Victory!", p);
				e.LoseText = Build.Text("LoseText", c + new Vector3(0, 4, 0), "Defeat", p);
				e.WonEffects = Build.Object("WonEffects", c, p);
				e.LoseEffects = Build.Object("LoseEffects", c, p);
				e.MainSound = Build.Object("MainSound", c, p);
				e.MainSound.AddComponent<AudioSource>();
				e.BossSound = Build.Object("BossSound", c, p);
				e.BossSound.AddComponent<AudioSource>();
				e.VictoryBackground = won;
				e.DefeatBackground = lost;
				// Distinct leaves 12 levels: 1, 2, 3, 4, 6, 10, 11, 13, 14, 20, 21 and 23.
				// BannerObjects is built from the same sequence, so banner i belongs to entry i
				// here.
				e.BannerLevelsToUnlock = grantLevels.Distinct().ToArray();
				e.BannerObjects = e.BannerLevelsToUnlock.Select(EndBannerPrefab).ToArray();
			});
			// Victory is first and Defeat second.
			Build.Script<SoundControl>(screen, sc => sc.SoundList = new[] { new AudioClip { name = "Victory" }, new AudioClip { name = "Defeat" } });
		}
	}
}
