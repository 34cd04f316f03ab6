// The kingdom scenes (Kingdom1..5, KingdomFinal = 6): the level manager with one child per level, the castle,
// the main camera and the mouse, the GUI camera with the trays and the HUD, and the loadout (the orb selector
// with its chest, the elemental and defense selectors, the unlock banners). One builder serves every kingdom;
// what differs per kingdom (its levels, its ground colour) is a value.
// Later parts add their objects in their own files (Scenes.Kingdom.<Part>.cs) through the hooks at the end.
using UnityEngine;

namespace GamePlayer
{
	public static partial class Scenes
	{
		// What the kingdom's later parts need to reach.
		public class KingdomScene
		{
			public int Kingdom;
			public int FirstLevel;
			public int LastLevel;
			public GameObject GameControl;		// "_GameControl": levelManager, orbsControl, one child per level
			public GameObject Castle;
			public Camera MainCamera;
			public GameObject Mouse;			// "mousePosition": mouseControl
			public GameObject GUICamera;		// GUIButtons, ElementalTraysGUI, DefenseTraysGUI
			public GameObject EndGameEvents;	// shown by levelManager when the level ends
			public OrbSelector OrbSelector;
			public MagicOrbSelector MagicOrbSelector;
			public DefensesSelector DefensesSelector;
		}

		// Levels 1-10 are Kingdom1, 11-20 Kingdom2 ... 41-50 Kingdom5 (NewLevelSelect.LoadSelectedScene); KingdomFinal is level 51.
		static void KingdomLevels(int kingdom, out int first, out int last)
		{
			// Kingdom 3 gives levels 21 to 30; kingdom 6 gives only level 51.
			if (kingdom == 6) { first = 51; last = 51; }
			else { first = (kingdom - 1) * 10 + 1; last = kingdom * 10; }
		}

		/// <summary>
		/// One colour per kingdom, indexed kingdom - 1, so kingdom must stay within 1 to 6.
		/// </summary>
		static readonly Color[] groundColours = {
			new Color(0.4f, 0.6f, 0.3f), new Color(0.5f, 0.5f, 0.3f), new Color(0.3f, 0.5f, 0.6f),
			new Color(0.6f, 0.5f, 0.3f), new Color(0.8f, 0.85f, 0.9f), new Color(0.3f, 0.2f, 0.3f) };

