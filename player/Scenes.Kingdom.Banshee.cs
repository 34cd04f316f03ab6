// The kingdom scene's last boss: the Banshee on level 51 (KingdomFinal). Its first form
// (BansheeState1) waits in the level's piece beside the boss intro (EarlyBosses' BossIntro); beaten, it fades the
// screen to black and becomes its second form (BansheeState2, a prefab), which denies an orb or a tray button,
// casts lightning spheres, dark missiles, sand walls and frost novas and shields itself; beaten again, it fades to
// white and becomes the demon (BansheeState3, a prefab) with its meteors, hands, head, wings, dark beams and dark
// infernos. BansheeHealthControl on each of them (and on the head and the limbs) takes the hits and routes them. At
// the end the ghost (GhostTalking on "_GhostController") tells its text and goes to the last storyboard.
// The minions are the waves' (Scenes.Kingdom.Waves.cs), the hole EarlyBosses'; the sand wall and frost nova prefabs
// and the boss figure and parts are Scenes.Kingdom.LateBosses.cs's.
using UnityEngine;

namespace GamePlayer
{
	static partial class Scenes
	{
		static partial void AddBanshee(KingdomScene scene, GameObject level, int levelNumber)
		{
			// Only level 51 gets the Banshee. Every other level number adds nothing.
			if (levelNumber == 51) AddBanshee(scene, level.transform);
		}

		// A sound the boss plays.
		static AudioClip Clip(string name)
		{
			return new AudioClip { name = name };
		}

		// A minion (the waves' prefab) that blows up on what it reaches.
		static GameObject ExplosiveMinion(string name, float hp, float attack, float speed)
		{
			// Minion gives the waves' prefab. Setting IsExplosive on it reaches every copy made
			// from it.
			GameObject monster = Minion(name, hp, attack, speed, 10);
			monster.GetComponent<monsterControl>().monsterData.IsExplosive = true;
			return monster;
		}

		// What takes a form's, a limb's or the head's hits (BansheeHealthControl): its blood, purple.
		static void BansheeHealth(GameObject target, GameObject bloodFloor, GameObject bloodParticles)
		{
			Build.Script<BansheeHealthControl>(target, h => {
				h.BloodFloor = bloodFloor;
				h.BloodParticles = bloodParticles;
				h.BloodColor = new Color(0.4f, 0.2f, 0.5f);
			});
		}

		// A spell the boss throws (monsterProjectile): it flies on and hits what it finds in its way.
		static GameObject BansheeProjectile(string name, float speed)
		{
			var spell = Build.Object(name, Vector3.zero);
			Part("projectile", spell.transform, Vector3.zero, new Vector3(1, 1, 1));
			Effect("explotion", spell.transform, 2);
			Build.Script<monsterProjectile>(spell, p => p.speed = speed);
			return Build.Prefab(spell);
		}

		// The gold shown where a form of the boss dies (its text child shows the amount).
		static GameObject BossGold(Transform root)
		{
			var gold = Build.Object("Gold", root.position + new Vector3(0, 3, -0.5f), root);
			Build.Text("GoldText", gold.transform.position, "", gold.transform);
			return gold;
		}

		// A screen over the whole field, in front of everything the main camera sees.
		static GameObject FullScreen(string name, Color colour, Transform parent)
		{
			// The 120 by 90 sprite covers the field. At z -9 it sits nearer the camera than the
			// scenery and the boss parts, which lie at z -2 and beyond.
			var screen = Build.Sprite(name, new Vector3(0, 0, -9), new Vector3(120, 90, 1), parent, false);
			screen.renderer.material = Colour(colour);
			return screen;
		}

