// The kingdom's trays: what each defense tray button and elemental tray button is and what it makes.
// Walls and thorns: the tray drags a creator (BarricadeCreator, ThornCreator) and drops it on the closest quadrant.
// Fire and ice seals and the lightning spark: the button is the spell's own icon (SealSpellIcon, LightningSpellIcon),
// so it has no Button_asset for the tray to drag. Elements: an orb control that adds its effect to a weapon orb.
// Barricades and thorns are made at the centre and turned to their side, so their pieces stand at their distance.
using UnityEngine;

namespace GamePlayer
{
	public static partial class Scenes
	{
		/// <summary>
		/// Builds the objects behind the kingdom's defense tray and elemental tray buttons. Each
		/// AddDefense or AddElemental call takes one index and attaches configured scripts, child
		/// pieces and prefabs to that button's icon and its defense or element object. Walls and
		/// thorns make three prefabs each, one per quadrant ring at the inner, middle and outer
		/// distances kept in quadrantDistances, and give them to a creator script on the defense.
		/// Seals and lightning turn the icon itself into the spell button, build the spell prefab
		/// and put a cost table on both the icon and the defense. Elements fill per-level arrays on
		/// an orb control, and most level tables come from helpers that start at a first value and
		/// add a fixed step.
		/// </summary>
		static readonly float[] quadrantDistances = {
			LevelQuadrants.rect_innerDistance, LevelQuadrants.rect_middleDistance, LevelQuadrants.rect_outerDistance };

		/// <summary>
		/// Chooses the builder by index: 0 to 5 are walls, and the index also sets wall health. 6
		/// and 7 are thorns, with 7 bloody; 8 and 9 are seals, with 9 ice; 10 is lightning. A
		/// negative index falls into the wall branch, and any index above 10 adds nothing.
		/// </summary>
		static partial void AddDefense(GameObject icon, GameObject defense, int index)
		{
			if (index <= 5) WallDefense(icon, defense, index);
			else if (index <= 7) ThornDefense(icon, defense, index == 7);
			else if (index <= 9) SealDefense(icon, defense, index == 9);
			else if (index == 10) LightningDefense(icon, defense);
		}

		// The price under a tray button, one digit piece per figure (DefensePriceShowingControl).
		static void ShowPrice(GameObject icon)
		{
			// Each call makes a new digit prefab at 0.8 scale and gives it to that icon's
			// DefensePriceShowingControl as its TextAreaObject.
			var digit = Build.Prefab(Build.Sprite("PriceDigit", Vector3.zero, new Vector3(0.8f, 0.8f, 1), null, false));
			Build.Script<DefensePriceShowingControl>(icon, p => p.TextAreaObject = digit);
		}

		/// <summary>
		/// Five levels whose gold cost rises by 5 per level at one fixed cooldown. For example, a
		/// firstCost of 30 gives 30, 35, 40, 45 and 50.
		/// </summary>
		static DefensesCostContents[] CostLevels(int firstCost, float cooldown)
		{
			var levels = new DefensesCostContents[5];
			for (int i = 0; i < 5; i++)
			{
				levels[i] = new DefensesCostContents();
				levels[i].GoldCost = firstCost + 5 * i;
				levels[i].Cooldown = cooldown;
			}
			return levels;
		}

		/// <summary>
		/// Adds a DefensesCostControl for the given defense to go and fills Level1 to Level5 in
		/// order. Seals and lightning call this twice with the same numbers, once for the icon and
		/// once for the defense object.
		/// </summary>
		static DefensesCostControl Costs(GameObject go, DefensesEnumeration defense, int firstCost, float cooldown)
		{
			var levels = CostLevels(firstCost, cooldown);
			return Build.Script<DefensesCostControl>(go, c =>
			{
				c.TheDefense = defense;
				c.Level1 = levels[0]; c.Level2 = levels[1]; c.Level3 = levels[2]; c.Level4 = levels[3]; c.Level5 = levels[4];
			});
		}