		static void Kingdom(int kingdom)
		{
			var scene = new KingdomScene();
			scene.Kingdom = kingdom;
			KingdomLevels(kingdom, out scene.FirstLevel, out scene.LastLevel);

			// The main camera (mouseControl zooms it between 15 and 30) and the level's centre.
			scene.MainCamera = Build.Camera("Main Camera", new Vector3(0, 0, -20), 15, "MainCamera");
			Build.Script<ORIENTATION>(scene.MainCamera.gameObject);
			var level = Build.Object("Level", Vector3.zero);
			Build.Script<levelPositions>(level, p => p.centerPoint = Vector2.zero);
			var ground = KingdomGround(kingdom, level.transform);

			// The GUI camera comes first because the castle, the end events, the level manager and
			// the selectors all hold it.
			scene.GUICamera = KingdomGUICamera();
			scene.Castle = KingdomCastle(scene.GUICamera);

			// Built before the level loop, which gives every level's orbsToUse the arrow orb. The
			// order of orbNames is the index that AddWeaponOrb, orbRange and orbDelay receive.
			var weaponOrbs = new GameObject[6];
			string[] orbNames = { "ArrowOrb", "MageOrb", "SpearOrb", "AxeOrb", "CatapultOrb", "BallistaOrb" };
			for (int i = 0; i < 6; i++) weaponOrbs[i] = WeaponOrbPrefab(orbNames[i], i);

			// The level manager: one child per level, named with its two-digit number.
			scene.EndGameEvents = Build.Object("EndGameEvents", Vector3.zero, scene.GUICamera.transform);
			scene.EndGameEvents.SetActive(false);
			scene.GameControl = Build.Object("_GameControl", Vector3.zero);
			Build.Script<orbsControl>(scene.GameControl, c => c.orbCount = new OrbCount());
			Build.Script<levelManager>(scene.GameControl, m =>
			{
				m.EndGameEvents = scene.EndGameEvents;
				m.GUICamera = scene.GUICamera;
				m.currentLevel = scene.FirstLevel;
				// KingdomGround returns centre, border, normal effects and boss effects, in that
				// order.
				m.CenterTerrain = ground[0];
				m.BorderTerrain = ground[1];
				// An empty array, not null, when there are no special pieces.
				m.SpecialComponents = new GameObject[0];
				m.CenterMaterial = Colour(groundColours[kingdom - 1]);
				// The border is the centre colour times 0.7, and Color * float scales alpha too.
				// Kingdom 1 gives (0.28, 0.42, 0.21, 0.7).
				m.BorderMaterial = Colour(groundColours[kingdom - 1] * 0.7f);
				m.SpecialMaterial = Colour(Color.grey);
				m.BossCenterMaterial = Colour(new Color(0.3f, 0.25f, 0.2f));
				m.BossBorderMaterial = Colour(new Color(0.2f, 0.15f, 0.1f));
				m.BossSpecialMaterial = Colour(Color.black);
				m.NormalEffects = ground[2];
				m.BossEffects = ground[3];
			});
			for (int n = scene.FirstLevel; n <= scene.LastLevel; n++)
			{
				// A level's own parts go on this object as components: a level object with no children starts by
				// itself (levelManager.SetStartElements); child pieces keep it waiting unless one of them starts it
				// (a cage, an egg, a boss intro, a tutorial), as the code says.
				var levelObject = Build.Object("Level" + (n < 10 ? "0" : "") + n, Vector3.zero, scene.GameControl.transform);
				Build.Script<orbsToUse>(levelObject, o => o.orb1 = weaponOrbs[0]);
				// StartMoney 100 and the castle's 100 HP match the HUD's starting "100" texts.
				Build.Script<StartControls>(levelObject, s => { s.GUICamera = scene.GUICamera; s.StartMoney = 100; });
				// AddLevelWaves puts its spawner under _GameControl, not under this object.
				AddLevelPieces(scene, levelObject, n);
				AddLevelGrants(levelObject, n);
				AddLevelWaves(scene, levelObject, n);
				AddLateBosses(scene, levelObject, n);
				AddEarlyBosses(scene, levelObject, n);
				AddBanshee(scene, levelObject, n);
				AddLevelSummons(scene, levelObject, n);
			}
			// Made after _GameControl, since mouseControl holds it.
			scene.Mouse = KingdomMouse(scene.GameControl);
			AddSpellEffects(scene);

			// The loadout: the elemental and defense selectors, then the orb selector that opens them.
			scene.MagicOrbSelector = KingdomMagicOrbSelector(scene);
			scene.DefensesSelector = KingdomDefensesSelector(scene);
			scene.OrbSelector = KingdomOrbSelector(scene, weaponOrbs);
			scene.MagicOrbSelector.TheOrbSelector = scene.OrbSelector.gameObject;
			scene.MagicOrbSelector.TheDefenseSelector = scene.DefensesSelector.gameObject;
			scene.DefensesSelector.TheOrbSelector = scene.OrbSelector.gameObject;
			scene.DefensesSelector.TheMagicOrbSelector = scene.MagicOrbSelector.gameObject;

			// These run once the scene stands, so every field of scene is set when they read it.
			AddKingdomExtras(scene);
			AddLevelPlay(scene);
			AddLevelResults(scene);
			AddKingdomSummons(scene);
			AddTutorials(scene);
		}

		static Material Colour(Color colour)
		{
			// A new material on each call, so no two callers share one; tinting the centre
			// terrain's never touches levelManager's.
			var material = new Material();
			material.color = colour;
			return material;
		}

		// The centre and border terrain and the foliage effects levelManager swaps for boss levels.
		static GameObject[] KingdomGround(int kingdom, Transform parent)
		{
			// The border sits at z = 11, behind the centre at z = 10, and is 20 units wider, so 10
			// units of it show on each side.
			var center = Build.Sprite("CenterTerrain", new Vector3(0, 0, 10), new Vector3(50, 50, 1), parent, false);
			center.renderer.material = Colour(groundColours[kingdom - 1]);
			var border = Build.Sprite("BorderTerrain", new Vector3(0, 0, 11), new Vector3(70, 70, 1), parent, false);
			var normal = Build.Object("NormalEffects", Vector3.zero, parent);
			var boss = Build.Object("BossEffects", Vector3.zero, parent);
			return new[] { center, border, normal, boss };
		}

