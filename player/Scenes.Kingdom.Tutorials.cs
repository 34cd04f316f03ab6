// The tutorials of the kingdom scenes: each tutorial sits, inactive as in the scene file, under the
// level object it teaches on, so that levelManager.SetStartElements turns it on when that level starts; the
// tutorial itself decides whether it runs (its level played for the first time) and holds the state at -1.
// Its banners, pointers, icons and show pieces are prefabs made here with placeholder art.
using UnityEngine;

namespace GamePlayer
{
	public static partial class Scenes
	{
		static readonly Color tutorialBannerColour = new Color(0.2f, 0.4f, 0.8f);

		static partial void AddTutorials(KingdomScene scene)
		{
			// Level objects with other names get no tutorial. Level11 gets Tutorial5.
			foreach (Transform level in scene.GameControl.transform)
			{
				switch (level.name)
				{
					case "Level01": Tutorial1(scene, level); break;
					case "Level02": Tutorial2(scene, level); break;
					case "Level03": Tutorial3(scene, level); break;
					case "Level04": Tutorial4(scene, level); break;
					case "Level11": Tutorial5(scene, level); break;
					case "Level12": Tutorial12(scene, level); break;
				}
			}
			// Runs once, whichever levels were found.
			TutorialStore(scene);
		}

		// The tutorial's own object under its level, off until the level starts.
		static GameObject TutorialObject(string name, Transform level)
		{
			var go = Build.Object(name, Vector3.zero, level);
			go.SetActive(false);
			return go;
		}

		static GameObject TutorialText(string text, Transform parent)
		{
			return Build.Text("TutorialText", Vector3.zero, text, parent);
		}

		// A banner piece that takes the tutorial's colour (BannerColorChanger on itself).
		static GameObject TutorialBanner(string name, Vector3 scale)
		{
			var banner = Build.Sprite(name, Vector3.zero, scale, null, false);
			// The banner is its own colour target.
			Build.Script<BannerColorChanger>(banner, c => c.ObjectToChangeColor = banner);
			return Build.Prefab(banner);
		}

		// The pointing hand: its mesh child flips through its frames (AnimateBackAndForth).
		static GameObject TutorialPointer()
		{
			var pointer = Build.Object("ArrowPointer", Vector3.zero);
			var mesh = Build.Sprite("ArrowPointerMesh", Vector3.zero, new Vector3(2, 2, 1), pointer.transform, false);
			// A 2 by 2 sheet playing frames 0 to 1 at 4 frames a second, so each frame shows for a
			// quarter second.
			Build.Script<AnimateBackAndForth>(mesh, a => { a.FramesPerSecond = 4; a.AtlasTilesX = 2; a.AtlasTilesY = 2; a.AnimationStartIndex = 0; a.AnimationEndIndex = 1; });
			return Build.Prefab(pointer);
		}

		static GameObject TutorialPiece(string name, Vector3 scale)
		{
			return Build.Prefab(Build.Sprite(name, Vector3.zero, scale, null, false));
		}

		static GameObject TutorialNumbers(string name)
		{
			return Build.Prefab(Build.Text(name, Vector3.zero, "0"));
		}

		// A monster as the tutorials show it: a sheet animated by animationControl.
		static GameObject TutorialMonster(string name)
		{
			var monster = Build.Sprite(name, Vector3.zero, new Vector3(2, 2, 1), null, false);
			// An 8 by 8 sheet of 64 tiles whose walk uses the first frames, up to 8.
			Build.Script<animationControl>(monster, a => { a.framesPerSecond = 8; a.atlasTileX = 8; a.atlasTileY = 8; a.walkAnimationEnd = 8; });
			return Build.Prefab(monster);
		}

		static AudioClip TutorialClip(string name)
		{
			var clip = new AudioClip();
			clip.name = name;
			clip.length = 1;
			return clip;
		}