		static void AddBanshee(KingdomScene scene, Transform piece)
		{
			// The minion and the dark missile are built once and shared by all three forms.
			GameObject minion = Minion("MinionWraith", 60, 10, 2, 10);
			GameObject darkMissile = ExplosiveMinion("DarkMissile", 60, 20, 5);

			// The level's look: the first background, the second one shown when the first form dies, and the black
			// screen it fades in. The level manager turns on the piece's children, so these wait one level down.
			var scenery = Build.Object("BansheeScenery", Vector3.zero, piece);
			var background1 = Part("Banshee1Background", scenery.transform, new Vector3(0, 0, 9), new Vector3(60, 60, 1));
			var background2 = Part("Banshee2Background", scenery.transform, new Vector3(0, 0, 9), new Vector3(60, 60, 1));
			// The second background stays hidden until the first form dies and BansheeState1 shows
			// it.
			background2.SetActive(false);
			var blackScreen = FullScreen("BlackScreen", Color.black, scenery.transform);
			// The black screen waits hidden until the first form's death fades it in.
			blackScreen.SetActive(false);

			// The third form is built first because the second form holds a reference to it, just
			// as the first form holds the second.
			GameObject third = BansheeState3Prefab(minion, darkMissile);
			GameObject second = BansheeState2Prefab(minion, darkMissile, third);

			// The first form comes from the north, opens two lasting holes and circles the castle throwing magic
			// missiles; each quarter of its health lost it vanishes and comes back on the other side.
			Boss2Figure figure = BossFigure("Banshee", new Vector3(0, 30, -2), piece, 6, 6, "BansheeMesh1", "BansheeMesh2", "BansheeMesh3");
			GameObject banshee = figure.Root;
			var shadow = Part("BansheeShadow", banshee.transform, new Vector3(0, -2.5f, 0.1f), new Vector3(4, 1, 1));
			var vanish = Effect("VanishEffects", banshee.transform, 6);
			var appear = Effect("AppearEffects", banshee.transform, 6);
			var gold = BossGold(banshee.transform);
			BansheeHealth(banshee, figure.BloodFloor, figure.BloodParticles);
			Build.Script<BansheeState1>(banshee, b => {
				b.HealthPoints = 1000;
				b.Speed = 5;
				b.MagicMissile = BansheeProjectile("MagicMissile", 12);
				b.MinLaunchEveryQuadrants = 1;
				b.MaxLaunchEveryQuadrants = 2;
				b.AttackRange = 15;
				b.AttackValue = 10;
				b.AttackDelay = 2;
				// A minimum and maximum of 0 mean the hole brings no minions by itself, only one
				// each time the boss forces it.
				b.HoleToSpawn = BossHole("BansheeHole", minion, 0, 0);
				// HoleOrientations and HolePositions are read in pairs, so both arrays need the
				// same length.
				b.HoleOrientations = new[] { "NW", "NE" };
				b.HolePositions = new[] { 3, 3 };
				b.MinTimeBetweenWaves = 4;
				b.MaxTimeBetweenWaves = 6;
				b.MinMonsters = 1;
				b.MaxMonsters = 2;
				b.GoldObject = gold;
				b.GoldDrop = 100;
				b.VanishEffects = vanish;
				b.AppearEffects = appear;
				b.MinTimeToReappear = 2;
				b.MaxTimeToReappear = 3;
				b.ShadowObject = shadow;
				b.BansheeMesh1 = figure.Meshes[0];
				b.BansheeMesh2 = figure.Meshes[1];
				b.BansheeMesh3 = figure.Meshes[2];
				b.RedBar = figure.RedBar;
				b.GreenBar = figure.GreenBar;
				b.SpawnGrunt = Clip("BansheeSpawn");
				b.SpawnGruntDelay = 1;
				b.RandomGrunt = Clip("BansheeGrunt");
				b.RandomGruntChance = 0.3f;
				b.RandomGruntEach = 5;
				b.AttackGrunt = Clip("BansheeAttack");
				b.SummonGrunt = Clip("BansheeSummon");
				b.DeathGrunt = Clip("BansheeDeath");
				b.SecondBanshee = second;
				b.BansheeTransitionEffects = EffectPrefab("BansheeTransition", 8);
				// Every copy of the transition effect removes itself 3 seconds after it appears.
				Build.Script<DestroyAfterTime>(b.BansheeTransitionEffects, d => d.SecondsToDestroy = 3);
				b.Banshee1Background = background1;
				b.Banshee2Background = background2;
				b.BlackScreen = blackScreen;
			});
			// BossIntro leaves the first form inactive until the level manager shows the piece.
			// The scripts above are already on it by then.
			BossIntro(piece, scene.MainCamera, "N", banshee);
			// The ghost gets the second background, the one shown once the first form dies.
			AddGhost(scene, piece, background2);
		}