		/// <summary>
		/// An object holding an AudioSource whose clip carries the given name and a length in
		/// seconds.
		/// </summary>
		static GameObject Sound(string name, Transform parent, float length)
		{
			var go = Build.Object(name, Vector3.zero, parent);
			var clip = new AudioClip();
			clip.name = name;
			clip.length = length;
			go.AddComponent<AudioSource>().clip = clip;
			return go;
		}

		static GameObject KingdomCastle(GameObject guiCamera)
		{
			var castle = Build.Sprite("_Castle", Vector3.zero, new Vector3(5, 5, 1));
			castle.tag = "castle";
			// healthPoints 100 matches the HUD's starting HealthPoints text, and castleTag must
			// equal the tag set above.
			Build.Script<healthControl>(castle, h => { h.castleTag = "castle"; h.healthPoints = 100; h.timeToRestart = 3; });
			Build.Script<castleControl>(castle, c =>
			{
				c.GUICamera = guiCamera;
				c.HornAudio = Sound("Horn", castle.transform, 2);
				c.LevelAudio = Sound("LevelSong", castle.transform, 120);
				c.BossAudio = Sound("BossSong", castle.transform, 120);
				c.CastleColliderRadius = 3;
				c.DamagedParticles1 = Build.Object("Damaged1", Vector3.zero, castle.transform);
				c.DamagedParticles2 = Build.Object("Damaged2", Vector3.zero, castle.transform);
				c.DestroyedParticles = Build.Object("Destroyed", Vector3.zero, castle.transform);
				c.TimeForLevelSoundToStart = 3;
			});
			return castle;
		}

		// The mouse pointer in the level (tag GameController), what mouseControl moves and the trays follow.
		static GameObject KingdomMouse(GameObject gameControl)
		{
			var mouse = Build.Object("mousePosition", new Vector3(0, 0, -10));
			mouse.tag = "GameController";
			mouse.layer = 2;	// Ignore Raycast: it follows the cursor, and taps go through it to the field
			var collider = mouse.AddComponent<SphereCollider>();
			collider.isTrigger = true;
			Build.Script<mouseControl>(mouse, m =>
			{
				m.TheGameControl = gameControl;
				m.mainCameraControl = new MainCameraControl();
				m.gameState = new GameState();
				m.measurements = new Measurements();
			});
			return mouse;
		}

		// The GUI camera: the HUD (GUIButtons) and the elemental and defense trays. Its objects sit at z = 5, in
		// reach of its own raycasts and out of the main camera's (20 units from z = -20).
		static GameObject KingdomGUICamera()
		{
			var gui = Build.Camera("GUI CAMERA", new Vector3(0, 0, -10), 15).gameObject;
			var t = gui.transform;
			Transform health = Build.Sprite("GUI_Castle_Life_mesh", new Vector3(-16, 13, 5), new Vector3(3, 1.5f, 1), t, false).transform;
			Transform money = Build.Sprite("GUI_Gold_Coins_asset", new Vector3(-11, 13, 5), new Vector3(3, 1.5f, 1), t, false).transform;
			Build.Script<GUIButtons>(gui, b =>
			{
				b.HealthObject = health;
				b.MoneyObject = money;
				// At z = 4.9, in front of the health sprite at 5.
				b.HearthIcon = Build.Sprite("Hearth", new Vector3(-17, 13, 4.9f), Vector3.one, t, false);
				b.PauseButton = Build.Sprite("PauseButton", new Vector3(17, 13, 5), new Vector3(2, 2, 1), t).transform;
				b.HealthPoints = Build.Text("HealthPoints", new Vector3(-14, 13, 5), "100", t).transform;
				b.MoneyPoints = Build.Text("MoneyPoints", new Vector3(-9, 13, 5), "100", t).transform;
				b.StartWarSound = Sound("StartWarSound", t, 3);
				b.MainSound = Sound("MainSound", t, 120);
				b.BossMainSound = Sound("BossMainSound", t, 120);
				b.EnterButtonOn = Build.Sprite("EnterButtonOn", new Vector3(0, 3, 5), new Vector3(4, 2, 1), t).transform;
				b.EnterButtonOff = Build.Sprite("EnterButtonOff", new Vector3(0, 3, 5), new Vector3(4, 2, 1), t).transform;
				b.RestartButtonOn = Build.Sprite("RestartButtonOn", new Vector3(0, 0, 5), new Vector3(4, 2, 1), t).transform;
				b.RestartButtonOff = Build.Sprite("RestartButtonOff", new Vector3(0, 0, 5), new Vector3(4, 2, 1), t).transform;
				b.MenuButtonOn = Build.Sprite("MenuButtonOn", new Vector3(0, -3, 5), new Vector3(4, 2, 1), t).transform;
				b.MenuButtonOff = Build.Sprite("MenuButtonOff", new Vector3(0, -3, 5), new Vector3(4, 2, 1), t).transform;
			});
			var elementalTray = Build.Sprite("Elemental_Tray", new Vector3(-12, -12, 5), new Vector3(3, 2.5f, 1), t, false);
			Build.Script<ElementalTraysGUI>(gui, e =>
			{
				e.elementGUI = new ElementGUI();
				e.elementGUI.elementTray = elementalTray.transform;
			});
			var defenseTray = Build.Sprite("Def_Tray", new Vector3(12, -12, 5), new Vector3(3, 2.5f, 1), t, false);
			Build.Script<DefenseTraysGUI>(gui, d =>
			{
				d.defenseGUI = new DefenseGUI();
				d.defenseGUI.DefenseTray = defenseTray.transform;
				// At z = 4.5, in front of the tray at 5.
				d.DropIconImage = Build.Sprite("DropIcon", new Vector3(12, -12, 4.5f), new Vector3(2, 2, 1), t, false);
			});
			return gui;
		}

