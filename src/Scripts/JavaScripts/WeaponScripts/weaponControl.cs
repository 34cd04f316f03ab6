/*
 * Drives one fired projectile. Start prepares its visuals, then each Update either flies it
 * straight along its local up axis for weaponData.distance or, once GoToMonster has picked a
 * target, homes it onto that monster, and then deals damage through attackMonsterList. Setup must
 * come from outside before the projectile moves: a SetEffectParticles method sets the elemental
 * kind that Start reads, and setWeaponData or GoToMonster sets isActive so Update starts moving
 * it. attackMonsterList picks monsters from MonsterPosition, applies critical multipliers and
 * per-type damage and effects, and usually raises _destroyNow. Update detaches and shows the
 * impact particles and destroys the projectile in the same frame it sees that flag.
 */
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class weaponControl : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Shared mutable state: position and damage are rewritten during flight and attacks, so values
	/// read after firing reflect the last attack, not the configured ones.
	/// </summary>
	public WeaponData weaponData;

	public MonsterPosition monsterPosition;

	public WeaponOrbs weaponOrbs;

	public UnityEngine.GameObject TrailParticles;

	/// <summary>
	/// Start replaces this prefab reference with an inactive child instance, and every later use
	/// activates that instance.
	/// </summary>
	public UnityEngine.GameObject ImpactParticles;

	public UnityEngine.AudioClip ImpactSound;

	public UnityEngine.GameObject WaterImpactParticles;

	public UnityEngine.GameObject IceImpactParticles;

	public UnityEngine.Material FireObjectMaterial;

	public UnityEngine.Material IceObjectMaterial;

	public UnityEngine.GameObject FireEffectParticles;

	public UnityEngine.GameObject IceEffectParticles;

	private float startTime;

	private UnityEngine.GameObject effectParticles;

	private UnityEngine.GameObject monsterEffectParticles;

	private bool _activatedEffects;

	/// <summary>
	/// If left unassigned, Start fills it with the first child that has a renderer and is not a
	/// shadow; the spreading copies and the distance scaling both use it.
	/// </summary>
	public UnityEngine.Transform theObject;

	/// <summary>
	/// object1 to object4 and shadow1 to shadow4 exist only when weaponData.usesMany is set;
	/// moveForward assumes that if object1 exists all eight exist.
	/// </summary>
	private UnityEngine.GameObject object1;

	private UnityEngine.GameObject object2;

	private UnityEngine.GameObject object3;

	private UnityEngine.GameObject object4;

	private UnityEngine.Transform shadow;

	private UnityEngine.GameObject shadow1;

	private UnityEngine.GameObject shadow2;

	private UnityEngine.GameObject shadow3;

	private UnityEngine.GameObject shadow4;

	/// <summary>
	/// Selects elemental handling: 1 routes targets to FireEffectMonsterControl, 2 to
	/// IceEffectMonsterControl and 4 stuns monsterControl targets; any other value adds no lasting
	/// effect.
	/// </summary>
	private int _effectKind;

	private int _damageOverTime;

	private float _slowEffect;

	/// <summary>
	/// Duration handed to the fire or ice registry, or the stun length for kind 4.
	/// </summary>
	private float _damageDuration;

	private UnityEngine.Vector3 _definedLocation;

	/// <summary>
	/// Target chosen by GoToMonster; while it still exists its position is re-read every frame so
	/// the projectile follows it.
	/// </summary>
	private UnityEngine.GameObject _definedMonster;

	/// <summary>
	/// Switches Update from straight flight to homing, and changes how attackMonsterList picks its
	/// monsters.
	/// </summary>
	private bool _moveToDefined;

	/// <summary>
	/// Read at the end of Update; once set, the projectile is destroyed that same frame.
	/// </summary>
	private bool _destroyNow;

	private int _attackRange;

	private UnityEngine.Color _stunColor;

	/// <summary>
	/// Starts at 1 so it cancels out in the critical formula of attackMonsterList unless an earth
	/// roll succeeds.
	/// </summary>
	private float _effectCriticalMultiplier = 1f;

	/// <summary>
	/// Only runs on levels 40 and 51; elsewhere it returns false. It finds the quadrant nearest the
	/// projectile and, when UsedDefenses reports 4 for the previous position on that orientation,
	/// scans the objects at the current position for a MountainControl whose WeaponsCanPass is
	/// false. A match shows the impact particles, flags destruction and returns true, so the
	/// movement methods skip attacking this frame.
	/// </summary>
	public virtual bool CheckForUnpassableMountains()
	{
		bool result = false;
		if (GUIControl.levelToLoad != 40 && GUIControl.levelToLoad != 51)
		{
			return result;
		}
		UnityEngine.Vector3 nearestQuadrant = LevelQuadrants.getClosestQuadrant(base.transform.position);
		int position = LevelQuadrants.getPosition(nearestQuadrant);
		string orientation = LevelQuadrants.getOrientation(nearestQuadrant);
		// The defense lookup uses position - 1 while the object lookup below uses position itself.
		if (UsedDefenses.GetFromQuadrant(orientation, position - 1) == 4)
		{
			UnityEngine.GameObject[] allObjectsFrom = ObjectsInLevel.GetAllObjectsFrom(orientation, position);
			for (int i = 0; i < allObjectsFrom.Length; i++)
			{
				if (!(allObjectsFrom[i] == (UnityEngine.Object)null) && allObjectsFrom[i].GetComponent(typeof(MountainControl)) as MountainControl && !(allObjectsFrom[i].GetComponent(typeof(MountainControl)) as MountainControl).WeaponsCanPass)
				{
					if (ImpactParticles != (UnityEngine.Object)null)
					{
						ImpactParticles.transform.parent = null;
						ImpactParticles.SetActive(true);
					}
					_destroyNow = true;
					result = true;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Decides once, from Start, whether this projectile keeps its configured CriticalMultiplier.
	/// CriticalChance is read as a percentage: with 25, rolls 0 to 24 (25 of the 100 values) keep
	/// the multiplier and any other roll resets it to 1.
	/// </summary>
	public virtual void ManageAttackMultiplier()
	{
		if (!weaponData.HasCriticalChance)
		{
			weaponData.CriticalMultiplier = 1f;
			return;
		}
		int criticalRoll = UnityEngine.Random.Range(0, 100);
		if (!((float)criticalRoll >= weaponData.CriticalChance))
		{
			return;
		}
		weaponData.CriticalMultiplier = 1f;
	}

	/// <summary>
	/// Returns the first entry carrying a monsterControl whose monsterData is not flying, or null
	/// if there is none. Entries without monsterControl, such as other target types, are skipped
	/// and so can never be chosen here.
	/// </summary>
	public virtual UnityEngine.GameObject CheckFlyingAvailability(UnityScript.Lang.Array theMonsters)
	{
		UnityEngine.GameObject candidate = null;
		UnityEngine.GameObject result = null;
		for (int i = 0; i < theMonsters.length; i++)
		{
			candidate = (theMonsters[i] as UnityEngine.GameObject);
			if (!(candidate.GetComponent(typeof(monsterControl)) as monsterControl))
			{
				continue;
			}
			if (!(candidate.GetComponent(typeof(monsterControl)) as monsterControl).monsterData.IsFlying)
			{
				result = candidate;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Homing setup: takes the first monster of the weapon's quadrant, or the first non-flying one
	/// when the weapon cannot hit flyers; an empty or missing result flags destruction instead. On
	/// success it stores the target and its position, measures distance from here, and sets
	/// isActive and _moveToDefined so Update starts calling MoveToDefinedDirection.
	/// </summary>
	public virtual void GoToMonster()
	{
		UnityScript.Lang.Array monstersFrom = MonsterPosition.getMonstersFrom(weaponData.orientation, weaponData.position);
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator((object)monstersFrom, (object)null) || monstersFrom.length == 0)
		{
			_destroyNow = true;
			return;
		}
		UnityEngine.GameObject targetMonster = monstersFrom[0] as UnityEngine.GameObject;
		if (targetMonster == (UnityEngine.Object)null)
		{
			_destroyNow = true;
			return;
		}
		if (!weaponData.CanAttackFlying)
		{
			targetMonster = CheckFlyingAvailability(monstersFrom);
			if (targetMonster == (UnityEngine.Object)null)
			{
				_destroyNow = true;
				return;
			}
		}
		_definedMonster = targetMonster;
		_definedLocation = targetMonster.transform.position;
		weaponData.distance = UnityEngine.Vector3.Distance(base.transform.position, _definedLocation);
		weaponData.isActive = true;
		_moveToDefined = true;
	}

	/// <summary>
	/// The three SetEffectParticles methods must run before Start, because AddTrail and the
	/// material choice in Start read _effectKind. They overwrite the same shared fields, so only
	/// the last call counts.
	/// </summary>
	public virtual void SetEffectParticlesFire(UnityEngine.GameObject newEffect, UnityEngine.GameObject monsterEffect, int theDOT, float theDuration, int newEffectKind)
	{
		effectParticles = newEffect;
		monsterEffectParticles = monsterEffect;
		_damageOverTime = theDOT;
		_damageDuration = theDuration;
		_effectKind = newEffectKind;
	}

	public virtual void SetEffectParticlesIce(UnityEngine.GameObject newEffect, UnityEngine.GameObject monsterEffect, float theSlow, float theDuration, int newEffectKind)
	{
		effectParticles = newEffect;
		monsterEffectParticles = monsterEffect;
		_slowEffect = theSlow;
		_damageDuration = theDuration;
		_effectKind = newEffectKind;
	}

	/// <summary>
	/// Unlike ManageAttackMultiplier, the chance here is a fraction: 0.3 becomes 30, so rolls 0 to
	/// 29 set _effectCriticalMultiplier to theCritical and other rolls leave it at 1. The stun
	/// duration is stored in _damageDuration and the color later tints stunned monsters.
	/// </summary>
	public virtual void SetEffectParticlesEarth(UnityEngine.GameObject newEffect, UnityEngine.GameObject monsterEffect, float theCritical, float theCriticalChance, float theStunDuration, UnityEngine.Color theColor, int newEffectKind)
	{
		effectParticles = newEffect;
		monsterEffectParticles = monsterEffect;
		_effectCriticalMultiplier = 1f;
		_damageDuration = theStunDuration;
		_effectKind = newEffectKind;
		_stunColor = theColor;
		int effectCriticalRoll = UnityEngine.Random.Range(0, 100);
		if (!((float)effectCriticalRoll >= theCriticalChance * 100f))
		{
			_effectCriticalMultiplier = theCritical;
		}
	}

	/// <summary>
	/// Straight-flight setup: travel distance comes from WeaponOrbs for the given position, with 10
	/// added for weapons that sweep every quadrant. Setting isActive lets Update start calling
	/// moveForward.
	/// </summary>
	public virtual void setWeaponData(string orientation, int position)
	{
		weaponData.orientation = orientation;
		weaponData.position = position;
		weaponData.distance = WeaponOrbs.getDistanceFromPosition(position);
		if (weaponData.AttacksAllQuadrants)
		{
			weaponData.distance += 10f;
		}
		startTime = UnityEngine.Time.time;
		weaponData.isActive = true;
	}

	/// <summary>
	/// Called each frame while homing. MoveTowards lands exactly on _definedLocation once it is
	/// within one step, which the equality and progress == 1 tests below rely on. If the target is
	/// destroyed the projectile keeps heading to its last known position.
	/// </summary>
	public virtual void MoveToDefinedDirection()
	{
		if (_definedMonster != (UnityEngine.Object)null)
		{
			_definedLocation = _definedMonster.transform.position;
		}
		base.transform.position = UnityEngine.Vector3.MoveTowards(base.transform.position, _definedLocation, UnityEngine.Time.deltaTime * weaponData.speed);
		if (CheckForUnpassableMountains())
		{
			return;
		}
		// Ordinary homing weapons attack only on arrival; the rest of the method is for
		// AttacksCloseMonsters weapons.
		if (!weaponData.AttacksCloseMonsters)
		{
			if (base.transform.position == _definedLocation)
			{
				attackMonsterList();
			}
			return;
		}
		// Progress is the share of the start-to-target distance already covered, recomputed every
		// frame, so a moving target changes it. Example: 10 units from start to target and 3
		// travelled gives 0.3.
		float travelledDistance = UnityEngine.Vector3.Distance(weaponData.startingPoint, base.transform.position);
		float totalDistance = UnityEngine.Vector3.Distance(weaponData.startingPoint, _definedLocation);
		float progress = travelledDistance / totalDistance;
		float scale = 1f;
		// The visible object grows by deltaTime per frame over the first half of the path and
		// shrinks the same way over the second half, starting from its current x scale.
		if (weaponData.ScalesWithDistance)
		{
			if (!(progress >= 0.5f))
			{
				scale = theObject.transform.localScale.x;
				scale += UnityEngine.Time.deltaTime;
			}
			else if (!(progress >= 1f))
			{
				scale = theObject.transform.localScale.x;
				scale -= UnityEngine.Time.deltaTime;
			}
			theObject.transform.localScale = new UnityEngine.Vector3(scale, scale, scale);
		}
		// Exact equality holds only after MoveTowards has snapped onto the target.
		if (progress == 1f)
		{
			attackMonsterList();
		}
	}

	/// <summary>
	/// Called each frame during straight flight. The projectile advances along its local y axis
	/// until it is weaponData.distance from the point Start recorded, then attacks once.
	/// </summary>
	public virtual void moveForward()
	{
		float distanceFromStart = UnityEngine.Vector3.Distance(weaponData.startingPoint, base.transform.position);
		if (CheckForUnpassableMountains())
		{
			return;
		}
		if (distanceFromStart < weaponData.distance)
		{
			base.transform.Translate(0f, UnityEngine.Time.deltaTime * weaponData.speed, 0f);
			if (object1 != (UnityEngine.Object)null)
			{
				// A negative maxDistanceDelta makes MoveTowards push away from the target, so each
				// extra copy drifts outward from theObject at 5 units per second.
				object1.transform.position = UnityEngine.Vector3.MoveTowards(object1.transform.position, theObject.position, UnityEngine.Time.deltaTime * -5f);
				object2.transform.position = UnityEngine.Vector3.MoveTowards(object2.transform.position, theObject.position, UnityEngine.Time.deltaTime * -5f);
				object3.transform.position = UnityEngine.Vector3.MoveTowards(object3.transform.position, theObject.position, UnityEngine.Time.deltaTime * -5f);
				object4.transform.position = UnityEngine.Vector3.MoveTowards(object4.transform.position, theObject.position, UnityEngine.Time.deltaTime * -5f);
				shadow1.transform.position = UnityEngine.Vector3.MoveTowards(shadow1.transform.position, theObject.position, UnityEngine.Time.deltaTime * -5f);
				shadow2.transform.position = UnityEngine.Vector3.MoveTowards(shadow2.transform.position, theObject.position, UnityEngine.Time.deltaTime * -5f);
				shadow3.transform.position = UnityEngine.Vector3.MoveTowards(shadow3.transform.position, theObject.position, UnityEngine.Time.deltaTime * -5f);
				shadow4.transform.position = UnityEngine.Vector3.MoveTowards(shadow4.transform.position, theObject.position, UnityEngine.Time.deltaTime * -5f);
			}
			return;
		}
		if (object1 != (UnityEngine.Object)null)
		{
			object1.transform.parent = null;
		}
		// Single-quadrant weapons attack the quadrant set by setWeaponData, and attackMonsterList
		// flags destruction.
		if (!weaponData.AttacksAllQuadrants)
		{
			attackMonsterList();
			return;
		}
		// Sweep over positions 1, 2 and 3, each starting from the truncated baseDamage times a
		// factor that drops only after hits: hits in 1 and 2 give quadrant 3
		// ThirdQuadrantReduction, a hit in just one of them gives SecondQuadrantReduction, no hits
		// keep 1. Example: base 100, reductions 0.7 and 0.5, hits in 1 and 2 give 100, 70 and 50
		// before critical multipliers, which attackMonsterList applies again on each call.
		int baseDamage = (int)weaponData.damage;
		bool hit = false;
		float damageFactor = 1f;
		weaponData.position = 1;
		hit = attackMonsterList();
		if (hit)
		{
			damageFactor = weaponData.SecondQuadrantReduction;
		}
		weaponData.damage = (float)baseDamage * damageFactor;
		weaponData.position = 2;
		hit = attackMonsterList();
		if (hit)
		{
			damageFactor = ((!((double)damageFactor == (double)weaponData.SecondQuadrantReduction)) ? weaponData.SecondQuadrantReduction : weaponData.ThirdQuadrantReduction);
		}
		weaponData.damage = (float)baseDamage * damageFactor;
		weaponData.position = 3;
		attackMonsterList();
		// attackMonsterList leaves destruction to this method for sweeping weapons, so it is
		// flagged after the third quadrant.
		_destroyNow = true;
	}

	/// <summary>
	/// Deals one round of damage and returns true if at least one target received damage.
	/// </summary>
	public virtual bool attackMonsterList()
	{
		bool result = false;
		// Both critical sources add their bonus rather than multiply: CriticalMultiplier 2 and
		// effect multiplier 1.5 give 2 + 1.5 - 1 = 2.5. The result is written back into
		// weaponData.damage, so each call scales whatever damage is stored at that moment.
		weaponData.damage = weaponData.damage * (weaponData.CriticalMultiplier + _effectCriticalMultiplier - 1f);
		UnityScript.Lang.Array monsters = null;
		// Homing weapons with attackQuantity above 1 or equal to 0 re-derive the quadrant from
		// where they landed; homing single-target and close-range weapons take every monster on
		// the orientation; straight flight uses the stored orientation and position.
		if (_moveToDefined && (weaponData.attackQuantity > 1f || weaponData.attackQuantity == 0f) && !weaponData.AttacksCloseMonsters)
		{
			UnityEngine.Vector3 closestQuadrant = LevelQuadrants.getClosestQuadrant(base.transform.position);
			weaponData.position = LevelQuadrants.getPosition(closestQuadrant);
			monsters = MonsterPosition.getMonstersFrom(weaponData.orientation, weaponData.position);
		}
		else if ((_moveToDefined && weaponData.attackQuantity == 1f) || weaponData.AttacksCloseMonsters)
		{
			monsters = MonsterPosition.GetAllMonstersFromOrientation(weaponData.orientation);
		}
		else
		{
			monsters = MonsterPosition.getMonstersFrom(weaponData.orientation, weaponData.position);
		}
		// A null list flags destruction and skips the impact effect; an empty list still plays it.
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator((object)monsters, (object)null))
		{
			_destroyNow = true;
			return result;
		}
		UnityEngine.GameObject[] monsterObjects = new UnityEngine.GameObject[monsters.length];
		for (int i = 0; i < monsters.length; i++)
		{
			monsterObjects[i] = (monsters[i] as UnityEngine.GameObject);
		}
		UnityEngine.GameObject target = null;
		// attackQuantity 0 means no limit, otherwise it caps the count after truncation to int:
		// with 5 monsters, 2 gives 2, 8 gives 5 and 0 gives 5.
		int attackCount = monsterObjects.Length;
		if (weaponData.attackQuantity < attackCount && weaponData.attackQuantity > 0f)
		{
			attackCount = (int)weaponData.attackQuantity;
		}
		float monsterDistance = 0f;
		// Only the first attackCount entries are considered; entries skipped as null, too far or
		// flying are not replaced by later ones.
		for (int j = 0; j < attackCount; j++)
		{
			target = monsterObjects[j];
			if (!(target != (UnityEngine.Object)null))
			{
				continue;
			}
			monsterDistance = UnityEngine.Vector3.Distance(target.transform.position, base.transform.position);
			if (weaponData.AttacksCloseMonsters && !(monsterDistance <= weaponData.MaxDistanceOfDamage))
			{
				continue;
			}
			// Each target is handled by the first component found in this order. Inferno, cage and
			// egg targets receive damage truncated to int together with _effectKind; the others
			// receive the float value.
			if (target.GetComponent(typeof(DarkInfernoEffectControl)) as DarkInfernoEffectControl)
			{
				(target.GetComponent(typeof(DarkInfernoEffectControl)) as DarkInfernoEffectControl).SetDamage((int)weaponData.damage, _effectKind);
				result = true;
			}
			else if (target.GetComponent(typeof(monsterControl)) as monsterControl)
			{
				if (weaponData.CanAttackFlying || (!weaponData.CanAttackFlying && !(target.GetComponent(typeof(monsterControl)) as monsterControl).monsterData.IsFlying))
				{
					(target.GetComponent(typeof(monsterControl)) as monsterControl).setDamage(weaponData.damage);
					result = true;
					// A positive effectTime also sets the target's effect time, attaches
					// monsterEffectParticles and registers the target through AddToEffectList.
					if (!((double)weaponData.effectTime <= 0.0))
					{
						(target.GetComponent(typeof(monsterControl)) as monsterControl).setMonsterEffectTime(weaponData.effectTime);
						(target.GetComponent(typeof(monsterControl)) as monsterControl).AddParticleEffect(monsterEffectParticles);
						AddToEffectList(target);
					}
				}
			}
			else if (target.GetComponent(typeof(CageControl)) as CageControl)
			{
				(target.GetComponent(typeof(CageControl)) as CageControl).SetDamage((int)weaponData.damage, _effectKind);
				result = true;
				if (!((double)weaponData.effectTime <= 0.0))
				{
					(target.GetComponent(typeof(CageControl)) as CageControl).SetEffectTime(weaponData.effectTime);
					(target.GetComponent(typeof(CageControl)) as CageControl).AddParticleEffect(monsterEffectParticles);
					AddToEffectList(target);
				}
			}
			else if (target.GetComponent(typeof(EggControl)) as EggControl)
			{
				(target.GetComponent(typeof(EggControl)) as EggControl).SetDamage((int)weaponData.damage, _effectKind);
				result = true;
				// Eggs take the lasting effect only for kind 1.
				if (!((double)weaponData.effectTime <= 0.0) && _effectKind == 1)
				{
					(target.GetComponent(typeof(EggControl)) as EggControl).SetEffectTime(weaponData.effectTime);
					(target.GetComponent(typeof(EggControl)) as EggControl).AddParticleEffect(monsterEffectParticles);
					AddToEffectList(target);
				}
			}
			else if (target.GetComponent(typeof(PumpkingControl)) as PumpkingControl)
			{
				(target.GetComponent(typeof(PumpkingControl)) as PumpkingControl).SetDamage(weaponData.damage);
				result = true;
				if (!((double)weaponData.effectTime <= 0.0))
				{
					(target.GetComponent(typeof(PumpkingControl)) as PumpkingControl).SetMonsterEffectTime(weaponData.effectTime);
					(target.GetComponent(typeof(PumpkingControl)) as PumpkingControl).AddParticleEffect(monsterEffectParticles);
					AddToEffectList(target);
				}
			}
			else if (target.GetComponent(typeof(GrayOgreControl)) as GrayOgreControl)
			{
				(target.GetComponent(typeof(GrayOgreControl)) as GrayOgreControl).SetDamage(weaponData.damage);
				result = true;
				if (!((double)weaponData.effectTime <= 0.0))
				{
					(target.GetComponent(typeof(GrayOgreControl)) as GrayOgreControl).SetMonsterEffectTime(weaponData.effectTime);
					(target.GetComponent(typeof(GrayOgreControl)) as GrayOgreControl).AddParticleEffect(monsterEffectParticles);
					AddToEffectList(target);
				}
			}
			else if (target.GetComponent(typeof(HornedTurtleControl)) as HornedTurtleControl)
			{
				(target.GetComponent(typeof(HornedTurtleControl)) as HornedTurtleControl).SetDamage(weaponData.damage);
				result = true;
				if (!((double)weaponData.effectTime <= 0.0))
				{
					(target.GetComponent(typeof(HornedTurtleControl)) as HornedTurtleControl).SetMonsterEffectTime(weaponData.effectTime);
					(target.GetComponent(typeof(HornedTurtleControl)) as HornedTurtleControl).AddParticleEffect(monsterEffectParticles);
					AddToEffectList(target);
				}
			}
			else if (target.GetComponent(typeof(SandGolemControl)) as SandGolemControl)
			{
				(target.GetComponent(typeof(SandGolemControl)) as SandGolemControl).SetDamage(weaponData.damage);
				result = true;
				if (!((double)weaponData.effectTime <= 0.0))
				{
					(target.GetComponent(typeof(SandGolemControl)) as SandGolemControl).SetMonsterEffectTime(weaponData.effectTime);
					(target.GetComponent(typeof(SandGolemControl)) as SandGolemControl).AddParticleEffect(monsterEffectParticles);
					AddToEffectList(target);
				}
			}
			else if (target.GetComponent(typeof(IceBearControl)) as IceBearControl)
			{
				(target.GetComponent(typeof(IceBearControl)) as IceBearControl).SetDamage(weaponData.damage);
				result = true;
				if (!((double)weaponData.effectTime <= 0.0))
				{
					(target.GetComponent(typeof(IceBearControl)) as IceBearControl).SetMonsterEffectTime(weaponData.effectTime);
					(target.GetComponent(typeof(IceBearControl)) as IceBearControl).AddParticleEffect(monsterEffectParticles);
					AddToEffectList(target);
				}
			}
			else if (target.GetComponent(typeof(BansheeHealthControl)) as BansheeHealthControl)
			{
				(target.GetComponent(typeof(BansheeHealthControl)) as BansheeHealthControl).SetDamage(weaponData.damage);
				result = true;
				if (!((double)weaponData.effectTime <= 0.0))
				{
					(target.GetComponent(typeof(BansheeHealthControl)) as BansheeHealthControl).SetMonsterEffectTime(weaponData.effectTime);
					(target.GetComponent(typeof(BansheeHealthControl)) as BansheeHealthControl).AddParticleEffect(monsterEffectParticles);
					AddToEffectList(target);
				}
			}
		}
		// The impact effect plays even when nothing was hit; the sound plays only if impact
		// particles exist.
		if (ImpactParticles != (UnityEngine.Object)null)
		{
			ImpactParticles.transform.parent = null;
			ImpactParticles.SetActive(true);
			if (ImpactSound != (UnityEngine.Object)null)
			{
				UnityEngine.AudioSource.PlayClipAtPoint(ImpactSound, base.transform.position);
			}
		}
		// Sweeping weapons call this once per quadrant, so their destruction is flagged in
		// moveForward.
		if (!weaponData.AttacksAllQuadrants)
		{
			_destroyNow = true;
		}
		return result;
	}

	/// <summary>
	/// Called once from Update when effectTime is positive; the copy sits 0.2 lower on z and is
	/// parented so it travels with the projectile.
	/// </summary>
	public virtual void CreateCurrentEffects()
	{
		UnityEngine.GameObject effectInstance = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(effectParticles, base.transform.position, effectParticles.transform.rotation);
		float z = effectInstance.transform.position.z - 0.2f;
		UnityEngine.Vector3 position = effectInstance.transform.position;
		position.z = z;
		effectInstance.transform.position = position;
		effectInstance.transform.parent = base.transform;
	}

	/// <summary>
	/// Registers the lasting effect by kind: fire gets damage over time for _damageDuration, ice
	/// gets the slow value, and kind 4 stuns, times and tints only targets with monsterControl.
	/// </summary>
	public virtual void AddToEffectList(UnityEngine.GameObject theMonster)
	{
		if (_effectKind == 1)
		{
			FireEffectMonsterControl.AddMonster(theMonster, _damageOverTime, _damageDuration);
		}
		if (_effectKind == 2)
		{
			IceEffectMonsterControl.AddMonster(theMonster, _slowEffect, _damageDuration);
		}
		if (_effectKind == 4 && theMonster.GetComponent(typeof(monsterControl)) as monsterControl)
		{
			(theMonster.GetComponent(typeof(monsterControl)) as monsterControl).MakeStunned(_damageDuration);
			(theMonster.GetComponent(typeof(monsterControl)) as monsterControl).setMonsterEffectTime(_damageDuration);
			(theMonster.GetComponent(typeof(monsterControl)) as monsterControl).MakeChangeColorStun(_stunColor);
		}
	}

	/// <summary>
	/// Fire and ice use their own particles when assigned and otherwise fall back to
	/// TrailParticles; other kinds use TrailParticles. The copy is offset 0.1 on z and parented;
	/// with no usable prefab nothing is created.
	/// </summary>
	public virtual void AddTrail()
	{
		UnityEngine.GameObject trail = null;
		if (_effectKind == 1)
		{
			if (FireEffectParticles != (UnityEngine.Object)null)
			{
				trail = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(FireEffectParticles, base.transform.position, FireEffectParticles.transform.rotation);
				float z = trail.transform.position.z - 0.1f;
				UnityEngine.Vector3 position = trail.transform.position;
				position.z = z;
				trail.transform.position = position;
				trail.transform.parent = base.transform;
			}
			else if (TrailParticles != (UnityEngine.Object)null)
			{
				trail = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(TrailParticles, base.transform.position, TrailParticles.transform.rotation);
				float z2 = trail.transform.position.z - 0.1f;
				UnityEngine.Vector3 position2 = trail.transform.position;
				position2.z = z2;
				trail.transform.position = position2;
				trail.transform.parent = base.transform;
			}
		}
		else if (_effectKind == 2)
		{
			if (IceEffectParticles != (UnityEngine.Object)null)
			{
				trail = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(IceEffectParticles, base.transform.position, IceEffectParticles.transform.rotation);
				float z3 = trail.transform.position.z - 0.1f;
				UnityEngine.Vector3 position3 = trail.transform.position;
				position3.z = z3;
				trail.transform.position = position3;
				trail.transform.parent = base.transform;
			}
			else if (TrailParticles != (UnityEngine.Object)null)
			{
				trail = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(TrailParticles, base.transform.position, TrailParticles.transform.rotation);
				float z4 = trail.transform.position.z - 0.1f;
				UnityEngine.Vector3 position4 = trail.transform.position;
				position4.z = z4;
				trail.transform.position = position4;
				trail.transform.parent = base.transform;
			}
		}
		else if (TrailParticles != (UnityEngine.Object)null)
		{
			trail = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(TrailParticles, base.transform.position, TrailParticles.transform.rotation);
			float z5 = trail.transform.position.z - 0.1f;
			UnityEngine.Vector3 position5 = trail.transform.position;
			position5.z = z5;
			trail.transform.position = position5;
			trail.transform.parent = base.transform;
		}
	}

	/// <summary>
	/// Picks the water prefab when the scene name contains Kingdom3 and the ice prefab for
	/// Kingdom5, each only if assigned, else the default. The parented, inactive instance replaces
	/// ImpactParticles and travels hidden with the projectile.
	/// </summary>
	public virtual void SetImpactParticles()
	{
		UnityEngine.GameObject impactInstance = null;
		if (WaterImpactParticles != (UnityEngine.Object)null && GUIControl.sceneToLoad.Contains("Kingdom3"))
		{
			impactInstance = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(WaterImpactParticles, base.transform.position, WaterImpactParticles.transform.rotation);
			float z = impactInstance.transform.position.z - 0.1f;
			UnityEngine.Vector3 position = impactInstance.transform.position;
			position.z = z;
			impactInstance.transform.position = position;
			impactInstance.transform.parent = base.transform;
			ImpactParticles = impactInstance;
			ImpactParticles.SetActive(false);
		}
		else if (IceImpactParticles != (UnityEngine.Object)null && GUIControl.sceneToLoad.Contains("Kingdom5"))
		{
			impactInstance = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(IceImpactParticles, base.transform.position, IceImpactParticles.transform.rotation);
			float z2 = impactInstance.transform.position.z - 0.1f;
			UnityEngine.Vector3 position2 = impactInstance.transform.position;
			position2.z = z2;
			impactInstance.transform.position = position2;
			impactInstance.transform.parent = base.transform;
			ImpactParticles = impactInstance;
			ImpactParticles.SetActive(false);
		}
		else if (ImpactParticles != (UnityEngine.Object)null)
		{
			impactInstance = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(ImpactParticles, base.transform.position, ImpactParticles.transform.rotation);
			float z3 = impactInstance.transform.position.z - 0.1f;
			UnityEngine.Vector3 position3 = impactInstance.transform.position;
			position3.z = z3;
			impactInstance.transform.position = position3;
			impactInstance.transform.parent = base.transform;
			ImpactParticles = impactInstance;
			ImpactParticles.SetActive(false);
		}
	}

	/// <summary>
	/// Trail and material depend on _effectKind being set before this runs, and startingPoint is
	/// recorded here because moveForward and the distance scaling measure from it.
	/// </summary>
	public virtual void Start()
	{
		AddTrail();
		SetImpactParticles();
		ManageAttackMultiplier();
		weaponData.startingPoint = base.transform.position;
		// Scans direct children: the last child whose name contains Shadow becomes shadow, and the
		// first other child with a renderer becomes theObject unless one was assigned.
		System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(base.transform);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			UnityEngine.Transform transform = current as UnityEngine.Transform;
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator, current);
			if (transform.name.Contains("Shadow"))
			{
				shadow = transform;
			}
			else if (theObject == (UnityEngine.Object)null && (bool)transform.renderer)
			{
				theObject = transform;
			}
		}
		if (theObject != (UnityEngine.Object)null)
		{
			if (_effectKind == 1)
			{
				if (FireObjectMaterial != (UnityEngine.Object)null)
				{
					// The material goes to the first Renderer found on theObject or its children.
					UnityEngine.Component fireRenderer = theObject.GetComponentInChildren(typeof(UnityEngine.Renderer)) as UnityEngine.Renderer;
					fireRenderer.renderer.material = FireObjectMaterial;
				}
			}
			else if (_effectKind == 2 && IceObjectMaterial != (UnityEngine.Object)null)
			{
				UnityEngine.Component iceRenderer = theObject.GetComponentInChildren(typeof(UnityEngine.Renderer)) as UnityEngine.Renderer;
				iceRenderer.renderer.material = IceObjectMaterial;
			}
		}
		// The extra copies need both theObject and a shadow, and are made only for usesMany
		// weapons.
		if (!(theObject != (UnityEngine.Object)null) || !(shadow != (UnityEngine.Object)null))
		{
			return;
		}
		if (!weaponData.usesMany)
		{
			return;
		}
		// Four copies of theObject and its shadow are placed at random points within 2 units of
		// the projectile in x and y, at its own z, and parented so they fly with it.
		UnityEngine.Vector2 offset = UnityEngine.Random.insideUnitCircle * 2f;
		float x = base.transform.position.x + offset.x;
		float y = base.transform.position.y + offset.y;
		UnityEngine.Vector3 position = base.transform.position;
		UnityEngine.Vector3 position2 = new UnityEngine.Vector3(x, y, position.z);
		object1 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(theObject.gameObject, position2, base.transform.rotation);
		shadow1 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(shadow.gameObject, position2, base.transform.rotation);
		object1.transform.parent = base.transform;
		shadow1.transform.parent = base.transform;
		offset = UnityEngine.Random.insideUnitCircle * 2f;
		float x2 = base.transform.position.x + offset.x;
		float y2 = base.transform.position.y + offset.y;
		UnityEngine.Vector3 position3 = base.transform.position;
		position2 = new UnityEngine.Vector3(x2, y2, position3.z);
		object2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(theObject.gameObject, position2, base.transform.rotation);
		shadow2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(shadow.gameObject, position2, base.transform.rotation);
		object2.transform.parent = base.transform;
		shadow2.transform.parent = base.transform;
		offset = UnityEngine.Random.insideUnitCircle * 2f;
		float x3 = base.transform.position.x + offset.x;
		float y3 = base.transform.position.y + offset.y;
		UnityEngine.Vector3 position4 = base.transform.position;
		position2 = new UnityEngine.Vector3(x3, y3, position4.z);
		object3 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(theObject.gameObject, position2, base.transform.rotation);
		shadow3 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(shadow.gameObject, position2, base.transform.rotation);
		object3.transform.parent = base.transform;
		shadow3.transform.parent = base.transform;
		offset = UnityEngine.Random.insideUnitCircle * 2f;
		float x4 = base.transform.position.x + offset.x;
		float y4 = base.transform.position.y + offset.y;
		UnityEngine.Vector3 position5 = base.transform.position;
		position2 = new UnityEngine.Vector3(x4, y4, position5.z);
		object4 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(theObject.gameObject, position2, base.transform.rotation);
		shadow4 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(shadow.gameObject, position2, base.transform.rotation);
		object4.transform.parent = base.transform;
		shadow4.transform.parent = base.transform;
	}

	/// <summary>
	/// Moves by the active mode, creates the effect particles once, then destroys if flagged. Until
	/// setWeaponData or GoToMonster sets isActive nothing moves.
	/// </summary>
	public virtual void Update()
	{
		if (weaponData.isActive && !_moveToDefined)
		{
			moveForward();
		}
		else if (weaponData.isActive && _moveToDefined)
		{
			MoveToDefinedDirection();
		}
		if (!((double)weaponData.effectTime <= 0.0) && !_activatedEffects && effectParticles != (UnityEngine.Object)null)
		{
			CreateCurrentEffects();
			_activatedEffects = true;
		}
		if (_destroyNow)
		{
			// Unparenting before Destroy keeps the impact particles alive, since destroying a
			// GameObject also destroys its children.
			if (ImpactParticles != (UnityEngine.Object)null)
			{
				ImpactParticles.transform.parent = null;
				ImpactParticles.SetActive(true);
			}
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