		// The deny spell: it locks a random weapon orb, defense button or elemental button for a while.
		static GameObject DenySpellPrefab()
		{
			var deny = Build.Object("DenySpell", Vector3.zero);
			Build.Script<DenyControl>(deny, d => {
				d.OrbDenyEffect = EffectPrefab("OrbDenyEffect", 2);
				d.GUIDenyEffect = EffectPrefab("GUIDenyEffect", 2);
				d.ActivateSound = Clip("DenyOn");
				d.DeactivateSound = Clip("DenyOff");
			});
			return Build.Prefab(deny);
		}

		// The second form: a big figure in the north (its animated parts: faces, crown, hip wings, hands, shield).
		static GameObject BansheeState2Prefab(GameObject minion, GameObject darkMissile, GameObject third)
		{
			// With no parent this figure is not part of the piece. It only enters the field as a
			// prefab copy when the first form dies.
			Boss2Figure figure = BossFigure("Banshee2", new Vector3(0, 15.3f, -2), null, 8, 10);
			GameObject banshee = figure.Root;
			Transform t = banshee.transform;
			var main = Part("Banshee2Body", t, new Vector3(0, 2, 0), new Vector3(8, 10, 1));
			main.AddComponent<Animation>();
			var gold = BossGold(t);
			BansheeHealth(banshee, figure.BloodFloor, figure.BloodParticles);
			Build.Script<BansheeState2Animation>(banshee, a => {
				a.Banshee2MainObject = main;
				// All eight faces share one place and size, so any one can stand in for another.
				a.NormalFace = Part("NormalFace", t, new Vector3(0, 5, -0.2f), new Vector3(2, 2, 1));
				a.TalkingFace1 = Part("TalkingFace1", t, new Vector3(0, 5, -0.2f), new Vector3(2, 2, 1));
				a.TalkingFace2 = Part("TalkingFace2", t, new Vector3(0, 5, -0.2f), new Vector3(2, 2, 1));
				a.AngryFace = Part("AngryFace", t, new Vector3(0, 5, -0.2f), new Vector3(2, 2, 1));
				a.HappyFace = Part("HappyFace", t, new Vector3(0, 5, -0.2f), new Vector3(2, 2, 1));
				a.SideFace = Part("SideFace", t, new Vector3(0, 5, -0.2f), new Vector3(2, 2, 1));
				a.DownFace = Part("DownFace", t, new Vector3(0, 5, -0.2f), new Vector3(2, 2, 1));
				a.UpFace = Part("UpFace", t, new Vector3(0, 5, -0.2f), new Vector3(2, 2, 1));
				// The crown runs at 6 frames per second normally and 12 when fast.
				a.NormalCrownFPS = 6;
				a.FastCrownFPS = 12;
				a.LeftCrownState1 = Part("LeftCrown1", t, new Vector3(-1.5f, 6.5f, -0.1f), new Vector3(1.5f, 1.5f, 1));
				a.LeftCrownState2 = Part("LeftCrown2", t, new Vector3(-1.5f, 6.5f, -0.1f), new Vector3(1.5f, 1.5f, 1));
				a.LeftCrownState3 = Part("LeftCrown3", t, new Vector3(-1.5f, 6.5f, -0.1f), new Vector3(1.5f, 1.5f, 1));
				a.RightCrownState1 = Part("RightCrown1", t, new Vector3(1.5f, 6.5f, -0.1f), new Vector3(1.5f, 1.5f, 1));
				a.RightCrownState2 = Part("RightCrown2", t, new Vector3(1.5f, 6.5f, -0.1f), new Vector3(1.5f, 1.5f, 1));
				a.RightCrownState3 = Part("RightCrown3", t, new Vector3(1.5f, 6.5f, -0.1f), new Vector3(1.5f, 1.5f, 1));
				a.OpenHipWing1 = Part("OpenHipWing1", t, new Vector3(-3, 0, 0.1f), new Vector3(3, 4, 1));
				a.OpenHipWing2 = Part("OpenHipWing2", t, new Vector3(3, 0, 0.1f), new Vector3(3, 4, 1));
				a.TransitionHipWing1 = Part("TransitionHipWing1", t, new Vector3(-2.5f, 0, 0.1f), new Vector3(2.5f, 4, 1));
				a.TransitionHipWing2 = Part("TransitionHipWing2", t, new Vector3(2.5f, 0, 0.1f), new Vector3(2.5f, 4, 1));
				a.CloseHipWing1 = Part("CloseHipWing1", t, new Vector3(-2, 0, 0.1f), new Vector3(2, 4, 1));
				a.CloseHipWing2 = Part("CloseHipWing2", t, new Vector3(2, 0, 0.1f), new Vector3(2, 4, 1));
				a.LeftHandLightning = Part("LeftHandLightning", t, new Vector3(-4, 1, -0.3f), new Vector3(2, 2, 1));
				a.RightHandLightning = Part("RightHandLightning", t, new Vector3(4, 1, -0.3f), new Vector3(2, 2, 1));
				a.UpperShield = Part("UpperShield", t, new Vector3(0, 4, -0.5f), new Vector3(10, 6, 1));
				a.LowerShield = Part("LowerShield", t, new Vector3(0, -1, -0.5f), new Vector3(10, 6, 1));
				a.ShieldHitSound = Clip("ShieldHit");
			});
			// The lightning sphere is an explosive minion of its own: 50 HP, attack 15, speed 4.
			GameObject lightningSphere = ExplosiveMinion("LightningSphere", 50, 15, 4);
			Build.Script<BansheeState2>(banshee, b => {
				b.HealthPoints = 1500;
				b.Speed = 4;
				b.DenySpell = DenySpellPrefab();
				// The deny interval falls from 8 to 7 to 6 seconds across the 1, 2 and 3 variants.
				// The sand wall, dark shield and frost nova only have values for 2 and/or 3.
				b.DenySpellEverySeconds1 = 8;
				b.DenySpellEverySeconds2 = 7;
				b.DenySpellEverySeconds3 = 6;
				b.DenySpellDuration = 4;
				b.LightningSphereObject = lightningSphere;
				b.LightningSphereEverySeconds1 = 5;
				b.LightningSphereEverySeconds2 = 5;
				b.LightningSphereEverySeconds3 = 5;
				b.DarkMissileObject = darkMissile;
				b.MinMissiles = 1;
				b.MaxMissiles = 2;
				b.DarkMissileEverySeconds1 = 4;
				b.DarkMissileEverySeconds2 = 4;
				b.DarkMissileEverySeconds3 = 3;
				// Dark missiles can come from five sides, but never from the south.
				b.DarkMissileOrientations = new[] { "NW", "N", "NE", "W", "E" };
				b.SandWallObject = SandWallPrefab();
				b.TimeForWallsToAppear = 0.5f;
				b.SandWallDuration = 6;
				b.SandWallEverySeconds2 = 6;
				b.SandWallEverySeconds3 = 8;
				b.MonsterToSpawn = minion;
				b.MonsterOrientations = new[] { "NW", "N", "NE" };
				b.MinTimeBetweenWaves = 3;
				b.MaxTimeBetweenWaves = 5;
				b.MinMonsters = 1;
				b.MaxMonsters = 2;
				b.DarkShieldEverySeconds3 = 10;
				b.FrostNovaObject = FrostNovaPrefab();
				b.FrostNovaEverySeconds3 = 9;
				b.MoveEvery = 5;
				b.GoldObject = gold;
				b.GoldDrop = 150;
				b.RedBar = figure.RedBar;
				b.GreenBar = figure.GreenBar;
				b.SpawnGrunt = Clip("Banshee2Spawn");
				b.SpawnGruntDelay = 1;
				b.RandomGrunt = Clip("Banshee2Grunt");
				b.RandomGruntChance = 0.3f;
				b.RandomGruntEach = 5;
				b.DenySpellGrunt = Clip("DenyGrunt");
				b.LightningSpellGrunt = Clip("LightningGrunt");
				b.DarkMissileGrunt = Clip("DarkMissileGrunt");
				b.SandWallGrunt = Clip("SandWallGrunt");
				b.DarkShieldGrunt = Clip("DarkShieldGrunt");
				b.MakeSpawnGrunt = Clip("Banshee2Summon");
				b.DeathGrunt = Clip("Banshee2Death");
				b.ThirdBanshee = third;
				// Unlike the black screen, which lives in the level's scenery, the white screen is
				// built without a parent and kept as a prefab.
				b.WhiteScreenEffect = Build.Prefab(FullScreen("WhiteScreen", Color.white, null));
			});
			return Build.Prefab(banshee);
		}