		// A weapon orb (index as OrbSelector.GetTheOrb: arrow, mage, spear, axe, catapult, ballista): the selector
		// raycasts its own collider, mouseControl its child tagged weaponOrbCollider.
		static GameObject WeaponOrbPrefab(string name, int index)
		{
			var orb = Build.Sprite(name, Vector3.zero, new Vector3(1.5f, 1.5f, 1));
			orb.AddComponent<AudioSource>();
			var grip = Build.Object(name + "Collider", Vector3.zero, orb.transform);
			grip.tag = "weaponOrbCollider";
			grip.AddComponent<SphereCollider>();
			Build.Script<weaponOrb>(orb, w =>
			{
				w.weaponStates = new WeaponStates();
				w.weaponAttack = new WeaponAttack();
				// The index, 0 to 5 in orbNames order, picks this orb's range and delay.
				w.weaponAttack.range = orbRange[index];
				w.weaponAttack.weaponDelay = orbDelay[index];
				w.weaponAttack.orbEffectTime = 10;
			});
			AddWeaponOrb(orb, index);
			return Build.Prefab(orb);
		}

		static GameObject Pointer(string name)
		{
			return Build.Prefab(Build.Sprite(name, Vector3.zero, new Vector3(1, 1, 1), null, false));
		}

		// The elemental selector: icons (ElementalButtonControl, the selector raycasts the ButtonMesh child) and
		// the element each one drops on an orb (index: fire, ice, air, earth, shadow, light).
		static MagicOrbSelector KingdomMagicOrbSelector(KingdomScene scene)
		{
			// This order is the index AddElemental receives and the slots the assignments below
			// read.
			string[] names = { "Fire", "Ice", "Air", "Earth", "Shadow", "Light" };
			var icons = new GameObject[6];
			var elements = new GameObject[6];
			for (int i = 0; i < 6; i++)
			{
				var icon = Build.Object(names[i] + "OrbIcon", Vector3.zero);
				var control = Build.Script<ElementalButtonControl>(icon);
				control.ButtonMesh = Build.Sprite("ButtonMesh", Vector3.zero, new Vector3(3, 3, 1), icon.transform);
				control.CooldownMesh = Build.Sprite("CooldownMesh", Vector3.zero, new Vector3(3, 3, 1), icon.transform, false);
				control.CooldownIndicator = Build.Sprite("CooldownIndicator", Vector3.zero, new Vector3(3, 3, 1), icon.transform, false);
				control.EffectParticles = Build.Object("EffectParticles", Vector3.zero, icon.transform);
				control.EffectParticles.AddComponent<ParticleSystem>();
				var element = Build.Object(names[i] + "Element", Vector3.zero);
				AddElemental(icon, element, i);
				icons[i] = Build.Prefab(icon);
				elements[i] = Build.Prefab(element);
			}
			var levelText = Build.Prefab(Build.Text("LevelText", Vector3.zero, ""));
			var go = Build.Object("MagicOrbSelector", Vector3.zero);
			var returnButton = Build.Sprite("ElementalsReturnButton", new Vector3(0, 0, -5.5f), new Vector3(5, 5, 1));
			return Build.Script<MagicOrbSelector>(go, s =>
			{
				s.TheGUICamera = scene.GUICamera;
				s.TheFireOrbIcon = icons[0]; s.TheIceOrbIcon = icons[1]; s.TheAirOrbIcon = icons[2];
				s.TheEarthOrbIcon = icons[3]; s.TheShadowOrbIcon = icons[4]; s.TheLightOrbIcon = icons[5];
				s.TheFireElement = elements[0]; s.TheIceElement = elements[1]; s.TheAirElement = elements[2];
				s.TheEarthElement = elements[3]; s.TheShadowElement = elements[4]; s.TheLightElement = elements[5];
				s.LocationY1 = 5;
				s.LocationY2 = 1;
				s.Separation = 4;
				s.LevelText = levelText;
				s.ReturnButton = returnButton;
				s.ElementalPointer = Pointer("ElementalSlotPointer");
				s.DefensesPointer = Pointer("DefensesButtonPointer");
				// The iPhone pointer is the same prefab as the defenses pointer.
				s.IphoneDefensesPointer = s.DefensesPointer;
			});
		}