		// A piece standing at a quadrant's distance north of the centre, turned with its parent.
		static GameObject Piece(string name, Transform parent, float distance, Vector3 scale, bool visible = true)
		{
			// Visible pieces are sprites, and hidden ones are bare objects. Both go at local (0,
			// distance, 0), so their distance from the parent's origin is the quadrant's distance.
			if (visible) return Build.Sprite(name, new Vector3(0, distance, 0), scale, parent, false);
			return Build.Object(name, new Vector3(0, distance, 0), parent);
		}

		// Walls: the barricade and the stone, net, bronze, gold and fortified walls, stronger each.
		static void WallDefense(GameObject icon, GameObject defense, int index)
		{
			ShowPrice(icon);
			// Slot 0 is the inner ring, 1 the middle and 2 the outer, matching quadrantDistances
			// and the creator's Inner, Middle and Outer fields.
			var walls = new GameObject[3];
			for (int p = 1; p <= 3; p++)
			{
				// Takes a fresh copy each pass so the lambda captures this pass's ring number. A
				// for-loop variable is one variable shared by every pass.
				int position = p;
				// The name is the defense's name with "Object" removed, plus the ring number. For
				// example, "StoneWallObject" on ring 2 becomes "StoneWall_2".
				var wall = Build.Object(defense.name.Replace("Object", "") + "_" + p, Vector3.zero);
				float d = quadrantDistances[p - 1];
				// Health grows by 20 per tray index: index 0 gives 30 and index 5 gives 130. Every
				// ring of one wall type gets the same health.
				Build.Script<healthControl>(wall, h => h.healthPoints = 30 + 20 * index);
				Build.Script<SoundControl>(wall, s => s.SoundList = new AudioClip[4]);
				var start = Piece("StartAnimation", wall.transform, d, Vector3.one, false);
				// The three state sprites share a width of 4 and shrink in height: 1 when perfect,
				// 0.8 when damaged and 0.4 when broken.
				var perfect = Piece("PerfectBarricade", wall.transform, d, new Vector3(4, 1, 1));
				var damaged = Piece("DamagedBarricade", wall.transform, d, new Vector3(4, 0.8f, 1));
				var broken = Piece("BrokenBarricade", wall.transform, d, new Vector3(4, 0.4f, 1));
				var hit = Piece("HitEffect", wall.transform, d, Vector3.one, false);
				var change = Piece("ChangeStateEffect", wall.transform, d, Vector3.one, false);
				Build.Script<BarricadeControl>(wall, b =>
				{
					b.Position = position;
					b.StartAnimation = start;
					b.PerfectBarricades = perfect;
					b.DamagedBarricades = damaged;
					b.BrokenBarricades = broken;
					b.HitEffect = hit;
					b.ChangeStateEffect = change;
				});
				// The array keeps what Build.Prefab returns, and those returned objects are what
				// the creator receives.
				walls[p - 1] = Build.Prefab(wall);
			}
			// The dragged defense object gets the same 4-by-1 scale as the perfect wall piece.
			defense.transform.localScale = new Vector3(4, 1, 1);
			defense.AddComponent<Renderer>();
			Build.Script<BarricadeCreator>(defense, c =>
			{
				c.UsesDifferentByAngle = false;
				c.InnerBarricade = walls[0];
				c.MiddleBarricade = walls[1];
				c.OuterBarricade = walls[2];
			});
		}