		// Level 1: a monster walks in from the east along a dark path to a barricade while the camera follows it;
		// a banner says what to do, a tap shows the arrow orb and a hand that drags it east; dragged there, the
		// orb shoots the monster, the camera comes back and the level's talk (characterTalking, on the level
		// object) follows. Tutorial_1 spawns its monster through the monster spawner on the game control, the
		// object that holds the orbs (the levels' waves keep their own spawners); this one spawns nothing itself.
		// Tutorial_1a, once the level plays, shows how else the orbs move.
		static void Tutorial1(KingdomScene scene, Transform level)
		{
			Build.Script<monsterSpawner>(scene.GameControl, s =>
			{
				s.monstersInLevel = new MonstersInLevel();
				// Empty spawn lists, so this spawner runs no waves of its own; the tutorial spawns
				// through it.
				s.spawnData = new SpawnData { spawnMonster = new int[0], spawnSecond = new float[0], spawnDirection = new string[0] };
				s.arrowSpawn = new ArrowSpawn();
			});
			// Placed under the GUI camera so it stays on screen while the main camera moves; it
			// stays hidden until called for.
			var tap = Build.Text("TapToContinue", new Vector3(10, -13.5f, 5), "Tap to continue", scene.GUICamera.transform);
			tap.SetActive(false);
			var go = TutorialObject("Tutorial_1", level);
			Build.Script<Tutorial_1>(go, t =>
			{
				t.MainCamera = scene.MainCamera.transform;
				t.GameControl = scene.GameControl;
				t.DarkPath = TutorialPiece("TutorialDarkPath", new Vector3(40, 6, 1));
				t.Barricade = TutorialBarricade();
				t.Banners = Tutorial1Banners();
				t.DragIcon = Tutorial1Dragger();
				t.MonsterSpawned = Minion("TutorialMinion", 40, 10, 1.4f, 10);
				t.MousePointer = scene.Mouse;
				t.TapToContinue = tap;
				t.BannerColor = tutorialBannerColour;
			});
			var after = TutorialObject("Tutorial_1a", level);
			Build.Script<Tutorial_1a>(after, t => t.TextObject = Build.Prefab(Build.Text("OrbsHintText", Vector3.zero, "")));
			LevelTalk(level.gameObject);
		}

		// The banner group Tutorial_1 brings in: its pieces found by name (h1, h2, v1, v2, Orb, Text), placed
		// where the tutorial stops them.
		static GameObject Tutorial1Banners()
		{
			var group = Build.Object("Tutorial1Banners", Vector3.zero);
			var t = group.transform;
			Build.Sprite("HorizontalBanner_h1", new Vector3(-1.4f, 0, 0), new Vector3(40, 5, 1), t, false);
			Build.Sprite("HorizontalBanner_h2", new Vector3(-0.9f, -0.3f, 0.1f), new Vector3(40, 5, 1), t, false);
			Build.Sprite("VerticalBanner_v1", new Vector3(-16, 14.9f, 0.1f), new Vector3(4, 20, 1), t, false);
			Build.Sprite("VerticalBanner_v2", new Vector3(16, 14.8f, 0.1f), new Vector3(4, 20, 1), t, false);
			Build.Sprite("ArrowOrbMesh", new Vector3(-9.6f, 0, -0.1f), new Vector3(3, 3, 1), t, false);
			// The text sits to the right of the orb icon at x -9.6 and 0.1 nearer along z.
			TutorialText("A monster is coming from the east!\nDrag your orb towards it.", t).transform.localPosition = new Vector3(3.6f, 0, -0.1f);
			foreach (Transform piece in t)
				if (piece.name.Contains("Banner")) piece.renderer.material = Colour(tutorialBannerColour);
			return Build.Prefab(group);
		}

		// The hand that shows the drag: a finger, the blue circle under it and the dotted circle where to drop.
		static GameObject Tutorial1Dragger()
		{
			var group = Build.Object("Tutorial1Dragger", Vector3.zero);
			Build.Sprite("BlueCircle", Vector3.zero, new Vector3(2, 2, 1), group.transform, false);
			Build.Sprite("DottedCircle", Vector3.zero, new Vector3(2, 2, 1), group.transform, false);
			Build.Sprite("FingerMesh", Vector3.zero, new Vector3(2, 3, 1), group.transform, false);
			return Build.Prefab(group);
		}