		// The defense selector: per defense (index as DefensesSelector.GetTheDefenseIcon: barricade, stone, net,
		// bronze, gold and fortified walls, thorns, bloody thorns, fire, ice, lightning and charm spells, tiger,
		// dragon, fairy) the loadout image, the tray button (children Button_asset and Button_down) and the object
		// the tray creates (DraggableTrayButton with its cost).
		static DefensesSelector KingdomDefensesSelector(KingdomScene scene)
		{
			// names and costs are parallel, 15 entries each, in the order the comment above lists;
			// the three summons cost 0.
			string[] names = { "Barricade", "StoneWall", "NetWall", "BronzeWall", "GoldWall", "FortifiedWall", "ThornsOfNature",
				"BloodyThorns", "FireSpell", "IceSpell", "LightningSpell", "CharmSpell", "TigerSummon", "DragonSummon", "FairySummon" };
			int[] costs = { 20, 30, 30, 40, 50, 60, 25, 35, 30, 30, 40, 40, 0, 0, 0 };
			var images = new GameObject[15];
			var icons = new GameObject[15];
			var objects = new GameObject[15];
			for (int i = 0; i < 15; i++)
			{
				images[i] = Build.Prefab(Build.Sprite(names[i] + "Image", Vector3.zero, new Vector3(3, 3, 1)));
				var icon = Build.Object(names[i] + "Icon", Vector3.zero);
				Build.Sprite("Button_asset", Vector3.zero, new Vector3(3, 3, 1), icon.transform, false);
				Build.Sprite("Button_down", Vector3.zero, new Vector3(3, 3, 1), icon.transform, false);
				var obj = Build.Object(names[i] + "Object", Vector3.zero);
				// Copied into a loop-body local so each lambda keeps its own cost.
				int cost = costs[i];
				Build.Script<DraggableTrayButton>(obj, b => b.Cost = cost);
				AddDefense(icon, obj, i);
				// Both hooks receive every index.
				AddSummonDefense(icon, obj, i);
				icons[i] = Build.Prefab(icon);
				objects[i] = Build.Prefab(obj);
			}
			var digit = Build.Sprite("PriceDigit", Vector3.zero, new Vector3(0.6f, 0.8f, 1), null, false);
			// A 4 x 4 sheet of 16 tiles.
			Build.Script<animationControl>(digit, a => { a.atlasTileX = 4; a.atlasTileY = 4; });
			var go = Build.Object("DefensesSelector", Vector3.zero);
			var returnButton = Build.Sprite("DefensesReturnButton", new Vector3(0, 0, -5.5f), new Vector3(5, 5, 1));
			return Build.Script<DefensesSelector>(go, s =>
			{
				s.TheGUICamera = scene.GUICamera;
				s.BarricadeImage = images[0]; s.StoneWallImage = images[1]; s.NetWallImage = images[2];
				s.BronzeWallImage = images[3]; s.GoldWallImage = images[4]; s.FortifiedWallImage = images[5];
				s.ThornsOfNatureImage = images[6]; s.BloodyThornsImage = images[7]; s.FireSpellImage = images[8];
				s.IceSpellImage = images[9]; s.LightningSpellImage = images[10]; s.CharmSpellImage = images[11];
				s.TigerSummonImage = images[12]; s.DragonSummonImage = images[13]; s.FairySummonImage = images[14];
				s.TheBarricadeIcon = icons[0]; s.TheStoneWallIcon = icons[1]; s.TheNetWallIcon = icons[2];
				s.TheBronzeWallIcon = icons[3]; s.TheGoldWallIcon = icons[4]; s.TheFortifiedWallIcon = icons[5];
				s.TheThornsOfNatureIcon = icons[6]; s.TheBloodyThornsIcon = icons[7]; s.TheFireSpellIcon = icons[8];
				s.TheIceSpellIcon = icons[9]; s.TheLightningSpellIcon = icons[10]; s.TheCharmSpellIcon = icons[11];
				s.TheTigerSummonIcon = icons[12]; s.TheDragonSummonIcon = icons[13]; s.TheFairySummonIcon = icons[14];
				s.TheBarricadeObject = objects[0]; s.TheStoneWallObject = objects[1]; s.TheNetWallObject = objects[2];
				s.TheBronzeWallObject = objects[3]; s.TheGoldWallObject = objects[4]; s.TheFortifiedWallObject = objects[5];
				s.TheThornsOfNatureObject = objects[6]; s.TheBloodyThornsObject = objects[7]; s.TheFireSpellObject = objects[8];
				s.TheIceSpellObject = objects[9]; s.TheLightningSpellObject = objects[10]; s.TheCharmSpellObject = objects[11];
				s.TheTigerSummonObject = objects[12]; s.TheDragonSummonObject = objects[13]; s.TheFairySummonObject = objects[14];
				s.TheBarricadePrice = costs[0]; s.TheStoneWallPrice = costs[1]; s.TheNetWallPrice = costs[2];
				s.TheBronzeWallPrice = costs[3]; s.TheGoldWallPrice = costs[4]; s.TheFortifiedWallPrice = costs[5];
				// Five prices rising by 5, starting from the cost in costs: thorns go from 25 to
				// 45, lightning from 40 to 60.
				s.TheThornsOfNaturePrice = new[] { 25, 30, 35, 40, 45 };
				s.TheBloodyThornsPrice = new[] { 35, 40, 45, 50, 55 };
				s.TheFireSpellPrice = new[] { 30, 35, 40, 45, 50 };
				s.TheIceSpellPrice = new[] { 30, 35, 40, 45, 50 };
				s.TheLightningSpellPrice = new[] { 40, 45, 50, 55, 60 };
				s.TheCharmSpellPrice = new[] { 40, 45, 50, 55, 60 };
				s.LocationY1 = 8;
				s.LocationY2 = 4;
				s.LocationY3 = 0;
				s.Separation = 4;
				s.TheMoneyTextObject = Build.Prefab(digit);
				s.ReturnButton = returnButton;
				s.UnavailableIcon = Pointer("UnavailableIcon");
				s.DefensesPointer = Pointer("DefenseSlotPointer");
				s.ElementalPointer = Pointer("ElementalsButtonPointer");
				s.IphoneElementalPointer = s.ElementalPointer;
			});
		}