		// Thorns of nature (a fixed damage) and bloody thorns (a share of the monster's health).
		static void ThornDefense(GameObject icon, GameObject defense, bool bloody)
		{
			ShowPrice(icon);
			// Thorn levels: bloody thorns mark their damage as a percentage and go 5 to 9, while
			// nature thorns go 5, 8, 11, 14, 17. Both attack once a second at every level.
			var levels = new ThornContents[5];
			for (int i = 0; i < 5; i++)
			{
				levels[i] = new ThornContents();
				levels[i].IsPercentageDamage = bloody;
				// For example, at i = 2 bloody thorns deal 7 and nature thorns deal 11.
				levels[i].AttackDamage = bloody ? 5 + i : 5 + 3 * i;
				levels[i].AttackEverySeconds = 1;
			}
			var thorns = new GameObject[3];
			for (int p = 1; p <= 3; p++)
			{
				int position = p;
				float d = quadrantDistances[p - 1];
				var thorn = Build.Object((bloody ? "BloodyThorns_" : "Thorns_") + p, Vector3.zero);
				Build.Script<SoundControl>(thorn, s => s.SoundList = new AudioClip[1]);
				var animated = Piece("AnimatedThorns", thorn.transform, d, new Vector3(4, 1.5f, 1));
				// Two empty clips, named for attack and rest, are made. AnimationList puts the
				// rest clip first and the attack clip second.
				var spike = new AnimationClip();
				spike.name = "ThornsAttack";
				var rest = new AnimationClip();
				rest.name = "ThornsRest";
				animated.AddComponent<Animation>();
				Build.Script<AnimationIndex>(animated, a => a.AnimationList = new[] { rest, spike });
				var dirt = Piece("DirtParticles", thorn.transform, d, Vector3.one, false);
				Build.Script<ThornsOfNature>(thorn, t =>
				{
					t.IsPercentageDamage = bloody;
					t.AnimatedThorns = animated;
					t.Position = position;
					// ThornsOfNature starts with the level 1 values, and ThornLevelControl holds
					// all five levels.
					t.AttackDamage = levels[0].AttackDamage;
					t.AttackEverySeconds = levels[0].AttackEverySeconds;
					t.ToAnimate = new[] { animated };
					t.DirtParticles = new[] { dirt };
				});
				Build.Script<ThornLevelControl>(thorn, l =>
				{
					l.IsBloody = bloody;
					l.Level1 = levels[0]; l.Level2 = levels[1]; l.Level3 = levels[2]; l.Level4 = levels[3]; l.Level5 = levels[4];
				});
				thorns[p - 1] = Build.Prefab(thorn);
			}
			defense.transform.localScale = new Vector3(4, 1.5f, 1);
			defense.AddComponent<Renderer>();
			// Bloody thorns cost 35 to 55 and nature thorns 25 to 45, in steps of 5, with no
			// cooldown.
			Costs(defense, bloody ? DefensesEnumeration.BloodyThornDefense : DefensesEnumeration.ThornDefense, bloody ? 35 : 25, 0);
			Build.Script<ThornCreator>(defense, c =>
			{
				c.InnerThorn = thorns[0];
				c.MiddleThorn = thorns[1];
				c.OuterThorn = thorns[2];
			});
		}

		// The coin and the "-cost" that rise where money is spent on a spell.
		static void SpentMoney(out GameObject coin, out GameObject text)
		{
			coin = Build.Sprite("SpentMoney", Vector3.zero, new Vector3(1, 1, 1), null, false);
			// The coin removes itself 1.5 seconds after it appears. The text starts empty.
			Build.Script<DestroyAfterTime>(coin, d => d.SecondsToDestroy = 1.5f);
			Build.Prefab(coin);
			text = Build.Prefab(Build.Text("SpentMoneyText", Vector3.zero, ""));
		}

