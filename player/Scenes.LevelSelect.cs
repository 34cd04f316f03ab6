// LevelSelect: the kingdoms in a row (NewKingdomSelect, dragged sideways; NewKingdomNames shows the name),
// the levels of the centred kingdom (NewLevelSelect with NewLevelNames, dragged up and down), the dagger
// (NewLevelSelector) dragged right to start the level, the Menu and Store buttons (LevelSelectButton), and
// the decoration: KingdomSelectParticlesControl, floatingKingdom, TimeEffectControl.
using UnityEngine;

namespace GamePlayer
{
	static partial class Scenes
	{
		/// <summary>
		/// Five names, one per kingdom in order; index k is kingdom k + 1 here, and the same array
		/// is handed whole to NewKingdomNames.
		/// </summary>
		static readonly string[] KingdomNames = { "Meadow Kingdom", "Desert Kingdom", "Tundra Kingdom", "Volcano Kingdom", "Shadow Kingdom" };
		/// <summary>
		/// Each region is joined with every entry of LevelPlaces to name that kingdom's levels:
		/// region index 1 with place index 2 gives "Desert Bridge".
		/// </summary>
		static readonly string[] KingdomRegions = { "Meadow", "Desert", "Tundra", "Volcano", "Shadow" };
		static readonly string[] LevelPlaces = { "Gate", "Road", "Bridge", "Woods", "Hills", "River", "Farms", "Ruins", "Tower", "Lair" };