		// A meteor: it falls from the sky on a quadrant's defenses, or on the castle.
		static GameObject MeteorPrefab()
		{
			// The meteor is built inactive and then made a prefab, so only its copies take part in
			// play.
			var meteor = Build.Sprite("Meteorita", Vector3.zero, new Vector3(2, 2, 1), null, false);
			Build.Script<MeteoritaControl>(meteor, m => {
				m.TrailParticles = EffectPrefab("MeteorTrail", 2);
				m.ImpactParticles = EffectPrefab("MeteorImpact", 4);
				m.Speed = 25;
			});
			return Build.Prefab(meteor);
		}

		// A dark beam from a wing or the head: after a moment it strikes the first thing in its way.
		static GameObject DarkBeamPrefab()
		{
			var beam = Build.Sprite("DarkBeam", Vector3.zero, new Vector3(2, 12, 1), null, false);
			Build.Script<DarkBeamControl>(beam, d => { d.DelayForDamage = 0.5f; d.DelayAfterAttack = 1; });
			return Build.Prefab(beam);
		}

		// A dark inferno: black fire that walks in from the edge like a monster and only burns down to fire and poison.
		static GameObject DarkInfernoPrefab()
		{
			// The minion's 300 HP and the effect control's HealthPoints below are both 300. Keep
			// them equal when changing either.
			GameObject inferno = Minion("DarkInferno", 300, 20, 1.5f, 10);
			var container = Part("InfernoParticles", inferno.transform, Vector3.zero, Vector3.one);
			var higher = Effect("HigherParticles", container.transform, 3);
			var lower = Effect("LowerParticles", container.transform, 3);
			Build.Script<DarkInfernoEffectControl>(inferno, d => {
				d.ParticlesContainer = container;
				d.HigherParticles = higher;
				d.LowerParticles = lower;
				d.HealthPoints = 300;
			});
			return inferno;
		}