		// A spell's icon in the tray: the tray's Button_asset and Button_down become the active and the deactivated
		// icon, and the icon itself (its collider) is what the spell raycasts.
		static void SpellIcon(GameObject icon, out GameObject active, out GameObject deactivated, out GameObject cooldownMask)
		{
			// Both icons start null, so an icon without a direct child named Button_asset or
			// Button_down throws when it is renamed below.
			active = null;
			deactivated = null;
			// Only direct children are searched. If two children share a name, the last one found
			// wins.
			foreach (Transform child in icon.transform)
			{
				if (child.name == "Button_asset") active = child.gameObject;
				else if (child.name == "Button_down") deactivated = child.gameObject;
			}
			active.name = "ActiveIcon";
			deactivated.name = "DeactivatedIcon";
			// Only the active icon shows at first. The 3-by-3 cooldown mask sits 0.1 in front of
			// the icon on z and stays hidden until it is used.
			deactivated.SetActive(false);
			cooldownMask = Build.Sprite("CooldownMask", new Vector3(0, 0, -0.1f), new Vector3(3, 3, 1), icon.transform, false);
			cooldownMask.SetActive(false);
			icon.transform.localScale = Vector3.one;
			// The icon's scale is reset to one, and its box collider gets the mask's 3-by-3 size.
			icon.AddComponent<BoxCollider>().size = new Vector3(3, 3, 1);
		}

		static GameObject SealPart(string name, Transform seal, Vector3 scale)
		{
			return Build.Sprite(name, Vector3.zero, scale, seal, false);
		}