		// The talk of level 1 (characterTalking on the level object), off until Tutorial_1 hands over to it: the
		// speakers, a speech globe per line and the text written into it letter by letter (a GUIText, placed in
		// the screen's fractions); a tap after each line goes on, and after the last the level plays.
		static void LevelTalk(GameObject level)
		{
			var events = Build.Object("TalkEvents", Vector3.zero);
			events.SetActive(false);
			var t = events.transform;
			var king = Build.Sprite("King", new Vector3(-15, -7, -8), new Vector3(7, 12, 1), t, false);
			var knight = Build.Sprite("Knight", new Vector3(15, -7, -8), new Vector3(7, 12, 1), t, false);
			var globes = new GameObject[3];
			for (int i = 0; i < globes.Length; i++)
				globes[i] = Build.Sprite("SpeechGlobe" + (i + 1), new Vector3(i == 1 ? 4 : -4, 6, -7), new Vector3(22, 8, 1), t, false);
			var text = Build.Object("TalkText", Vector3.zero, t);
			text.AddComponent<GUIText>();
			Build.Script<characterTalking>(level, c =>
			{
				c.MaxLevelToUse = 1;
				c.EventObjects = events;
				c.TextObject = text;
				c.LetterSpeed = 0.03f;
				c.Characters = new[] { king, knight };
				// Line by line speaker: king, knight, king. Characters, SpokenTexts and TextArea
				// all hold three entries, one per line.
				c.UsedCharacter = new[] { 0, 1, 0 };
				c.SpokenTexts = new[] {
					"Well done! That monster will not trouble my castle again.",
					"More are coming, my King. We will turn the orbs towards them.",
					"Then let the battle begin!" };
				c.TextArea = globes;
			});
		}

		// Level 2: the barricade tray. The tutorial shows the tray and places a barricade by itself with the
		// creator the tray would drop (BarricadeCreator, here the plainest one).
		static void Tutorial2(KingdomScene scene, Transform level)
		{
			var go = TutorialObject("Tutorial_2", level);
			var text = TutorialText("Monsters are coming!\nBuild defenses to slow them down.", go.transform);
			Build.Script<Tutorial_2>(go, t =>
			{
				t.ArrowPointerIcon = TutorialPointer();
				t.DefensesIcon = TutorialPiece("DefensesTrayIcon", new Vector3(3, 3, 1));
				t.BarricadeIcon = TutorialPiece("BarricadeTrayIcon", new Vector3(3, 3, 1));
				t.BarricadeCreatorObject = TutorialBarricadeCreator();
				t.HorizontalBanner = TutorialBanner("TutorialHorizontalBanner", new Vector3(40, 5, 1));
				t.VerticalBanner = TutorialBanner("TutorialVerticalBanner", new Vector3(5, 20, 1));
				t.TextObject = text;
				t.BannerColor = tutorialBannerColour;
			});
		}

		// An inner barricade as the creators drop it: at the centre, turned to its side, its wall on the inner ring
		// north of its pivot.
		static GameObject TutorialBarricade()
		{
			var barricade = Build.Object("TutorialBarricade", Vector3.zero);
			// 65 health, which equals a tray wall at index 1 plus 15.
			Build.Script<healthControl>(barricade, h => h.healthPoints = 65);
			// Ring 1 at the inner distance, matching Position 1 below.
			var perfect = Build.Sprite("PerfectBarricade", new Vector3(0, LevelQuadrants.rect_innerDistance, 0), new Vector3(4, 1, 1), barricade.transform, false);
			var change = Build.Object("ChangeStateEffect", Vector3.zero, barricade.transform);
			Build.Script<BarricadeControl>(barricade, b => { b.Position = 1; b.PerfectBarricades = perfect; b.ChangeStateEffect = change; });
			Build.Script<SoundControl>(barricade, s => s.SoundList = new AudioClip[4]);
			return Build.Prefab(barricade);
		}

		static GameObject TutorialBarricadeCreator()
		{
			var inner = TutorialBarricade();
			var creator = Build.Object("TutorialBarricadeCreator", Vector3.zero);
			Build.Script<BarricadeCreator>(creator, c =>
			{
				c.UsesDifferentByAngle = false;
				c.InnerBarricade = inner;
				// One barricade in all three slots, so a drop on any ring uses the inner one.
				c.MiddleBarricade = inner;
				c.OuterBarricade = inner;
				c.PlaceAudio = TutorialClip("BarricadePlaced");
			});
			Build.Script<DraggableTrayButton>(creator, b => b.Cost = 20);
			return Build.Prefab(creator);
		}

		// Level 3: the fire elemental. The tutorial drops the fire orb creator (FireOrbControl, here the plainest
		// one) on the first weapon orb and starts the elemental tray's cooldown.
		static void Tutorial3(KingdomScene scene, Transform level)
		{
			var go = TutorialObject("Tutorial_3", level);
			var text = TutorialText("Elementals make your orbs stronger.\nDrop fire on an orb to burn the monsters.", go.transform);
			Build.Script<Tutorial_3>(go, t =>
			{
				t.GUICamera = scene.GUICamera;
				t.ArrowPointerIcon = TutorialPointer();
				t.ElementalsIcon = TutorialPiece("ElementalsTrayIcon", new Vector3(3, 3, 1));
				t.FireOrbIcon = scene.MagicOrbSelector.TheFireOrbIcon;
				t.FireOrbCreatorObject = TutorialFireOrbCreator();
				t.HorizontalBanner = TutorialBanner("TutorialHorizontalBanner", new Vector3(40, 5, 1));
				t.VerticalBanner = TutorialBanner("TutorialVerticalBanner", new Vector3(5, 20, 1));
				t.TextObject = text;
				t.BannerColor = tutorialBannerColour;
			});
		}