		// A hand or a wing of the demon (BansheeState3Extremities), or its head (BansheeState3Head): a target of its
		// own, whose hits its BansheeHealthControl routes.
		static GameObject BansheeTargetPrefab(string name, bool head)
		{
			var target = Build.Object(name, Vector3.zero);
			// The hit box is 4 by 4 on every limb and on the head.
			target.AddComponent<BoxCollider>().size = new Vector3(4, 4, 1);
			// A limb or the head has no blood floor, only its own particles.
			BansheeHealth(target, null, Effect("BloodParticles", target.transform, 1));
			if (head) Build.Script<BansheeState3Head>(target);
			else Build.Script<BansheeState3Extremities>(target);
			return Build.Prefab(target);
		}

		// An animated piece of the demon (its Animation shakes it).
		static GameObject Shaking(string name, Transform parent, Vector3 offset)
		{
			var piece = Build.Object(name, parent.position + offset, parent);
			piece.AddComponent<Animation>();
			return piece;
		}

		// The third form: the demon over the north of the field (its head, arms, hands and wings) with the princess
		// inside it, and the effects shown when each piece is destroyed.
		static GameObject BansheeState3Prefab(GameObject minion, GameObject darkMissile)
		{
			var banshee = Build.Object("Banshee3", new Vector3(0, 18, -2), null);
			Transform t = banshee.transform;
			var princess = Part("Princess", t, new Vector3(0, 0, 0.5f), new Vector3(4, 6, 1));
			princess.AddComponent<Animation>();
			var demon = Part("Demon", t, new Vector3(0, 0, 0), new Vector3(14, 10, 1));
			demon.AddComponent<Animation>();
			var headStates = Part("DemonHeadStates", t, new Vector3(0, 4, -0.3f), new Vector3(4, 4, 1));
			// A 2 by 2 atlas holds four head frames, played at 10 frames per second.
			Build.Script<animationControl>(headStates, a => {
				a.framesPerSecond = 10;
				a.atlas1 = new Material { name = "DemonHeadStates_atlas1" };
				a.atlasTileX = 2;
				a.atlasTileY = 2;
				a.walkAnimationEnd = 1;
			});
			var beam = DarkBeamPrefab();
			// The demon's own health control has no blood floor, only particles.
			BansheeHealth(banshee, null, Effect("BloodParticles", t, 1));
			Build.Script<BansheeState3Animation>(banshee, a => {
				a.BansheePrincess3MainObject = princess;
				a.BansheeDemon3MainObject = demon;
				a.BansheeDemon3Head = Part("DemonHead", t, new Vector3(0, 4, -0.2f), new Vector3(4, 4, 1));
				a.BansheeDemon3HeadHurt = Part("DemonHeadHurt", t, new Vector3(0, 4, -0.2f), new Vector3(4, 4, 1));
				a.BansheeDemon3HeadAnimation = Shaking("DemonHeadShake", t, new Vector3(0, 4, 0));
				a.BansheeDemon3HeadStates = headStates;
				a.BansheeDemon3EastWing = Part("DemonEastWing", t, new Vector3(7, 5, 0.2f), new Vector3(6, 6, 1));
				a.BansheeDemon3EastWingAnimation = Shaking("DemonEastWingShake", t, new Vector3(7, 5, 0));
				a.BansheeDemon3NorthEastArm = Part("DemonNorthEastArm", t, new Vector3(4, 1, 0.1f), new Vector3(3, 2, 1));
				a.BansheeDemon3EastForeArm = Part("DemonEastForeArm", t, new Vector3(7, -1, 0.1f), new Vector3(3, 2, 1));
				a.BansheeDemon3EastForeArmBones = Part("DemonEastForeArmBones", t, new Vector3(7, -1, 0), new Vector3(3, 2, 1));
				a.BansheeDemon3EastHand = Part("DemonEastHand", t, new Vector3(9, -3, -0.1f), new Vector3(3, 3, 1));
				a.BansheeDemon3EastHandAnimation = Shaking("DemonEastHandShake", t, new Vector3(9, -3, 0));
				// The east and west hands share one crystal offset, relative to each hand.
				a.EastHandCrystalOffset = new Vector3(0, 1, -0.2f);
				a.BansheeDemon3WestWing = Part("DemonWestWing", t, new Vector3(-7, 5, 0.2f), new Vector3(6, 6, 1));
				a.BansheeDemon3WestWingAnimation = Shaking("DemonWestWingShake", t, new Vector3(-7, 5, 0));
				a.BansheeDemon3NorthWestArm = Part("DemonNorthWestArm", t, new Vector3(-4, 1, 0.1f), new Vector3(3, 2, 1));
				a.BansheeDemon3WestForeArm = Part("DemonWestForeArm", t, new Vector3(-7, -1, 0.1f), new Vector3(3, 2, 1));
				a.BansheeDemon3WestForeArmBones = Part("DemonWestForeArmBones", t, new Vector3(-7, -1, 0), new Vector3(3, 2, 1));
				a.BansheeDemon3WestHand = Part("DemonWestHand", t, new Vector3(-9, -3, -0.1f), new Vector3(3, 3, 1));
				a.BansheeDemon3WestHandAnimation = Shaking("DemonWestHandShake", t, new Vector3(-9, -3, 0));
				a.WestHandCrystalOffset = new Vector3(0, 1, -0.2f);
				a.BansheePrincessNormalFace = Part("PrincessNormalFace", t, new Vector3(0, 2, 0.4f), new Vector3(1.5f, 1.5f, 1));
				a.BansheePrincessAngryFace = Part("PrincessAngryFace", t, new Vector3(0, 2, 0.4f), new Vector3(1.5f, 1.5f, 1));
				a.BansheePrincessPainFace = Part("PrincessPainFace", t, new Vector3(0, 2, 0.4f), new Vector3(1.5f, 1.5f, 1));
			});
			Build.Script<BansheeState3>(banshee, b => {
				b.HealthPoints = 2000;
				b.MeteoritaObject = MeteorPrefab();
				b.MeteoritaDamage = 10;
				b.MeteoritaQuantity = 3;
				b.HandsAttackSpell = BansheeProjectile("HandSpell", 10);
				b.HandsHP = 200;
				b.HandsDamage = 10;
				b.HandsTimeToHeal = 6;
				b.HandsAttackEverySeconds = 4;
				b.MaskVulnerableDuration = 8;
				b.DarkEnergyBeam = beam;
				b.DarkEnergyBeamDamage = 10;
				b.MinWestWingTime = 4;
				b.MaxWestWingTime = 6;
				b.MinEastWingTime = 4;
				b.MaxEastWingTime = 6;
				b.MinHeadTime = 5;
				b.MaxHeadTime = 7;
				b.WingsHP = 300;
				b.DarkMissileObject = darkMissile;
				b.DarkMissileOrientations = new[] { "NW", "N", "NE", "W", "E" };
				b.DarkMissileAttack = 20;
				b.MinMissiles = 1;
				b.MaxMissiles = 2;
				b.MinMissilesSpawnTime = 2;
				b.MaxMissilesSpawnTime = 4;
				b.DarkInfernoSpawn = DarkInfernoPrefab();
				b.DarkInfernoOrientations = new[] { "NW", "NE", "W", "E" };
				b.DarkInfernoEverySeconds = 10;
				// A single limb prefab serves every hand and wing. The head gets its own prefab.
				b.BansheeExtremities = BansheeTargetPrefab("BansheeLimb", false);
				b.BansheeHead = BansheeTargetPrefab("BansheeHead", true);
				// The hands and arms have 3 particles each, the wings 5 and the head 4. The three
				// core stages grow from 4 to 6 to 8.
				b.BansheeLeftHandDestructionEffects = Effect("LeftHandDestruction", t, 3);
				b.BansheeRightHandDestructionEffects = Effect("RightHandDestruction", t, 3);
				b.BansheeLeftArmDestructionEffects = Effect("LeftArmDestruction", t, 3);
				b.BansheeRightArmDestructionEffects = Effect("RightArmDestruction", t, 3);
				b.BansheeLeftWingDestructionEffects = Effect("LeftWingDestruction", t, 5);
				b.BansheeRightWingDestructionEffects = Effect("RightWingDestruction", t, 5);
				b.BansheeHeadDestructionEffects = Effect("HeadDestruction", t, 4);
				b.BansheeCoreDestructionEffects1 = Effect("CoreDestruction1", t, 4);
				b.BansheeCoreDestructionEffects2 = Effect("CoreDestruction2", t, 6);
				b.BansheeCoreDestructionEffects3 = Effect("CoreDestruction3", t, 8);
				b.SpawnGrunt = Clip("Banshee3Spawn");
				b.SpawnGruntDelay = 1;
				b.DarkBeamGrunt = Clip("DarkBeamGrunt");
				b.DarkInfernoGrunt = Clip("DarkInfernoGrunt");
				b.MeteorGrunt = Clip("MeteorGrunt");
				b.AttackGrunt = Clip("Banshee3Attack");
				b.DeathGrunt = Clip("Banshee3Death");
			});
			return Build.Prefab(banshee);
		}