		// The fire seal (burns over time) and the ice seal (slows, stuns, and at the top level freezes in a tomb).
		static void SealDefense(GameObject icon, GameObject defense, bool ice)
		{
			GameObject active, deactivated, mask, spentMoney, spentMoneyText;
			SpentMoney(out spentMoney, out spentMoneyText);
			SpellIcon(icon, out active, out deactivated, out mask);
			ShowPrice(icon);
			var seal = Build.Object(ice ? "IceSeal" : "FireSeal", Vector3.zero);
			var sealObject = SealPart("SealObject", seal.transform, new Vector3(5, 5, 1));
			var sealMask = SealPart("SealMask", seal.transform, new Vector3(5, 5, 1));
			var effects = new GameObject[6];
			// Slot 0 becomes SealEffectsActivate and slots 1 to 5 become SealEffects1 to
			// SealEffects5, matching the spell control's fields.
			for (int i = 0; i < 6; i++) effects[i] = Build.Object(i == 0 ? "SealEffectsActivate" : "SealEffects" + i, Vector3.zero, seal.transform);
			var particles = Build.Prefab(Build.Object(ice ? "IceParticles" : "FireParticles", Vector3.zero));
			if (ice)
			{
				// The ice tomb is a stand-alone sprite with 40 health, the same value set as
				// CrystalWallHP.
				var tomb = Build.Sprite("IceTomb", Vector3.zero, new Vector3(2, 2, 1), null, false);
				Build.Script<healthControl>(tomb, h => h.healthPoints = 40);
				Build.Script<SoundControl>(tomb, s => s.SoundList = new AudioClip[4]);
				// It uses a 4-by-1 tile atlas.
				Build.Script<animationControl>(tomb, a => { a.atlasTileX = 4; a.atlasTileY = 1; a.walkAnimationEnd = 1; });
				var shine = Build.Object("ShineEffects", Vector3.zero, tomb.transform);
				var changed = Build.Object("ChangeEffects", Vector3.zero, tomb.transform);
				Build.Script<IceTombControl>(tomb, t => { t.ShineEffects = shine; t.ChangeEffects = changed; });
				// The tomb reuses BarricadeControl with IsCrystalCoffin set, and its own object
				// serves as the perfect state.
				Build.Script<BarricadeControl>(tomb, b =>
				{
					b.IsCrystalCoffin = true;
					b.PerfectBarricades = tomb;
					b.ChangeStateEffect = changed;
				});
				var coffin = Build.Prefab(tomb);
				Build.Script<IceSpellControl>(seal, s =>
				{
					s.SealObject = sealObject; s.SealMask = sealMask; s.SealEffectsActivate = effects[0];
					s.SealEffects1 = effects[1]; s.SealEffects2 = effects[2]; s.SealEffects3 = effects[3];
					s.SealEffects4 = effects[4]; s.SealEffects5 = effects[5];
					s.EffectParticles = particles;
					s.SealCharges = 3;
					// Each array has five levels. Levels 1 to 3 deal 10, 15 and 20 flat damage,
					// while levels 4 and 5 deal 0.2 and 0.3 as a percentage. Slow drops by 0.05
					// per level. Stun starts only at level 3.
					s.Damage = new[] { 10, 15, 20, 0, 0 };
					s.PercentageDamage = new[] { 0, 0, 0, 0.2f, 0.3f };
					s.SlowMultiplier = new[] { 0.5f, 0.45f, 0.4f, 0.35f, 0.3f };
					s.SlowDuration = new[] { 3f, 3.5f, 4, 4.5f, 5 };
					s.StunDuration = new[] { 0, 0, 1f, 1.5f, 2 };
					s.CrystalCoffinObject = coffin;
					s.CrystalWallHP = 40;
					// For seals, the spent-money coin and text go to the spell control, not the
					// icon.
					s.MoneyObject = spentMoney; s.MoneyText = spentMoneyText;
				});
			}
			else
			{
				// Fire levels step per level. For example, level 3 (i = 2) has 5 charges, 20
				// damage, 5 damage over time and a 4-second duration.
				var levels = new FireSpellContents[5];
				for (int i = 0; i < 5; i++)
				{
					levels[i] = new FireSpellContents();
					levels[i].SealCharges = 3 + i;
					levels[i].Damage = 10 + 5 * i;
					levels[i].DamageOverTime = 3 + i;
					levels[i].DamageDuration = 3 + 0.5f * i;
				}
				Build.Script<FireSpellControl>(seal, s =>
				{
					s.SealObject = sealObject; s.SealMask = sealMask; s.SealEffectsActivate = effects[0];
					s.SealEffects1 = effects[1]; s.SealEffects2 = effects[2]; s.SealEffects3 = effects[3];
					s.SealEffects4 = effects[4]; s.SealEffects5 = effects[5];
					s.EffectParticles = particles;
					// FireSpellControl starts at level 1, and FireSpellLevelControl holds all five
					// levels.
					s.SealCharges = levels[0].SealCharges; s.Damage = levels[0].Damage;
					s.DamageOverTime = levels[0].DamageOverTime; s.DamageDuration = levels[0].DamageDuration;
					s.MoneyObject = spentMoney; s.MoneyText = spentMoneyText;
				});
				Build.Script<FireSpellLevelControl>(seal, l =>
				{
					l.Kingdom5Multiplier = 2;
					l.Level1 = levels[0]; l.Level2 = levels[1]; l.Level3 = levels[2]; l.Level4 = levels[3]; l.Level5 = levels[4];
				});
			}
			var spell = Build.Prefab(seal);
			var enumeration = ice ? DefensesEnumeration.IceSpell : DefensesEnumeration.FireSpell;
			// Icon and defense get the same table: 30 to 50 gold and an 8-second cooldown. These
			// match the GoldCost and Cooldown set on SealSpellIcon below.
			Costs(icon, enumeration, 30, 8);
			Costs(defense, enumeration, 30, 8);
			Build.Script<SealSpellIcon>(icon, s =>
			{
				s.theSpell = spell;
				s.GoldCost = 30;
				s.Cooldown = 8;
				s.ActiveIcon = active;
				s.DeactivatedIcon = deactivated;
				s.CooldownMask = mask;
			});
		}

