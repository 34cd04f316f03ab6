// The tutorials of the kingdom scenes (issue 12): each tutorial sits, inactive as in the scene file, under the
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
			foreach (Transform level in scene.GameControl.transform)
			{
				switch (level.name)
				{
					case "Level02": Tutorial2(scene, level); break;
					case "Level03": Tutorial3(scene, level); break;
					case "Level04": Tutorial4(scene, level); break;
					case "Level11": Tutorial5(scene, level); break;
					case "Level12": Tutorial12(scene, level); break;
				}
			}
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
			Build.Script<BannerColorChanger>(banner, c => c.ObjectToChangeColor = banner);
			return Build.Prefab(banner);
		}

		// The pointing hand: its mesh child flips through its frames (AnimateBackAndForth).
		static GameObject TutorialPointer()
		{
			var pointer = Build.Object("ArrowPointer", Vector3.zero);
			var mesh = Build.Sprite("ArrowPointerMesh", Vector3.zero, new Vector3(2, 2, 1), pointer.transform, false);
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

		// Level 2: the barricade tray. The tutorial shows the tray and places a barricade by itself with the
		// creator the tray would drop (BarricadeCreator, here the plainest one: the trays are issue 8's).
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

		static GameObject TutorialBarricadeCreator()
		{
			var barricade = Build.Sprite("TutorialBarricade", Vector3.zero, new Vector3(4, 1, 1), null, false);
			Build.Script<healthControl>(barricade, h => h.healthPoints = 65);
			var perfect = Build.Sprite("PerfectBarricade", Vector3.zero, new Vector3(4, 1, 1), barricade.transform, false);
			var change = Build.Object("ChangeStateEffect", Vector3.zero, barricade.transform);
			Build.Script<BarricadeControl>(barricade, b => { b.Position = 1; b.PerfectBarricades = perfect; b.ChangeStateEffect = change; });
			Build.Script<SoundControl>(barricade, s => s.SoundList = new AudioClip[4]);
			var inner = Build.Prefab(barricade);

			var creator = Build.Object("TutorialBarricadeCreator", Vector3.zero);
			Build.Script<BarricadeCreator>(creator, c =>
			{
				c.UsesDifferentByAngle = false;
				c.InnerBarricade = inner;
				c.MiddleBarricade = inner;
				c.OuterBarricade = inner;
				c.PlaceAudio = TutorialClip("BarricadePlaced");
			});
			Build.Script<DraggableTrayButton>(creator, b => b.Cost = 20);
			return Build.Prefab(creator);
		}

		// Level 3: the fire elemental. The tutorial drops the fire orb creator (FireOrbControl, here the plainest
		// one: elementals are issue 8's) on the first weapon orb and starts the elemental tray's cooldown.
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
		// to the Store (a tap on its area loads the Store through LoadingScreen). The end screen is issue 6's.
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
			});
		}
	}
}