		static GameObject TutorialFireOrbCreator()
		{
			var fire = Build.Object("TutorialFireOrb", Vector3.zero);
			Build.Script<FireOrbControl>(fire, f =>
			{
				f.EffectForOrb = TutorialPiece("FireOrbEffect", Vector3.one);
				f.EffectForWeapon = TutorialPiece("FireWeaponEffect", Vector3.one);
				f.EffectForMonster = TutorialPiece("FireMonsterEffect", Vector3.one);
				for (int i = 0; i < 10; i++)
				{
					// Written in place over ten slots; each array needs at least ten entries here.
					// The values give attack 2 to 11, burn 1 to 10 and cooldown 20 to 11.
					f.AttackAddition[i] = 2 + i;
					f.DamageOverTime[i] = 1 + i;
					f.EffectDuration[i] = 3;
					f.OrbCooldown[i] = 20 - i;
					f.OrbEffectDuration[i] = 10;
				}
			});
			return Build.Prefab(fire);
		}

		// Level 4: the mage orb. A pumpkin walks in, the mage orb charges and its spell blows it up.
		static void Tutorial4(KingdomScene scene, Transform level)
		{
			var go = TutorialObject("Tutorial_4", level);
			var text = TutorialText("You found the Mage orb!", go.transform);
			Build.Script<Tutorial_4>(go, t =>
			{
				t.MainCamera = scene.MainCamera.gameObject;
				t.ArrowPointerIcon = TutorialPointer();
				t.MageOrbCharge1 = TutorialPiece("MageOrbCharge1", new Vector3(1, 1, 1));
				t.MageOrbCharge2 = TutorialPiece("MageOrbCharge2", new Vector3(1.5f, 1.5f, 1));
				t.MageOrbCharge3 = TutorialPiece("MageOrbCharge3", new Vector3(2, 2, 1));
				t.MageOrbSpell = TutorialPiece("MageOrbSpell", new Vector3(1, 1, 1));
				t.MageOrbExplosion = TutorialPiece("MageOrbExplosion", new Vector3(3, 3, 1));
				t.MageOrbExplosionNoise = TutorialClip("MageExplosion");
				t.PumpkinMonsterObject = TutorialMonster("TutorialPumpkin");
				t.PumpkinBloodFloor = TutorialPiece("PumpkinBlood", new Vector3(2, 2, 1));
				t.PumpkinDamageNumbers = TutorialNumbers("PumpkinDamage");
				t.PumpkinDeathNoise = TutorialClip("PumpkinDeath");
				t.HorizontalBanner = TutorialBanner("TutorialHorizontalBanner", new Vector3(40, 5, 1));
				t.VerticalBanner = TutorialBanner("TutorialVerticalBanner", new Vector3(5, 20, 1));
				t.TextObject = text;
				t.BannerColor = tutorialBannerColour;
				t.SecondText = "Hold the Mage orb\nto charge its spell";
				t.ThirdText = "Let go to cast it!";
			});
		}