		// The lightning spark: held over the field it stuns the closest monster and chains to those near it.
		static void LightningDefense(GameObject icon, GameObject defense)
		{
			GameObject active, deactivated, mask, spentMoney, spentMoneyText;
			SpentMoney(out spentMoney, out spentMoneyText);
			SpellIcon(icon, out active, out deactivated, out mask);
			ShowPrice(icon);
			var spark = Build.Sprite("LightningSpark", Vector3.zero, new Vector3(2, 2, 1), null, false);
			var sparks = Build.Object("SparkEffects", Vector3.zero, spark.transform);
			// Spark effects start hidden. Stun effects and the chain are separate prefabs, not
			// children of the spark.
			sparks.SetActive(false);
			var explosion = Build.Object("ExplosionEffect", Vector3.zero, spark.transform);
			var stun = Build.Prefab(Build.Object("StunEffects", Vector3.zero));
			var chain = Build.Prefab(Build.Sprite("LightningChain", Vector3.zero, new Vector3(0.3f, 0.3f, 1), null, false));
			var levels = new LightningSpellContents[5];
			for (int i = 0; i < 5; i++)
			{
				levels[i] = new LightningSpellContents();
				levels[i].DirectDamage = 20 + 10 * i;
				levels[i].ChainDamage = 10 + 5 * i;
				levels[i].SparkDuration = 5;
				// Stun lasts 2, 2.5, 3, 3.5 and 4 seconds across the levels.
				levels[i].StunDuration = 2 + 0.5f * i;
				levels[i].SparkEffectDistance = 3;
				levels[i].ChainEffectDistance = 4;
				// Integer division: charges go 1, 1, 2, 2, 3 and the chain limit goes 3, 3, 4, 4,
				// 5.
				levels[i].Charges = 1 + i / 2;
				levels[i].MaxChainMonsters = 3 + i / 2;
				levels[i].StunColor = new Color(1, 1, 0.4f);
			}
			Build.Script<LightningSpellControl>(spark, s =>
			{
				s.SparkEffects = sparks;
				s.ExplosionEffect = explosion;
				s.StunEffects = stun;
				s.ChainObject = chain;
				s.DirectDamage = levels[0].DirectDamage; s.ChainDamage = levels[0].ChainDamage;
				s.SparkDuration = levels[0].SparkDuration; s.StunDuration = levels[0].StunDuration;
				s.SparkEffectDistance = levels[0].SparkEffectDistance; s.ChainEffectDistance = levels[0].ChainEffectDistance;
				s.Charges = levels[0].Charges; s.MaxChainMonsters = levels[0].MaxChainMonsters; s.StunColor = levels[0].StunColor;
			});
			Build.Script<LightningSpellLevelControl>(spark, l =>
			{
				l.Level1 = levels[0]; l.Level2 = levels[1]; l.Level3 = levels[2]; l.Level4 = levels[3]; l.Level5 = levels[4];
			});
			var spell = Build.Prefab(spark);
			// Lightning costs 40 to 60 gold with a 10-second cooldown. Unlike seals, the lightning
			// icon itself gets the spent-money coin and text.
			Costs(icon, DefensesEnumeration.LightningSpell, 40, 10);
			Costs(defense, DefensesEnumeration.LightningSpell, 40, 10);
			Build.Script<LightningSpellIcon>(icon, s =>
			{
				s.theSpell = spell;
				s.GoldCost = 40;
				s.Cooldown = 10;
				s.ActiveIcon = active;
				s.DeactivatedIcon = deactivated;
				s.CooldownMask = mask;
				s.MoneyObject = spentMoney;
				s.MoneyText = spentMoneyText;
			});
		}

		// Ten levels of a value, from the first by a step.
		static float[] Levels(float first, float step)
		{
			// For example, Levels(20, -1) gives 20 down to 11, and Levels(0.6f, -0.03f) gives 0.6
			// down to 0.33.
			var values = new float[10];
			for (int i = 0; i < 10; i++) values[i] = first + step * i;
			return values;
		}

		/// <summary>
		/// Whole-number version: IntLevels(2, 1) gives 2 through 11.
		/// </summary>
		static int[] IntLevels(int first, int step)
		{
			var values = new int[10];
			for (int i = 0; i < 10; i++) values[i] = first + step * i;
			return values;
		}