		static void LevelSelect()
		{
			// The level select's main camera sits at z = -10, so a smaller z below puts an object
			// nearer to it and in front of a larger z.
			Build.Camera("Main Camera", new Vector3(0, 0, -10), 10, "MainCamera");
			var background = Build.Sprite("Level Select Background", new Vector3(0, 0, 8), MenuScreenSize, null, false);
			var time = Build.Object("TimeEffectControl", Vector3.zero);
			Build.Script<TimeEffectControl>(time, t => {
				t.BackgroundImage = background;
				t.DayMaterial = new Material { name = "Day" };
				t.DawnTwilightMaterial = new Material { name = "Dawn" };
				t.NightMaterial = new Material { name = "Night" };
				t.DayParticles = LevelSelectEffect("Day Particles", time);
				t.DawnTwilightParticles = LevelSelectEffect("Dawn Particles", time);
				t.NightParticles = LevelSelectEffect("Night Particles", time);
				// The four thresholds rise in order (5.3, 7, 18, 20.3), one for each of the three
				// materials and particle sets above, with dawn and twilight sharing one pair.
				t.DawnStartsAt = 5.3f;
				t.DayStartsAt = 7;
				t.TwilightStartsAt = 18;
				t.NightStartsAt = 20.3f;
			});
			var island = Build.Sprite("Floating Island", new Vector3(-10, 7, 6), new Vector3(3, 2, 1), null, false);
			Build.Script<floatingKingdom>(island, f => f.MaxDistance = 0.2f);

			var selector = Build.Object("KingdomSelector", Vector3.zero);
			var kingdoms = new GameObject[5];
			var levels = new GameObject[5];
			for (int k = 0; k < 5; k++)
			{
				// A kingdom is 8 units wide (its collider); the selector scales it between 0.5 and 1.
				GameObject kingdom = Build.Object(KingdomNames[k], new Vector3(0, 2, 1));
				kingdom.AddComponent<Renderer>();
				kingdom.AddComponent<BoxCollider>().size = new Vector3(8, 6, 1);
				GameObject sparkles = LevelSelectEffect(KingdomNames[k] + " Sparkles", kingdom);
				// First level of this kingdom, the same numbering as KingdomLevels: k = 2 gives
				// 21, the first of levels 21-30. It serves both as the sparkles' ActivationLevel
				// and as the level list's FirstLevelIndex.
				int activation = k * 10 + 1;
				Build.Script<KingdomSelectParticlesControl>(kingdom, p => {
					p.ActivationLevel = activation;
					p.ParticlesAndEffects = new[] { sparkles };
					p.MainObject = kingdom;
				});
				kingdoms[k] = kingdom;

				// Only the first kingdom's list gets an eleventh slot; the loop below fills
				// indexes 0-9 and "Final Battle" takes index 10.
				var names = new string[k == 0 ? 11 : 10];
				for (int i = 0; i < 10; i++) names[i] = KingdomRegions[k] + " " + LevelPlaces[i];
				if (k == 0) names[10] = "Final Battle";
				// Level containers are children of the selector, while the kingdom objects above
				// stay at the scene root.
				levels[k] = Build.Object(KingdomNames[k] + " Levels", Vector3.zero, selector.transform);
				Build.Script<NewLevelNames>(levels[k], n => {
					n.FirstLevelIndex = activation;
					n.LevelNames = names;
					n.SpecialLevelsIndexes = new int[0];
					n.SpecialLevelsNames = new string[0];
				});
			}

			// The dagger: its own collider is grabbed, its graphics come and go.
			var dagger = Build.Object("Dagger Selector", new Vector3(-6.67f, -5, -1.5f));
			// The grabbed collider is 3 by 1.2, the same size as the dagger graphic placed at the
			// same point below.
			dagger.AddComponent<BoxCollider>().size = new Vector3(3, 1.2f, 1);
			Build.Script<NewLevelSelector>(dagger, d => {
				d.LevelsContainer = selector;
				d.DaggerGraphic = Build.Sprite("Dagger", new Vector3(-6.67f, -5, -1.5f), new Vector3(3, 1.2f, 1), dagger.transform, false);
				// The bubble sits at z = -1.6, 0.1 nearer the camera than the dagger, so it draws
				// in front of it.
				d.BubbleGraphic = Build.Sprite("Dagger Bubble", new Vector3(-6.67f, -5, -1.6f), new Vector3(1, 1, 1), dagger.transform, false);
				d.BubbleEffects = LevelSelectEffect("Bubble Effects", dagger);
				d.ChooseEffects = LevelSelectEffect("Choose Effects", dagger);
				d.ImpaledDaggerMaterial = new Material { name = "Impaled Dagger" };
				d.SelectDaggerSound = new AudioClip { name = "SelectDagger" };
				d.ImpaleDaggerSound = new AudioClip { name = "ImpaleDagger" };
			});

			Build.Script<NewKingdomSelect>(selector, s => {
				s.KingdomsList = kingdoms;
				s.Separation = 3;
				s.TimeToAutoSelect = 1;
				s.Speed = 5;
				s.KingdomsHeight = 2;
			});
			Build.Script<NewLevelSelect>(selector, l => {
				l.TheKingdomSelector = selector;
				l.LevelsContainers = levels;
				// The text is at z = -1 and the six containers at -0.9, so the text stays in front
				// of whichever container shows; all share x = 0, y = -13.
				l.TextObject = Build.Text("Level Text", new Vector3(0, -13, -1), "");
				l.TextContainer = Build.Sprite("Level Top", new Vector3(0, -13, -0.9f), new Vector3(9, 1.6f, 1));
				l.TextContainerCenter = Build.Sprite("Level Row", new Vector3(0, -13, -0.9f), new Vector3(9, 1.6f, 1));
				l.TextContainerBottom = Build.Sprite("Level Bottom", new Vector3(0, -13, -0.9f), new Vector3(9, 1.6f, 1));
				l.TextContainer2 = Build.Sprite("Level Top Grey", new Vector3(0, -13, -0.9f), new Vector3(9, 1.6f, 1));
				l.TextContainerCenter2 = Build.Sprite("Level Row Grey", new Vector3(0, -13, -0.9f), new Vector3(9, 1.6f, 1));
				l.TextContainerBottom2 = Build.Sprite("Level Bottom Grey", new Vector3(0, -13, -0.9f), new Vector3(9, 1.6f, 1));
				l.DaggerSelector = dagger;
				// Built and then switched off, so the up pointers start hidden whatever
				// Build.Sprite's default is.
				l.UpPointers = Build.Sprite("Up Pointers", new Vector3(0, -7, -1.8f), new Vector3(1.5f, 1.5f, 1), null, false);
				l.UpPointers.SetActive(false);
				l.TextDistance = 1.8f;
				// StartPositionY matches the containers' y of -13, and EndPositionY and
				// SelectablePositionY match the dagger's y of -5.
				l.StartPositionY = -13;
				l.EndPositionY = -5;
				l.SelectablePositionY = -5;
				l.Speed = 5;
			});
			Build.Script<NewKingdomNames>(selector, n => {
				n.KingdomsNamesList = KingdomNames;
				n.KingdomNameContainer = Build.Sprite("Kingdom Name Banner", new Vector3(0, 13, 0), new Vector3(10, 2, 1), null, false);
				// The name text sits 0.8 above the banner's centre and 0.5 in front of it.
				n.TextObject3D = Build.Text("Kingdom Name", new Vector3(0, 13.8f, -0.5f), "");
			});

			var buttons = Build.Object("LevelSelectButton", Vector3.zero);
			Build.Script<LevelSelectButton>(buttons, b => {
				b.MainMenuButton = Build.Sprite("Menu Button", Vector3.zero, new Vector3(3, 1.5f, 1), buttons.transform);
				// Only the pressed Menu button is built inactive; the normal Menu and Store
				// buttons start shown.
				b.MainMenuButtonDown = Build.Sprite("Menu Button Down", Vector3.zero, new Vector3(3, 1.5f, 1), buttons.transform, false);
				b.StoreButton = Build.Sprite("Store Button", Vector3.zero, new Vector3(3, 1.5f, 1), buttons.transform);
			});
		}

		// Particles and effects: an object with a particle system, shown and hidden by the scripts.
		static GameObject LevelSelectEffect(string name, GameObject parent)
		{
			// Placed at its parent's position and parented to it, so the effect starts on the
			// parent and moves with it.
			var go = Build.Object(name, parent.transform.position, parent.transform);
			go.AddComponent<ParticleSystem>();
			return go;
		}
	}
}