		// Level 11: the spear orb. Three pumpkins come in and the spears hit each of them four times; at its end
		// the tutorial reloads the level through LoadingScreen.
		static void Tutorial5(KingdomScene scene, Transform level)
		{
			var go = TutorialObject("Tutorial_5", level);
			var text = TutorialText("You found the Spear orb!", go.transform);
			Build.Script<Tutorial_5>(go, t =>
			{
				t.TheOrbSelector = scene.OrbSelector.gameObject;
				t.ArrowPointerIcon = TutorialPointer();
				t.SpearImpale = TutorialClip("SpearImpale");
				t.SpearIconObject = TutorialPiece("SpearOrbIcon", new Vector3(1.5f, 1.5f, 1));
				t.SpearObject = TutorialPiece("Spear", new Vector3(0.5f, 2, 1));
				t.PumpkinMonsterFirstMaterial = Colour(new Color(0.9f, 0.5f, 0.1f));
				t.PumpkinMonsterSecondMaterial = Colour(new Color(0.6f, 0.3f, 0.1f));
				t.PumpkinMonsterObject = TutorialMonster("TutorialPumpkin");
				t.PumpkinBloodFloor = TutorialPiece("PumpkinBlood", new Vector3(2, 2, 1));
				t.PumpkinDamageNumbers = TutorialNumbers("PumpkinDamage");
				t.PumpkinDeathNoise = TutorialClip("PumpkinDeath");
				t.RedBar = TutorialPiece("RedBar", new Vector3(0.08f, 0.2f, 1));
				t.GreenBar = TutorialPiece("GreenBar", new Vector3(0.08f, 0.2f, 1));
				t.HorizontalBanner = TutorialBanner("TutorialHorizontalBanner", new Vector3(40, 5, 1));
				t.VerticalBanner = TutorialBanner("TutorialVerticalBanner", new Vector3(5, 20, 1));
				t.TextObject = text;
				t.BannerColor = tutorialBannerColour;
				t.SecondText = "The Spear orb hits\nevery monster in its line";
				t.ThirdText = "";
			});
		}

		// Level 12: the lightning spell. The camera goes up to three goblins and the lightning jumps from one to
		// the next; at its end the tutorial reloads the level through LoadingScreen.
		static void Tutorial12(KingdomScene scene, Transform level)
		{
			var go = TutorialObject("Tutorial_12", level);
			var text = TutorialText("You found the Lightning spell!", go.transform);
			Build.Script<Tutorial_12>(go, t =>
			{
				t.MainCamera = scene.MainCamera.gameObject;
				t.DefensesIcon = TutorialPiece("DefensesTrayIcon", new Vector3(3, 3, 1));
				t.ArrowPointerIcon = TutorialPointer();
				t.ChainLightningSound = TutorialClip("ChainLightning");
				t.LightningSpellIconObject = TutorialPiece("LightningSpellIcon", new Vector3(3, 3, 1));
				t.LightningParticlesObject = TutorialPiece("LightningParticles", new Vector3(2, 2, 1));
				t.ChainLightningObject = TutorialPiece("ChainLightning", new Vector3(0.5f, 0.5f, 1));
				t.StunMonsterParticles = TutorialPiece("StunParticles", new Vector3(1, 1, 1));
				t.GoblinMonsterFirstMaterial = Colour(new Color(0.3f, 0.6f, 0.2f));
				t.GoblinMonsterObject = TutorialMonster("TutorialGoblin");
				t.GoblinBloodFloor = TutorialPiece("GoblinBlood", new Vector3(2, 2, 1));
				t.GoblinDamageNumbers = TutorialNumbers("GoblinDamage");
				t.GoblinDeathNoise = TutorialClip("GoblinDeath");
				t.RedBar = TutorialPiece("RedBar", new Vector3(0.08f, 0.2f, 1));
				t.GreenBar = TutorialPiece("GreenBar", new Vector3(0.08f, 0.2f, 1));
				t.HorizontalBanner = TutorialBanner("TutorialHorizontalBanner", new Vector3(40, 5, 1));
				t.VerticalBanner = TutorialBanner("TutorialVerticalBanner", new Vector3(5, 20, 1));
				t.TextObject = text;
				t.BannerColor = tutorialBannerColour;
				t.SecondText = "Drag the Lightning spell\nonto a monster";
				t.ThirdText = "It stuns the monster\nand jumps to its friends";
				t.FourthText = "Each one it hits\nis hurt too";
			});
		}

		// After a level won while level 3 is the highest reached: the end screen holds its buttons and this points
		// to the Store (a tap on its area loads the Store through LoadingScreen). The end screen is built with the waves.
		static void TutorialStore(KingdomScene scene)
		{
			GameObject endScreen = null;
			foreach (Transform t in scene.EndGameEvents.transform)
				if (t.GetComponent<endScreenControl>() != null) endScreen = t.gameObject;
			var go = Build.Object("Tutorial_3_Store1", Vector3.zero);
			Build.Script<Tutorial_3_Store1>(go, t =>
			{
				t.GUICamera = scene.GUICamera;
				t.EndGameScreen = endScreen;
				t.ArrowPointerIcon = TutorialPointer();
				t.StoreButtonArea = Build.Prefab(Build.Sprite("StoreTutorialArea", Vector3.zero, new Vector3(6, 2, 1)));
				t.StoreButtonArea.layer = 1;	// the GUI camera's, which raycasts it
			});
		}
	}
}