		// The glow an element leaves on its orb, strong then weaker as its time runs out (OrbEffectControl).
		static GameObject OrbEffect(string name)
		{
			var effect = Build.Object(name + "OrbEffect", Vector3.zero);
			var parts = new GameObject[5];
			// The five parts are made in the order OrbEffectControl takes them, from activation to
			// deactivation.
			string[] names = { "Activation", "Strong", "Middle", "Weak", "Deactivation" };
			for (int i = 0; i < 5; i++) parts[i] = Build.Sprite(names[i] + "Effects", Vector3.zero, new Vector3(2, 2, 1), effect.transform, false);
			Build.Script<OrbEffectControl>(effect, e =>
			{
				e.ActivationEffects = parts[0]; e.StrongEffects = parts[1]; e.MiddleEffects = parts[2];
				e.WeakEffects = parts[3]; e.DeactivationEffects = parts[4];
			});
			return Build.Prefab(effect);
		}

		/// <summary>
		/// A bare, empty prefab with the given name, used as a placeholder effect.
		/// </summary>
		static GameObject Effect(string name)
		{
			return Build.Prefab(Build.Object(name, Vector3.zero));
		}

		// The elements dropped from the elemental tray on a weapon orb: fire, ice, air (wind), earth, shadow, light.
		static partial void AddElemental(GameObject icon, GameObject element, int index)
		{
			// Indices 0 to 5 each add one orb control, and any other index adds nothing. Each call
			// also builds new effect prefabs.
			if (index == 0)
				Build.Script<FireOrbControl>(element, f =>
				{
					f.EffectForOrb = OrbEffect("Fire"); f.EffectForWeapon = Effect("FireWeaponEffect"); f.EffectForMonster = Effect("FireMonsterEffect");
					// Fire starts at a 20-second orb cooldown that drops by 1 per level, and the
					// effect lasts 10 seconds, rising by 1 per level.
					f.AttackAddition = IntLevels(2, 1); f.DamageOverTime = IntLevels(2, 1); f.EffectDuration = Levels(3, 0.5f);
					f.OrbCooldown = Levels(20, -1); f.OrbEffectDuration = Levels(10, 1);
				});
			else if (index == 1)
				Build.Script<IceOrbControl>(element, f =>
				{
					f.EffectForOrb = OrbEffect("Ice"); f.EffectForWeapon = Effect("IceWeaponEffect"); f.EffectForMonster = Effect("IceMonsterEffect");
					f.AttackAddition = IntLevels(1, 1); f.SlowToPercentage = Levels(0.6f, -0.03f); f.EffectDuration = Levels(3, 0.5f);
					f.OrbCooldown = Levels(20, -1); f.OrbEffectDuration = Levels(10, 1);
				});
			else if (index == 2)
				Build.Script<WindOrbControl>(element, f =>
				{
					f.EffectForOrb = OrbEffect("Wind"); f.EffectForWeapon = Effect("WindWeaponEffect");
					// Wind has no monster effect. Its delay reduction rises from 1.5 by 0.1 per
					// level.
					f.OrbDelayReduction = Levels(1.5f, 0.1f); f.OrbCooldown = Levels(20, -1); f.OrbEffectDuration = Levels(10, 1);
				});
			else if (index == 3)
				Build.Script<EarthOrbControl>(element, f =>
				{
					f.EffectForOrb = OrbEffect("Earth"); f.EffectForWeapon = Effect("EarthWeaponEffect"); f.EffectForMonster = Effect("EarthMonsterEffect");
					f.StunColor = new Color(0.6f, 0.4f, 0.2f);
					// Earth's multiplier goes 2.0, 2.1 and upward, and its chance goes 0.2, 0.23
					// and upward, across ten levels.
					f.AttackAddition = IntLevels(2, 1); f.DamageMultiplier = Levels(2, 0.1f); f.DamageMultiplierChance = Levels(0.2f, 0.03f);
					f.StunDuration = Levels(1, 0.2f); f.OrbCooldown = Levels(20, -1); f.OrbEffectDuration = Levels(10, 1);
				});
			else if (index == 4)
				Build.Script<ShadowOrbControl>(element, f =>
				{
					f.EffectForOrb = OrbEffect("Shadow"); f.EffectForWeapon = Effect("ShadowWeaponEffect");
					f.TheAttackOrb = ShadowAttackOrb();
					// One material from Colour is shared by all six weapon kinds.
					f.ShadowArrowOrbMaterial = Colour(new Color(0.2f, 0.1f, 0.3f)); f.ShadowMageOrbMaterial = f.ShadowArrowOrbMaterial;
					f.ShadowSpearOrbMaterial = f.ShadowArrowOrbMaterial; f.ShadowAxeOrbMaterial = f.ShadowArrowOrbMaterial;
					f.ShadowBallistaOrbMaterial = f.ShadowArrowOrbMaterial; f.ShadowCatapultOrbMaterial = f.ShadowArrowOrbMaterial;
					f.OrbCopyDuration = Levels(10, 1); f.OrbDamageMultiplier = Levels(0.5f, 0.05f); f.OrbCooldown = Levels(25, -1);
				});
			else if (index == 5)
				Build.Script<LightOrbControl>(element, f =>
				{
					f.EffectForOrb = OrbEffect("Light"); f.EffectForWeapon = Effect("LightWeaponEffect"); f.EffectForMonster = Effect("LightMonsterEffect");
					f.EffectOfAttack = Effect("LightLaneAttack");
					// Light uses five-entry arrays, while the other elements use ten-entry arrays.
					f.OrbCharges = new[] { 2, 2, 3, 3, 4 }; f.MonsterEffectDuration = new[] { 3f, 3.5f, 4, 4.5f, 5 };
					f.LightDamage = new[] { 10, 15, 20, 25, 30 }; f.OrbDamageMultiplier = new[] { 1.2f, 1.3f, 1.4f, 1.5f, 1.6f };
					f.OrbCooldown = new[] { 25f, 24, 23, 22, 21 }; f.OrbTimeBetweenCharges = new[] { 2f, 2, 1.5f, 1.5f, 1 };
				});
		}

