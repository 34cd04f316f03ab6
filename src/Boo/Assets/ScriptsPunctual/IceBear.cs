/*
 * Drives a two-phase boss that walks a ring of compass quadrants, summons monsters from holes,
 * casts area effects and attacks defences and the castle. Unity calls Start, which caches the mesh
 * scale and runs SetStartValues, then calls Update each frame; Update runs shared timers and
 * dispatches on _bossState to Behaviour1 or Behaviour2. Each of those is a small state machine
 * keyed on _innerState, with _lastInnerState recording the step to resume after a timed cast or an
 * attack. Movement has two levels: _moveToFinal is the goal of a leg, and _moveTo is the next
 * one-quadrant waypoint chosen by UpdateMovement. SetDamage drives the switch to phase two at half
 * health and the death sequence, and three direction methods pick sprite frames on two meshes,
 * showing one and hiding the other.
 */
using System;
using Boo.Lang;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class IceBearControl : MonoBehaviour
{
	/// <summary>
	/// Hole prefab used for entries whose HoleToUse value is 1; HolesToSpawn2 is used for every
	/// other value.
	/// </summary>
	public GameObject HolesToSpawn1;
	public GameObject HolesToSpawn2;

	public GameObject FrozenMistObject;

	public float OrbSpeedReduction;
	public float OrbReductionForSeconds;

	/// <summary>
	/// Current aura instance; SpawnTundraAura replaces it whenever its orientation no longer
	/// matches the boss's, and it is destroyed on the switch to phase two.
	/// </summary>
	private GameObject _auraObject;

	/// <summary>
	/// Holes created by SpawnPermanentHoles; SpawnMonsterFromRandomHole picks from this array, and
	/// DropPermanentHoles sets it to null, after which spawning from holes does nothing.
	/// </summary>
	private GameObject[] _holeList;

	/// <summary>
	/// Counts up during the one-second cast poses and is reset to 0 each time one of them ends.
	/// </summary>
	private float _frostAnimationTimer;
	private float _nextSpawnTime;

	/// <summary>
	/// Phase-two arrivals since the last mist or nova, compared with
	/// _quadrantsForFrozenMistAndNova; GetNumberOfQuadrantsToDoFrozenMistAndNova rerolls that limit
	/// after each cast.
	/// </summary>
	private int _mistAndNovaCounter;
	private int _quadrantsForFrozenMistAndNova;
	/// <summary>
	/// Alternates the phase-two casts: false casts a frost nova and true a frozen mist, and the
	/// flag flips after each cast, so the first cast is a nova.
	/// </summary>
	private bool _doingMist;

	/// <summary>
	/// Combat stats, copied from State1 by SetStartValues and from State2 by SetSecondValues;
	/// Attack is the amount passed to the target's damage method.
	/// </summary>
	private int Attack;
	private float AttackDelay;
	private float AttackDistance;
	private float Speed;

	/// <summary>
	/// Multiplies movement speed in MoveToNextPosition; SetStartValues sets it to 1, and a value of
	/// 0 stops the boss from moving.
	/// </summary>
	private float _specialSlowModifier;

	private GameObject _monsterToSpawn;
	private GameObject[] _monstersList;

	/// <summary>
	/// Two sprite meshes, each with its own animationControl and atlas; the direction methods show
	/// only one of them at a time.
	/// </summary>
	public Transform SummonMesh1;
	public Transform SummonMesh2;
	/// <summary>
	/// Health bar pair: SetStartValues places and hides both bars, and changeSizeBarHP shows them
	/// and scales GreenBar along x.
	/// </summary>
	public GameObject RedBar;
	public Transform GreenBar;

	public FirstIceBearState State1;
	public SecondIceBearState State2;

	public GameObject BloodFloor;
	public GameObject BloodParticles;
	public Color BloodColor;

	/// <summary>
	/// The spawn grunt plays once after SpawnGruntDelay seconds of the phase-one entry walk. The
	/// random grunt is rolled every RandomGruntEach seconds with probability RandomGruntChance (0
	/// to 1). The death grunt plays once.
	/// </summary>
	public AudioClip SpawnGrunt;
	public float SpawnGruntDelay;
	public AudioClip RandomGrunt;
	public float RandomGruntChance;
	public float RandomGruntEach;
	public AudioClip AttackGrunt;
	public AudioClip SummonGrunt;
	public AudioClip DeathGrunt;
	private float _spawnGruntTimer;
	private float _randomGruntTimer;
	private bool _deathGruntUsed;

	/// <summary>
	/// Optional effect attached by AddParticleEffect; while _effectMaxTime is nonzero, Update
	/// removes the effect after that many seconds.
	/// </summary>
	private GameObject _particleEffect;
	private float _effectTimer;
	private float _effectMaxTime;

	private GameObject HolesToSpawn;
	private int _hp;
	/// <summary>
	/// Current quadrant: a compass string (N, NE, E, SE, S, SW, W or NW) and a ring position
	/// number. The _dest pair is the quadrant where the current leg ends.
	/// </summary>
	private string _orientation;
	private int _position;
	private string _destOrientation;
	private int _destPosition;

	/// <summary>
	/// Animation controllers of SummonMesh1 and SummonMesh2, fetched in SetStartValues; every
	/// animation method needs them to be set first.
	/// </summary>
	private animationControl _animation1;
	private animationControl _animation2;
	/// <summary>
	/// While true, TurnToDirection leaves the walk animation alone; callers set it to false so the
	/// next leg can pick a new facing.
	/// </summary>
	private bool _animationChanged;
	/// <summary>
	/// Waypoint state: _startPosition is where the current step began, _moveTo is where that step
	/// ends, and _moveToFinal is where the whole leg ends.
	/// </summary>
	private Vector3 _startPosition;
	private Vector3 _moveTo;
	private Vector3 _moveToFinal;
	/// <summary>
	/// Seconds since the last attack attempt; Update sets _canAttack once this passes AttackDelay,
	/// and AttackTarget resets it to 0 when it attacks.
	/// </summary>
	private float _currentTime;
	private bool _isDead;
	private bool _isAttacking;
	private float _respawnTimer;
	/// <summary>
	/// Set in phase two when the boss heads in to ring position 1 to hit the castle. It lets
	/// AttackTarget hit even when out of range, and it is cleared after a castle hit.
	/// </summary>
	private bool _startAttacking;
	private MonsterPosition _monsterPosition;
	private float _attackAnimationTimer;
	private bool _attackFinished;

	/// <summary>
	/// Compass label of the last attack sector, set by AttackTowards.
	/// </summary>
	private string _justAttackedTo;

	/// <summary>
	/// Nonzero while a hit flash is running; SetDamage starts it at one frame's delta, and Update
	/// restores the normal colour after 0.3 seconds.
	/// </summary>
	private float _colorTimer;
	private int _spawnCounter;
	private int _lastPosition;
	private string _lastOrientation;
	private float _updateTimer;
	private float _deadTimer;
	private bool _justSpawned;
	private float _deadAnimationTimer;
	private Vector3 _startSize;

	private bool _wasDead;
	private bool _canAttack;
	private GameObject _monsterTarget;
	private Vector3 _attackedCollider;

	/// <summary>
	/// _bossState selects the phase (1 or 2); _innerState is the step within that phase, and
	/// _lastInnerState is the step to return to after a timed cast or an attack.
	/// </summary>
	private int _bossState;
	private int _innerState;
	private int _lastInnerState;
	/// <summary>
	/// Shared by SpawnPermanentHoles, SpawnControl and AutomaticSpawnControl. Holes are created
	/// only on a call that finds this timer at exactly 0, so the wave methods resetting it to 0
	/// matters.
	/// </summary>
	private float _monsterSpawnTimer;

	/// <summary>
	/// Cleared by DontMove; while it is false, Update does nothing.
	/// </summary>
	private bool _bossActive;

	private float _fadeTimer;

	/// <summary>
	/// _moveCounter counts arrivals since the last mist (phase one) or the last castle run (phase
	/// two); _movingLeft flips after each castle hit and is read by GetSpecialOrientationsList.
	/// </summary>
	private int _moveCounter;
	private bool _movingLeft;

	private int _movesToAttack;

	/// <summary>
	/// Wave size, wait before the wave in seconds, and phase-one time elapsed since the last wave.
	/// </summary>
	private int _setToSpawn;
	private float _secondToSpawn;
	private float _spawnTimer;

	private int _lastUsedIndex;

	private int _damageCounter;

	/// <summary>
	/// Damage multiplier that SetDamage applies only when it is above 0.
	/// </summary>
	private float _lightMultiplier;

	/// <summary>
	/// The spawn grunt timer starts just above 0 so that Behaviour1 counts it up; once the grunt
	/// plays, the timer is set back to 0 and stops. _bossActive starts true so Update runs.
	/// </summary>
	public IceBearControl()
	{
		_spawnGruntTimer = 0.01f;

		_justAttackedTo = string.Empty;

		_bossActive = true;
	}

	/// <summary>
	/// Max health is State1.HealthPoints in both phases; HealMonster relies on it.
	/// </summary>
	public virtual int GetCurrentMaxHP()
	{
		var temp = default(int);
		temp = State1.HealthPoints;

		return temp;
	}

	/// <summary>
	/// Heals only a living boss and caps the result at the max: with _hp 90, a max of 100 and
	/// theValue 20, _hp becomes 100.
	/// </summary>
	public virtual void HealMonster(int theValue)
	{
		if (_isDead)
			return;

		if (_hp + theValue > GetCurrentMaxHP())
			_hp = GetCurrentMaxHP();
		else
			_hp += theValue;
	}

	public virtual void SetLightMultiplier(float newValue)
	{
		_lightMultiplier = newValue;
	}

	/// <summary>
	/// Freezes the boss for good, because Update returns at once while _bossActive is false.
	/// </summary>
	public virtual void DontMove()
	{
		_bossActive = false;
	}

	/// <summary>
	/// Shows the hit particles, tints them and replays them; SetDamage calls this on every hit that
	/// lands while _hp is above 0.
	/// </summary>
	public virtual void MakeBloodEffect()
	{
		if (!BloodParticles.activeInHierarchy)
			BloodParticles.SetActive(true);

		BloodParticles.renderer.material.SetColor("_Color", Color.grey);
		BloodParticles.renderer.material.SetColor("_Emission", BloodColor);
		BloodParticles.renderer.material.SetColor("_SpecColor", Color.grey);

		BloodParticles.particleSystem.Play();
	}

	/// <summary>
	/// Shows and tints the floor blood, then replays the particle system of BloodParticles;
	/// Behaviour2 calls this every frame of the death sequence.
	/// </summary>
	public virtual void DropFloorBlood()
	{
		if (!BloodFloor.activeInHierarchy)
			BloodFloor.SetActive(true);

		BloodFloor.renderer.material.SetColor("_Color", Color.grey);
		BloodFloor.renderer.material.SetColor("_Emission", BloodColor);
		BloodFloor.renderer.material.SetColor("_SpecColor", Color.grey);

		BloodParticles.particleSystem.Play();
	}

	public virtual void SetSpecialSlow(float newSlowValue)
	{
		_specialSlowModifier = newSlowValue;
	}

	/// <summary>
	/// Resolves one attack attempt against _monsterTarget. It is called every frame in step 5 but
	/// acts only when _canAttack is set, which Update does after AttackDelay seconds.
	/// </summary>
	public virtual void AttackTarget()
	{
		if (_isDead)
			return;

		var tempPos = default(Vector3);
		if (_canAttack)
		{
			_canAttack = false;
			_currentTime = 0f;

			if (_monsterTarget != null && _monsterTarget.GetComponent(typeof(healthControl)) != null
				&& !(bool)_monsterTarget.GetComponent(typeof(ThornsOfNature)))
			{
				_isAttacking = true;

				var hasHit = false;
				// distanceCode adds 1 when _startAttacking is set and 2 when the stored target
				// point is within AttackDistance. A code of 2 or 3 therefore means in range, and 1
				// means a castle run that is out of range.
				var distanceCode = 0;
				if (_startAttacking)
					distanceCode = 1;

				var tempDist = Vector3.Distance(transform.position, _attackedCollider);
				if (tempDist < AttackDistance)
					distanceCode += 2;

				// A castle is hit when in range or during a castle run; any other target needs to
				// be in range (distanceCode above 1).
				if (tempDist < AttackDistance || _startAttacking)
				{
					if (_monsterTarget.tag == "castle")
					{
						hasHit = true;
						// When setDamage returns false, the boss freezes. If
						// GUIControl.LastMonster is empty, a frozen clone of this object is stored
						// there.
						if (!((castleControl)_monsterTarget.GetComponent(typeof(castleControl))).setDamage(Attack))
						{
							DontMove();
							if (GUIControl.LastMonster == null)
							{
								var temp = (GameObject)Instantiate(gameObject, transform.position, transform.rotation);
								((IceBearControl)temp.GetComponent(typeof(IceBearControl))).DontMove();
								GUIControl.LastMonster = temp;
							}
						}

						// A castle hit always ends both the attack and the castle run, and flips
						// _movingLeft.
						_movingLeft = !_movingLeft;

						_attackFinished = true;
						_startAttacking = false;
					}
					else if (_monsterTarget.tag == "summon" && distanceCode > 1)
					{
						// Summons can move, so their point is read again and the range is
						// rechecked before the hit.
						_attackedCollider = ObjectsInLevel.GetPositionFromObject(_monsterTarget, _orientation);

						tempDist = Vector3.Distance(transform.position, _attackedCollider);
						if (tempDist < AttackDistance)
						{
							hasHit = true;

							// Whichever of SummonMonster or DragonSummonControl is present takes
							// the damage; a false return ends the attack.
							if ((bool)_monsterTarget.GetComponent(typeof(SummonMonster)))
							{
								if (!((SummonMonster)_monsterTarget.GetComponent(typeof(SummonMonster))).SetDamage(Attack))
								{
									_isAttacking = false;
									_attackFinished = true;
									_animationChanged = false;;
								}
							}
							else if ((bool)_monsterTarget.GetComponent(typeof(DragonSummonControl)))
							{
								if (!((DragonSummonControl)_monsterTarget.GetComponent(typeof(DragonSummonControl))).SetDamage(Attack))
								{
									_isAttacking = false;
									_attackFinished = true;
									_animationChanged = false;;
								}
							}
						}
						else
						{
							_attackFinished = true;
							_animationChanged = false;;
						}
					}
					else if (distanceCode > 1)
					{
						hasHit = true;

						// Any other target in range is treated as a barricade; a false return ends
						// the attack.
						if (!((BarricadeControl)_monsterTarget.GetComponent(typeof(BarricadeControl))).SetDamage(Attack))
						{
							_isAttacking = false;
							_attackFinished = true;
							_animationChanged = false;;

							// In phase two, when the step to resume is 2, the leg is reset to ring
							// position 2 of _destOrientation.
							if (_bossState == 2 && _lastInnerState == 2)
							{
								_lastInnerState = 1;
								_destPosition = 2;
								_animationChanged = false;;
								_moveToFinal = LevelQuadrants.getFromQuadrant(_destOrientation, _destPosition);
							}
						}
					}
					else if (distanceCode == 1)
					{
						_attackFinished = true;
					}
				}

				// A hit plays the attack frames and the grunt toward the target point; a miss
				// shows the idle frame facing it.
				if (hasHit)
				{
					tempPos = _attackedCollider - transform.position;
					AttackTowards(tempPos);
					AudioSource.PlayClipAtPoint(AttackGrunt, transform.position);
				}
				else
				{
					tempPos = _attackedCollider - transform.position;
					IdleToDirection(tempPos);
				}
			}
			else
			{
				// With no usable target (missing, without healthControl, or with ThornsOfNature),
				// the attack ends.
				_isAttacking = false;
				_attackFinished = true;
			}
		}
		else if (_currentTime > 1)
		{
			if (_isAttacking)
			{
				tempPos = _attackedCollider - transform.position;
				IdleToDirection(tempPos);
			}
		}
	}

	public virtual void SetPosition(int newPosition)
	{
		_position = newPosition;
	}

	public virtual void SetOrientation(string newOrientation)
	{
		_orientation = newOrientation;
	}

	/// <summary>
	/// Picks the next waypoint of the leg. The boss first walks around the ring at its current
	/// position to whichever neighbouring orientation is closer to _moveToFinal, with ties going
	/// left, and then steps one ring position toward _destPosition. For example, from N position 3
	/// heading to N position 2, _moveTo becomes N position 2. When orientation and position both
	/// match and the boss is alive, _moveTo is left unchanged.
	/// </summary>
	public virtual void UpdateMovement()
	{
		if (_orientation != _destOrientation)
		{
			var leftOrientation = GetCloseOrientation(_orientation, true);
			var rightOrientation = GetCloseOrientation(_orientation, false);
			var leftVector = LevelQuadrants.getFromQuadrant(leftOrientation, _position);
			var rightVector = LevelQuadrants.getFromQuadrant(rightOrientation, _position);

			var leftDistance = Vector3.Distance(leftVector, _moveToFinal);
			var rightDistance = Vector3.Distance(rightVector, _moveToFinal);
			if (leftDistance <= rightDistance)
				_moveTo = leftVector;
			else
				_moveTo = rightVector;
		}
		else if (_position != _destPosition)
		{
			if (_position > _destPosition)
				_moveTo = LevelQuadrants.getFromQuadrant(_orientation, _position - 1);
			else
				_moveTo = LevelQuadrants.getFromQuadrant(_orientation, _position + 1);
		}
		else if (_isDead)
		{
			_moveTo = _moveToFinal;
		}
	}

	/// <summary>
	/// Maps each orientation to a point outside the ring; an unrecognised orientation returns
	/// Vector3.zero. The N point equals the spawn point used by SetStartValues and SetSecondValues.
	/// </summary>
	public virtual Vector3 GoOutOfReachFromQuadrant()
	{
		var tempPos = default(Vector3);
		if (_orientation == "N")
			tempPos = new Vector3(0f, 30f, -2f);
		else if (_orientation == "NE")
			tempPos = new Vector3(23f, 23f, -2f);
		else if (_orientation == "E")
			tempPos = new Vector3(30f, 0f, -2f);
		else if (_orientation == "SE")
			tempPos = new Vector3(23f, -23f, -2f);
		else if (_orientation == "S")
			tempPos = new Vector3(0f, -30f, -2f);
		else if (_orientation == "SW")
			tempPos = new Vector3(-23f, -23f, -2f);
		else if (_orientation == "W")
			tempPos = new Vector3(-30f, 0f, -2f);
		else if (_orientation == "NW")
			tempPos = new Vector3(-23f, 30f, -2f);

		return tempPos;
	}

	/// <summary>
	/// Returns the neighbour one step counterclockwise (isLeft) or one step clockwise; any string
	/// outside the eight points returns N with either flag. For example, SE with isLeft gives E.
	/// </summary>
	public virtual string GetCloseOrientation(string theOrientation, bool isLeft)
	{
		return theOrientation == "N" ? 
			isLeft ? "NW" : "NE":
			theOrientation == "NE" ? 
			isLeft ? "N" : "E":
			theOrientation == "E" ? 
			isLeft ? "NE" : "SE":
			theOrientation == "SE" ? 
			isLeft ? "E" : "S":
			theOrientation == "S" ? 
			isLeft ? "SE" : "SW":
			theOrientation == "SW" ? 
			isLeft ? "S" : "W":
			theOrientation == "W" ? 
			isLeft ? "SW" : "NW":
			theOrientation == "NW"?
			isLeft ? "W" : "N":
			"N";
	}
	/// <summary>
	/// Sets the walk animation for a movement vector once per leg: it runs only while
	/// _animationChanged is false and then sets it. The vector's quadrant and the 0.3 ratio choose
	/// up, side or diagonal frames. (1, 5) gives 1 &lt; 1.5, so mesh 2 frames 32-40; (5, 1) gives
	/// 1.5 &gt; 1, so mesh 1 frames 48-56; (2, 2) meets neither test, so mesh 2 frames 8-16.
	/// </summary>
	public virtual void TurnToDirection(Vector3 theDirection)
	{
		if (!_animationChanged)
		{
			const float Multiplier = .3f;
			var toChange = 0;
			// A zero vector falls into this first branch and gets the diagonal frames.
			if (theDirection.x >= 0 && theDirection.y >= 0)
			{
				if (theDirection.x < theDirection.y * Multiplier)
				{
					toChange = 2;
					_animation2.walkAnimationStart = 32;
					_animation2.walkAnimationEnd = 40;
					_animation2.changeMaterial(_animation2.atlas2, 1);
				}
				else if (theDirection.x * Multiplier > theDirection.y)
				{
					toChange = 1;
					_animation1.walkAnimationStart = 48;
					_animation1.walkAnimationEnd = 56;
					_animation1.changeMaterial(_animation1.atlas1, -1);
				}
				else
				{
					toChange = 2;
					_animation2.walkAnimationStart = 8;
					_animation2.walkAnimationEnd = 16;
					_animation2.changeMaterial(_animation2.atlas2, -1);
				}
			}
			else if (theDirection.x >= 0 && theDirection.y <= 0)
			{
				if (theDirection.x < theDirection.y * Multiplier * -1)
				{
					toChange = 1;
					_animation1.walkAnimationStart = 0;
					_animation1.walkAnimationEnd = 8;
					_animation1.changeMaterial(_animation1.atlas1, 1);
				}
				else if (theDirection.x * Multiplier > theDirection.y * -1)
				{
					toChange = 1;
					_animation1.walkAnimationStart = 48;
					_animation1.walkAnimationEnd = 56;
					_animation1.changeMaterial(_animation1.atlas1, -1);
				}
				else
				{
					toChange = 1;
					_animation1.walkAnimationStart = 24;
					_animation1.walkAnimationEnd = 32;
					_animation1.changeMaterial(_animation1.atlas1, -1);
				}
			}
			else if (theDirection.x <= 0 && theDirection.y <= 0)
			{
				if (theDirection.x * -1 < theDirection.y * Multiplier * -1)
				{
					toChange = 1;
					_animation1.walkAnimationStart = 0;
					_animation1.walkAnimationEnd = 8;
					_animation1.changeMaterial(_animation1.atlas1, 1);
				}
				else if (theDirection.x * Multiplier * -1 > theDirection.y * -1)
				{
					toChange = 1;
					_animation1.walkAnimationStart = 48;
					_animation1.walkAnimationEnd = 56;
					_animation1.changeMaterial(_animation1.atlas1, 1);
				}
				else
				{
					toChange = 1;
					_animation1.walkAnimationStart = 24;
					_animation1.walkAnimationEnd = 32;
					_animation1.changeMaterial(_animation1.atlas1, 1);
				}
			}
			else if (theDirection.x <= 0 && theDirection.y >= 0)
			{
				// The first test for this quadrant uses a 0.25 ratio instead of Multiplier, so its
				// up-facing band is narrower.
				if (theDirection.x * -1 < theDirection.y * 0.25f)
				{
					toChange = 2;
					_animation2.walkAnimationStart = 32;
					_animation2.walkAnimationEnd = 40;
					_animation2.changeMaterial(_animation2.atlas2, 1);
				}
				else if (theDirection.x * Multiplier * -1 > theDirection.y)
				{
					toChange = 1;
					_animation1.walkAnimationStart = 48;
					_animation1.walkAnimationEnd = 56;
					_animation1.changeMaterial(_animation1.atlas1, 1);
				}
				else
				{
					toChange = 2;
					_animation2.walkAnimationStart = 8;
					_animation2.walkAnimationEnd = 16;
					_animation2.changeMaterial(_animation2.atlas2, 1);
				}
			}

			// Show only the mesh whose frames were just set, and loop only its animation.
			if (toChange == 1)
			{
				if (!SummonMesh1.renderer.enabled)
					SummonMesh1.renderer.enabled = true;
				if (SummonMesh2.renderer.enabled)
					SummonMesh2.renderer.enabled = false;

				_animation1.animationLoop = 1;
				_animation2.animationLoop = 0;
			}
			else if (toChange == 2)
			{
				if (SummonMesh1.renderer.enabled)
					SummonMesh1.renderer.enabled = false;
				if (!SummonMesh2.renderer.enabled)
					SummonMesh2.renderer.enabled = true;

				_animation1.animationLoop = 0;
				_animation2.animationLoop = 1;
			}

			_animationChanged = true;
		}
	}

	/// <summary>
	/// Uses the same sector choice as TurnToDirection but picks a single idle frame, the one right
	/// after the matching walk range (walk 32-40 gives idle 40-41). It runs on every call, whatever
	/// the value of _animationChanged.
	/// </summary>
	public virtual void IdleToDirection(Vector3 theDirection)
	{
		const float Multiplier = .3f;
		var toChange = 0;
		if (theDirection.x >= 0 && theDirection.y >= 0)
		{
			if (theDirection.x < theDirection.y * Multiplier)
			{
				toChange = 2;
				_animation2.walkAnimationStart = 40;
				_animation2.walkAnimationEnd = 41;
				_animation2.changeMaterial(_animation2.atlas2, 1);
			}
			else if (theDirection.x * Multiplier > theDirection.y)
			{
				toChange = 1;
				_animation1.walkAnimationStart = 56;
				_animation1.walkAnimationEnd = 57;
				_animation1.changeMaterial(_animation1.atlas1, -1);
			}
			else
			{
				toChange = 2;
				_animation2.walkAnimationStart = 16;
				_animation2.walkAnimationEnd = 17;
				_animation2.changeMaterial(_animation2.atlas2, -1);
			}
		}
		else if (theDirection.x >= 0 && theDirection.y <= 0)
		{
			if (theDirection.x < theDirection.y * Multiplier * -1)
			{
				toChange = 1;
				_animation1.walkAnimationStart = 8;
				_animation1.walkAnimationEnd = 9;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}
			else if (theDirection.x * Multiplier > theDirection.y * -1)
			{
				toChange = 1;
				_animation1.walkAnimationStart = 56;
				_animation1.walkAnimationEnd = 57;
				_animation1.changeMaterial(_animation1.atlas1, -1);
			}
			else
			{
				toChange = 1;
				_animation1.walkAnimationStart = 32;
				_animation1.walkAnimationEnd = 33;
				_animation1.changeMaterial(_animation1.atlas1, -1);
			}
		}
		else if (theDirection.x <= 0 && theDirection.y <= 0)
		{
			if (theDirection.x * -1 < theDirection.y * Multiplier * -1)
			{
				toChange = 1;
				_animation1.walkAnimationStart = 8;
				_animation1.walkAnimationEnd = 9;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}
			else if (theDirection.x * Multiplier * -1 > theDirection.y * -1)
			{
				toChange = 1;
				_animation1.walkAnimationStart = 56;
				_animation1.walkAnimationEnd = 57;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}
			else
			{
				toChange = 1;
				_animation1.walkAnimationStart = 32;
				_animation1.walkAnimationEnd = 33;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}
		}
		else if (theDirection.x <= 0 && theDirection.y >= 0)
		{
			if (theDirection.x * -1 < theDirection.y * 0.25f)
			{
				toChange = 2;
				_animation2.walkAnimationStart = 40;
				_animation2.walkAnimationEnd = 41;
				_animation2.changeMaterial(_animation2.atlas2, 1);
			}
			else if (theDirection.x * Multiplier * -1 > theDirection.y)
			{
				toChange = 1;
				_animation1.walkAnimationStart = 56;
				_animation1.walkAnimationEnd = 57;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}
			else
			{
				toChange = 2;
				_animation2.walkAnimationStart = 16;
				_animation2.walkAnimationEnd = 17;
				_animation2.changeMaterial(_animation2.atlas2, 1);
			}
		}

		if (toChange == 1)
		{
			if (!SummonMesh1.renderer.enabled)
				SummonMesh1.renderer.enabled = true;
			if (SummonMesh2.renderer.enabled)
				SummonMesh2.renderer.enabled = false;

			_animation1.animationLoop = 1;
			_animation2.animationLoop = 0;
		}
		else if (toChange == 2)
		{
			if (SummonMesh1.renderer.enabled)
				SummonMesh1.renderer.enabled = false;
			if (!SummonMesh2.renderer.enabled)
				SummonMesh2.renderer.enabled = true;

			_animation1.animationLoop = 0;
			_animation2.animationLoop = 1;
		}
	}

	/// <summary>
	/// Uses the same sectors again with eight-frame attack ranges, and records the sector's compass
	/// label in _justAttackedTo. AttackTarget and the mist pose of step 3 call it.
	/// </summary>
	public virtual void AttackTowards(Vector3 theDirection)
	{
		const float Multiplier = .3f;
		var toChange = 0;
		if (theDirection.x >= 0 && theDirection.y >= 0)
		{
			if (theDirection.x < theDirection.y * Multiplier)
			{
				toChange = 2;
				_justAttackedTo = "S";
				_animation2.walkAnimationStart = 40;
				_animation2.walkAnimationEnd = 48;
				_animation2.changeMaterial(_animation2.atlas2, 1);
			}
			else if (theDirection.x * Multiplier > theDirection.y)
			{
				toChange = 1;
				_justAttackedTo = "W";
				_animation1.walkAnimationStart = 56;
				_animation1.walkAnimationEnd = 64;
				_animation1.changeMaterial(_animation1.atlas1, -1);
			}
			else
			{
				toChange = 2;
				_justAttackedTo = "SW";
				_animation2.walkAnimationStart = 16;
				_animation2.walkAnimationEnd = 24;
				_animation2.changeMaterial(_animation2.atlas2, -1);
			}
		}
		else if (theDirection.x >= 0 && theDirection.y <= 0)
		{
			if (theDirection.x < theDirection.y * Multiplier * -1)
			{
				toChange = 1;
				_justAttackedTo = "N";
				_animation1.walkAnimationStart = 8;
				_animation1.walkAnimationEnd = 16;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}
			else if (theDirection.x * Multiplier > theDirection.y * -1)
			{
				toChange = 1;
				_justAttackedTo = "W";
				_animation1.walkAnimationStart = 56;
				_animation1.walkAnimationEnd = 64;
				_animation1.changeMaterial(_animation1.atlas1, -1);
			}
			else
			{
				toChange = 1;
				_justAttackedTo = "NW";
				_animation1.walkAnimationStart = 32;
				_animation1.walkAnimationEnd = 40;
				_animation1.changeMaterial(_animation1.atlas1, -1);
			}
		}
		else if (theDirection.x <= 0 && theDirection.y <= 0)
		{
			if (theDirection.x * -1 < theDirection.y * Multiplier * -1)
			{
				toChange = 1;
				_justAttackedTo = "N";
				_animation1.walkAnimationStart = 8;
				_animation1.walkAnimationEnd = 16;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}
			else if (theDirection.x * Multiplier * -1 > theDirection.y * -1)
			{
				toChange = 1;
				_justAttackedTo = "W";
				_animation1.walkAnimationStart = 56;
				_animation1.walkAnimationEnd = 64;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}
			else
			{
				toChange = 1;
				_justAttackedTo = "NW";
				_animation1.walkAnimationStart = 32;
				_animation1.walkAnimationEnd = 40;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}
		}
		else if (theDirection.x <= 0 && theDirection.y >= 0)
		{
			if (theDirection.x * -1 < theDirection.y * 0.25f)
			{
				toChange = 2;
				_justAttackedTo = "S";
				_animation2.walkAnimationStart = 40;
				_animation2.walkAnimationEnd = 48;
				_animation2.changeMaterial(_animation2.atlas2, 1);
			}
			else if (theDirection.x * Multiplier * -1 > theDirection.y)
			{
				toChange = 1;
				_justAttackedTo = "W";
				_animation1.walkAnimationStart = 56;
				_animation1.walkAnimationEnd = 64;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}
			else
			{
				toChange = 2;
				_justAttackedTo = "SW";
				_animation2.walkAnimationStart = 16;
				_animation2.walkAnimationEnd = 24;
				_animation2.changeMaterial(_animation2.atlas2, 1);
			}
		}

		if (toChange == 1)
		{
			if (!SummonMesh1.renderer.enabled)
				SummonMesh1.renderer.enabled = true;
			if (SummonMesh2.renderer.enabled)
				SummonMesh2.renderer.enabled = false;

			_animation1.animationLoop = 1;
			_animation2.animationLoop = 0;
		}
		else if (toChange == 2)
		{
			if (SummonMesh1.renderer.enabled)
				SummonMesh1.renderer.enabled = false;
			if (!SummonMesh2.renderer.enabled)
				SummonMesh2.renderer.enabled = true;

			_animation1.animationLoop = 0;
			_animation2.animationLoop = 1;
		}
	}

	/// <summary>
	/// Moves toward _moveTo by Speed times _specialSlowModifier units per second. On arrival, it
	/// takes the next waypoint from UpdateMovement and allows the facing to change. MoveTowards
	/// returns _moveTo exactly once the boss is within one step, so the equality test catches the
	/// arrival.
	/// </summary>
	public virtual void MoveToNextPosition()
	{
		var temp = _moveTo - _startPosition;
		// The facing comes from the whole step's vector measured from _startPosition, so it stays
		// steady for the whole step.
		TurnToDirection(temp);
		transform.position =
			Vector3.MoveTowards(transform.position, _moveTo, Time.deltaTime * Speed * _specialSlowModifier);
		if (transform.position == _moveTo)
		{
			_startPosition = _moveTo;
			UpdateMovement();
			_animationChanged = false;
		}
	}

	/// <summary>
	/// Resets the boss for phase one with State1 stats, full health, hidden bars and hidden blood.
	/// It must run after _startSize is set, as Start does.
	/// </summary>
	public virtual void SetStartValues()
	{
		transform.position = new Vector3(0f, 30f, -2f);
		_specialSlowModifier = 1f;

		_orientation = "N";
		_position = 3;
		_startPosition = transform.position;
		// The first leg runs inward from outside the ring, through N position 3, to N position 2.
		_moveToFinal = LevelQuadrants.getFromQuadrant("N", 2);
		_moveTo = LevelQuadrants.getFromQuadrant("N", 3);
		_destPosition = 2;
		_destOrientation = "N";

		_hp = State1.HealthPoints;
		_bossState = 1;
		_innerState = 0;
		Attack = State1.AttackValue;
		AttackDelay = State1.AttackDelay;
		AttackDistance = State1.AttackRange;
		Speed = State1.Speed;

		_isDead = false;
		_respawnTimer = 0f;

		// The animation controllers are fetched here, so no animation method can run before this.
		_animation1 = (animationControl)SummonMesh1.GetComponent(typeof(animationControl));
		_animation2 = (animationControl)SummonMesh2.GetComponent(typeof(animationControl));

		_animation1.SetStartSize(_startSize.x);
		_animation2.SetStartSize(_startSize.x);

		_animation1.walkAnimationStart = 0;
		_animation1.walkAnimationEnd = 8;
		_animation2.walkAnimationStart = 0;
		_animation2.walkAnimationEnd = 8;

		_animation1.changeMaterial(_animation1.atlas1, 1);
		_animation2.changeMaterial(_animation2.atlas2, 1);

		_animation1.animationLoop = 1;
		_animation2.animationLoop = 1;

		if (!SummonMesh1.renderer.enabled)
			SummonMesh1.renderer.enabled = true;
		if (!SummonMesh2.renderer.enabled)
			SummonMesh2.renderer.enabled = true;

		// The bars sit half a mesh height up, at x -1.8, with GreenBar placed 0.2 lower in z than
		// RedBar.
		var tempY = SummonMesh1.transform.localScale.y / 2;
		var redBarPosition = RedBar.transform.localPosition;
		redBarPosition.y = tempY;
		RedBar.transform.localPosition = redBarPosition;
		const float TempX = -1.8f;
		redBarPosition = RedBar.transform.localPosition;
		redBarPosition.x = TempX;
		RedBar.transform.localPosition = redBarPosition;
		GreenBar.position = RedBar.transform.position;
		var tempZ = GreenBar.position.z - 0.2f;
		var greenBarPosition = GreenBar.position;
		greenBarPosition.z = tempZ;
		GreenBar.position = greenBarPosition;

		if (RedBar.activeInHierarchy)
			RedBar.SetActive(false);
		if (GreenBar.gameObject.activeInHierarchy)
			GreenBar.gameObject.SetActive(false);

		BloodFloor.SetActive(false);
		BloodParticles.SetActive(false);

		_justSpawned = true;
		_wasDead = false;
	}

	/// <summary>
	/// Starts phase two: the boss returns to the N spawn point with State2 stats and step 0. _hp is
	/// kept, so the remaining health carries over, and the boss's registry entry at N 3 and any
	/// attached effect are cleared.
	/// </summary>
	public virtual void SetSecondValues()
	{
		transform.position = new Vector3(0f, 30f, -2f);
		_orientation = "N";
		_position = 3;
		_startPosition = transform.position;
		_moveToFinal = LevelQuadrants.getFromQuadrant("N", 2);
		_moveTo = LevelQuadrants.getFromQuadrant("N", 3);
		_destPosition = 2;
		_destOrientation = "N";

		_bossState = 2;
		_innerState = 0;
		Attack = State2.AttackValue;
		AttackDelay = State2.AttackDelay;
		AttackDistance = State2.AttackRange;
		Speed = State2.Speed;

		_isDead = false;
		_respawnTimer = 0f;

		if (RedBar.activeInHierarchy)
			RedBar.SetActive(false);
		if (GreenBar.gameObject.activeInHierarchy)
			GreenBar.gameObject.SetActive(false);

		_justSpawned = true;
		_wasDead = false;

		MonsterPosition.DropRawMonster(gameObject, _orientation, _position);
		DropParticleEffect();
	}

	/// <summary>
	/// Picks one of the eight points uniformly; if that equals the current orientation, it takes
	/// the next clockwise one instead. It therefore never returns the current orientation when that
	/// is one of the eight.
	/// </summary>
	public virtual string RandomNewOrientation()
	{
		var temp = Random.Range(0, 8);
		var newOrientation = "N";
		if (temp == 0)
		{
			newOrientation = "N";
			if (_orientation == "N")
				newOrientation = "NE";
		}
		else if (temp == 1)
		{
			newOrientation = "NE";
			if (_orientation == "NE")
				newOrientation = "E";
		}
		else if (temp == 2)
		{
			newOrientation = "E";
			if (_orientation == "E")
				newOrientation = "SE";
		}
		else if (temp == 3)
		{
			newOrientation = "SE";
			if (_orientation == "SE")
				newOrientation = "S";
		}
		else if (temp == 4)
		{
			newOrientation = "S";
			if (_orientation == "S")
				newOrientation = "SW";
		}
		else if (temp == 5)
		{
			newOrientation = "SW";
			if (_orientation == "SW")
				newOrientation = "W";
		}
		else if (temp == 6)
		{
			newOrientation = "W";
			if (_orientation == "W")
				newOrientation = "NW";
		}
		else if (temp == 7)
		{
			newOrientation = "NW";
			if (_orientation == "NW")
				newOrientation = "N";
		}

		return newOrientation;
	}

	/// <summary>
	/// Steps clockwise among N, E, S and W only; any other orientation returns null.
	/// </summary>
	public virtual string ClockWiseNextCardinalPoint()
	{
		string toReturn = null;
		if (_orientation == "N")
			toReturn = "E";
		else
			if (_orientation == "E")
			toReturn = "S";
		else
			if (_orientation == "S")
			toReturn = "W";
		else
			if (_orientation == "W")
			toReturn = "N";

		return toReturn;
	}

	/// <summary>
	/// Returns one random neighbour: a roll of 0 or 1 picks left (counterclockwise) or right.
	/// Unknown strings return null.
	/// </summary>
	public virtual string RandomNextOrientation(string theOrientation)
	{
		var temp = Random.Range(0, 2);
		var left = default(bool);

		string newOrientation = null;
		if (temp == 0)
			left = true;
		else
			left = false;

		if (theOrientation == "N")
		{
			if (left)
				newOrientation = "NW";
			else
				newOrientation = "NE";
		}
		else if (theOrientation == "NE")
		{
			if (left)
				newOrientation = "N";
			else
				newOrientation = "E";
		}
		else if (theOrientation == "E")
		{
			if (left)
				newOrientation = "NE";
			else
				newOrientation = "SE";
		}
		else
			if (theOrientation == "SE")
		{
			if (left)
				newOrientation = "E";
			else
				newOrientation = "S";
		}
		else if (theOrientation == "S")
		{
			if (left)
				newOrientation = "SE";
			else
				newOrientation = "SW";
		}
		else if (theOrientation == "SW")
		{
			if (left)
				newOrientation = "S";
			else
				newOrientation = "W";
		}
		else if (theOrientation == "W")
		{
			if (left)
				newOrientation = "SW";
			else
				newOrientation = "NW";
		}
		else
			if (theOrientation == "NW")
		{
			if (left)
				newOrientation = "W";
			else
				newOrientation = "N";
		}

		return newOrientation;
	}

	/// <summary>
	/// Uses the same mapping as GetCloseOrientation, but an unknown string returns null instead of
	/// N. Both behaviours use it to choose the next leg: phase one steps left and phase two steps
	/// right.
	/// </summary>
	public virtual string NextOrientation(string theOrientation, bool isLeft)
	{
		string newOrientation = null;
		if (theOrientation == "N")
		{
			if (isLeft)
				newOrientation = "NW";
			else
				newOrientation = "NE";
		}
		else if (theOrientation == "NE")
		{
			if (isLeft)
				newOrientation = "N";
			else
				newOrientation = "E";
		}
		else if (theOrientation == "E")
		{
			if (isLeft)
				newOrientation = "NE";
			else
				newOrientation = "SE";
		}
		else if (theOrientation == "SE")
		{
			if (isLeft)
				newOrientation = "E";
			else
				newOrientation = "S";
		}
		else if (theOrientation == "S")
		{
			if (isLeft)
				newOrientation = "SE";
			else
				newOrientation = "SW";
		}
		else if (theOrientation == "SW")
		{
			if (isLeft)
				newOrientation = "S";
			else
				newOrientation = "W";
		}
		else if (theOrientation == "W")
		{
			if (isLeft)
				newOrientation = "SW";
			else
				newOrientation = "NW";
		}
		else if (theOrientation == "NW")
		{
			if (isLeft)
				newOrientation = "W";
			else
				newOrientation = "N";
		}

		return newOrientation;
	}

	/// <summary>
	/// Sets the die frames on the mesh that matches the current orientation, reusing the NE, SE and
	/// E frames for NW, SW and W with a -1 argument, and sets animationLoop to 3 on that mesh. An
	/// unknown orientation changes nothing.
	/// </summary>
	public virtual void DieAnimation()
	{
		var toChange = default(int);

		if (_orientation == "N")
		{
			toChange = 1;
			_animation1.dieAnimationStart = 16;
			_animation1.dieAnimationEnd = 24;
			_animation1.changeMaterial(_animation1.atlas1, 1);		
		}
		else if (_orientation == "NE")
		{
			toChange = 1;
			_animation1.dieAnimationStart = 40;
			_animation1.dieAnimationEnd = 48;
			_animation1.changeMaterial(_animation1.atlas1, 1);	
		}
		else if (_orientation == "E")
		{
			toChange = 2;
			_animation2.dieAnimationStart = 0;
			_animation2.dieAnimationEnd = 8;
			_animation2.changeMaterial(_animation2.atlas2, 1);	
		}
		else if (_orientation == "SE")
		{
			toChange = 2;
			_animation2.dieAnimationStart = 24;
			_animation2.dieAnimationEnd = 32;
			_animation2.changeMaterial(_animation2.atlas2, 1);	
		}
		else if (_orientation == "S")
		{
			toChange = 2;
			_animation2.dieAnimationStart = 48;
			_animation2.dieAnimationEnd = 56;
			_animation2.changeMaterial(_animation2.atlas2, 1);	
		}
		else if (_orientation == "SW")
		{
			toChange = 2;
			_animation2.dieAnimationStart = 24;
			_animation2.dieAnimationEnd = 32;
			_animation2.changeMaterial(_animation2.atlas2, -1);	
		}
		else if (_orientation == "W")
		{
			toChange = 2;
			_animation2.dieAnimationStart = 0;
			_animation2.dieAnimationEnd = 8;
			_animation2.changeMaterial(_animation2.atlas2, -1);	
		}
		else if (_orientation == "NW")
		{
			toChange = 1;
			_animation1.dieAnimationStart = 40;
			_animation1.dieAnimationEnd = 48;
			_animation1.changeMaterial(_animation1.atlas1, -1);	
		}

		if (toChange == 1)
		{
			if (!SummonMesh1.renderer.enabled)
				SummonMesh1.renderer.enabled = true;
			if (SummonMesh2.renderer.enabled)
				SummonMesh2.renderer.enabled = false;

			_animation1.animationLoop = 3;
			_animation2.animationLoop = 0;
		}
		else if (toChange == 2)
		{
			if (SummonMesh1.renderer.enabled)
				SummonMesh1.renderer.enabled = false;
			if (!SummonMesh2.renderer.enabled)
				SummonMesh2.renderer.enabled = true;

			_animation1.animationLoop = 0;
			_animation2.animationLoop = 3;
		}
	}

	/// <summary>
	/// Snaps the boss to its nearest quadrant, keeps the MonsterPosition registry in step and,
	/// while alive, looks for something to attack. Both behaviours call it every half second.
	/// </summary>
	public virtual void UpdateQuadrant()
	{
		var tempPos = LevelQuadrants.getClosestQuadrant(transform.position);
		var tempOrientation = LevelQuadrants.getOrientation(tempPos);
		var tempPosition = LevelQuadrants.getPosition(tempPos);

		// A living boss is dropped from its old entry and added under the new one; a dead boss is
		// only relabelled, because SetDamage already removed it from the registry.
		if (tempOrientation != _orientation)
		{
			if (!_isDead)
			{
				MonsterPosition.DropRawMonster(gameObject, _orientation, _position);
				_orientation = tempOrientation;
				MonsterPosition.AddRawMonster(gameObject, _orientation, _position);
			}
			else
				_orientation = tempOrientation;
		}

		// Equals receives an int and a Vector3 here, which object.Equals never treats as equal, so
		// this block runs on every call.
		if (!Equals(tempPosition, transform.position))
		{
			if (!_isDead)
			{
				MonsterPosition.DropRawMonster(gameObject, _orientation, _position);
				_position = tempPosition;
				MonsterPosition.AddRawMonster(gameObject, _orientation, _position);
			}
			else
				_position = tempPosition;
		}

		if (!_isDead)
			FindObjectsToAttack();
	}

	/// <summary>
	/// Applies a hit, scaled by _lightMultiplier when that is above 0 and truncated toward zero: 10
	/// damage at multiplier 1.5 takes _hp from 100 to 85. Hits on a boss at 0 health or less are
	/// ignored.
	/// </summary>
	public virtual void SetDamage(float damage)
	{
		if (_lightMultiplier > 0)
			damage *= _lightMultiplier;

		if (_hp > 0)
		{
			_hp = (int)(_hp - damage);

			_animation1.changeColor(2);
			_animation2.changeColor(2);
			_colorTimer = Time.deltaTime;

			MakeBloodEffect();

			// In phase one, dropping below half of State1.HealthPoints (integer division, so 1001
			// gives 500) queues step 4, the switch to phase two.
			if (_bossState == 1 && _hp < State1.HealthPoints / 2)
			{
				_innerState = 4;
				_lastInnerState = 4;
			}

			// Death sets phase 2 and step 0 so that the death branch of Behaviour2 plays the
			// sequence, and removes the boss from the position registry.
			if (_hp <= 0)
			{
				_respawnTimer = 0f;
				_isDead = true;
				_isAttacking = false;
				_innerState = 0;
				_bossState = 2;

				MonsterPosition.DropRawMonster(gameObject, _orientation, _position);

				if (GreenBar.gameObject.activeInHierarchy)
					GreenBar.gameObject.SetActive(false);
			}
			else
				changeSizeBarHP();
		}
	}

	/// <summary>
	/// Scales GreenBar along x to half the health fraction, measured against State1.HealthPoints:
	/// 300 of 1000 gives 0.15, and a full bar gives 0.5. Values at or below 0 are shown as 10
	/// points.
	/// </summary>
	public virtual void changeSizeBarHP()
	{
		var hpValue = default(float);
		var barValue = _hp;
		var hpMaxValue = default(float);

		if (barValue <= 0)
			barValue = 10;

		hpMaxValue = State1.HealthPoints;
		hpValue = barValue / hpMaxValue * 0.5f;

		if (!RedBar.activeInHierarchy)
		{
			RedBar.SetActive(true);
			GreenBar.gameObject.SetActive(true);
		}

		GreenBar.localScale = new Vector3(hpValue, 1f, 0.5f);
	}

	/// <summary>
	/// Takes the nearest object along the current orientation and targets it only when it is within
	/// AttackDistance, which moves the boss to attack step 5.
	/// </summary>
	public virtual void FindObjectsToAttack()
	{
		var closest = ObjectsInLevel.GetRawClosestObjectFrom(transform.position, _orientation);

		var distance = ObjectsInLevel.GetDistanceFromObject(transform.position, closest, _orientation);

		if (distance <= AttackDistance)
		{
			SetTargetToAttack(closest);
			_attackedCollider = ObjectsInLevel.GetPositionFromObject(closest, _orientation);
		}
	}

	/// <summary>
	/// Targets the castle regardless of distance; this is used at the end of a phase-two castle
	/// run.
	/// </summary>
	public virtual void TargetTheCastle()
	{
		var closest = ObjectsInLevel.GetCastle();

		SetTargetToAttack(closest);
		_attackedCollider = ObjectsInLevel.GetPositionFromObject(closest, _orientation);
	}

	/// <summary>
	/// Skipped while the boss is dead, for a null target, or for targets with ThornsOfNature.
	/// </summary>
	public virtual void SetTargetToAttack(GameObject targetObject)
	{
		if (!_isDead && targetObject != null && !(bool)targetObject.GetComponent(typeof(ThornsOfNature)))
		{
			_monsterTarget = targetObject;
			_innerState = 5;
		}
	}

	/// <summary>
	/// Ends the game as a win; Behaviour2 calls this every frame once the death sequence has lasted
	/// 3 seconds.
	/// </summary>
	public virtual void MonsterDying()
	{
		ManageLevel.isGameEnded = true;
		ManageLevel.isGameWon = true;
	}

	/// <summary>
	/// Called on each moving frame of phase-one step 1, so the aura follows the boss from
	/// orientation to orientation.
	/// </summary>
	public virtual void SpawnTundraAura()
	{
		if (_auraObject == null || ((TundraAura)_auraObject.GetComponent(typeof(TundraAura))).GetOrientation() != _orientation)
		{
			if (_auraObject != null)
				Destroy(_auraObject);

			var tempPosition = LevelQuadrants.getFromQuadrant(_orientation, _position);

			_auraObject = (GameObject)Instantiate(State1.TundraAuraObject, tempPosition, State1.TundraAuraObject.transform.rotation);	
		}
	}

	/// <summary>
	/// Collects the indices 1 to 4 whose orb exists into the front of tempArray and picks one at
	/// random; the mist spawns at the boss and is handed that orb. With no orb present,
	/// Random.Range(0, 0) returns 0, and the 0 left in tempArray[0] is passed to GetTheOrb.
	/// </summary>
	public virtual void UseFrozenMist()
	{
		var tempObject = (orbsControl)GameObject.Find("_GameControl").GetComponent(typeof(orbsControl));

		GameObject affectedOrb = null;

		var get = default(int);

		var tempArray = new int[4];
		var currentInt = default(int);

		if (tempObject.GetTheOrb(1)!=null)
		{
			tempArray[currentInt] = 1;
			currentInt++;
		}
		if (tempObject.GetTheOrb(2)!=null)
		{
			tempArray[currentInt] = 2;
			currentInt++;
		}
		if (tempObject.GetTheOrb(3)!=null)
		{
			tempArray[currentInt] = 3;
			currentInt++;
		}
		if (tempObject.GetTheOrb(4)!=null)
		{
			tempArray[currentInt] = 4;
			currentInt++;
		}

		get = Random.Range(0, currentInt);

		affectedOrb = tempObject.GetTheOrb(tempArray[get]);
		var tempHit = (GameObject)Instantiate(FrozenMistObject, transform.position, FrozenMistObject.transform.rotation);

		((FrozenMistControl)tempHit.GetComponent(typeof(FrozenMistControl))).AffectedOrb = affectedOrb;
	}

	/// <summary>
	/// Sets every current hole's duration to 1 and clears the list, so later
	/// SpawnMonsterFromRandomHole calls do nothing until new holes are made.
	/// </summary>
	public virtual void DropPermanentHoles()
	{
		if (_holeList != null && _holeList.Length > 0)
		{
			for (var i = 0; i < _holeList.Length; i++)
			{			
				((HoleControl)_holeList[i].GetComponent(typeof(HoleControl))).SetDuration(1f);
			}
		}

		_holeList = null;
	}

	/// <summary>
	/// Spawns the nova prefab at a fixed point, whatever the boss's position.
	/// </summary>
	public virtual void CastFrostNova()
	{
		var tempHit = (GameObject)Instantiate(State2.FrostNovaObject, new Vector3(-30f, 30f, -5f), State2.FrostNovaObject.transform.rotation);
	}

	/// <summary>
	/// Integer roll whose max is made inclusive by the +1: a min of 2 and a max of 4 gives 2, 3 or
	/// 4.
	/// </summary>
	public virtual int GetNumberOfQuadrantsToDoFrozenMistAndNova()
	{
		return Random.Range(State2.MinFrozenMistAndNovaEveryQuadrants, State2.MaxFrozenMistAndNovaEveryQuadrants + 1);
	}

	/// <summary>
	/// Returns a copy without the element at theIndex, keeping the order: [N, E, S] with index 1
	/// gives [N, S]. theIndex must be in range, or the copy loop writes past the end of the shorter
	/// array and throws; an empty array throws when the copy is allocated.
	/// </summary>
	public virtual string[] TakeFromStringArray(string[] theArray, int theIndex)
	{
		var temp = new string[theArray.Length - 1];
		var newIndex = default(int);

		for (var i = 0; i < theArray.Length; i++)
		{
			if (i != theIndex)
			{
				temp[newIndex] = theArray[i];
				newIndex++;
			}
		}

		return temp;
	}

	/// <summary>
	/// Rolls the wave size for the current phase, with both bounds inclusive.
	/// </summary>
	public virtual void SetSpawnValues()
	{
		if (_bossState == 1)
			_setToSpawn = Random.Range(State1.MinMonsters, State1.MaxMonsters + 1);
		else if (_bossState == 2)
			_setToSpawn = Random.Range(State2.MinMonsters, State2.MaxMonsters + 1);
	}

	/// <summary>
	/// Rolls the wait in seconds before the next wave; the float Random.Range can return either
	/// bound.
	/// </summary>
	public virtual void SetSpawnTime()
	{
		if (_bossState == 1)
			_secondToSpawn = Random.Range(State1.MinTimeBetweenWaves, State1.MaxTimeBetweenWaves);
		if (_bossState == 2)
			_secondToSpawn = Random.Range(State2.MinTimeBetweenWaves, State2.MaxTimeBetweenWaves);
	}
		
	/// <summary>
	/// Phase-one wave driver, called each frame while a wave is due. It spawns one monster each
	/// time the timer passes 2 seconds until _setToSpawn monsters are out, then rerolls the next
	/// wave and returns true once. A wave size of 0 finishes on the first call.
	/// </summary>
	public virtual bool SpawnControl()
	{
		var toSpawn = false;
		_monsterSpawnTimer += Time.deltaTime;
		if (_spawnCounter < _setToSpawn && _monsterSpawnTimer > 2)
		{
			_spawnCounter++;
			_monsterSpawnTimer = 0f;
			SpawnMonsterFromRandomHole();
		}
		else if (_spawnCounter == _setToSpawn)
		{
			_monsterSpawnTimer = 0f;
			_spawnCounter = 0;
			SetSpawnValues();
			SetSpawnTime();
			toSpawn = true;
		}

		return toSpawn;
	}

	/// <summary>
	/// Phase-two spawner, called every frame of step 1. The first monster comes after
	/// _secondToSpawn seconds and each later one 2 seconds after the last, because the threshold
	/// rises by 2 with each spawn. With 5 seconds and 3 monsters, spawns fall just past 5, 7 and 9
	/// seconds, and then the timer and counts restart.
	/// </summary>
	public virtual void AutomaticSpawnControl()
	{
		_monsterSpawnTimer += Time.deltaTime;

		if (_spawnCounter < _setToSpawn && _monsterSpawnTimer > _secondToSpawn)
		{
			_spawnCounter ++;
			_secondToSpawn += 2;
			SpawnMonsterFromRandomHole();
		}
		else if (_spawnCounter >= _setToSpawn)
		{
			_monsterSpawnTimer = 0f;
			_spawnCounter = 0;
			SetSpawnValues();
			SetSpawnTime();
		}
	}

	/// <summary>
	/// Lists the orientations other than the current one and the two next to it on the side given
	/// by _movingLeft. Moving left from E leaves out E, NE and N and returns SE, S, SW, W and NW.
	/// Each of the eight orientations excludes exactly three, which fills all five slots;
	/// _orientation must be one of the eight, or a sixth write overflows the array.
	/// </summary>
	public virtual string[] GetSpecialOrientationsList() 
	{
		var temp = new string[5];
		var tempIndex = default(int);
		if (_movingLeft)
		{
			if (_orientation != "N" && _orientation != "NE" && _orientation != "E")
			{	
				temp[tempIndex] = "N";
				tempIndex++;
			}
			if (_orientation != "NE" && _orientation != "E" && _orientation != "SE")
			{			
				temp[tempIndex] = "NE";
				tempIndex++;
			}
			if (_orientation != "E" && _orientation != "SE" && _orientation != "S")
			{			
				temp[tempIndex] = "E";
				tempIndex++;
			}
			if (_orientation != "SE" && _orientation != "S" && _orientation != "SW")
			{			
				temp[tempIndex] = "SE";
				tempIndex++;
			}
			if (_orientation != "S" && _orientation != "SW" && _orientation != "W")
			{			
				temp[tempIndex] = "S";
				tempIndex++;
			}
			if (_orientation != "SW" && _orientation != "W" && _orientation != "NW")
			{			
				temp[tempIndex] = "SW";
				tempIndex++;
			}
			if (_orientation != "W" && _orientation != "NW" && _orientation != "N")
			{		
				temp[tempIndex] = "W";
				tempIndex++;
			}
			if (_orientation != "NW" && _orientation != "N" && _orientation != "NE")
			{			
				temp[tempIndex] = "NW";
				tempIndex++;
			}
		}
		else
		{
			if (_orientation != "N" && _orientation != "NW" && _orientation != "W")
			{	
				temp[tempIndex] = "N";
				tempIndex++;
			}
			if (_orientation != "NW" && _orientation != "W" && _orientation != "SW")
			{			
				temp[tempIndex] = "NW";
				tempIndex++;
			}
			if (_orientation != "W" && _orientation != "SW" && _orientation != "S")
			{			
				temp[tempIndex] = "W";
				tempIndex++;
			}
			if (_orientation != "SW" && _orientation != "S" && _orientation != "SE")
			{			
				temp[tempIndex] = "SW";
				tempIndex++;
			}
			if (_orientation != "S" && _orientation != "SE" && _orientation != "E")
			{			
				temp[tempIndex] = "S";
				tempIndex++;
			}
			if (_orientation != "SE" && _orientation != "E" && _orientation != "NE")
			{			
				temp[tempIndex] = "SE";
				tempIndex++;
			}
			if (_orientation != "E" && _orientation != "NE" && _orientation != "N")
			{		
				temp[tempIndex] = "E";
				tempIndex++;
			}
			if (_orientation != "NE" && _orientation != "N" && _orientation != "NW")
			{			
				temp[tempIndex] = "NE";
				tempIndex++;
			}
		}

		return temp;
	}

	/// <summary>
	/// Creates the current phase's holes on a call that finds _monsterSpawnTimer at exactly 0. It
	/// then returns true, and resets the timer, once the timer has passed one second; callers poll
	/// it each frame until then.
	/// </summary>
	public virtual bool SpawnPermanentHoles()
	{
		if (_monsterSpawnTimer == 0)
		{
			var tempCounter = default(int);

			var tempLength = 0;
			var tempOrientations = new string[0];
			var tempPositions = new int[0];
			var tempToUse = new int[0];

			if (_bossState == 1)
			{
				// HolePositions and HoleToUse are read at each index of HoleOrientations, so they
				// need at least as many entries.
				tempLength = State1.HoleOrientations.Length;

				tempOrientations = State1.HoleOrientations;
				tempPositions = State1.HolePositions;
				tempToUse = State1.HoleToUse;
			}
			else if (_bossState == 2)
			{
				tempLength = State2.HoleOrientations.Length;

				tempOrientations = State2.HoleOrientations;
				tempPositions = State2.HolePositions;
				tempToUse = State2.HoleToUse;
			}

			_holeList = new GameObject[tempLength];

			var tempOrientation = default(string);
			var tempPosition = default(int);

			GameObject tempObject = null;
			var tempToSpawnPos = default(Vector3);

			for (tempCounter = 0; tempCounter < tempLength; tempCounter++)
			{
				if (tempToUse[tempCounter] == 1)
					tempObject = HolesToSpawn1;
				else
					tempObject = HolesToSpawn2;

				tempOrientation = tempOrientations[tempCounter];
				tempPosition = tempPositions[tempCounter];

				tempToSpawnPos = LevelQuadrants.getFromQuadrant(tempOrientation, tempPosition);

				// Each hole is placed at its quadrant point with duration 0 and is told its
				// location and quadrant.
				_holeList[tempCounter] = (GameObject)Instantiate(tempObject, tempToSpawnPos, tempObject.transform.rotation);
				((HoleControl)_holeList[tempCounter].GetComponent(typeof(HoleControl))).SetLocation(tempToSpawnPos);
				((HoleControl)_holeList[tempCounter].GetComponent(typeof(HoleControl))).SetDuration(0f);
				((HoleControl)_holeList[tempCounter].GetComponent(typeof(HoleControl))).SetOrientation(tempOrientation);
				((HoleControl)_holeList[tempCounter].GetComponent(typeof(HoleControl))).SetPosition(tempPosition);
			}

			AudioSource.PlayClipAtPoint(SummonGrunt, transform.position);

			SpawnAnimation();
		}

		var toReturn = default(bool);
		if (_monsterSpawnTimer > 1f)
		{
			_monsterSpawnTimer = 0f;
			toReturn = true;
		} 
		else
		{
			_monsterSpawnTimer += Time.deltaTime;
			toReturn = false;
		}

		return toReturn;
	}

	/// <summary>
	/// Asks the bossHoleSpawner of one random hole to spawn a monster now; does nothing when there
	/// are no holes.
	/// </summary>
	public virtual void SpawnMonsterFromRandomHole()
	{
		if (_holeList != null && _holeList.Length > 0)
		{
			var rand = Random.Range(0, _holeList.Length);

			((bossHoleSpawner)_holeList[rand].GetComponent(typeof(bossHoleSpawner))).ForceSpawnMonster();
		}
	}

	/// <summary>
	/// Summon pose: only mesh 2 is shown, playing frames 56-64.
	/// </summary>
	public virtual void SpawnAnimation()
	{
		_animation2.walkAnimationStart = 56;
		_animation2.walkAnimationEnd = 64;
		_animation2.changeMaterial(_animation2.atlas2, 1);	

		if (SummonMesh1.renderer.enabled)
			SummonMesh1.renderer.enabled = false;
		if (!SummonMesh2.renderer.enabled)
			SummonMesh2.renderer.enabled = true;

		_animation1.animationLoop = 0;
		_animation2.animationLoop = 1;
	}

	/// <summary>
	/// Integer roll with an exclusive max: a min of 2 and a max of 5 gives 2, 3 or 4 arrivals
	/// before a castle run.
	/// </summary>
	public virtual void SetMovesToAttack()
	{
		_movesToAttack = Random.Range(State2.MinQuadrantsToAttack, State2.MaxQuadrantsToAttack);
	}

	/// <summary>
	/// Phase-one state machine. Step 0 walks in from the spawn point, creates holes and starts
	/// circling left. Step 1 circles left, spawning waves when the wave timer is due and casting a
	/// frozen mist every FrozenMistEveryQuadrants arrivals. Step 3 is the one-second mist pose,
	/// step 4 tears down phase one and starts phase two, and step 5 attacks.
	/// </summary>
	public virtual void Behaviour1()
	{
		if (!_isDead)
		{
			// Step 0 runs before the GUIControl state check, so the entry walk continues whatever
			// that state is.
			if (_innerState == 0)
			{
				_updateTimer += Time.deltaTime;
				if (_updateTimer > 0.5f)
				{
					_updateTimer = 0f;
					UpdateQuadrant();
				}

				if (_spawnGruntTimer > 0f)
				{
					_spawnGruntTimer += Time.deltaTime;
					if (_spawnGruntTimer > SpawnGruntDelay)
					{
						AudioSource.PlayClipAtPoint(SpawnGrunt, transform.position);
						_spawnGruntTimer = 0f;
					}
				}

				_lastInnerState = 0;
				if (transform.position != _moveToFinal)
					MoveToNextPosition();
				else
				{
					// SpawnPermanentHoles is polled each frame at the goal; after about a second
					// it returns true and the boss starts circling.
					if (SpawnPermanentHoles())
					{
						SpawnTundraAura();
						_destOrientation = NextOrientation(_orientation, true);
						_destPosition = 2;
						_innerState = 1;
						_lastInnerState = 1;
						_animationChanged = false;
						_moveToFinal = LevelQuadrants.getFromQuadrant(_destOrientation, _destPosition);

						SetSpawnValues();
						SetSpawnTime();
					}
				}
			}

			if (GUIControl.currentState != 1)
				return;

			_updateTimer += Time.deltaTime;
			if (_updateTimer > 0.5f)
			{
				_updateTimer = 0f;
				UpdateQuadrant();
			}

			if (_innerState == 1)
			{
				_lastInnerState = 1;

				_spawnTimer += Time.deltaTime;
				Debug.Log(_spawnTimer);
				// The aura is refreshed while walking so that it catches each orientation change.
				if (transform.position != _moveToFinal)
				{
					MoveToNextPosition();
					SpawnTundraAura();
				}
				else
				{
					// A due wave holds the boss at its goal, in the summon pose, until
					// SpawnControl reports the wave done.
					if (_spawnTimer >= _secondToSpawn)
					{
						Debug.Log("Spawning monsters at: " + Time.time);
						SpawnAnimation();
						if (SpawnControl())
						{
							_animationChanged = false;
							_spawnTimer = 0f;
						}
					}
					else
					{
						// Every arrival without a wave is counted: with FrozenMistEveryQuadrants
						// set to 3, the first two arrivals start new legs and the third casts a
						// mist instead. After the mist pose the boss is still at its goal, so it
						// counts again and starts a new leg at once.
						_moveCounter ++;
						if (_moveCounter >= State1.FrozenMistEveryQuadrants)
						{
							UseFrozenMist();
							_innerState = 3;
							_moveCounter = 0;
						}
						else
						{
							_destOrientation = NextOrientation(_orientation, true);
							_destPosition = 2;
							_animationChanged = false;
							_moveToFinal = LevelQuadrants.getFromQuadrant(_destOrientation, _destPosition);
						}
					}
				}
			}
			else if (_innerState == 2)
			{
				_lastInnerState = 2;
				if (transform.position != _moveToFinal)
					MoveToNextPosition();
				else
				{
					if (SpawnPermanentHoles())
					{
						_innerState = 3;

						SetSpawnTime();
						SetSpawnValues();
					}
				}
			}
			else if (_innerState == 3)
			{
				// Faces the ring centre with attack frames for one second, then resumes
				// _lastInnerState.
				var temp = new Vector3(0f, 0f, 0f) - transform.position;
				AttackTowards(temp);
					
				_frostAnimationTimer += Time.deltaTime;
				if (_frostAnimationTimer > 1f)
				{
					_frostAnimationTimer = 0f;
					_innerState = _lastInnerState;				
				}
			}
			else if (_innerState == 4)
			{
				// Step 4 is set by SetDamage when health falls below half.
				DropPermanentHoles();

				if (_auraObject != null)
					Destroy(_auraObject);

				_frostAnimationTimer = 0f;

				MonsterPosition.DropRawMonster(gameObject, _orientation, _position);
				SetSecondValues();
				_bossState = 2;
				_lastInnerState = 0;
				_innerState = 0;
			}
			else if (_innerState == 5)
			{
				// AttackTarget runs every frame. Each full second, a finished attack returns to
				// the step saved in _lastInnerState; otherwise the timer simply restarts.
				_attackAnimationTimer += Time.deltaTime;

				AttackTarget();

				if (_attackAnimationTimer > 1f)
				{
					if (_attackFinished)
					{
						_innerState = _lastInnerState;
						_attackFinished = false;
					}
					_attackAnimationTimer = 0;
				}
			}
		}
	}

	/// <summary>
	/// Phase-two state machine, paused while GUIControl.currentState is not 1. Step 0 holds a
	/// one-second summon pose, then creates holes, casts a nova and starts circling right. Step 1
	/// circles, counting arrivals toward a castle run and toward the next mist or nova, and step 2
	/// walks in to ring position 1 or back out from it. Steps 3 and 4 are one-second cast poses and
	/// step 5 attacks; a dead boss plays its death sequence here.
	/// </summary>
	public virtual void Behaviour2()
	{
		if (GUIControl.currentState != 1)
			return;

		_updateTimer += Time.deltaTime;
		if (_updateTimer > 0.5f)
		{
			_updateTimer = 0f;
			UpdateQuadrant();
		}

		if (!_isDead)
		{
			if (_innerState == 0)
			{
				_lastInnerState = 0;
				SpawnAnimation();

				_frostAnimationTimer += Time.deltaTime;
				if (_frostAnimationTimer > 1f)
				{
					_moveCounter = 0;
					// The return value is ignored, so holes are made only if _monsterSpawnTimer is
					// 0 at this moment.
					SpawnPermanentHoles();
					CastFrostNova();
					_frostAnimationTimer = 0f;
					_innerState = 1;
					_lastInnerState = 1;
					_destOrientation = NextOrientation(_orientation, false);
					_destPosition = 2;
					_animationChanged = false;
					_moveToFinal = LevelQuadrants.getFromQuadrant(_destOrientation, _destPosition);

					SetMovesToAttack();
					_quadrantsForFrozenMistAndNova = GetNumberOfQuadrantsToDoFrozenMistAndNova();
				}
			}

			if (_innerState == 1)
			{
				_lastInnerState = 1;

				AutomaticSpawnControl();

				if (transform.position != _moveToFinal)
					MoveToNextPosition();
				else
				{
					_moveCounter ++;
					_mistAndNovaCounter ++;

					// While both counters are below their limits, the next leg goes one
					// orientation right at the same ring position.
					if (_moveCounter < _movesToAttack && _mistAndNovaCounter < _quadrantsForFrozenMistAndNova)
					{
						_animationChanged = false;
						_destOrientation = NextOrientation(_orientation, false);
						_destPosition = _position;
						_moveToFinal = LevelQuadrants.getFromQuadrant(_destOrientation, _destPosition);
					}
					else if (_moveCounter >= _movesToAttack)
					{
						// A castle run is due: the boss heads inward to ring position 1 of its
						// current orientation. If both limits fall on the same arrival, the run
						// goes first and the mist counter stays over its limit.
						_moveCounter = 0;
						SetMovesToAttack();
						_destPosition = 1;
						_moveToFinal = LevelQuadrants.getFromQuadrant(_orientation, _destPosition);
						_innerState = 2;
						_lastInnerState = 2;
						_animationChanged = false;
						_startAttacking = true;
					}
					else
					{
						if (_mistAndNovaCounter >= _quadrantsForFrozenMistAndNova)
						{
							_mistAndNovaCounter = 0;
							// The casts alternate, starting with a nova because _doingMist starts
							// false.
							if (_doingMist)
							{
								UseFrozenMist();
								_innerState = 3;
							}
							else
							{
								CastFrostNova();
								_innerState = 4;
							}
							_quadrantsForFrozenMistAndNova = GetNumberOfQuadrantsToDoFrozenMistAndNova();
							_animationChanged = false;
							_doingMist = !_doingMist;
						}
					}
				}
			}
			else if (_innerState == 2)
			{
				_lastInnerState = 2;
				if (transform.position != _moveToFinal)
					MoveToNextPosition();
				else
				{
					// Arriving inward on a castle run targets the castle. Arriving here after
					// AttackTarget has cleared _startAttacking sends the boss back out to position
					// 2 to resume circling.
					if (_startAttacking)
					{
						_innerState = 5;
						TargetTheCastle();
					}
					else
					{
						_animationChanged = false;
						_destPosition = 2;
						_moveToFinal = LevelQuadrants.getFromQuadrant(_orientation, _destPosition);

						_innerState = 1;
					}
				}
			}
			else if (_innerState == 3)
			{
				var temp = new Vector3(0f, 0f, 0f) - transform.position;
				AttackTowards(temp);

				_frostAnimationTimer += Time.deltaTime;
				if (_frostAnimationTimer > 1f)
				{
					_frostAnimationTimer = 0f;
					_innerState = _lastInnerState;				
				}
			}
			else if (_innerState == 4)
			{
				// Holds the summon pose for one second while the nova is cast.
				SpawnAnimation();

				_frostAnimationTimer += Time.deltaTime;
				if (_frostAnimationTimer > 1f)
				{
					_frostAnimationTimer = 0f;
					_innerState = _lastInnerState;				
				}
			}
			else if (_innerState == 5)
			{
				_attackAnimationTimer += Time.deltaTime;

				AttackTarget();

				if (_attackAnimationTimer > 1f)
				{
					if (_attackFinished)
					{
						_innerState = _lastInnerState;
						_attackFinished = false;
					}
					_attackAnimationTimer = 0;
				}
			}
		}
		else
		{
			// SetDamage sets step 0 on death. The death grunt plays once, the die frames and floor
			// blood are reapplied each frame, and after 3 seconds MonsterDying is called every
			// frame.
			if (_innerState == 0)
			{
				if (!_deathGruntUsed)
				{
					AudioSource.PlayClipAtPoint(DeathGrunt, transform.position);
					_deathGruntUsed = true;
				}

				DieAnimation();
				DropFloorBlood();

				_deadTimer += Time.deltaTime;
				if (_deadTimer > 3)
					MonsterDying();
			}
		}
	}

	/// <summary>
	/// Starts timing the attached effect; Update drops the effect once newTime seconds have passed,
	/// and a value of 0 turns the timeout off.
	/// </summary>
	public virtual void SetMonsterEffectTime(float newTime)
	{
		_effectMaxTime = newTime;
		_effectTimer = 0f;
	}

	/// <summary>
	/// Replaces any current effect with a copy of newParticle placed 0.2 lower in z and parented to
	/// the boss so it follows; a null argument just removes the old effect.
	/// </summary>
	public virtual void AddParticleEffect(GameObject newParticle)
	{
		if (_particleEffect != null)
			Destroy(_particleEffect);

		if (newParticle != null)
		{
			_particleEffect = (GameObject)Instantiate(newParticle, transform.position, newParticle.transform.rotation);
			var tempZ = _particleEffect.transform.position.z - 0.2f;
			var particlePosition = _particleEffect.transform.position;
			particlePosition.z = tempZ;
			_particleEffect.transform.position = particlePosition;
			_particleEffect.transform.parent = transform;
		}
	}

	/// <summary>
	/// Also clears _effectMaxTime so that Update stops timing.
	/// </summary>
	public virtual void DropParticleEffect()
	{
		if (_particleEffect != null)
		{
			Destroy(_particleEffect);
			_particleEffect = null;
		}

		_effectMaxTime = 0f;
	}

	/// <summary>
	/// Every RandomGruntEach seconds, rolls an integer from 0 to 99 and divides it by 100. A
	/// RandomGruntChance of 0.25 therefore plays the grunt for rolls 0 to 24, a 25% chance.
	/// </summary>
	public virtual void DoRandomGrunt()
	{
		_randomGruntTimer += Time.deltaTime;
		if (_randomGruntTimer > RandomGruntEach)
		{
			_randomGruntTimer = 0f;
			float tempNumber = Random.Range(0, 100);

			var tempValue = tempNumber/100;
			if (tempValue < RandomGruntChance)
				AudioSource.PlayClipAtPoint(RandomGrunt, transform.position);
		}
	}

	/// <summary>
	/// The mesh scale must be captured before SetStartValues, which passes its x value to both
	/// animation controllers.
	/// </summary>
	public virtual void Start()
	{
		_startSize = SummonMesh1.transform.localScale;

		SetStartValues();
	}

	/// <summary>
	/// Per-frame driver, skipped when frozen by DontMove or while GUIControl.currentState is 2. The
	/// shared timers run first (hit flash, attack cooldown, effect lifetime and random grunt), then
	/// the current phase's behaviour.
	/// </summary>
	public virtual void Update()
	{
		if (!_bossActive)
			return;

		if (GUIControl.currentState == 2)
			return;

		if (_colorTimer > 0f)
		{
			_colorTimer += Time.deltaTime;
			// After 0.3 seconds of flash, both meshes return to colour 1.
			if (_colorTimer > 0.3f)
			{
				_animation1.changeColor(1);
				_animation2.changeColor(1);
			}
		}

		_currentTime += Time.deltaTime;
		// _canAttack stays set until AttackTarget uses it, so attacks come at most once every
		// AttackDelay seconds.
		if (_currentTime > AttackDelay)
			_canAttack = true;

		if (_effectMaxTime != 0f)
		{
			_effectTimer += Time.deltaTime;
			if (_effectTimer > _effectMaxTime)
				DropParticleEffect();
		}

		DoRandomGrunt();

		if (_bossState == 1)
			Behaviour1();
		else if (_bossState == 2)
			Behaviour2();
	}
}