		// The unlock banners: the level on which each item is found (from MainLoadControl's and OrbSelector's levels),
		// the kind of item and the text shown.
		static readonly int[] bannerLevels = { 5, 7, 11, 14, 15, 21, 22, 24 };
		/// <summary>
		/// Must keep the same length and order as bannerLevels.
		/// </summary>
		static readonly string[] bannerTexts = { "New defense: Thorns of Nature!", "New elemental: Ice!", "New weapon: Spear orb!",
			"New elemental: Wind!", "New weapon: Axe orb!", "New weapon: Catapult orb!", "New elemental: Shadow!", "New weapon: Ballista orb!" };

		// A banner's two bars and its text, as prefabs that its control (GeneralBannerControl before a level,
		// GeneralEndBannerControl after it) clones; on the GUI camera's layer.
		static GameObject[] BannerParts(string text)
		{
			var horizontal = Build.Sprite("HorizontalBanner", Vector3.zero, new Vector3(30, 4, 1), null, false);
			Build.Script<BannerColorChanger>(horizontal, c => c.ObjectToChangeColor = horizontal);
			var vertical = Build.Sprite("VerticalBanner", Vector3.zero, new Vector3(4, 14, 1), null, false);
			Build.Script<BannerColorChanger>(vertical, c => c.ObjectToChangeColor = vertical);
			var parts = new[] { horizontal, vertical, Build.Text("BannerText", Vector3.zero, text) };
			foreach (var part in parts) Build.Prefab(part).layer = 1;
			return parts;
		}