		// The shadow's copy of an orb, put beside it for a while (the orbs' fourth slot): a weapon orb that fades,
		// given the weapon of the orb the shadow was dropped on.
		static GameObject ShadowAttackOrb()
		{
			var orb = Build.Sprite("ShadowAttackOrb", Vector3.zero, new Vector3(1.5f, 1.5f, 1));
			orb.AddComponent<AudioSource>();
			var grip = Build.Object("ShadowAttackOrbCollider", Vector3.zero, orb.transform);
			// The tag goes on the child object that carries the sphere collider, not on the orb.
			grip.tag = "weaponOrbCollider";
			grip.AddComponent<SphereCollider>();
			var shape = Build.Sprite("ShadowShape", Vector3.zero, new Vector3(1.5f, 1.5f, 1), orb.transform, false);
			Build.Script<weaponOrb>(orb, w =>
			{
				// The orb starts with fresh, empty state and attack objects.
				w.weaponStates = new WeaponStates();
				w.weaponAttack = new WeaponAttack();
			});
			Build.Script<ShadowOrbModifier>(orb, m =>
			{
				m.PerfectShadowEffects = Effect("PerfectShadowEffects");
				m.WeakShadowEffects = Effect("WeakShadowEffects");
				m.FadingShadowEffects = Effect("FadingShadowEffects");
				m.WeaponShape = shape;
			});
			return Build.Prefab(orb);
		}

		// What keeps burning and slowing the monsters that spells and orbs set on fire or froze.
		static partial void AddSpellEffects(KingdomScene scene)
		{
			// Makes one MagicEffects object carrying a theMagicEffectControl with no fields set.
			Build.Script<theMagicEffectControl>(Build.Object("MagicEffects", Vector3.zero));
		}
	}
}
