/*
 * Controls one weapon orb. The player drags it with the mouse, and it then eases back to a slot
 * chosen through WeaponOrbs and orbsControl. Once activated, it fires weapon objects at monsters
 * in the direction it faces, and for multi-range weapons also in the two neighbouring directions.
 * Update runs the per-frame cycle in order: drag handling, easing into place or charging, target
 * refresh, firing, and expiry of elemental effects. Targeting state is shared through
 * WeaponAttack, WeaponStates and the left/right fields. useWeapon checks targets through
 * CheckIfAnyAvailable, and AttackFunction then spawns and configures each shot.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class weaponOrb : MonoBehaviour
{
	public string mouseColliderTag = "GameController";

	public GameObject activeWeapon;

	public GameObject ChargedWeapon;

	public float speed = 5f;

	private bool start = true;

	/// <summary>
	/// Target that moveToDefinedPosition eases the orb toward; Start replaces a zero vector with
	/// the slot orbsControl holds for this orb.
	/// </summary>
	private Vector3 moveTo;

	private float currentTime;

	private GameObject mouseObject;

	/// <summary>
	/// Z value restored whenever the orb is released; Start sets it to -5.5, the same depth the
	/// special-move methods use.
	/// </summary>
	private float weaponOrbDepth;

	/// <summary>
	/// Seconds since the current elemental effect was added; Update expires the effect once this
	/// reaches orbEffectTime.
	/// </summary>
	private float effectTimer;

	/// <summary>
	/// Instance created by AddEffectParticles and parented to the orb; it is destroyed when
	/// replaced or dropped.
	/// </summary>
	private GameObject effectParticles;

	public GameObject LaunchParticles;

	/// <summary>
	/// These start as prefabs; setParticles swaps each for a parented instance, and chargeAttack
	/// shows exactly one of the three according to the charge ratio.
	/// </summary>
	public GameObject ChargeParticles1;

	public GameObject ChargeParticles2;

	public GameObject ChargeParticles3;

	/// <summary>
	/// Accumulated charge in seconds, scaled by _chargeMultiplier; reset to zero after every
	/// charged shot.
	/// </summary>
	private float _chargeTime;

	/// <summary>
	/// Seconds since the last shot of a multiple-shot volley; useWeapon needs more than 0.1 before
	/// it fires the next shot of the volley.
	/// </summary>
	private float _delayTimer;

	/// <summary>
	/// Shots fired in the current volley, capped by maxAttackCount; reset with _delayTimer whenever
	/// the main cooldown has elapsed.
	/// </summary>
	private int _delayCounter;

	/// <summary>
	/// Prefabs handed to each spawned weapon's effect setup; the Fire and Ice setup runs only while
	/// _weaponEffect is set.
	/// </summary>
	private GameObject _weaponEffect;

	private GameObject _monsterEffect;

	/// <summary>
	/// These three flags are set by CheckIfAnyAvailable and cleared only by useWeapon after it
	/// fires. A call that ends in cooldown therefore leaves them set.
	/// </summary>
	private bool _useCenter;

	private bool _useLeft;

	/// <summary>
	/// Closest occupied position in the left neighbour direction, refreshed each frame for
	/// multi-range weapons; CheckIfMonstersFly may push it outward.
	/// </summary>
	private int _leftAttackingPosition;

	/// <summary>
	/// One step back from the centre direction in the N, NE, E, SE, S, SW, W, NW cycle; for
	/// example, N gives NW.
	/// </summary>
	private string _leftOrientation;

	private bool _useRight;

	private int _rightAttackingPosition;

	/// <summary>
	/// One step forward in the same cycle; for example, N gives NE.
	/// </summary>
	private string _rightOrientation;

	private Color _stunColor;

	/// <summary>
	/// Result of the per-volley roll in CreateMultiplier; when true, Earth multiple-shot weapons
	/// get the extra damage multiplier.
	/// </summary>
	private bool _doMultiplier;

	private bool _isFrozen;

	/// <summary>
	/// Extra damage factor for spawned weapons; it is applied only when greater than zero, so zero
	/// leaves damage unchanged.
	/// </summary>
	private float _shadowMultiplier;

	/// <summary>
	/// When true, Update still moves and charges the orb but skips useWeapon.
	/// </summary>
	private bool _isDenied;

	/// <summary>
	/// Charging rate factor; chargeAttack recomputes it from speedMultiplier on every call.
	/// </summary>
	private float _chargeMultiplier = 1f;

	private float _draggingModifierTimer;

	private bool _doSetParticles;

	private bool _doAnimation;

	public WeaponStates weaponStates;

	public WeaponAttack weaponAttack;

	public WeaponOrbs weaponPositions;

	public MonsterPosition monsterPosition;

	public GameObject orbCount;

	public GUIControl guiControl;

	public GameObject WeaponMesh;

	/// <summary>
	/// True from a mouse press inside the SpecialMouseCheck area until the button is released.
	/// </summary>
	private bool _specialMove;

	public virtual void SetFrozenState(bool newState)
	{
		_isFrozen = newState;
	}

	public virtual void SetShadowMultiplier(float theMultiplier)
	{
		_shadowMultiplier = theMultiplier;
	}

	public virtual bool IsFreeToUse()
	{
		// The orb counts as free only while it is not being dragged.
		return !weaponStates.isDragging;
	}

	public virtual void SetDenyState(bool newState)
	{
		_isDenied = newState;
	}

	/// <summary>
	/// Used when the weapon cannot hit flyers. It starts at the side's current attacking position
	/// and walks outward, to 2 and then 3, only while range allows. A monster counts if its
	/// monsterControl data is not flying, or, when it has no monsterControl, if it lies within 27
	/// units of the world origin. A hit at 2 or 3 moves that side's attacking position there. For
	/// example, start 1, range 3, only flyers at 1 and a walker at 3 gives position 3 and true.
	/// </summary>
	public virtual bool CheckIfMonstersFly(string theOrientation, int theSide)
	{
		UnityScript.Lang.Array monsters = null;
		int position = 0;
		// Side 0 is the centre, 1 the left neighbour and 2 the right neighbour.
		if (theSide == 0)
		{
			position = weaponAttack.attackingPosition;
		}
		else if (theSide == 1)
		{
			position = _leftAttackingPosition;
		}
		else if (theSide == 2)
		{
			position = _rightAttackingPosition;
		}
		int index = 0;
		GameObject theMonsterObjectModified = null;
		bool result = false;
		int maxDistance = 27;
		float distance = 0f;
		if (position == 1)
		{
			monsters = MonsterPosition.getMonstersFrom(theOrientation, position);
			if (!(null == (object)monsters))
			{
				index = 0;
				while (index < monsters.length)
				{
					theMonsterObjectModified = monsters[index] as GameObject;
					if ((bool)theMonsterObjectModified.GetComponent(typeof(monsterControl)))
					{
						if (!((monsterControl)theMonsterObjectModified.GetComponent(typeof(monsterControl))).monsterData.IsFlying)
						{
							result = true;
							break;
						}
					}
					else
					{
						distance = Vector3.Distance(new Vector3(0f, 0f, 0f), theMonsterObjectModified.transform.position);
						if (!((float)maxDistance < distance))
						{
							result = true;
							break;
						}
					}
					index++;
				}
			}
			// Nothing hittable in the nearest ring, so the search falls through to ring 2.
			if (!result)
			{
				position = 2;
			}
		}
		// Ring 2 is searched only for weapons with range 2 or more, whether reached by falling
		// through or as the starting position.
		if (position == 2 && weaponAttack.range >= 2)
		{
			monsters = MonsterPosition.getMonstersFrom(theOrientation, position);
			if (!(null == (object)monsters))
			{
				index = 0;
				while (index < monsters.length)
				{
					theMonsterObjectModified = monsters[index] as GameObject;
					if ((bool)theMonsterObjectModified.GetComponent(typeof(monsterControl)))
					{
						if (!((monsterControl)theMonsterObjectModified.GetComponent(typeof(monsterControl))).monsterData.IsFlying)
						{
							result = true;
							if (theSide == 0)
							{
								weaponAttack.attackingPosition = position;
							}
							else if (theSide == 1)
							{
								_leftAttackingPosition = position;
							}
							else if (theSide == 2)
							{
								_rightAttackingPosition = position;
							}
							break;
						}
					}
					else
					{
						distance = Vector3.Distance(new Vector3(0f, 0f, 0f), theMonsterObjectModified.transform.position);
						if (!((float)maxDistance < distance))
						{
							result = true;
							if (theSide == 0)
							{
								weaponAttack.attackingPosition = position;
							}
							else if (theSide == 1)
							{
								_leftAttackingPosition = position;
							}
							else if (theSide == 2)
							{
								_rightAttackingPosition = position;
							}
							break;
						}
					}
					index++;
				}
			}
			if (!result)
			{
				position = 3;
			}
		}
		// Ring 3 needs range exactly 3.
		if (position == 3 && weaponAttack.range == 3)
		{
			monsters = MonsterPosition.getMonstersFrom(theOrientation, position);
			if (!(null == (object)monsters))
			{
				index = 0;
				while (index < monsters.length)
				{
					theMonsterObjectModified = monsters[index] as GameObject;
					if ((bool)theMonsterObjectModified.GetComponent(typeof(monsterControl)))
					{
						if (!((monsterControl)theMonsterObjectModified.GetComponent(typeof(monsterControl))).monsterData.IsFlying)
						{
							result = true;
							if (theSide == 0)
							{
								weaponAttack.attackingPosition = position;
							}
							else if (theSide == 1)
							{
								_leftAttackingPosition = position;
							}
							else if (theSide == 2)
							{
								_rightAttackingPosition = position;
							}
							break;
						}
					}
					else
					{
						distance = Vector3.Distance(new Vector3(0f, 0f, 0f), theMonsterObjectModified.transform.position);
						if (!((float)maxDistance < distance))
						{
							result = true;
							if (theSide == 0)
							{
								weaponAttack.attackingPosition = position;
							}
							else if (theSide == 1)
							{
								_leftAttackingPosition = position;
							}
							else if (theSide == 2)
							{
								_rightAttackingPosition = position;
							}
							break;
						}
					}
					index++;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Looks only at the first monster at the closest occupied position in that direction. Returns
	/// true when it lies within 27 units of the world origin, regardless of whether it flies.
	/// </summary>
	public virtual bool ClosestMonsterIsInReach(string theOrientation)
	{
		UnityScript.Lang.Array monsters = null;
		int position = 0;
		GameObject closestMonster = null;
		bool result = false;
		int maxDistance = 27;
		float distance = 0f;
		position = MonsterPosition.getClosestMonsterPosition(theOrientation);
		monsters = MonsterPosition.getMonstersFrom(theOrientation, position);
		if (!(null == (object)monsters))
		{
			closestMonster = (monsters[0] as GameObject);
			if (!(null == closestMonster))
			{
				distance = Vector3.Distance(new Vector3(0f, 0f, 0f), closestMonster.transform.position);
				if (!((float)maxDistance < distance))
				{
					result = true;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Handles a closest monster nearer than MinRange. It starts at MinRange and scans outward,
	/// ignoring flying, and moves the centre attacking position to the first ring that has a
	/// monster within 27 units. A MinRange other than 2 or 3 always returns false.
	/// </summary>
	public virtual bool CheckMonstersUpwards(string theOrientation)
	{
		UnityScript.Lang.Array monsters = null;
		int position = 0;
		position = weaponAttack.MinRange;
		int index = 0;
		GameObject theMonsterObjectModified = null;
		bool result = false;
		int maxDistance = 27;
		float distance = 0f;
		if (position == 2)
		{
			monsters = MonsterPosition.getMonstersFrom(theOrientation, position);
			if (!(null == (object)monsters))
			{
				index = 0;
				while (index < monsters.length)
				{
					theMonsterObjectModified = (monsters[index] as GameObject);
					distance = Vector3.Distance(new Vector3(0f, 0f, 0f), theMonsterObjectModified.transform.position);
					if (!((float)maxDistance < distance))
					{
						result = true;
						weaponAttack.attackingPosition = position;
						break;
					}
					index++;
				}
			}
			if (!result)
			{
				position = 3;
			}
		}
		if (position == 3)
		{
			monsters = MonsterPosition.getMonstersFrom(theOrientation, position);
			if (!(null == (object)monsters))
			{
				index = 0;
				while (index < monsters.length)
				{
					theMonsterObjectModified = (monsters[index] as GameObject);
					distance = Vector3.Distance(new Vector3(0f, 0f, 0f), theMonsterObjectModified.transform.position);
					if (!((float)maxDistance < distance))
					{
						result = true;
						weaponAttack.attackingPosition = position;
						break;
					}
					index++;
				}
			}
		}
		return result;
	}

	public virtual int getRange()
	{
		return weaponAttack.range;
	}

	/// <summary>
	/// Decides which of the three directions may fire. The centre needs a position within
	/// MinRange..range, and it checks targets with CheckIfMonstersFly or ClosestMonsterIsInReach
	/// depending on CanAttackFlying. A position below MinRange tries CheckMonstersUpwards instead.
	/// The left and right sides are checked only for multiRange weapons and ignore MinRange. A
	/// position of 0 or less never fires.
	/// </summary>
	public virtual bool CheckIfAnyAvailable()
	{
		bool result = false;
		if (weaponAttack.attackingPosition > 0 && weaponAttack.attackingPosition <= weaponAttack.range && weaponAttack.attackingPosition >= weaponAttack.MinRange)
		{
			if (!weaponAttack.CanAttackFlying)
			{
				if (CheckIfMonstersFly(weaponAttack.orientation, 0))
				{
					result = true;
					_useCenter = true;
				}
			}
			else if (ClosestMonsterIsInReach(weaponAttack.orientation))
			{
				result = true;
				_useCenter = true;
			}
		}
		else if (weaponAttack.attackingPosition > 0 && weaponAttack.attackingPosition <= weaponAttack.range && weaponAttack.attackingPosition < weaponAttack.MinRange && CheckMonstersUpwards(weaponAttack.orientation))
		{
			result = true;
			_useCenter = true;
		}
		if (weaponAttack.multiRange)
		{
			if (_leftAttackingPosition > 0 && _leftAttackingPosition <= weaponAttack.range)
			{
				if (!weaponAttack.CanAttackFlying)
				{
					if (CheckIfMonstersFly(_leftOrientation, 1))
					{
						result = true;
						_useLeft = true;
					}
				}
				else if (ClosestMonsterIsInReach(_leftOrientation))
				{
					result = true;
					_useLeft = true;
				}
			}
			if (_rightAttackingPosition > 0 && _rightAttackingPosition <= weaponAttack.range)
			{
				if (!weaponAttack.CanAttackFlying)
				{
					if (CheckIfMonstersFly(_rightOrientation, 2))
					{
						result = true;
						_useRight = true;
					}
				}
				else if (ClosestMonsterIsInReach(_rightOrientation))
				{
					result = true;
					_useRight = true;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// theType 0 fires from the orb itself. Types 1 and 2 fire from the orb slot of the
	/// neighbouring direction, rotated to that direction's angle. The shot's damage is then built
	/// up from the multipliers and additions stored in weaponAttack.
	/// </summary>
	public virtual void AttackFunction(int theType)
	{
		string orientation = null;
		int position = 0;
		Vector3 theOrbPosition = default(Vector3);
		Vector3 eulerAngles = default(Vector3);
		GameObject weapon = null;
		if (theType == 0)
		{
			orientation = weaponAttack.orientation;
			position = weaponAttack.attackingPosition;
			theOrbPosition = base.transform.position;
			eulerAngles = base.transform.eulerAngles;
		}
		else if (theType == 1)
		{
			orientation = _leftOrientation;
			position = _leftAttackingPosition;
			theOrbPosition = WeaponOrbs.GetOrbFromOrientation(orientation);
			eulerAngles = base.transform.localEulerAngles;
			eulerAngles.z = WeaponOrbs.getPositionAngle(orientation);
		}
		else if (theType == 2)
		{
			orientation = _rightOrientation;
			position = _rightAttackingPosition;
			theOrbPosition = WeaponOrbs.GetOrbFromOrientation(orientation);
			eulerAngles = base.transform.localEulerAngles;
			eulerAngles.z = WeaponOrbs.getPositionAngle(orientation);
		}
		// Out of range returns before sinceLastAttack is updated, so no cooldown starts.
		if (position > weaponAttack.range)
		{
			return;
		}
		// Cooldowns in Update and useWeapon are measured from this time.
		weaponAttack.sinceLastAttack = Time.time;
		// The charged prefab is used only when the charge has reached maxChargeDelay, that is,
		// when the ratio is 1 or more.
		if (weaponAttack.chargeable && (!(_chargeTime / weaponAttack.maxChargeDelay < 1f)))
		{
			weapon = (GameObject)UnityEngine.Object.Instantiate(ChargedWeapon, theOrbPosition, base.transform.rotation);
		}
		else
		{
			weapon = (GameObject)UnityEngine.Object.Instantiate(activeWeapon, theOrbPosition, base.transform.rotation);
		}
		weapon.transform.eulerAngles = eulerAngles;
		if (null != LaunchParticles)
		{
			// Turning the particles off first makes an already active launch effect restart.
			if (LaunchParticles.activeInHierarchy)
			{
				LaunchParticles.SetActive(false);
			}
			LaunchParticles.SetActive(true);
		}
		if (_shadowMultiplier > 0f)
		{
			((weaponControl)weapon.GetComponent(typeof(weaponControl))).weaponData.damage = ((weaponControl)weapon.GetComponent(typeof(weaponControl))).weaponData.damage * _shadowMultiplier;
		}
		((weaponControl)weapon.GetComponent(typeof(weaponControl))).setWeaponData(orientation, position);
		// Damage for non-chargeable shots is built as base times damageMultiplier, then per-shot
		// addition. For example, base 10, multiplier 1.5, damageAddition 6 and maxAttackCount 3 on
		// a multiple-shot weapon gives 15 + 2 = 17. A single-shot weapon gets 15 + 6 = 21.
		if (!weaponAttack.chargeable)
		{
			if (weaponAttack.effectKind != WeaponAttack.EffectType.None)
			{
				((weaponControl)weapon.GetComponent(typeof(weaponControl))).weaponData.damage = ((weaponControl)weapon.GetComponent(typeof(weaponControl))).weaponData.damage * weaponAttack.damageMultiplier;
				if (weaponAttack.multiple)
				{
					// The Earth bonus multiplier applies to a whole volley when CreateMultiplier's
					// roll succeeded.
					if (weaponAttack.effectKind == WeaponAttack.EffectType.Earth && _doMultiplier)
					{
						((weaponControl)weapon.GetComponent(typeof(weaponControl))).weaponData.damage = ((weaponControl)weapon.GetComponent(typeof(weaponControl))).weaponData.damage * weaponAttack.GetDamageMultiplier();
					}
					((weaponControl)weapon.GetComponent(typeof(weaponControl))).weaponData.damage = ((weaponControl)weapon.GetComponent(typeof(weaponControl))).weaponData.damage + weaponAttack.damageAddition / weaponAttack.maxAttackCount;
				}
				else
				{
					((weaponControl)weapon.GetComponent(typeof(weaponControl))).weaponData.damage = ((weaponControl)weapon.GetComponent(typeof(weaponControl))).weaponData.damage + (float)weaponAttack.damageAddition;
				}
				((weaponControl)weapon.GetComponent(typeof(weaponControl))).weaponData.effectTime = weaponAttack.effectTime;
				if (null != _weaponEffect)
				{
					if (weaponAttack.effectKind == WeaponAttack.EffectType.Fire)
					{
						((weaponControl)weapon.GetComponent(typeof(weaponControl))).SetEffectParticlesFire(_weaponEffect, _monsterEffect, (int)weaponAttack.damageTimeEffect, weaponAttack.effectTime, (int)weaponAttack.effectKind);
					}
					if (weaponAttack.effectKind == WeaponAttack.EffectType.Ice)
					{
						((weaponControl)weapon.GetComponent(typeof(weaponControl))).SetEffectParticlesIce(_weaponEffect, _monsterEffect, weaponAttack.slowPercentage, weaponAttack.effectTime, (int)weaponAttack.effectKind);
					}
				}
				else if (weaponAttack.effectKind > WeaponAttack.EffectType.None && weaponAttack.effectKind == WeaponAttack.EffectType.Earth)
				{
					// Multiple-shot Earth weapons already got the per-volley roll above, so here
					// they pass a neutral multiplier 1 and chance 0.
					if (!weaponAttack.multiple)
					{
						((weaponControl)weapon.GetComponent(typeof(weaponControl))).SetEffectParticlesEarth(_weaponEffect, _monsterEffect, weaponAttack.GetDamageMultiplier(), weaponAttack.GetDamageMultiplierChance(), weaponAttack.effectTime, _stunColor, (int)weaponAttack.effectKind);
					}
					else
					{
						((weaponControl)weapon.GetComponent(typeof(weaponControl))).SetEffectParticlesEarth(_weaponEffect, _monsterEffect, 1f, 0f, weaponAttack.effectTime, _stunColor, (int)weaponAttack.effectKind);
					}
				}
			}
			// Only single-shot weapons that do not hit all quadrants are sent toward a monster
			// here.
			if (!weaponAttack.multiple && !weaponAttack.AttacksAllQuadrants)
			{
				((weaponControl)weapon.GetComponent(typeof(weaponControl))).GoToMonster();
			}
		}
		else if (weaponAttack.chargeable)
		{
			// For charged shots, damageMultiplier holds the charge ratio (0 to 1) set by
			// chargeAttack, and damage never drops below 10. For example, base 40 at ratio 0.6
			// gives 24, while base 12 at ratio 0.5 gives 6, raised to 10.
			if (((weaponControl)weapon.GetComponent(typeof(weaponControl))).weaponData.damage * weaponAttack.damageMultiplier > 10f)
			{
				((weaponControl)weapon.GetComponent(typeof(weaponControl))).weaponData.damage = ((weaponControl)weapon.GetComponent(typeof(weaponControl))).weaponData.damage * weaponAttack.damageMultiplier;
			}
			else
			{
				((weaponControl)weapon.GetComponent(typeof(weaponControl))).weaponData.damage = 10f;
			}
			// Clearing the charge and hiding every stage makes the next charge start again at
			// stage one.
			_chargeTime = 0f;
			if (ChargeParticles1.activeInHierarchy)
			{
				ChargeParticles1.SetActive(false);
			}
			if (ChargeParticles2.activeInHierarchy)
			{
				ChargeParticles2.SetActive(false);
			}
			if (ChargeParticles3.activeInHierarchy)
			{
				ChargeParticles3.SetActive(false);
			}
			((weaponControl)weapon.GetComponent(typeof(weaponControl))).GoToMonster();
			if (weaponAttack.effectKind != WeaponAttack.EffectType.None)
			{
				((weaponControl)weapon.GetComponent(typeof(weaponControl))).weaponData.damage = ((weaponControl)weapon.GetComponent(typeof(weaponControl))).weaponData.damage + (float)weaponAttack.damageAddition;
				((weaponControl)weapon.GetComponent(typeof(weaponControl))).weaponData.effectTime = weaponAttack.effectTime;
				if (null != _weaponEffect)
				{
					if (weaponAttack.effectKind == WeaponAttack.EffectType.Fire)
					{
						((weaponControl)weapon.GetComponent(typeof(weaponControl))).SetEffectParticlesFire(_weaponEffect, _monsterEffect, (int)weaponAttack.damageTimeEffect, weaponAttack.effectTime, (int)weaponAttack.effectKind);
					}
					if (weaponAttack.effectKind == WeaponAttack.EffectType.Ice)
					{
						((weaponControl)weapon.GetComponent(typeof(weaponControl))).SetEffectParticlesIce(_weaponEffect, _monsterEffect, weaponAttack.slowPercentage, weaponAttack.effectTime, (int)weaponAttack.effectKind);
					}
					if (weaponAttack.effectKind == WeaponAttack.EffectType.Earth)
					{
						((weaponControl)weapon.GetComponent(typeof(weaponControl))).SetEffectParticlesEarth(_weaponEffect, _monsterEffect, weaponAttack.GetDamageMultiplier(), weaponAttack.GetDamageMultiplierChance(), weaponAttack.effectTime, _stunColor, (int)weaponAttack.effectKind);
					}
				}
			}
		}
		// Plays the orb's AudioSource once per shot.
		base.audio.Play();
	}

	/// <summary>
	/// Fires when the cooldown has elapsed. The cooldown is weaponDelay times (1 -
	/// speedMultiplier), so a delay of 2 with multiplier 0.25 gives 1.5 s. A multiple-shot weapon
	/// can also fire mid-volley: after more than 0.1 s since its last shot and while fewer than
	/// maxAttackCount shots have gone.
	/// </summary>
	public virtual void useWeapon()
	{
		if (!CheckIfAnyAvailable())
		{
			return;
		}
		if (Time.time - weaponAttack.sinceLastAttack > weaponAttack.weaponDelay - weaponAttack.weaponDelay * weaponAttack.speedMultiplier || (weaponAttack.multiple && !(_delayTimer <= 0.1f) && _delayCounter < weaponAttack.maxAttackCount))
		{
			// Chargeable weapons need at least half a charge; returning here keeps the direction
			// flags for a later call.
			if (weaponAttack.chargeable && _chargeTime / weaponAttack.maxChargeDelay < 0.5f)
			{
				return;
			}
			// The volley counter rises once per call, even when several directions fire together.
			if (weaponAttack.multiple)
			{
				_delayCounter++;
				_delayTimer = 0f;
			}
			if (_useCenter)
			{
				AttackFunction(0);
				ManageOrbAnimation();
			}
			if (_useLeft)
			{
				AttackFunction(1);
				ManageOrbAnimation();
			}
			if (_useRight)
			{
				AttackFunction(2);
				ManageOrbAnimation();
			}
			_useCenter = false;
			_useLeft = false;
			_useRight = false;
		}
	}

	/// <summary>
	/// Sets the centre attacking position directly; while the orb is activated, Update overwrites
	/// it every frame.
	/// </summary>
	public virtual void monsterInArea(int thePosition)
	{
		weaponAttack.attackingPosition = thePosition;
	}

	/// <summary>
	/// Lerp with factor deltaTime * speed covers a fixed share of the remaining gap each frame. For
	/// example, speed 5 at 0.02 s covers 10%, so it never lands exactly on the target. Each axis
	/// therefore snaps to the target once within 0.05. When all three match, movement stops and the
	/// orb becomes active.
	/// </summary>
	public virtual void moveToDefinedPosition()
	{
		float tolerance = 0.05f;
		currentTime += Time.deltaTime;
		base.transform.position = Vector3.Lerp(base.transform.position, moveTo, Time.deltaTime * speed);
		if (base.transform.position.x <= moveTo.x + tolerance && base.transform.position.x >= moveTo.x - tolerance)
		{
			float x = moveTo.x;
			Vector3 position = base.transform.position;
			position.x = x;
			base.transform.position = position;
		}
		if (base.transform.position.y <= moveTo.y + tolerance && base.transform.position.y >= moveTo.y - tolerance)
		{
			float y = moveTo.y;
			Vector3 position2 = base.transform.position;
			position2.y = y;
			base.transform.position = position2;
		}
		if (base.transform.position.z <= moveTo.z + tolerance && base.transform.position.z >= moveTo.z - tolerance)
		{
			float z = moveTo.z;
			Vector3 position3 = base.transform.position;
			position3.z = z;
			base.transform.position = position3;
		}
		if (base.transform.position == moveTo)
		{
			makeMovable(false);
			makeActive(true);
		}
	}

	public virtual void makeDraggable(bool newState)
	{
		weaponStates.isDragging = newState;
	}

	public virtual void makeActive(bool newState)
	{
		weaponStates.isActivated = newState;
	}

	public virtual void makeMovable(bool newState)
	{
		weaponStates.isMoving = newState;
	}

	public virtual void setMouseObject(GameObject newMouseObject)
	{
		mouseObject = newMouseObject;
	}

	public virtual GameObject getMouseObject()
	{
		return mouseObject;
	}

	/// <summary>
	/// Snaps to the mouse object and turns to face the nearest quadrant's direction, giving
	/// feedback while dragging.
	/// </summary>
	public virtual void followMouse()
	{
		base.transform.position = mouseObject.transform.position;
		Vector3 closestQuadrant = LevelQuadrants.getClosestQuadrant(base.transform.position);
		string orientation = LevelQuadrants.getOrientation(closestQuadrant);
		float z = WeaponOrbs.getPositionAngle(orientation);
		float z2 = z;
		Vector3 localEulerAngles = base.transform.localEulerAngles;
		localEulerAngles.z = z2;
		base.transform.localEulerAngles = localEulerAngles;
	}

	/// <summary>
	/// On release, the orb asks WeaponOrbs for the nearest slot and registers it with orbsControl.
	/// It then takes whatever position orbsControl returns for this orb as the target, and derives
	/// the centre, left and right directions from that target.
	/// </summary>
	public virtual void deattachFromMouse()
	{
		float z = weaponOrbDepth;
		Vector3 position = base.transform.position;
		position.z = z;
		base.transform.position = position;
		makeDraggable(false);
		makeMovable(true);
		moveTo = WeaponOrbs.getOrbPosition(base.transform.position);
		((orbsControl)orbCount.GetComponent(typeof(orbsControl))).setPositionFromArrow(base.gameObject, moveTo);
		moveTo = ((orbsControl)orbCount.GetComponent(typeof(orbsControl))).getPositionFromArrow(base.gameObject);
		string orientation = WeaponOrbs.getTheDirection(moveTo);
		weaponAttack.orientation = orientation;
		_leftOrientation = GetNextOrientation(orientation, true);
		_rightOrientation = GetNextOrientation(orientation, false);
		turnToCurrentPosition();
	}

	public virtual void turnToCurrentPosition()
	{
		float z = WeaponOrbs.getPositionAngle(weaponAttack.orientation);
		float z2 = z;
		Vector3 localEulerAngles = base.transform.localEulerAngles;
		localEulerAngles.z = z2;
		base.transform.localEulerAngles = localEulerAngles;
	}

	/// <summary>
	/// Resetting effectTimer gives a new effect the full orbEffectTime; the addition is truncated,
	/// so 2.7 becomes 2.
	/// </summary>
	public virtual void addEffectFire(float addition, float multiplier, float timeEffect, float duration, int effectKind)
	{
		effectTimer = 0f;
		weaponAttack.damageAddition = (int)addition;
		weaponAttack.damageMultiplier = multiplier;
		weaponAttack.damageTimeEffect = timeEffect;
		weaponAttack.effectTime = duration;
		weaponAttack.effectKind = (WeaponAttack.EffectType)effectKind;
	}

	public virtual void addEffectIce(float addition, float multiplier, float slowEffect, float duration, int effectKind)
	{
		effectTimer = 0f;
		weaponAttack.damageAddition = (int)addition;
		weaponAttack.damageMultiplier = multiplier;
		weaponAttack.slowPercentage = slowEffect;
		weaponAttack.effectTime = duration;
		weaponAttack.effectKind = (WeaponAttack.EffectType)effectKind;
	}

	/// <summary>
	/// Wind has no duration field; speedMultiplier both shortens the cooldown and speeds up
	/// charging.
	/// </summary>
	public virtual void addEffectWind(float addition, float multiplier, float speedEffect, int effectKind)
	{
		effectTimer = 0f;
		weaponAttack.damageAddition = (int)addition;
		weaponAttack.damageMultiplier = multiplier;
		weaponAttack.speedMultiplier = speedEffect;
		_chargeMultiplier = speedEffect;
		weaponAttack.effectKind = (WeaponAttack.EffectType)effectKind;
	}

	/// <summary>
	/// The multiplier and chance go through setters and are read back later by GetDamageMultiplier
	/// and GetDamageMultiplierChance.
	/// </summary>
	public virtual void addEffectEarth(float addition, float multiplier, float multiplierChance, float stunDuration, Color theColor, int effectKind)
	{
		effectTimer = 0f;
		weaponAttack.damageAddition = (int)addition;
		weaponAttack.SetDamageMultiplier(multiplier);
		weaponAttack.SetDamageMultiplierChance(multiplierChance);
		weaponAttack.effectTime = stunDuration;
		weaponAttack.effectKind = (WeaponAttack.EffectType)effectKind;
		_stunColor = theColor;
	}

	/// <summary>
	/// Random.Range with integers yields 0 to 99, so a chance of 0.3 succeeds on rolls 0 to 29,
	/// which is 30%. A chance of 0 never succeeds and 1 always does.
	/// </summary>
	public virtual void CreateMultiplier()
	{
		float damageMultiplierChance = weaponAttack.GetDamageMultiplierChance();
		int roll = UnityEngine.Random.Range(0, 100);
		if (roll < damageMultiplierChance * 100f)
		{
			_doMultiplier = true;
		}
		else
		{
			_doMultiplier = false;
		}
	}

	/// <summary>
	/// Works like deattachFromMouse but takes the given position as the target directly, without
	/// consulting orbsControl.
	/// </summary>
	public virtual void changePosition(Vector3 newPosition)
	{
		float z = weaponOrbDepth;
		Vector3 position = base.transform.position;
		position.z = z;
		base.transform.position = position;
		makeDraggable(false);
		makeMovable(true);
		moveTo = newPosition;
		string orientation = WeaponOrbs.getTheDirection(moveTo);
		weaponAttack.orientation = orientation;
		_leftOrientation = GetNextOrientation(orientation, true);
		_rightOrientation = GetNextOrientation(orientation, false);
		turnToCurrentPosition();
	}

	/// <summary>
	/// Replaces the three prefab references with parented instances raised 2 units in local y, all
	/// hidden. Afterwards the fields point at the instances, so Update runs this only once via
	/// _doSetParticles.
	/// </summary>
	public virtual void setParticles()
	{
		GameObject particles = (GameObject)UnityEngine.Object.Instantiate(ChargeParticles1, base.transform.position, ChargeParticles1.transform.rotation);
		ChargeParticles1 = particles;
		particles = (GameObject)UnityEngine.Object.Instantiate(ChargeParticles2, base.transform.position, ChargeParticles2.transform.rotation);
		ChargeParticles2 = particles;
		particles = (GameObject)UnityEngine.Object.Instantiate(ChargeParticles3, base.transform.position, ChargeParticles3.transform.rotation);
		ChargeParticles3 = particles;
		ChargeParticles1.transform.parent = base.transform;
		ChargeParticles2.transform.parent = base.transform;
		ChargeParticles3.transform.parent = base.transform;
		float y = (ChargeParticles1.transform.localPosition.y + 2f);
		Vector3 localPosition = ChargeParticles1.transform.localPosition;
		localPosition.y = y;
		ChargeParticles1.transform.localPosition = localPosition;
		float y2 = (ChargeParticles2.transform.localPosition.y + 2f);
		Vector3 localPosition2 = ChargeParticles2.transform.localPosition;
		localPosition2.y = y2;
		ChargeParticles2.transform.localPosition = localPosition2;
		float y3 = (ChargeParticles3.transform.localPosition.y + 2f);
		Vector3 localPosition3 = ChargeParticles3.transform.localPosition;
		localPosition3.y = y3;
		ChargeParticles3.transform.localPosition = localPosition3;
		ChargeParticles1.SetActive(false);
		ChargeParticles2.SetActive(false);
		ChargeParticles3.SetActive(false);
	}

	/// <summary>
	/// Charges at rate 1 + speedMultiplier, clamps the ratio to 1, and publishes it as
	/// damageMultiplier. For example, maxChargeDelay 2 with speedMultiplier 0.5 charges at 1.5 per
	/// second. The shot becomes usable at ratio 0.5 after about 0.67 s and fully charged after
	/// about 1.33 s.
	/// </summary>
	public virtual void chargeAttack()
	{
		if (weaponAttack.speedMultiplier != 0f)
		{
			_chargeMultiplier = 1f + weaponAttack.speedMultiplier;
		}
		else
		{
			_chargeMultiplier = 1f;
		}
		_chargeTime += Time.deltaTime * _chargeMultiplier;
		float chargeRatio = _chargeTime / weaponAttack.maxChargeDelay;
		if (chargeRatio > 1f)
		{
			chargeRatio = 1f;
		}
		// Stage one shows below 0.4, stage two below 1, and stage three only at full charge.
		if (chargeRatio < 0.4f)
		{
			if (!ChargeParticles1.activeInHierarchy)
			{
				ChargeParticles1.SetActive(true);
			}
			if (ChargeParticles2.activeInHierarchy)
			{
				ChargeParticles2.SetActive(false);
			}
			if (ChargeParticles3.activeInHierarchy)
			{
				ChargeParticles3.SetActive(false);
			}
		}
		else if (chargeRatio < 1f)
		{
			if (ChargeParticles1.activeInHierarchy)
			{
				ChargeParticles1.SetActive(false);
			}
			if (!ChargeParticles2.activeInHierarchy)
			{
				ChargeParticles2.SetActive(true);
			}
			if (ChargeParticles3.activeInHierarchy)
			{
				ChargeParticles3.SetActive(false);
			}
		}
		else
		{
			if (ChargeParticles1.activeInHierarchy)
			{
				ChargeParticles1.SetActive(false);
			}
			if (ChargeParticles2.activeInHierarchy)
			{
				ChargeParticles2.SetActive(false);
			}
			if (!ChargeParticles3.activeInHierarchy)
			{
				ChargeParticles3.SetActive(true);
			}
		}
		weaponAttack.damageMultiplier = chargeRatio;
	}

	/// <summary>
	/// A press inside the special area starts the move, and the orb follows the cursor while the
	/// button is held. Once the move ends, the result is whatever SpecialBack reports.
	/// </summary>
	public virtual bool SpecialWeaponFunction()
	{
		if (Input.GetMouseButtonDown(0) && SpecialMouseCheck())
		{
			_specialMove = true;
		}
		if (Input.GetMouseButtonUp(0))
		{
			_specialMove = false;
		}
		if (_specialMove && Input.GetMouseButton(0))
		{
			SpecialMove();
		}
		return !_specialMove && SpecialBack();
	}

	public virtual bool SpecialMouseCheck()
	{
		Vector3 mousePosition = Input.mousePosition;
		Vector3 worldPosition = Camera.main.ScreenToWorldPoint(mousePosition);
		// The area is a world-space rectangle with x between -1.5 and 1.6 and y between 2.8 and 6.
		return worldPosition.y > 2.8f && worldPosition.y < 6f && worldPosition.x > -1.5f && worldPosition.x < 1.6f;
	}

	public virtual void SpecialMove()
	{
		Vector3 worldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		float x = worldPosition.x;
		Vector3 position = base.transform.position;
		position.x = x;
		base.transform.position = position;
		float y = worldPosition.y;
		Vector3 position2 = base.transform.position;
		position2.y = y;
		base.transform.position = position2;
	}

	/// <summary>
	/// If the nearest orb slot is not (4.5, 0, -5.5), the orb is placed at (0, 4.5, -5.5) and the
	/// method returns false. Otherwise the orb is released through deattachFromMouse and the method
	/// returns true.
	/// </summary>
	public virtual bool SpecialBack()
	{
		Vector3 orbPosition = WeaponOrbs.getOrbPosition(base.transform.position);
		if (orbPosition != new Vector3(4.5f, 0f, -5.5f))
		{
			base.transform.position = new Vector3(0f, 4.5f, -5.5f);
		}
		else
		{
			deattachFromMouse();
			return true;
		}
		return false;
	}

	/// <summary>
	/// A per-frame routine like Update, but without the state and frozen guards or the press-frame
	/// check. It eases only while isMoving, does not refresh the neighbour directions, and on
	/// expiry hides the particles without calling UndoEffect.
	/// </summary>
	public virtual void SpecialAttackFunction()
	{
		bool draggingState = true;
		if (start)
		{
			start = false;
		}
		if (weaponStates.isDragging == draggingState)
		{
			if (Input.GetButton("Fire1"))
			{
				makeMovable(false);
				followMouse();
				base.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			}
			if (Input.GetButtonUp("Fire1"))
			{
				deattachFromMouse();
				base.transform.localScale = new Vector3(1f, 1f, 1f);
			}
		}
		if (weaponStates.isMoving)
		{
			moveToDefinedPosition();
		}
		else if (!weaponStates.isDragging && weaponAttack.chargeable && !(Time.time - weaponAttack.sinceLastAttack <= weaponAttack.weaponDelay - weaponAttack.weaponDelay * weaponAttack.speedMultiplier))
		{
			chargeAttack();
		}
		if (weaponStates.isActivated)
		{
			weaponAttack.attackingPosition = MonsterPosition.getClosestMonsterPosition(weaponAttack.orientation);
			if (weaponAttack.AttacksAllQuadrants)
			{
				weaponAttack.attackingPosition = weaponAttack.range;
			}
			if (!(Time.time - weaponAttack.sinceLastAttack <= weaponAttack.weaponDelay - weaponAttack.weaponDelay * weaponAttack.speedMultiplier))
			{
				_delayTimer = 0f;
				_delayCounter = 0;
				if (weaponAttack.multiple && weaponAttack.effectKind == WeaponAttack.EffectType.Earth)
				{
					CreateMultiplier();
				}
			}
			if (!_isDenied)
			{
				useWeapon();
			}
		}
		if (weaponAttack.multiple)
		{
			_delayTimer += Time.deltaTime;
		}
		if (weaponAttack.effectKind != WeaponAttack.EffectType.None)
		{
			effectTimer += Time.deltaTime;
			if (!(weaponAttack.orbEffectTime <= effectTimer))
			{
				if (null != effectParticles && (!effectParticles.activeInHierarchy))
				{
					effectParticles.SetActive(true);
				}
			}
			else if (null != effectParticles && effectParticles.activeInHierarchy)
			{
				effectParticles.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Replaces any current orb effect and places it 0.2 lower in z. Its duration is passed on when
	/// it has an OrbEffectControl, and the weapon and monster prefabs are kept for later shots.
	/// </summary>
	public virtual void AddEffectParticles(GameObject newEffectObject, GameObject effectForWeapon, GameObject effectForMonster, float theDuration)
	{
		if (null != effectParticles)
		{
			UnityEngine.Object.Destroy(effectParticles);
		}
		effectParticles = (GameObject)UnityEngine.Object.Instantiate(newEffectObject, base.transform.position, base.transform.rotation);
		float z = effectParticles.transform.position.z - 0.2f;
		Vector3 position = effectParticles.transform.position;
		position.z = z;
		effectParticles.transform.position = position;
		effectParticles.transform.parent = base.transform;
		if ((bool)effectParticles.GetComponent(typeof(OrbEffectControl)))
		{
			((OrbEffectControl)effectParticles.GetComponent(typeof(OrbEffectControl))).EffectsDuration = theDuration;
		}
		_weaponEffect = effectForWeapon;
		_monsterEffect = effectForMonster;
	}

	public virtual void DropEffectParticles()
	{
		if (null != effectParticles)
		{
			UnityEngine.Object.Destroy(effectParticles);
		}
		effectParticles = null;
		_weaponEffect = null;
		_monsterEffect = null;
	}

	public virtual void ManageOrbAnimation()
	{
		// Plays only when the mesh is not already animating, so shots in quick succession do not
		// restart it.
		if (null != WeaponMesh && (bool)WeaponMesh.animation && !WeaponMesh.animation.isPlaying)
		{
			WeaponMesh.animation.Play();
		}
	}

	public virtual void Start()
	{
		// Both objects are found by name; orbCount must carry an orbsControl component for the
		// release and start logic.
		orbCount = GameObject.Find("_GameControl");
		weaponOrbDepth = -5.5f;
		mouseObject = GameObject.Find("mousePosition");
		makeMovable(false);
		// Charge particles are created on the first active Update rather than here.
		if (weaponAttack.chargeable)
		{
			_doSetParticles = true;
		}
		if (moveTo == new Vector3(0f, 0f, 0f))
		{
			moveTo = ((orbsControl)orbCount.GetComponent(typeof(orbsControl))).getPositionFromArrow(base.gameObject);
		}
	}

	/// <summary>
	/// Clears the effect kind, speed bonus and particles; damageAddition and damageMultiplier keep
	/// their last values.
	/// </summary>
	public virtual void UndoEffect()
	{
		weaponAttack.effectKind = WeaponAttack.EffectType.None;
		weaponAttack.speedMultiplier = 0f;
		_chargeMultiplier = 1f;
		DropEffectParticles();
	}

	/// <summary>
	/// Steps one place around the eight-direction compass. For example, E gives NE for left and SE
	/// for right; any other string returns null.
	/// </summary>
	public virtual string GetNextOrientation(string theOrientation, bool isLeft)
	{
		string result = null;
		if (theOrientation == "N")
		{
			if (isLeft)
			{
				result = "NW";
			}
			else
			{
				result = "NE";
			}
		}
		if (theOrientation == "NE")
		{
			if (isLeft)
			{
				result = "N";
			}
			else
			{
				result = "E";
			}
		}
		if (theOrientation == "E")
		{
			if (isLeft)
			{
				result = "NE";
			}
			else
			{
				result = "SE";
			}
		}
		if (theOrientation == "SE")
		{
			if (isLeft)
			{
				result = "E";
			}
			else
			{
				result = "S";
			}
		}
		if (theOrientation == "S")
		{
			if (isLeft)
			{
				result = "SE";
			}
			else
			{
				result = "SW";
			}
		}
		if (theOrientation == "SW")
		{
			if (isLeft)
			{
				result = "S";
			}
			else
			{
				result = "W";
			}
		}
		if (theOrientation == "W")
		{
			if (isLeft)
			{
				result = "SW";
			}
			else
			{
				result = "NW";
			}
		}
		if (theOrientation == "NW")
		{
			if (isLeft)
			{
				result = "W";
			}
			else
			{
				result = "N";
			}
		}
		return result;
	}

	public virtual void Update()
	{
		bool draggingState = true;
		// The orb does nothing unless GUIControl.currentState is 1, or while it is frozen.
		if (GUIControl.currentState != 1)
		{
			return;
		}
		if (_isFrozen)
		{
			return;
		}
		if (start)
		{
			start = false;
		}
		if (_doSetParticles)
		{
			setParticles();
			_doSetParticles = false;
		}
		// The press frame itself is skipped, so following the mouse starts on the next frame the
		// button is held.
		if (weaponStates.isDragging == draggingState && (!Input.GetButtonDown("Fire1")))
		{
			if (Input.GetButton("Fire1"))
			{
				makeMovable(false);
				followMouse();
				base.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			}
			else if (Input.GetButtonUp("Fire1"))
			{
				deattachFromMouse();
				base.transform.localScale = new Vector3(1f, 1f, 1f);
			}
		}
		// The orb also eases whenever it is away from moveTo and not being dragged, which covers
		// the target taken in Start. Charging happens only when the orb is settled and the
		// cooldown has elapsed.
		if (weaponStates.isMoving || (base.transform.position != moveTo && !weaponStates.isDragging))
		{
			moveToDefinedPosition();
		}
		else if (!weaponStates.isDragging && weaponAttack.chargeable && !(Time.time - weaponAttack.sinceLastAttack <= weaponAttack.weaponDelay - weaponAttack.weaponDelay * weaponAttack.speedMultiplier))
		{
			chargeAttack();
		}
		if (weaponStates.isActivated)
		{
			// The target ring is refreshed every frame; weapons that hit all quadrants always use
			// their full range.
			weaponAttack.attackingPosition = MonsterPosition.getClosestMonsterPosition(weaponAttack.orientation);
			if (weaponAttack.AttacksAllQuadrants)
			{
				weaponAttack.attackingPosition = weaponAttack.range;
			}
			if (weaponAttack.multiRange)
			{
				// The neighbour directions are derived on first use if the orb has not yet been
				// released or repositioned.
				if (_leftOrientation == null)
				{
					_leftOrientation = GetNextOrientation(weaponAttack.orientation, true);
					_rightOrientation = GetNextOrientation(weaponAttack.orientation, false);
				}
				_leftAttackingPosition = MonsterPosition.getClosestMonsterPosition(_leftOrientation);
				_rightAttackingPosition = MonsterPosition.getClosestMonsterPosition(_rightOrientation);
			}
			// While the cooldown has elapsed, the volley counters are reset, and the Earth bonus
			// is rolled again every frame until the next shot fires.
			if (!(Time.time - weaponAttack.sinceLastAttack <= weaponAttack.weaponDelay - weaponAttack.weaponDelay * weaponAttack.speedMultiplier))
			{
				_delayTimer = 0f;
				_delayCounter = 0;
				if (weaponAttack.multiple && weaponAttack.effectKind == WeaponAttack.EffectType.Earth)
				{
					CreateMultiplier();
				}
			}
			if (!_isDenied)
			{
				useWeapon();
			}
		}
		if (weaponAttack.multiple)
		{
			_delayTimer += Time.deltaTime;
		}
		// Once effectTimer reaches orbEffectTime, the particles are hidden and UndoEffect sets the
		// kind back to None, which stops this block from running.
		if (weaponAttack.effectKind != WeaponAttack.EffectType.None)
		{
			effectTimer += Time.deltaTime;
			if (!(weaponAttack.orbEffectTime <= effectTimer))
			{
				if (null != effectParticles && (!effectParticles.activeInHierarchy))
				{
					effectParticles.SetActive(true);
				}
			}
			else
			{
				if (null != effectParticles && effectParticles.activeInHierarchy)
				{
					effectParticles.SetActive(false);
				}
				UndoEffect();
			}
		}
	}
}