		static GameObject BannerPrefab(int index)
		{
			// The name is not padded: "Banner5", "Banner11".
			var banner = Build.Object("Banner" + bannerLevels[index], Vector3.zero);
			GameObject[] parts = BannerParts(bannerTexts[index]);
			Build.Script<GeneralBannerControl>(banner, b =>
			{
				b.HorizontalBanner = parts[0];
				b.VerticalBanner = parts[1];
				b.TextObject = parts[2];
				b.LevelUnlocked = bannerLevels[index];
				b.BannerColor = new Color(0.8f, 0.6f, 0.2f);
				// The item is picked by level, so every level in bannerLevels needs its own case
				// here; without one the banner sets no item.
				switch (bannerLevels[index])
				{
					case 5: b.TheDefense = DefensesEnumeration.ThornDefense; break;
					case 7: b.TheElemental = ElementalsEnumeration.IceOrb; break;
					case 11: b.TheWeapon = WeaponsEnumeration.SpearOrb; break;
					case 14: b.TheElemental = ElementalsEnumeration.AirOrb; break;
					case 15: b.TheWeapon = WeaponsEnumeration.AxeOrb; break;
					case 21: b.TheWeapon = WeaponsEnumeration.CatapultOrb; break;
					case 22: b.TheElemental = ElementalsEnumeration.ShadowOrb; break;
					case 24: b.TheWeapon = WeaponsEnumeration.BallistaOrb; break;
				}
			});
			return Build.Prefab(banner);
		}

		// The orb selector: the weapon orbs, the start button, the buttons that open the two other selectors in the
		// chest (whose lid ChestLidControl fades), the curtain, the pointers and the banners.
		static OrbSelector KingdomOrbSelector(KingdomScene scene, GameObject[] weaponOrbs)
		{
			var chest = Build.Object("GUIChest", Vector3.zero);
			var chestBody = Build.Sprite("ChestBody", Vector3.zero, new Vector3(30, 20, 1), chest.transform, false);
			chestBody.AddComponent<Animation>();
			var lid = Build.Sprite("ChestLid", new Vector3(0, 8, -0.5f), new Vector3(30, 6, 1), chest.transform, false);
			Build.Script<ChestLidControl>(chest, c =>
			{
				c.ChestLid = lid;
				c.NormalMaterial = lid.renderer.material;
				c.TransparentMaterial = Colour(new Color(1, 1, 1, 1));
			});
			var curtain = Build.Sprite("Curtain", Vector3.zero, new Vector3(60, 40, 1), null, false);
			curtain.renderer.material = Colour(Color.black);
			var banners = new GameObject[bannerLevels.Length];
			// banners[i] belongs to bannerLevels[i], and the selector receives both in that order.
			for (int i = 0; i < banners.Length; i++) banners[i] = BannerPrefab(i);
			var open = new AudioClip();
			open.name = "ChestOpen";
			var close = new AudioClip();
			close.name = "ChestClose";

			var go = Build.Object("OrbSelector", Vector3.zero);
			var ambient = Sound("AmbientSound", go.transform, 60);
			return Build.Script<OrbSelector>(go, s =>
			{
				s.TheGameControl = scene.GameControl;
				s.TheMagicOrbSelector = scene.MagicOrbSelector.gameObject;
				s.TheDefenseSelector = scene.DefensesSelector.gameObject;
				s.TheGUICamera = scene.GUICamera;
				s.TheCastle = scene.Castle;
				s.TheMainCamera = scene.MainCamera.gameObject;
				s.TheArrowOrb = weaponOrbs[0]; s.TheMageOrb = weaponOrbs[1]; s.TheSpearOrb = weaponOrbs[2];
				s.TheAxeOrb = weaponOrbs[3]; s.TheCatapultOrb = weaponOrbs[4]; s.TheBallistaOrb = weaponOrbs[5];
				s.LocationY = -10;
				s.Separation = 3;
				s.StartButton = Build.Sprite("StartButton", Vector3.zero, new Vector3(3, 2, 1));
				// Both buttons share z = -8, in front of the selectors' return buttons at -5.5.
				s.MagicOrbButton = Build.Sprite("ElementalsButton", new Vector3(0, 0, -8), new Vector3(5, 5, 1));
				s.DefenseButton = Build.Sprite("DefensesButton", new Vector3(0, 0, -8), new Vector3(5, 5, 1));
				s.ChestContainer = Build.Prefab(chest);
				s.ChestOpen = open;
				s.ChestClose = close;
				s.CurtainObject = Build.Prefab(curtain);
				s.BannerObjects = banners;
				s.BannerLevelsToUnlock = bannerLevels;
				s.AmbientSound = ambient;
				s.SelectorPointer = Pointer("OrbSlotPointer");
				s.ElementalPointer = Pointer("ElementalsPointer");
				s.DefensesPointer = Pointer("DefensesPointer");
				s.IphoneElementalPointer = s.ElementalPointer;
				s.IphoneDefensesPointer = s.DefensesPointer;
			});
		}