		// The ghost freed when the Banshee dies: it tells its story over the field, a line per tap, then the last
		// storyboard follows. BansheeState3 finds it by name.
		static void AddGhost(KingdomScene scene, Transform piece, GameObject backgroundEffects)
		{
			// The name "_GhostController" must not change, because BansheeState3 finds this object
			// by it.
			var ghost = Build.Object("_GhostController", Vector3.zero, piece);
			var text = Build.Text("GhostText", Vector3.zero, "", ghost.transform);
			// The talking image is built without a parent and made a prefab below, so only copies
			// of it appear.
			var image = Build.Sprite("GhostTalkingImage", Vector3.zero, new Vector3(8, 12, 1), null, false);
			Build.Script<GhostTalking>(ghost, g => {
				g.MainCamera = scene.MainCamera.gameObject;
				// The castle must carry a castleControl. The ghost takes over its BossAudio.
				g.MainSoundObject = scene.Castle.GetComponent<castleControl>().BossAudio;
				g.BansheeBackgroundEffects = backgroundEffects;
				g.GhostCharacter = Build.Prefab(Build.Sprite("GhostCharacter", Vector3.zero, new Vector3(3, 4, 1), null, false));
				g.GhostTalkingImage = Build.Prefab(image);
				g.SpeechBalloon = Build.Prefab(Build.Sprite("SpeechBalloon", Vector3.zero, new Vector3(1, 1, 1), null, false));
				g.TextObject = text;
				// There is one entry per tap. The last storyboard follows after the third.
				g.CharacterText = new[] {
					"Thank you, brave defenders.",
					"The Banshee held my soul in this land for a hundred years.",
					"Now the kingdoms are free. Farewell!" };
				g.TheGhostMusic = Clip("GhostMusic");
			});
		}
	}
}