		// Hooks for the kingdom's later parts, each written in its own file:
		// a level's own parts (its spawner and holes, hazards, cage or egg, boss, tutorial), on or under the level object.
		static partial void AddLevelPieces(KingdomScene scene, GameObject level, int levelNumber);
		// what a weapon orb fires (activeWeapon, particles, mesh); index as OrbSelector.GetTheOrb.
		static partial void AddWeaponOrb(GameObject orb, int index);
		// an elemental's tray icon and the element it drops on an orb; index as MagicOrbSelector.GetTheOrb.
		static partial void AddElemental(GameObject icon, GameObject element, int index);
		// a defense's tray button and the object it creates; index as DefensesSelector.GetTheDefenseIcon.
		static partial void AddDefense(GameObject icon, GameObject defense, int index);
		// what burns and slows the monsters set on fire or frozen (theMagicEffectControl), Scenes.Kingdom.Trays.cs.
		static partial void AddSpellEffects(KingdomScene scene);
		// everything else once the scene stands (end of level events, info bar, monsters' prefabs...).
		static partial void AddKingdomExtras(KingdomScene scene);
		// the orbs' grips and shots, the quadrant highlight, the farms (Scenes.Kingdom.Orbs.cs).
		static partial void AddLevelPlay(KingdomScene scene);
		// a level's waves (Scenes.Kingdom.Waves.cs).
		static partial void AddLevelWaves(KingdomScene scene, GameObject level, int levelNumber);
		// the results shown under EndGameEvents (Scenes.Kingdom.Waves.cs).
		static partial void AddLevelResults(KingdomScene scene);
		// the bosses of levels 40, 50 and 51, in their level's piece.
		static partial void AddLateBosses(KingdomScene scene, GameObject level, int levelNumber);
		// the Pumpking, Gray Ogre and Horned Turtle on levels 10, 20 and 30 (Scenes.Kingdom.EarlyBosses.cs).
		static partial void AddEarlyBosses(KingdomScene scene, GameObject level, int levelNumber);
		// the Banshee on level 51 (Scenes.Kingdom.Banshee.cs).
		static partial void AddBanshee(KingdomScene scene, GameObject level, int levelNumber);
		// the cage, egg and hazards of a level (Scenes.Kingdom.Summons.cs).
		static partial void AddLevelSummons(KingdomScene scene, GameObject level, int levelNumber);
		// the tiger's and dragon's tray icons (Scenes.Kingdom.Summons.cs).
		static partial void AddSummonDefense(GameObject icon, GameObject defense, int index);
		// the summons' and hazards' shared prefabs and the info bar (Scenes.Kingdom.Summons.cs).
		static partial void AddKingdomSummons(KingdomScene scene);
		// the tutorials and the talk of their levels, under their level objects.
		static partial void AddTutorials(KingdomScene scene);
	}
}
