/*
 * Runs a three-phase boss that walks between lane quadrants named by compass strings. It attacks
 * the castle and anything that comes within range, spawns minions, and at each death retreats and
 * fades before the next phase begins. Update checks _bossActive and the GUI state, advances the
 * shared cooldown, hit-flash and effect timers, then passes the frame to Behaviour1, Behaviour2 or
 * Behaviour3 according to _bossState. Each behaviour is a state machine on _innerState. Every half
 * second UpdateQuadrant re-registers the boss in MonsterPosition and, through FindObjectsToAttack
 * and SetTargetToAttack, can switch a living boss to attack state 5. AttackTarget serves that
 * state until the attack finishes and _lastInnerState is restored. Movement sets a goal in
 * _moveToFinal, which UpdateMovement splits into one-quadrant waypoints and MoveToNextPosition
 * walks, while SetDamage lowers HP and sets _isDead, which starts the death sequence that leads to
 * SetSecondValues or SetThirdValues.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class GrayOgreControl : MonoBehaviour
{
	/// <summary>
	/// Attack, AttackDelay, AttackDistance and Speed are copied from the current phase's state
	/// object whenever a phase is set up.
	/// </summary>
	private int Attack;

	private float AttackDelay;

	private float AttackDistance;

	/// <summary>
	/// Orientation strings. SetSecondValues spawns one minion at each entry, and LastSpawnControl
	/// cycles through them in order, reading index 0 first, so phase three needs at least one
	/// entry.
	/// </summary>
	public string[] ForestQuadrants;

	private GameObject _monsterToSpawn;

	/// <summary>
	/// In phase two this holds one minion per ForestQuadrants entry at the same index, and
	/// GetLastMonsterOrientation reads it. In phase three it is only sized to State3.MaxMinions.
	/// </summary>
	private GameObject[] _monstersList;

	private float Speed;

	/// <summary>
	/// Multiplies Speed in MoveToNextPosition. SetStartValues sets it to 1, and a value of 0 stops
	/// all movement.
	/// </summary>
	private float _specialSlowModifier;

	public GameObject BossShield;

	public GameObject ImpactShieldEffect;

	public float RespawnTime;

	public Transform SummonMesh1;

	public Transform SummonMesh2;

	public GameObject RedBar;

	public Transform GreenBar;

	public FirstGrayOgreState State1;

	public SecondGrayOgreState State2;

	public ThirdGrayOgreState State3;

	public GameObject BloodFloor;

	public GameObject BloodParticles;

	public Color BloodColor;

	public AudioClip SpawnGrunt;

	public float SpawnGruntDelay;

	public AudioClip RandomGrunt;

	/// <summary>
	/// Compared against a roll between 0.00 and 0.99, so it works as a probability. RandomGruntEach
	/// is the number of seconds between rolls.
	/// </summary>
	public float RandomGruntChance;

	public float RandomGruntEach;

	public AudioClip AttackGrunt;

	public AudioClip SummonGrunt;

	public AudioClip SummonMagicNoise;

	public AudioClip DeathGrunt;

	/// <summary>
	/// A positive value means the spawn-grunt countdown is running. It is set to 0 once the grunt
	/// plays, so the grunt is heard only once.
	/// </summary>
	private float _spawnGruntTimer;

	private float _randomGruntTimer;

	private bool _deathGruntUsed;

	private GameObject _particleEffect;

	private float _effectTimer;

	private float _effectMaxTime;

	private GameObject HolesToSpawn;

	private int _hp;

	/// <summary>
	/// One of the eight compass strings N, NE, E, SE, S, SW, W, NW. Movement, attack lookup and
	/// MonsterPosition registration are all keyed by it.
	/// </summary>
	private string _orientation;

	/// <summary>
	/// Index along the lane. Each phase enters at 3, and phase one attacks the castle from 1.
	/// </summary>
	private int _position;

	private string _destOrientation;

	private int _destPosition;

	private animationControl _animation1;

	private animationControl _animation2;

	/// <summary>
	/// Latch for TurnToDirection. While it is true, the walk facing is not picked again. Code
	/// clears it whenever a new leg or goal starts.
	/// </summary>
	private bool _animationChanged;

	/// <summary>
	/// _startPosition is where the current leg began, _moveTo is the next one-quadrant waypoint,
	/// and _moveToFinal is the overall goal.
	/// </summary>
	private Vector3 _startPosition;

	private Vector3 _moveTo;

	private Vector3 _moveToFinal;

	/// <summary>
	/// Seconds since AttackTarget last used the cooldown. Update sets _canAttack once this exceeds
	/// AttackDelay.
	/// </summary>
	private float _currentTime;

	private bool _isDead;

	private bool _isAttacking;

	private float _respawnTimer;

	/// <summary>
	/// Set for a scripted castle approach. It lets AttackTarget hit the castle from any distance,
	/// and a castle hit clears it.
	/// </summary>
	private bool _startAttacking;

	private float _loadCounter;

	private MonsterPosition _monsterPosition;

	private float _attackAnimationTimer;

	/// <summary>
	/// Set by AttackTarget when an attack or target is over. The state-5 handlers read it once a
	/// second to return to _lastInnerState.
	/// </summary>
	private bool _attackFinished;

	/// <summary>
	/// Compass label of the last attack direction, written by AttackTowards.
	/// </summary>
	private string _justAttackedTo;

	/// <summary>
	/// Zero when idle. SetDamage makes it positive to start the hit-colour timing in Update.
	/// </summary>
	private float _colorTimer;

	/// <summary>
	/// Spawns made in the current wave, compared with _setToSpawn. _spawnTimer and _secondToSpawn
	/// pace the wave.
	/// </summary>
	private int _spawnCounter;

	private int _lastPosition;

	private string _lastOrientation;

	private float _updateTimer;

	private float _spawnTimer;

	private float _deadTimer;

	private bool _justSpawned;

	private float _deadAnimationTimer;

	private Vector3 _startSize;

	private bool _wasDead;

	private bool _canAttack;

	private GameObject _monsterTarget;

	/// <summary>
	/// Contact point of the current target, as given by ObjectsInLevel for the boss's orientation.
	/// AttackTarget measures range from it and faces it.
	/// </summary>
	private Vector3 _attackedCollider;

	/// <summary>
	/// Current phase, 1 to 3. Update dispatches on it, and the stat, HP and spawn lookups switch on
	/// it.
	/// </summary>
	private int _bossState;

	/// <summary>
	/// Step within the phase's state machine. 0 to 3 are phase-specific steps, and 5 is the shared
	/// attack state that SetTargetToAttack can force.
	/// </summary>
	private int _innerState;

	/// <summary>
	/// The step to return to after state 5. Each non-attack step writes it before an attack can
	/// interrupt.
	/// </summary>
	private int _lastInnerState;

	private float _monsterSpawnTimer;

	/// <summary>
	/// Cleared by DontMove, which makes Update skip everything.
	/// </summary>
	private bool _bossActive;

	private float _fadeTimer;

	/// <summary>
	/// Ring of up to three rotting patches from phase two, with the newest in slot 0.
	/// </summary>
	private GameObject[] _rottingObjects;

	private int _moveCounter;

	/// <summary>
	/// Size of the current minion wave. _secondToSpawn is the seconds threshold before the next
	/// spawn.
	/// </summary>
	private int _setToSpawn;

	private float _secondToSpawn;

	/// <summary>
	/// Next ForestQuadrants index used by LastSpawnControl. It wraps to 0 at the array length.
	/// </summary>
	private int _lastUsedIndex;

	/// <summary>
	/// Seconds the phase-three shield has been down with no monsters alive.
	/// </summary>
	private float _shieldTimeCounter;

	/// <summary>
	/// Phase-three damage taken since the last forced wave. Above 30% of State3.HealthPoints it
	/// triggers a shield and a wave.
	/// </summary>
	private int _damageCounter;

	/// <summary>
	/// Damage scale applied by SetDamage when it is greater than 0.
	/// </summary>
	private float _lightMultiplier;

	/// <summary>
	/// Two phase-three holes created by SpawnPermanentHoles, which SpawnFromHolesControl makes
	/// spawn.
	/// </summary>
	private GameObject _permanentHole1;

	private GameObject _permanentHole2;

	/// <summary>
	/// Timer, threshold, count and target count for the hole spawns, rolled by SetNewHoleValues.
	/// </summary>
	private float _permanentHoleTimer;

	private float _permanentHoleDefinedTime;

	private int _permanentHoleCounter;

	private int _permanentHoleDefinedMonsters;

	/// <summary>
	/// These defaults matter before Start. The positive _spawnGruntTimer arms the one-time spawn
	/// grunt, _bossActive lets Update run, and the three rotting slots give CastRottingOnQuadrant a
	/// fixed ring.
	/// </summary>
	public GrayOgreControl()
	{
		this._spawnGruntTimer = 0.01f;
		this._justAttackedTo = string.Empty;
		this._bossActive = true;
		this._rottingObjects = new GameObject[3];
	}

	/// <summary>
	/// Maximum HP for the current phase. Any _bossState outside 1 to 3 returns 0.
	/// </summary>
	public virtual int GetCurrentMaxHP()
	{
		int result = default(int);
		if (_bossState == 1)
		{
			result = this.State1.HealthPoints;
		}
		else if (_bossState == 2)
		{
			result = this.State2.HealthPoints;
		}
		else if (_bossState == 3)
		{
			result = this.State3.HealthPoints;
		}
		return result;
	}

	/// <summary>
	/// SetDamage uses this as a damage scale. Values of 0 or below leave damage unscaled, while 1.5
	/// turns a 10-point hit into 15.
	/// </summary>
	public virtual void SetLightMultiplier(float newValue)
	{
		this._lightMultiplier = newValue;
	}

	/// <summary>
	/// Hides the shield object if it is showing.
	/// </summary>
	public virtual void DropShield()
	{
		if (this.BossShield.activeInHierarchy)
		{
			this.BossShield.SetActive(false);
		}
	}

	/// <summary>
	/// Raises the shield and also hides the impact effect, so a newly raised shield shows no
	/// leftover impact.
	/// </summary>
	public virtual void ActivateShield()
	{
		if (!this.BossShield.activeInHierarchy)
		{
			this.BossShield.SetActive(true);
		}
		if (this.ImpactShieldEffect.activeInHierarchy)
		{
			this.ImpactShieldEffect.SetActive(false);
		}
	}

	/// <summary>
	/// The impact object is switched off first when showing, so each call enables it again even if
	/// it was already active.
	/// </summary>
	public virtual void ActivateImpactEffect()
	{
		if (this.ImpactShieldEffect.activeInHierarchy)
		{
			this.ImpactShieldEffect.SetActive(false);
		}
		this.ImpactShieldEffect.SetActive(true);
	}

	/// <summary>
	/// Freezes this boss, because Update returns at once while _bossActive is false. AttackTarget
	/// also calls it on the copy stored in GUIControl.LastMonster.
	/// </summary>
	public virtual void DontMove()
	{
		this._bossActive = false;
	}

	/// <summary>
	/// SetDamage calls this on every hit. It enables the blood particles, sets the material's
	/// _Color and _SpecColor to grey and _Emission to BloodColor, and plays the particle system.
	/// </summary>
	public virtual void MakeBloodEffect()
	{
		if (!this.BloodParticles.activeInHierarchy)
		{
			this.BloodParticles.SetActive(true);
		}
		this.BloodParticles.renderer.material.SetColor("_Color", Color.grey);
		this.BloodParticles.renderer.material.SetColor("_Emission", this.BloodColor);
		this.BloodParticles.renderer.material.SetColor("_SpecColor", Color.grey);
		this.BloodParticles.particleSystem.Play();
	}

	/// <summary>
	/// Same tinting on the floor blood object. Behaviour3 calls this on every frame of the final
	/// death.
	/// </summary>
	public virtual void DropFloorBlood()
	{
		if (!this.BloodFloor.activeInHierarchy)
		{
			this.BloodFloor.SetActive(true);
		}
		this.BloodFloor.renderer.material.SetColor("_Color", Color.grey);
		this.BloodFloor.renderer.material.SetColor("_Emission", this.BloodColor);
		this.BloodFloor.renderer.material.SetColor("_SpecColor", Color.grey);
		this.BloodParticles.particleSystem.Play();
	}

	/// <summary>
	/// Stored as the movement multiplier used by MoveToNextPosition.
	/// </summary>
	public virtual void SetSpecialSlow(float newSlowValue)
	{
		this._specialSlowModifier = newSlowValue;
	}

	/// <summary>
	/// Makes one attack when the cooldown has opened _canAttack. Otherwise, after a second has
	/// passed, it puts back the idle pose facing the target. Damage calls are dispatched by the
	/// target's tag and components.
	/// </summary>
	public virtual void AttackTarget()
	{
		if (_isDead)
		{
			return;
		}
		Vector3 targetDirection = Vector3.zero;
		if (_canAttack)
		{
			// This uses up the cooldown, since Update sets _canAttack again only after
			// _currentTime passes AttackDelay.
			_canAttack = false;
			_currentTime = 0f;
			// If the target is gone, has no healthControl or carries ThornsOfNature, the attack
			// ends so the behaviour can return to _lastInnerState.
			if (_monsterTarget != null && _monsterTarget.GetComponent(typeof(healthControl)) != null && !(bool)_monsterTarget.GetComponent(typeof(ThornsOfNature)))
			{
				_isAttacking = true;
				bool attacked = false;
				// attackFlags holds two facts: 1 for a scripted castle run, plus 2 when the cached
				// point is within AttackDistance. For example, _startAttacking with the target 5
				// units away and a range of 3 gives 1, while an in-range target gives 2 or 3.
				int attackFlags = 0;
				if (_startAttacking)
				{
					attackFlags = 1;
				}
				float targetDistance = Vector3.Distance(base.transform.position, _attackedCollider);
				if (!(targetDistance >= AttackDistance))
				{
					attackFlags += 2;
				}
				// The castle is hit when in range, or from any distance during a scripted run. The
				// hit also clears _startAttacking so the run ends here.
				if ((targetDistance < AttackDistance || _startAttacking) && _monsterTarget.tag == "castle")
				{
					attacked = true;
					// If setDamage returns false, the boss freezes. If GUIControl.LastMonster is
					// still null, a frozen copy of this object is also instantiated and stored
					// there.
					if (!((castleControl)this._monsterTarget.GetComponent(typeof(castleControl))).setDamage((float)this.Attack))
					{
						this.DontMove();
						if (GUIControl.LastMonster == null)
						{
							GameObject lastMonster = (GameObject)UnityEngine.Object.Instantiate(base.gameObject, base.transform.position, base.transform.rotation);
							((GrayOgreControl)lastMonster.GetComponent(typeof(GrayOgreControl))).DontMove();
							GUIControl.LastMonster = lastMonster;
						}
					}
					_attackFinished = true;
					_startAttacking = false;
				}
				else if (_monsterTarget.tag == "summon" && attackFlags > 1)
				{
					// Summons are measured again from the point ObjectsInLevel gives for this
					// orientation. If they are now out of range, the attack ends without damage.
					_attackedCollider = ObjectsInLevel.GetPositionFromObject(_monsterTarget, _orientation);
					targetDistance = Vector3.Distance(base.transform.position, _attackedCollider);
					if (!(targetDistance >= AttackDistance))
					{
						attacked = true;
						if ((bool)this._monsterTarget.GetComponent(typeof(SummonMonster)))
						{
							// If either summon kind's SetDamage returns false, attacking stops and
							// the latch is cleared so the next walk picks a new facing.
							if (!((SummonMonster)this._monsterTarget.GetComponent(typeof(SummonMonster))).SetDamage(Attack))
							{
								_isAttacking = false;
								_attackFinished = true;
								_animationChanged = false;
							}
						}
						else if ((bool)this._monsterTarget.GetComponent(typeof(DragonSummonControl)) && !((DragonSummonControl)this._monsterTarget.GetComponent(typeof(DragonSummonControl))).SetDamage(Attack))
						{
							_isAttacking = false;
							_attackFinished = true;
							_animationChanged = false;
						}
					}
					else
					{
						_attackFinished = true;
						_animationChanged = false;
					}
				}
				else if (attackFlags > 1)
				{
					// Any other in-range target is cast to BarricadeControl without a check.
					attacked = true;
					if (!((BarricadeControl)this._monsterTarget.GetComponent(typeof(BarricadeControl))).SetDamage((float)Attack))
					{
						_isAttacking = false;
						_attackFinished = true;
						_animationChanged = false;
					}
				}
				else if (attackFlags == 1)
				{
					// With only the scripted flag set and nothing in range, the attack ends
					// without a swing.
					_attackFinished = true;
				}
				// A swing faces the contact point and plays the attack grunt. With no swing, the
				// boss only turns idle toward it.
				if (attacked)
				{
					targetDirection = _attackedCollider - base.transform.position;
					this.AttackTowards(targetDirection);
					AudioSource.PlayClipAtPoint(this.AttackGrunt, base.transform.position);
				}
				else
				{
					targetDirection = _attackedCollider - base.transform.position;
					this.IdleToDirection(targetDirection);
				}
			}
			else
			{
				this._isAttacking = false;
				this._attackFinished = true;
			}
		}
		else if (!(_currentTime <= 1f) && _isAttacking)
		{
			// Between attacks, once more than a second has passed since the last swing, the attack
			// frames are replaced by the idle frame facing the target.
			targetDirection = _attackedCollider - base.transform.position;
			this.IdleToDirection(targetDirection);
		}
	}

	/// <summary>
	/// SetPosition and SetOrientation only overwrite the lane fields. They do not update
	/// MonsterPosition registration.
	/// </summary>
	public virtual void SetPosition(int newPosition)
	{
		this._position = newPosition;
	}

	public virtual void SetOrientation(string newOrientation)
	{
		this._orientation = newOrientation;
	}

	/// <summary>
	/// Routes the boss to the quadrant nearest the mouse. The click is converted to world space,
	/// snapped by LevelQuadrants and split into orientation and position, and the first waypoint is
	/// chosen at once.
	/// </summary>
	public virtual void SetMovement()
	{
		Vector3 clickWorldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		this._moveToFinal = LevelQuadrants.getClosestQuadrant(clickWorldPoint);
		this._destPosition = LevelQuadrants.getPosition(this._moveToFinal);
		this._destOrientation = LevelQuadrants.getOrientation(this._moveToFinal);
		this._startPosition = base.transform.position;
		this._animationChanged = false;
		this.UpdateMovement();
	}

	/// <summary>
	/// Picks the next waypoint toward _moveToFinal. It first steps around the ring at the current
	/// position until the orientation matches, then moves the position index one step toward
	/// _destPosition.
	/// </summary>
	public virtual void UpdateMovement()
	{
		// _orientation and _position change only through UpdateQuadrant or explicit assignment.
		// Just after a waypoint is reached they can still name the old quadrant, and the same
		// waypoint is then chosen again until they refresh.
		if (this._orientation != this._destOrientation)
		{
			string leftOrientation = this.GetCloseOrientation(_orientation, true);
			string rightOrientation = this.GetCloseOrientation(_orientation, false);
			Vector3 leftQuadrant = LevelQuadrants.getFromQuadrant(leftOrientation, _position);
			Vector3 rightQuadrant = LevelQuadrants.getFromQuadrant(rightOrientation, _position);
			float leftDistance = Vector3.Distance(leftQuadrant, _moveToFinal);
			float rightDistance = Vector3.Distance(rightQuadrant, _moveToFinal);
			// The left (counterclockwise) neighbour wins ties.
			if (!(leftDistance > rightDistance))
			{
				_moveTo = leftQuadrant;
			}
			else
			{
				_moveTo = rightQuadrant;
			}
		}
		else if (this._position != this._destPosition)
		{
			if (this._position > this._destPosition)
			{
				this._moveTo = LevelQuadrants.getFromQuadrant(this._orientation, this._position - 1);
			}
			else
			{
				this._moveTo = LevelQuadrants.getFromQuadrant(this._orientation, this._position + 1);
			}
		}
		else if (this._isDead)
		{
			// Only when dead and already at the goal's ring slot does the waypoint become
			// _moveToFinal itself. This lets a retreat reach the point from
			// GoOutOfReachFromQuadrant in one straight leg. A living boss at its goal keeps its
			// current _moveTo.
			this._moveTo = this._moveToFinal;
		}
	}

	/// <summary>
	/// Returns a fixed point at z -2 for each of the eight orientations, such as (0, 30) for N and
	/// (23, -23) for SE. Any other string gives Vector3.zero.
	/// </summary>
	public virtual Vector3 GoOutOfReachFromQuadrant()
	{
		Vector3 result = default(Vector3);
		if (this._orientation == "N")
		{
			result = new Vector3(0f, 30f, -2f);
		}
		else if (this._orientation == "NE")
		{
			result = new Vector3(23f, 23f, -2f);
		}
		else if (this._orientation == "E")
		{
			result = new Vector3(30f, 0f, -2f);
		}
		else if (this._orientation == "SE")
		{
			result = new Vector3(23f, -23f, -2f);
		}
		else if (this._orientation == "S")
		{
			result = new Vector3(0f, -30f, -2f);
		}
		else if (this._orientation == "SW")
		{
			result = new Vector3(-23f, -23f, -2f);
		}
		else if (this._orientation == "W")
		{
			result = new Vector3(-30f, 0f, -2f);
		}
		else if (this._orientation == "NW")
		{
			result = new Vector3(-23f, 30f, -2f);
		}
		return result;
	}

	/// <summary>
	/// Returns the ring neighbour. isLeft steps counterclockwise (N to NW, S to SE), otherwise the
	/// step is clockwise (N to NE). Unknown strings give N.
	/// </summary>
	public virtual string GetCloseOrientation(string theOrientation, bool isLeft)
	{
		return (!(theOrientation == "N")) ? ((!(theOrientation == "NE")) ? ((!(theOrientation == "E")) ? ((!(theOrientation == "SE")) ? ((!(theOrientation == "S")) ? ((!(theOrientation == "SW")) ? ((!(theOrientation == "W")) ? ((!(theOrientation == "NW")) ? "N" : ((!isLeft) ? "N" : "W")) : ((!isLeft) ? "NW" : "SW")) : ((!isLeft) ? "W" : "S")) : ((!isLeft) ? "SW" : "SE")) : ((!isLeft) ? "S" : "E")) : ((!isLeft) ? "SE" : "NE")) : ((!isLeft) ? "E" : "N")) : ((!isLeft) ? "NE" : "NW");
	}

	/// <summary>
	/// Picks the walk animation for a leg once, guarded by _animationChanged. The signs of x and y
	/// choose the quadrant, and ratio tests with 0.3 (0.25 in the first up-left test) choose the
	/// visible mesh, its frame range and the sign passed to changeMaterial.
	/// </summary>
	public virtual void TurnToDirection(Vector3 theDirection)
	{
		if (!_animationChanged)
		{
			int activeMesh = 0;
			if (!(theDirection.x < 0f) && !(theDirection.y < 0f))
			{
				// Examples in the up-right quadrant: (1, 10) gives 1 < 3, so mesh 2 with frames
				// 32-40. (10, 1) gives 3 > 1, so mesh 1 with frames 48-56. (5, 5) falls through to
				// mesh 2 with frames 8-16.
				if (!(theDirection.x >= theDirection.y * 0.3f))
				{
					activeMesh = 2;
					this._animation2.walkAnimationStart = 32;
					this._animation2.walkAnimationEnd = 40;
					this._animation2.changeMaterial(this._animation2.atlas2, 1);
				}
				else if (!(theDirection.x * 0.3f <= theDirection.y))
				{
					activeMesh = 1;
					this._animation1.walkAnimationStart = 48;
					this._animation1.walkAnimationEnd = 56;
					this._animation1.changeMaterial(this._animation1.atlas1, -1);
				}
				else
				{
					activeMesh = 2;
					this._animation2.walkAnimationStart = 8;
					this._animation2.walkAnimationEnd = 16;
					this._animation2.changeMaterial(this._animation2.atlas2, -1);
				}
			}
			else if (!(theDirection.x < 0f) && !(theDirection.y > 0f))
			{
				if (!(theDirection.x >= theDirection.y * -0.3f))
				{
					activeMesh = 1;
					this._animation1.walkAnimationStart = 0;
					this._animation1.walkAnimationEnd = 8;
					this._animation1.changeMaterial(this._animation1.atlas1, 1);
				}
				else if (!(theDirection.x * 0.3f <= theDirection.y * -1f))
				{
					activeMesh = 1;
					this._animation1.walkAnimationStart = 48;
					this._animation1.walkAnimationEnd = 56;
					this._animation1.changeMaterial(this._animation1.atlas1, -1);
				}
				else
				{
					activeMesh = 1;
					this._animation1.walkAnimationStart = 24;
					this._animation1.walkAnimationEnd = 32;
					this._animation1.changeMaterial(this._animation1.atlas1, -1);
				}
			}
			else if (!(theDirection.x > 0f) && !(theDirection.y > 0f))
			{
				if (!(theDirection.x * -1f >= theDirection.y * -0.3f))
				{
					activeMesh = 1;
					this._animation1.walkAnimationStart = 0;
					this._animation1.walkAnimationEnd = 8;
					this._animation1.changeMaterial(this._animation1.atlas1, 1);
				}
				else if (!(theDirection.x * -0.3f <= theDirection.y * -1f))
				{
					activeMesh = 1;
					this._animation1.walkAnimationStart = 48;
					this._animation1.walkAnimationEnd = 56;
					this._animation1.changeMaterial(this._animation1.atlas1, 1);
				}
				else
				{
					activeMesh = 1;
					this._animation1.walkAnimationStart = 24;
					this._animation1.walkAnimationEnd = 32;
					this._animation1.changeMaterial(this._animation1.atlas1, 1);
				}
			}
			else if (!(theDirection.x > 0f) && !(theDirection.y < 0f))
			{
				if (!(theDirection.x * -1f >= theDirection.y * 0.25f))
				{
					activeMesh = 2;
					this._animation2.walkAnimationStart = 32;
					this._animation2.walkAnimationEnd = 40;
					this._animation2.changeMaterial(this._animation2.atlas2, 1);
				}
				else if (!(theDirection.x * -0.3f <= theDirection.y))
				{
					activeMesh = 1;
					this._animation1.walkAnimationStart = 48;
					this._animation1.walkAnimationEnd = 56;
					this._animation1.changeMaterial(this._animation1.atlas1, 1);
				}
				else
				{
					activeMesh = 2;
					this._animation2.walkAnimationStart = 8;
					this._animation2.walkAnimationEnd = 16;
					this._animation2.changeMaterial(this._animation2.atlas2, 1);
				}
			}
			// Only one mesh renders at a time. The shown mesh gets animationLoop 1 and the hidden
			// one gets 0.
			if (activeMesh == 1)
			{
				if (!((Renderer)this.SummonMesh1.renderer).enabled)
				{
					((Renderer)this.SummonMesh1.renderer).enabled = true;
				}
				if (((Renderer)this.SummonMesh2.renderer).enabled)
				{
					((Renderer)this.SummonMesh2.renderer).enabled = false;
				}
				_animation1.animationLoop = 1;
				_animation2.animationLoop = 0;
			}
			else if (activeMesh == 2)
			{
				if (((Renderer)this.SummonMesh1.renderer).enabled)
				{
					((Renderer)this.SummonMesh1.renderer).enabled = false;
				}
				if (!((Renderer)this.SummonMesh2.renderer).enabled)
				{
					((Renderer)this.SummonMesh2.renderer).enabled = true;
				}
				_animation1.animationLoop = 0;
				_animation2.animationLoop = 1;
			}
			_animationChanged = true;
		}
	}

	/// <summary>
	/// Uses the same direction tests as TurnToDirection, but selects one-frame ranges just after
	/// each walk cycle, for example 56-57 after 48-56. There is no latch, so every call applies the
	/// pose again.
	/// </summary>
	public virtual void IdleToDirection(Vector3 theDirection)
	{
		int activeMesh = 0;
		if (!(theDirection.x < 0f) && !(theDirection.y < 0f))
		{
			if (!(theDirection.x >= theDirection.y * 0.3f))
			{
				activeMesh = 2;
				this._animation2.walkAnimationStart = 40;
				this._animation2.walkAnimationEnd = 41;
				this._animation2.changeMaterial(this._animation2.atlas2, 1);
			}
			else if (!(theDirection.x * 0.3f <= theDirection.y))
			{
				activeMesh = 1;
				this._animation1.walkAnimationStart = 56;
				this._animation1.walkAnimationEnd = 57;
				this._animation1.changeMaterial(this._animation1.atlas1, -1);
			}
			else
			{
				activeMesh = 2;
				this._animation2.walkAnimationStart = 16;
				this._animation2.walkAnimationEnd = 17;
				this._animation2.changeMaterial(this._animation2.atlas2, -1);
			}
		}
		else if (!(theDirection.x < 0f) && !(theDirection.y > 0f))
		{
			if (!(theDirection.x >= theDirection.y * -0.3f))
			{
				activeMesh = 1;
				this._animation1.walkAnimationStart = 8;
				this._animation1.walkAnimationEnd = 9;
				this._animation1.changeMaterial(this._animation1.atlas1, 1);
			}
			else if (!(theDirection.x * 0.3f <= theDirection.y * -1f))
			{
				activeMesh = 1;
				this._animation1.walkAnimationStart = 56;
				this._animation1.walkAnimationEnd = 57;
				this._animation1.changeMaterial(this._animation1.atlas1, -1);
			}
			else
			{
				activeMesh = 1;
				this._animation1.walkAnimationStart = 32;
				this._animation1.walkAnimationEnd = 33;
				this._animation1.changeMaterial(this._animation1.atlas1, -1);
			}
		}
		else if (!(theDirection.x > 0f) && !(theDirection.y > 0f))
		{
			if (!(theDirection.x * -1f >= theDirection.y * -0.3f))
			{
				activeMesh = 1;
				this._animation1.walkAnimationStart = 8;
				this._animation1.walkAnimationEnd = 9;
				this._animation1.changeMaterial(this._animation1.atlas1, 1);
			}
			else if (!(theDirection.x * -0.3f <= theDirection.y * -1f))
			{
				activeMesh = 1;
				this._animation1.walkAnimationStart = 56;
				this._animation1.walkAnimationEnd = 57;
				this._animation1.changeMaterial(this._animation1.atlas1, 1);
			}
			else
			{
				activeMesh = 1;
				this._animation1.walkAnimationStart = 32;
				this._animation1.walkAnimationEnd = 33;
				this._animation1.changeMaterial(this._animation1.atlas1, 1);
			}
		}
		else if (!(theDirection.x > 0f) && !(theDirection.y < 0f))
		{
			if (!(theDirection.x * -1f >= theDirection.y * 0.25f))
			{
				activeMesh = 2;
				this._animation2.walkAnimationStart = 40;
				this._animation2.walkAnimationEnd = 41;
				this._animation2.changeMaterial(this._animation2.atlas2, 1);
			}
			else if (!(theDirection.x * -0.3f <= theDirection.y))
			{
				activeMesh = 1;
				this._animation1.walkAnimationStart = 56;
				this._animation1.walkAnimationEnd = 57;
				this._animation1.changeMaterial(this._animation1.atlas1, 1);
			}
			else
			{
				activeMesh = 2;
				this._animation2.walkAnimationStart = 16;
				this._animation2.walkAnimationEnd = 17;
				this._animation2.changeMaterial(this._animation2.atlas2, 1);
			}
		}
		if (activeMesh == 1)
		{
			if (!((Renderer)this.SummonMesh1.renderer).enabled)
			{
				((Renderer)this.SummonMesh1.renderer).enabled = true;
			}
			if (((Renderer)this.SummonMesh2.renderer).enabled)
			{
				((Renderer)this.SummonMesh2.renderer).enabled = false;
			}
			_animation1.animationLoop = 1;
			_animation2.animationLoop = 0;
		}
		else if (activeMesh == 2)
		{
			if (((Renderer)this.SummonMesh1.renderer).enabled)
			{
				((Renderer)this.SummonMesh1.renderer).enabled = false;
			}
			if (!((Renderer)this.SummonMesh2.renderer).enabled)
			{
				((Renderer)this.SummonMesh2.renderer).enabled = true;
			}
			_animation1.animationLoop = 0;
			_animation2.animationLoop = 1;
		}
	}

	/// <summary>
	/// Uses the same direction tests again, selecting eight-frame attack ranges and writing the
	/// matching compass label to _justAttackedTo.
	/// </summary>
	public virtual void AttackTowards(Vector3 theDirection)
	{
		int activeMesh = 0;
		if (!(theDirection.x < 0f) && !(theDirection.y < 0f))
		{
			if (!(theDirection.x >= theDirection.y * 0.3f))
			{
				activeMesh = 2;
				this._justAttackedTo = "S";
				this._animation2.walkAnimationStart = 40;
				this._animation2.walkAnimationEnd = 48;
				this._animation2.changeMaterial(this._animation2.atlas2, 1);
			}
			else if (!(theDirection.x * 0.3f <= theDirection.y))
			{
				activeMesh = 1;
				this._justAttackedTo = "W";
				this._animation1.walkAnimationStart = 56;
				this._animation1.walkAnimationEnd = 64;
				this._animation1.changeMaterial(this._animation1.atlas1, -1);
			}
			else
			{
				activeMesh = 2;
				this._justAttackedTo = "SW";
				this._animation2.walkAnimationStart = 16;
				this._animation2.walkAnimationEnd = 24;
				this._animation2.changeMaterial(this._animation2.atlas2, -1);
			}
		}
		else if (!(theDirection.x < 0f) && !(theDirection.y > 0f))
		{
			if (!(theDirection.x >= theDirection.y * -0.3f))
			{
				activeMesh = 1;
				this._justAttackedTo = "N";
				this._animation1.walkAnimationStart = 8;
				this._animation1.walkAnimationEnd = 16;
				this._animation1.changeMaterial(this._animation1.atlas1, 1);
			}
			else if (!(theDirection.x * 0.3f <= theDirection.y * -1f))
			{
				activeMesh = 1;
				this._justAttackedTo = "W";
				this._animation1.walkAnimationStart = 56;
				this._animation1.walkAnimationEnd = 64;
				this._animation1.changeMaterial(this._animation1.atlas1, -1);
			}
			else
			{
				activeMesh = 1;
				this._justAttackedTo = "NW";
				this._animation1.walkAnimationStart = 32;
				this._animation1.walkAnimationEnd = 40;
				this._animation1.changeMaterial(this._animation1.atlas1, -1);
			}
		}
		else if (!(theDirection.x > 0f) && !(theDirection.y > 0f))
		{
			if (!(theDirection.x * -1f >= theDirection.y * -0.3f))
			{
				activeMesh = 1;
				this._justAttackedTo = "N";
				this._animation1.walkAnimationStart = 8;
				this._animation1.walkAnimationEnd = 16;
				this._animation1.changeMaterial(this._animation1.atlas1, 1);
			}
			else if (!(theDirection.x * -0.3f <= theDirection.y * -1f))
			{
				activeMesh = 1;
				this._justAttackedTo = "W";
				this._animation1.walkAnimationStart = 56;
				this._animation1.walkAnimationEnd = 64;
				this._animation1.changeMaterial(this._animation1.atlas1, 1);
			}
			else
			{
				activeMesh = 1;
				this._justAttackedTo = "NW";
				this._animation1.walkAnimationStart = 32;
				this._animation1.walkAnimationEnd = 40;
				this._animation1.changeMaterial(this._animation1.atlas1, 1);
			}
		}
		else if (!(theDirection.x > 0f) && !(theDirection.y < 0f))
		{
			if (!(theDirection.x * -1f >= theDirection.y * 0.25f))
			{
				activeMesh = 2;
				this._justAttackedTo = "S";
				this._animation2.walkAnimationStart = 40;
				this._animation2.walkAnimationEnd = 48;
				this._animation2.changeMaterial(this._animation2.atlas2, 1);
			}
			else if (!(theDirection.x * -0.3f <= theDirection.y))
			{
				activeMesh = 1;
				this._justAttackedTo = "W";
				this._animation1.walkAnimationStart = 56;
				this._animation1.walkAnimationEnd = 64;
				this._animation1.changeMaterial(this._animation1.atlas1, 1);
			}
			else
			{
				activeMesh = 2;
				this._justAttackedTo = "SW";
				this._animation2.walkAnimationStart = 16;
				this._animation2.walkAnimationEnd = 24;
				this._animation2.changeMaterial(this._animation2.atlas2, 1);
			}
		}
		if (activeMesh == 1)
		{
			if (!((Renderer)this.SummonMesh1.renderer).enabled)
			{
				((Renderer)this.SummonMesh1.renderer).enabled = true;
			}
			if (((Renderer)this.SummonMesh2.renderer).enabled)
			{
				((Renderer)this.SummonMesh2.renderer).enabled = false;
			}
			_animation1.animationLoop = 1;
			_animation2.animationLoop = 0;
		}
		else if (activeMesh == 2)
		{
			if (((Renderer)this.SummonMesh1.renderer).enabled)
			{
				((Renderer)this.SummonMesh1.renderer).enabled = false;
			}
			if (!((Renderer)this.SummonMesh2.renderer).enabled)
			{
				((Renderer)this.SummonMesh2.renderer).enabled = true;
			}
			_animation1.animationLoop = 0;
			_animation2.animationLoop = 1;
		}
	}

	/// <summary>
	/// Moves toward the waypoint at Speed times _specialSlowModifier units per second. The facing
	/// comes from the whole leg, _startPosition to _moveTo, not from the remaining gap.
	/// </summary>
	public virtual void MoveToNextPosition()
	{
		Vector3 moveDirection = _moveTo - _startPosition;
		TurnToDirection(moveDirection);
		base.transform.position = Vector3.MoveTowards(base.transform.position, _moveTo, Time.deltaTime * Speed * this._specialSlowModifier);
		// This equality is reached because MoveTowards returns the target itself once a step
		// covers the remaining distance. Arrival starts the next leg and clears the latch so the
		// facing is picked again.
		if (base.transform.position == _moveTo)
		{
			_startPosition = _moveTo;
			UpdateMovement();
			_animationChanged = false;
		}
	}

	/// <summary>
	/// Sets up phase one and is called from Start. The boss starts at N position 3 heading to N
	/// position 1, with State1 stats and both meshes on. The health bars stay hidden until the
	/// first hit, and the blood objects are off.
	/// </summary>
	public virtual void SetStartValues()
	{
		this._specialSlowModifier = 1f;
		_orientation = "N";
		_position = 3;
		_startPosition = base.transform.position;
		_moveToFinal = LevelQuadrants.getFromQuadrant("N", 1);
		_moveTo = LevelQuadrants.getFromQuadrant("N", 3);
		_destPosition = 1;
		_destOrientation = "N";
		_hp = this.State1.HealthPoints;
		_bossState = 1;
		_innerState = 0;
		Attack = this.State1.AttackValue;
		AttackDelay = this.State1.AttackDelay;
		AttackDistance = this.State1.AttackRange;
		Speed = this.State1.Speed;
		_isDead = false;
		_respawnTimer = 0f;
		// The animation components are fetched here, so every method that uses _animation1 or
		// _animation2 depends on Start having run.
		_animation1 = (animationControl)this.SummonMesh1.GetComponent(typeof(animationControl));
		_animation2 = (animationControl)this.SummonMesh2.GetComponent(typeof(animationControl));
		_animation1.walkAnimationStart = 0;
		_animation1.walkAnimationEnd = 8;
		_animation2.walkAnimationStart = 0;
		_animation2.walkAnimationEnd = 8;
		_animation1.changeMaterial(_animation1.atlas1, 1);
		_animation2.changeMaterial(_animation2.atlas2, 1);
		_animation1.animationLoop = 1;
		_animation2.animationLoop = 1;
		if (!((Renderer)this.SummonMesh1.renderer).enabled)
		{
			((Renderer)this.SummonMesh1.renderer).enabled = true;
		}
		if (!((Renderer)this.SummonMesh2.renderer).enabled)
		{
			((Renderer)this.SummonMesh2.renderer).enabled = true;
		}
		// Each mesh's x scale is set equal to its y scale.
		float mesh1ScaleY = this.SummonMesh1.transform.localScale.y;
		Vector3 mesh1Scale = this.SummonMesh1.transform.localScale;
		mesh1Scale.x = mesh1ScaleY;
		this.SummonMesh1.transform.localScale = mesh1Scale;
		float mesh2ScaleY = this.SummonMesh2.transform.localScale.y;
		Vector3 mesh2Scale = this.SummonMesh2.transform.localScale;
		mesh2Scale.x = mesh2ScaleY;
		this.SummonMesh2.transform.localScale = mesh2Scale;
		// The red bar sits half a mesh height up and 1.8 to the left. The green bar is copied to
		// its world position and moved 0.2 lower in z.
		float redBarY = this.SummonMesh1.transform.localScale.y / 2f;
		Vector3 localPosition = this.RedBar.transform.localPosition;
		localPosition.y = redBarY;
		this.RedBar.transform.localPosition = localPosition;
		float redBarX = -1.8f;
		Vector3 localPosition2 = this.RedBar.transform.localPosition;
		localPosition2.x = redBarX;
		this.RedBar.transform.localPosition = localPosition2;
		this.GreenBar.position = this.RedBar.transform.position;
		float greenBarZ = this.GreenBar.position.z - 0.2f;
		Vector3 position = this.GreenBar.position;
		position.z = greenBarZ;
		this.GreenBar.position = position;
		if (this.RedBar.activeInHierarchy)
		{
			this.RedBar.SetActive(false);
		}
		if (((Component)this.GreenBar).gameObject.activeInHierarchy)
		{
			((Component)GreenBar).gameObject.SetActive(false);
		}
		this.BloodFloor.SetActive(false);
		this.BloodParticles.SetActive(false);
		_justSpawned = true;
		_wasDead = false;
	}

	/// <summary>
	/// Sets up phase two when phase one's fade-out ends. The boss is parked at (0, 30, -2), which
	/// is GoOutOfReachFromQuadrant's point for N, and takes State2 stats. One State2.MonsterToSpawn
	/// is placed at position 3 of every ForestQuadrants entry. _orientation and _position keep
	/// their phase-one values.
	/// </summary>
	public virtual void SetSecondValues()
	{
		base.transform.position = new Vector3(0f, 30f, -2f);
		this._destPosition = 2;
		_hp = this.State2.HealthPoints;
		_bossState = 2;
		_innerState = 0;
		Attack = this.State2.AttackValue;
		AttackDelay = this.State2.AttackDelay;
		AttackDistance = this.State2.AttackRange;
		Speed = this.State2.Speed;
		_isDead = false;
		_respawnTimer = 0f;
		if (this.RedBar.activeInHierarchy)
		{
			this.RedBar.SetActive(false);
		}
		if (((Component)this.GreenBar).gameObject.activeInHierarchy)
		{
			((Component)GreenBar).gameObject.SetActive(false);
		}
		_justSpawned = true;
		_wasDead = false;
		MonsterPosition.DropRawMonster(base.gameObject, _orientation, _position);
		this.DropParticleEffect();
		this._monsterToSpawn = this.State2.MonsterToSpawn;
		// The list is filled index by index with ForestQuadrants, so survivors can later be
		// located.
		this._monstersList = new GameObject[this.ForestQuadrants.Length];
		for (int i = 0; i < this.ForestQuadrants.Length; i++)
		{
			string theQuadrant = this.ForestQuadrants[i];
			this._monstersList[i] = this.SpawnMonstersInForest(this._monsterToSpawn, theQuadrant);
		}
	}

	/// <summary>
	/// Sets up phase three after phase two's fade-out. The boss is placed at N's out-of-reach point
	/// with waypoint N3 and goal N2, the shield goes up, State3 stats load, a first wave size is
	/// rolled, and every rotting patch from phase two is destroyed.
	/// </summary>
	public virtual void SetThirdValues()
	{
		_orientation = "N";
		_position = 3;
		base.transform.position = this.GoOutOfReachFromQuadrant();
		_startPosition = base.transform.position;
		_moveToFinal = LevelQuadrants.getFromQuadrant("N", 2);
		_moveTo = LevelQuadrants.getFromQuadrant("N", 3);
		_destPosition = 2;
		_destOrientation = "N";
		_hp = this.State3.HealthPoints;
		_bossState = 3;
		_innerState = 0;
		Attack = this.State3.AttackValue;
		AttackDelay = this.State3.AttackDelay;
		AttackDistance = this.State3.AttackRange;
		Speed = this.State3.Speed;
		_isDead = false;
		_respawnTimer = 0f;
		if (this.RedBar.activeInHierarchy)
		{
			this.RedBar.SetActive(false);
		}
		if (((Component)this.GreenBar).gameObject.activeInHierarchy)
		{
			((Component)GreenBar).gameObject.SetActive(false);
		}
		_justSpawned = true;
		_wasDead = false;
		MonsterPosition.DropRawMonster(base.gameObject, _orientation, _position);
		this.ActivateShield();
		this.DropParticleEffect();
		this._monsterToSpawn = this.State3.MonsterToSpawn;
		this._monstersList = new GameObject[this.State3.MaxMinions];
		SetLastSpawnValues();
		this.DropRottingQuadrants();
	}

	/// <summary>
	/// Draws one of the eight orientations. A draw equal to the current one is moved one step
	/// clockwise, so for any of the eight values the current orientation never comes back. From E,
	/// draws 2 and 3 both give SE, making SE twice as likely.
	/// </summary>
	public virtual string RandomNewOrientation()
	{
		int randomIndex = UnityEngine.Random.Range(0, 8);
		string result = "N";
		if (randomIndex == 0)
		{
			result = "N";
			if (_orientation == "N")
			{
				result = "NE";
			}
		}
		else if (randomIndex == 1)
		{
			result = "NE";
			if (_orientation == "NE")
			{
				result = "E";
			}
		}
		else if (randomIndex == 2)
		{
			result = "E";
			if (_orientation == "E")
			{
				result = "SE";
			}
		}
		else if (randomIndex == 3)
		{
			result = "SE";
			if (_orientation == "SE")
			{
				result = "S";
			}
		}
		else if (randomIndex == 4)
		{
			result = "S";
			if (_orientation == "S")
			{
				result = "SW";
			}
		}
		else if (randomIndex == 5)
		{
			result = "SW";
			if (_orientation == "SW")
			{
				result = "W";
			}
		}
		else if (randomIndex == 6)
		{
			result = "W";
			if (_orientation == "W")
			{
				result = "NW";
			}
		}
		else if (randomIndex == 7)
		{
			result = "NW";
			if (_orientation == "NW")
			{
				result = "N";
			}
		}
		return result;
	}

	/// <summary>
	/// Cycles N, E, S, W and back to N. A diagonal or any other value gives null.
	/// </summary>
	public virtual string ClockWiseNextCardinalPoint()
	{
		string result = null;
		if (this._orientation == "N")
		{
			result = "E";
		}
		else if (this._orientation == "E")
		{
			result = "S";
		}
		else if (this._orientation == "S")
		{
			result = "W";
		}
		else if (this._orientation == "W")
		{
			result = "N";
		}
		return result;
	}

	/// <summary>
	/// A coin flip between the two ring neighbours, using the same mapping as NextOrientation.
	/// Unknown orientations give null.
	/// </summary>
	public virtual string RandomNextOrientation(string theOrientation)
	{
		int randomChoice = UnityEngine.Random.Range(0, 2);
		bool turnLeft = default(bool);
		string result = null;
		if (randomChoice == 0)
		{
			turnLeft = true;
		}
		else
		{
			turnLeft = false;
		}
		if (theOrientation == "N")
		{
			if (turnLeft)
			{
				result = "NW";
			}
			else
			{
				result = "NE";
			}
		}
		else if (theOrientation == "NE")
		{
			if (turnLeft)
			{
				result = "N";
			}
			else
			{
				result = "E";
			}
		}
		else if (theOrientation == "E")
		{
			if (turnLeft)
			{
				result = "NE";
			}
			else
			{
				result = "SE";
			}
		}
		else if (theOrientation == "SE")
		{
			if (turnLeft)
			{
				result = "E";
			}
			else
			{
				result = "S";
			}
		}
		else if (theOrientation == "S")
		{
			if (turnLeft)
			{
				result = "SE";
			}
			else
			{
				result = "SW";
			}
		}
		else if (theOrientation == "SW")
		{
			if (turnLeft)
			{
				result = "S";
			}
			else
			{
				result = "W";
			}
		}
		else if (theOrientation == "W")
		{
			if (turnLeft)
			{
				result = "SW";
			}
			else
			{
				result = "NW";
			}
		}
		else if (theOrientation == "NW")
		{
			if (turnLeft)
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

	/// <summary>
	/// Same neighbours as GetCloseOrientation, but an unrecognised orientation returns null instead
	/// of N.
	/// </summary>
	public virtual string NextOrientation(string theOrientation, bool isLeft)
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
		else if (theOrientation == "NE")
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
		else if (theOrientation == "E")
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
		else if (theOrientation == "SE")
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
		else if (theOrientation == "S")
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
		else if (theOrientation == "SW")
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
		else if (theOrientation == "W")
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
		else if (theOrientation == "NW")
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

	/// <summary>
	/// Chooses death frames for the current orientation and sets the shown mesh's animationLoop to
	/// 3 and the other's to 0. Any other orientation string leaves both meshes unchanged.
	/// </summary>
	public virtual void DieAnimation()
	{
		int activeMesh = default(int);
		if (_orientation == "N")
		{
			activeMesh = 1;
			this._animation1.dieAnimationStart = 16;
			this._animation1.dieAnimationEnd = 24;
			this._animation1.changeMaterial(this._animation1.atlas1, 1);
		}
		else if (_orientation == "NE")
		{
			activeMesh = 1;
			this._animation1.dieAnimationStart = 40;
			this._animation1.dieAnimationEnd = 48;
			this._animation1.changeMaterial(this._animation1.atlas1, 1);
		}
		else if (_orientation == "E")
		{
			activeMesh = 2;
			this._animation2.dieAnimationStart = 0;
			this._animation2.dieAnimationEnd = 8;
			this._animation2.changeMaterial(this._animation2.atlas2, 1);
		}
		else if (_orientation == "SE")
		{
			activeMesh = 2;
			this._animation2.dieAnimationStart = 24;
			this._animation2.dieAnimationEnd = 32;
			this._animation2.changeMaterial(this._animation2.atlas2, 1);
		}
		else if (_orientation == "S")
		{
			activeMesh = 2;
			this._animation2.dieAnimationStart = 48;
			this._animation2.dieAnimationEnd = 56;
			this._animation2.changeMaterial(this._animation2.atlas2, 1);
		}
		else if (_orientation == "SW")
		{
			activeMesh = 2;
			this._animation2.dieAnimationStart = 24;
			this._animation2.dieAnimationEnd = 32;
			this._animation2.changeMaterial(this._animation2.atlas2, -1);
		}
		else if (_orientation == "W")
		{
			activeMesh = 2;
			this._animation2.dieAnimationStart = 0;
			this._animation2.dieAnimationEnd = 8;
			this._animation2.changeMaterial(this._animation2.atlas2, -1);
		}
		else if (_orientation == "NW")
		{
			activeMesh = 1;
			this._animation1.dieAnimationStart = 40;
			this._animation1.dieAnimationEnd = 48;
			this._animation1.changeMaterial(this._animation1.atlas1, -1);
		}
		if (activeMesh == 1)
		{
			if (!((Renderer)this.SummonMesh1.renderer).enabled)
			{
				((Renderer)this.SummonMesh1.renderer).enabled = true;
			}
			if (((Renderer)this.SummonMesh2.renderer).enabled)
			{
				((Renderer)this.SummonMesh2.renderer).enabled = false;
			}
			_animation1.animationLoop = 3;
			_animation2.animationLoop = 0;
		}
		else if (activeMesh == 2)
		{
			if (((Renderer)this.SummonMesh1.renderer).enabled)
			{
				((Renderer)this.SummonMesh1.renderer).enabled = false;
			}
			if (!((Renderer)this.SummonMesh2.renderer).enabled)
			{
				((Renderer)this.SummonMesh2.renderer).enabled = true;
			}
			_animation1.animationLoop = 0;
			_animation2.animationLoop = 3;
		}
	}

	/// <summary>
	/// Snaps to the nearest quadrant and refreshes _orientation and _position from it. While alive,
	/// each change sits between DropRawMonster for the old slot and AddRawMonster for the new one,
	/// so MonsterPosition follows the boss. While dead, only the fields change. A living boss then
	/// searches for a target.
	/// </summary>
	public virtual void UpdateQuadrant()
	{
		Vector3 closestQuadrant = LevelQuadrants.getClosestQuadrant(base.transform.position);
		string orientation = LevelQuadrants.getOrientation(closestQuadrant);
		int position = LevelQuadrants.getPosition(closestQuadrant);
		if (orientation != _orientation)
		{
			if (!_isDead)
			{
				MonsterPosition.DropRawMonster(base.gameObject, _orientation, _position);
				_orientation = orientation;
				MonsterPosition.AddRawMonster(base.gameObject, _orientation, _position);
			}
			else
			{
				_orientation = orientation;
			}
		}
		if (!RuntimeServices.EqualityOperator(position, base.transform.position))
		{
			if (!_isDead)
			{
				MonsterPosition.DropRawMonster(base.gameObject, _orientation, _position);
				_position = position;
				MonsterPosition.AddRawMonster(base.gameObject, _orientation, _position);
			}
			else
			{
				_position = position;
			}
		}
		if (!_isDead)
		{
			FindObjectsToAttack();
		}
	}

	/// <summary>
	/// Applies a hit. Damage is scaled by _lightMultiplier when that is positive, then subtracted
	/// from the integer HP with truncation, so 100 minus 12.7 leaves 87. Both animations get colour
	/// 2, the colour timer starts and blood sprays. Hits arriving at 0 HP or below are ignored.
	/// </summary>
	public virtual void SetDamage(float damage)
	{
		if (!(this._lightMultiplier <= 0f))
		{
			damage *= this._lightMultiplier;
		}
		if (_hp > 0)
		{
			_hp = (int)((float)_hp - damage);
			_animation1.changeColor(2);
			_animation2.changeColor(2);
			_colorTimer = Time.deltaTime;
			this.MakeBloodEffect();
			// In phase three, once the running damage total passes 30% of State3.HealthPoints, the
			// shield goes up and wave state 2 is forced. With 1000 HP this happens on any total
			// above 300, and the counter restarts at 0.
			if (_bossState == 3)
			{
				_damageCounter = (int)((float)this._damageCounter + damage);
				if (!(_damageCounter <= (float)this.State3.HealthPoints * 0.3f))
				{
					_damageCounter = 0;
					this.ActivateShield();
					_shieldTimeCounter = 0f;
					_innerState = 2;
				}
			}
			// Death resets _innerState to 0 so each behaviour starts its death sequence at the
			// first step, and removes the boss from MonsterPosition.
			if (_hp <= 0)
			{
				_respawnTimer = 0f;
				_isDead = true;
				_isAttacking = false;
				_innerState = 0;
				MonsterPosition.DropRawMonster(base.gameObject, _orientation, _position);
				// Phases one and two redraw the bar at its floor value, while phase three hides
				// the green bar.
				if (_bossState != 3)
				{
					changeSizeBarHP();
				}
				else if (((Component)GreenBar).gameObject.activeInHierarchy)
				{
					((Component)GreenBar).gameObject.SetActive(false);
				}
			}
			else
			{
				changeSizeBarHP();
			}
		}
	}

	/// <summary>
	/// The green bar's width is half the HP fraction, so full health gives 0.5 and 600 of 1200
	/// gives 0.25. HP at or below 0 is drawn as 10, and an unknown phase gives width 0. The first
	/// call shows both bars.
	/// </summary>
	public virtual void changeSizeBarHP()
	{
		float x = 0f;
		float currentHp = _hp;
		float maxHp = default(float);
		if (!(currentHp > 0f))
		{
			currentHp = 10f;
		}
		if (_bossState == 1)
		{
			maxHp = this.State1.HealthPoints;
			x = currentHp / maxHp * 0.5f;
		}
		else if (_bossState == 2)
		{
			maxHp = this.State2.HealthPoints;
			x = currentHp / maxHp * 0.5f;
		}
		else if (_bossState == 3)
		{
			maxHp = this.State3.HealthPoints;
			x = currentHp / maxHp * 0.5f;
		}
		if (!this.RedBar.activeInHierarchy)
		{
			this.RedBar.SetActive(true);
			((Component)GreenBar).gameObject.SetActive(true);
		}
		GreenBar.localScale = new Vector3(x, 1f, 0.5f);
	}

	/// <summary>
	/// Looks only along the current orientation. The nearest object there becomes the target if it
	/// is within AttackDistance, and its contact point is cached for AttackTarget.
	/// </summary>
	public virtual void FindObjectsToAttack()
	{
		GameObject rawClosestObjectFrom = ObjectsInLevel.GetRawClosestObjectFrom(base.transform.position, _orientation);
		float distanceFromObject = ObjectsInLevel.GetDistanceFromObject(base.transform.position, rawClosestObjectFrom, _orientation);
		if (!(distanceFromObject > AttackDistance))
		{
			SetTargetToAttack(rawClosestObjectFrom);
			_attackedCollider = ObjectsInLevel.GetPositionFromObject(rawClosestObjectFrom, _orientation);
		}
	}

	/// <summary>
	/// Aims at the castle no matter how far away it is, using its contact point for the current
	/// orientation.
	/// </summary>
	public virtual void TargetTheCastle()
	{
		GameObject castle = ObjectsInLevel.GetCastle();
		SetTargetToAttack(castle);
		_attackedCollider = ObjectsInLevel.GetPositionFromObject(castle, _orientation);
	}

	/// <summary>
	/// Accepting a target switches _innerState to 5 immediately, whatever the behaviour was doing.
	/// Dead bosses, null targets and ThornsOfNature objects are refused.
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
	/// Marks the level as ended and won, and decrements the monster count.
	/// </summary>
	public virtual void MonsterDying()
	{
		ManageLevel.monstersInLevel--;
		ManageLevel.isGameEnded = true;
		ManageLevel.isGameWon = true;
	}

	/// <summary>
	/// Instantiates a minion at position 3 of the given quadrant. Its monsterControl data receives
	/// that position and origin and monsterState 1, a position update is forced, its FadeColors
	/// gets a time of 1, and it is registered in MonsterPosition. The object is returned for
	/// callers that keep it.
	/// </summary>
	public virtual GameObject SpawnMonstersInForest(GameObject monsterToSpawn, string theQuadrant)
	{
		GameObject spawnedMonster = null;
		Vector3 fromQuadrant = LevelQuadrants.getFromQuadrant(theQuadrant, 3);
		spawnedMonster = (GameObject)UnityEngine.Object.Instantiate(monsterToSpawn, fromQuadrant, monsterToSpawn.transform.rotation);
		((monsterControl)spawnedMonster.GetComponent(typeof(monsterControl))).monsterData.setPosition(3);
		((monsterControl)spawnedMonster.GetComponent(typeof(monsterControl))).monsterData.setOrigin(theQuadrant);
		((monsterControl)spawnedMonster.GetComponent(typeof(monsterControl))).monsterData.monsterState = 1;
		((monsterControl)spawnedMonster.GetComponent(typeof(monsterControl))).ForcePositionUpdate();
		((FadeColors)spawnedMonster.GetComponentInChildren(typeof(FadeColors))).ChangeTime(1f);
		MonsterPosition.AddRawMonster(spawnedMonster, theQuadrant, 3);
		return spawnedMonster;
	}

	/// <summary>
	/// Returns the orientation of the last living minion in list order. Destroyed entries compare
	/// equal to null and are skipped. With none alive the result is N.
	/// </summary>
	public virtual string GetLastMonsterOrientation()
	{
		string result = null;
		Vector3 monsterQuadrant = default(Vector3);
		for (int i = 0; i < _monstersList.Length; i++)
		{
			if (_monstersList[i] != null && !(((monsterControl)_monstersList[i].GetComponent(typeof(monsterControl))).GetHP() <= 0f))
			{
				monsterQuadrant = LevelQuadrants.getClosestQuadrant(_monstersList[i].transform.position);
				result = LevelQuadrants.getOrientation(monsterQuadrant);
			}
		}
		if (result == string.Empty || result == null)
		{
			result = "N";
		}
		return result;
	}

	/// <summary>
	/// Marks the boss's current quadrant centre with a rotting patch, keeping at most three
	/// patches.
	/// </summary>
	public virtual void CastRottingOnQuadrant()
	{
		Vector3 fromQuadrant = LevelQuadrants.getFromQuadrant(_orientation, _position);
		bool needsRotting = true;
		int rottingIndex = default(int);
		rottingIndex = 0;
		while (rottingIndex < 3)
		{
			// If a slot already holds a patch at exactly this centre, nothing is spawned. Without
			// this check, calls made while walking would stack patches every frame.
			if (!(this._rottingObjects[rottingIndex] != null) || !(_rottingObjects[rottingIndex].transform.position == fromQuadrant))
			{
				rottingIndex++;
				continue;
			}
			needsRotting = false;
			break;
		}
		if (needsRotting)
		{
			// The oldest patch, in slot 2, is destroyed and the others shift down. After visiting
			// A, B, C and D, the slots hold D, C and B.
			if (_rottingObjects[2] != null)
			{
				UnityEngine.Object.Destroy(_rottingObjects[2]);
			}
			_rottingObjects[2] = _rottingObjects[1];
			_rottingObjects[1] = _rottingObjects[0];
			_rottingObjects[0] = (GameObject)UnityEngine.Object.Instantiate(this.State2.RottenParticles, fromQuadrant, this.State2.RottenParticles.transform.rotation);
		}
	}

	/// <summary>
	/// Destroys all three rotting patches, for example when phase three begins.
	/// </summary>
	public virtual void DropRottingQuadrants()
	{
		if (_rottingObjects[0] != null)
		{
			UnityEngine.Object.Destroy(_rottingObjects[0]);
		}
		if (_rottingObjects[1] != null)
		{
			UnityEngine.Object.Destroy(_rottingObjects[1]);
		}
		if (_rottingObjects[2] != null)
		{
			UnityEngine.Object.Destroy(_rottingObjects[2]);
		}
	}

	/// <summary>
	/// Rolls the wave size for the current phase. Integer Random.Range excludes its maximum, so the
	/// +1 makes MaxMinions reachable: a minimum of 2 and maximum of 4 gives 2, 3 or 4.
	/// </summary>
	public virtual void SetLastSpawnValues()
	{
		if (_bossState == 1)
		{
			this._setToSpawn = UnityEngine.Random.Range(this.State1.MinMinions, this.State1.MaxMinions + 1);
		}
		if (_bossState == 2)
		{
			this._setToSpawn = UnityEngine.Random.Range(this.State2.MinMinions, this.State2.MaxMinions + 1);
		}
		else if (_bossState == 3)
		{
			this._setToSpawn = UnityEngine.Random.Range(this.State3.MinMinions, this.State3.MaxMinions + 1);
		}
	}

	/// <summary>
	/// Rolls the seconds until the next spawn, adding 1 to the upper bound. Phase three reads the
	/// EveryMin and EveryMax fields instead.
	/// </summary>
	public virtual void SetNextSpawnTime()
	{
		if (_bossState == 1)
		{
			this._secondToSpawn = UnityEngine.Random.Range(this.State1.MinEverySeconds, this.State1.MaxEverySeconds + 1);
		}
		else if (_bossState == 2)
		{
			this._secondToSpawn = UnityEngine.Random.Range(this.State2.MinEverySeconds, this.State2.MaxEverySeconds + 1);
		}
		else if (_bossState == 3)
		{
			this._secondToSpawn = UnityEngine.Random.Range(this.State3.EveryMinSeconds, this.State3.EveryMaxSeconds + 1);
		}
	}

	/// <summary>
	/// Spawns one wave into the forest quadrants and returns true once the wave is complete. Phase
	/// three uses the return value to change state.
	/// </summary>
	public virtual bool LastSpawnControl()
	{
		bool result = false;
		_spawnTimer += Time.deltaTime;
		Debug.Log((object)(string.Concat("Spawn timer is: ", _spawnTimer) + " out of: " + _secondToSpawn + ", and the counter is: " + _spawnCounter + ", out of: " + this._setToSpawn));
		// Each time _spawnTimer passes the rolled delay, one spawn happens and the timer restarts.
		// Spawns rotate through ForestQuadrants via _lastUsedIndex.
		if (_spawnCounter < this._setToSpawn && !(_spawnTimer <= (float)this._secondToSpawn))
		{
			_spawnCounter++;
			_spawnTimer = 0f;
			this.SetNextSpawnTime();
			string theQuadrant = this.ForestQuadrants[this._lastUsedIndex];
			this.SpawnMonstersInForest(this._monsterToSpawn, theQuadrant);
			_lastUsedIndex++;
			if (_lastUsedIndex == this.ForestQuadrants.Length)
			{
				_lastUsedIndex = 0;
			}
		}
		else if (_spawnCounter == this._setToSpawn)
		{
			// The frame after the wave's last spawn resets the counter, rolls a new size and
			// delay, and reports completion.
			_spawnCounter = 0;
			SetLastSpawnValues();
			this.SetNextSpawnTime();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Unlike LastSpawnControl, the timer is not reset after each spawn. Instead the threshold
	/// grows by 2 seconds, so a rolled delay of 5 gives spawns at about 5, 7 and 9 seconds. The
	/// quadrant is drawn from six fixed ones (no N or S), and the monster is one of State1's two
	/// prefabs.
	/// </summary>
	public virtual void GenericSpawnControl()
	{
		_spawnTimer += Time.deltaTime;
		if (_spawnCounter < this._setToSpawn && !(_spawnTimer <= (float)this._secondToSpawn))
		{
			_spawnCounter++;
			this._secondToSpawn += 2f;
			int quadrantIndex = UnityEngine.Random.Range(0, 6);
			string[] spawnQuadrants = new string[6] { "NE", "E", "SE", "SW", "W", "NW" };
			string theQuadrant = spawnQuadrants[quadrantIndex];
			int monsterChoice = UnityEngine.Random.Range(0, 2);
			GameObject theMonster = null;
			if (monsterChoice == 0)
			{
				theMonster = this.State1.MonsterToSpawn1;
			}
			else
			{
				theMonster = this.State1.MonsterToSpawn2;
			}
			SpawnMonstersInForest(theMonster, theQuadrant);
		}
		else if (_spawnCounter == this._setToSpawn)
		{
			// Once the wave is complete, the timer and counter restart and a new size and delay
			// are rolled.
			_spawnCounter = 0;
			_spawnTimer = 0f;
			SetLastSpawnValues();
			this.SetNextSpawnTime();
		}
	}

	/// <summary>
	/// Places two State3 holes at position 2 of E and W and gives each its location, a duration of
	/// 0, its orientation and its position.
	/// </summary>
	public virtual void SpawnPermanentHoles()
	{
		Vector3 eastQuadrant = LevelQuadrants.getFromQuadrant("E", 2);
		Vector3 westQuadrant = LevelQuadrants.getFromQuadrant("W", 2);
		_permanentHole1 = (GameObject)UnityEngine.Object.Instantiate(this.State3.HoleToSpawn, eastQuadrant, this.State3.HoleToSpawn.transform.rotation);
		_permanentHole2 = (GameObject)UnityEngine.Object.Instantiate(this.State3.HoleToSpawn, westQuadrant, this.State3.HoleToSpawn.transform.rotation);
		((HoleControl)_permanentHole1.GetComponent(typeof(HoleControl))).SetLocation(eastQuadrant);
		((HoleControl)_permanentHole1.GetComponent(typeof(HoleControl))).SetDuration(0f);
		((HoleControl)_permanentHole1.GetComponent(typeof(HoleControl))).SetOrientation("E");
		((HoleControl)_permanentHole1.GetComponent(typeof(HoleControl))).SetPosition(2);
		((HoleControl)_permanentHole2.GetComponent(typeof(HoleControl))).SetLocation(westQuadrant);
		((HoleControl)_permanentHole2.GetComponent(typeof(HoleControl))).SetDuration(0f);
		((HoleControl)_permanentHole2.GetComponent(typeof(HoleControl))).SetOrientation("W");
		((HoleControl)_permanentHole2.GetComponent(typeof(HoleControl))).SetPosition(2);
	}

	/// <summary>
	/// Uses the same growing-threshold pacing as GenericSpawnControl: each spawn adds 2 seconds. A
	/// random hole is told to spawn, and a draw that lands on a missing hole still uses up one
	/// count. When the count is reached, the values are rolled again.
	/// </summary>
	public virtual void SpawnFromHolesControl()
	{
		_permanentHoleTimer += Time.deltaTime;
		if (_permanentHoleCounter < _permanentHoleDefinedMonsters && !(_permanentHoleTimer <= _permanentHoleDefinedTime))
		{
			_permanentHoleCounter++;
			_permanentHoleDefinedTime += 2f;
			int chosenHole = UnityEngine.Random.Range(0, 2);
			if (chosenHole == 0)
			{
				if (_permanentHole1 != null)
				{
					((bossHoleSpawner)_permanentHole1.GetComponent(typeof(bossHoleSpawner))).ForceSpawnMonster();
				}
			}
			else if (chosenHole == 1 && _permanentHole2 != null)
			{
				((bossHoleSpawner)_permanentHole2.GetComponent(typeof(bossHoleSpawner))).ForceSpawnMonster();
			}
		}
		else if (_permanentHoleCounter >= _permanentHoleDefinedMonsters)
		{
			_permanentHoleCounter = 0;
			_permanentHoleTimer = 0f;
			SetNewHoleValues();
		}
	}

	/// <summary>
	/// The monster count uses integer Random.Range with no +1, so its maximum is never drawn: 2 and
	/// 5 give 2 to 4.
	/// </summary>
	public virtual void SetNewHoleValues()
	{
		_permanentHoleDefinedTime = UnityEngine.Random.Range(this.State3.MinHoleSeconds, this.State3.MaxHoleSeconds);
		_permanentHoleDefinedMonsters = UnityEngine.Random.Range(this.State3.MinHoleMonsters, this.State3.MaxHoleMonsters);
	}

	/// <summary>
	/// Shows mesh 2 with frames 56-64. Phase three calls it every frame while standing to spawn a
	/// wave.
	/// </summary>
	public virtual void SpawnAnimation()
	{
		this._animation2.walkAnimationStart = 56;
		this._animation2.walkAnimationEnd = 64;
		this._animation2.changeMaterial(this._animation2.atlas2, 1);
		if (((Renderer)this.SummonMesh1.renderer).enabled)
		{
			((Renderer)this.SummonMesh1.renderer).enabled = false;
		}
		if (!((Renderer)this.SummonMesh2.renderer).enabled)
		{
			((Renderer)this.SummonMesh2.renderer).enabled = true;
		}
		_animation1.animationLoop = 0;
		_animation2.animationLoop = 1;
	}

	/// <summary>
	/// Phase one: enter from N3 to N1, then move around the cardinal points at position 1,
	/// attacking the castle on each arrival while GenericSpawnControl spawns minions. On death it
	/// retreats, fades and loads phase two.
	/// </summary>
	public virtual void Behaviour1()
	{
		if (!_isDead)
		{
			// The entry walk runs even when GUIControl.currentState is not 1, because it comes
			// before that check.
			if (_innerState == 0)
			{
				// The spawn grunt plays once, SpawnGruntDelay seconds into the entry.
				if (!(_spawnGruntTimer <= 0f))
				{
					_spawnGruntTimer += Time.deltaTime;
					if (!(_spawnGruntTimer <= this.SpawnGruntDelay))
					{
						AudioSource.PlayClipAtPoint(this.SpawnGrunt, base.transform.position);
						_spawnGruntTimer = 0f;
					}
				}
				_lastInnerState = 0;
				if (base.transform.position != _moveToFinal)
				{
					this.DropShield();
					this.MoveToNextPosition();
				}
				else
				{
					// On arrival, TargetTheCastle switches straight to state 5, so the first
					// castle attack returns to _lastInnerState 1.
					_position = 1;
					_innerState = 1;
					_lastInnerState = 1;
					_animationChanged = false;
					_startAttacking = true;
					this.TargetTheCastle();
					SetLastSpawnValues();
					this.SetNextSpawnTime();
				}
			}
			if (GUIControl.currentState != 1)
			{
				return;
			}
			_updateTimer += Time.deltaTime;
			if (!(_updateTimer <= 0.5f))
			{
				_updateTimer = 0f;
				this.UpdateQuadrant();
			}
			if (_innerState == 1)
			{
				_lastInnerState = 1;
				this.GenericSpawnControl();
				if (base.transform.position != _moveToFinal)
				{
					this.MoveToNextPosition();
				}
				else if (_startAttacking)
				{
					// Arriving with _startAttacking still set means the move to a new point is
					// done, so the castle is attacked from here.
					_innerState = 5;
					this.TargetTheCastle();
				}
				else
				{
					// After a castle attack has cleared _startAttacking, the next cardinal point
					// clockwise becomes the goal and _startAttacking is set again, giving N, E, S,
					// W, N and so on, with an attack at each.
					_animationChanged = false;
					_destOrientation = this.ClockWiseNextCardinalPoint();
					_moveToFinal = LevelQuadrants.getFromQuadrant(_destOrientation, _destPosition);
					_startAttacking = true;
				}
			}
			else if (_innerState == 5)
			{
				this.GenericSpawnControl();
				this.DropShield();
				// Attacks repeat; once a second of attack time has passed and AttackTarget
				// reported the attack finished, control returns to _lastInnerState. The timer
				// restarts every second either way.
				_attackAnimationTimer += Time.deltaTime;
				this.AttackTarget();
				if (!(_attackAnimationTimer <= 1f))
				{
					if (_attackFinished)
					{
						_innerState = _lastInnerState;
						_attackFinished = false;
					}
					_attackAnimationTimer = 0f;
				}
			}
		}
		else
		{
			// Death sequence: raise the shield, walk out to position 3 at speed 8, continue to the
			// out-of-reach point, fade both meshes out over one second, then start phase two.
			ActivateShield();
			_updateTimer += Time.deltaTime;
			if (!(_updateTimer <= 0.5f))
			{
				_updateTimer = 0f;
				this.UpdateQuadrant();
			}
			if (_innerState == 0)
			{
				Speed = 8f;
				_destPosition = 3;
				_moveToFinal = LevelQuadrants.getFromQuadrant(_destOrientation, _destPosition);
				_innerState = 1;
			}
			else if (_innerState == 1)
			{
				if (base.transform.position != _moveToFinal)
				{
					this.MoveToNextPosition();
				}
				else
				{
					_moveToFinal = this.GoOutOfReachFromQuadrant();
					_innerState = 2;
				}
			}
			else if (_innerState == 2)
			{
				if (base.transform.position != _moveToFinal)
				{
					this.MoveToNextPosition();
				}
				else
				{
					_innerState = 3;
				}
			}
			else if (_innerState == 3)
			{
				// Alpha is 1 minus the elapsed seconds, so 0.75 after a quarter second.
				_fadeTimer += Time.deltaTime;
				if (!(_fadeTimer >= 1f))
				{
					float mesh1Alpha = 1f - _fadeTimer;
					Color color = ((Renderer)this.SummonMesh1.renderer).material.color;
					color.a = mesh1Alpha;
					((Renderer)this.SummonMesh1.renderer).material.color = color;
					float mesh2Alpha = 1f - _fadeTimer;
					Color mesh2Color = ((Renderer)this.SummonMesh2.renderer).material.color;
					mesh2Color.a = mesh2Alpha;
					((Renderer)this.SummonMesh2.renderer).material.color = mesh2Color;
				}
				else
				{
					int mesh1Alpha = 0;
					Color mesh1Color = ((Renderer)this.SummonMesh1.renderer).material.color;
					mesh1Color.a = mesh1Alpha;
					((Renderer)this.SummonMesh1.renderer).material.color = mesh1Color;
					int mesh2Alpha = 0;
					Color mesh2Color = ((Renderer)this.SummonMesh2.renderer).material.color;
					mesh2Color.a = mesh2Alpha;
					((Renderer)this.SummonMesh2.renderer).material.color = mesh2Color;
					if (this.BossShield.activeInHierarchy)
					{
						this.BossShield.SetActive(false);
					}
					// _isDead is cleared before SetSecondValues so phase two starts alive.
					_isDead = false;
					_fadeTimer = 0f;
					_respawnTimer = 0f;
					SetSecondValues();
				}
			}
		}
	}

	/// <summary>
	/// Phase two: wait for the minions to fall, reappear behind the last survivor, and patrol the
	/// ring at position 2 leaving rotting patches, with spawns between inward dives to the castle.
	/// On death it retreats, fades and loads phase three.
	/// </summary>
	public virtual void Behaviour2()
	{
		if (GUIControl.currentState != 1)
		{
			return;
		}
		_updateTimer += Time.deltaTime;
		if (!(_updateTimer <= 0.5f))
		{
			_updateTimer = 0f;
			this.UpdateQuadrant();
		}
		if (!_isDead)
		{
			if (_innerState == 0)
			{
				_lastInnerState = 0;
				// The boss returns only when at most one monster remains. On that first frame
				// _respawnTimer is moved off 0 so this block runs once, and the boss jumps to the
				// out-of-reach point of the last survivor's orientation with position 2 as its
				// goal.
				if (ManageLevel.monstersInLevel <= 1 && _respawnTimer == 0f)
				{
					_respawnTimer += Time.deltaTime;
					MonsterPosition.DropRawMonster(base.gameObject, _orientation, _position);
					_orientation = this.GetLastMonsterOrientation();
					base.transform.position = this.GoOutOfReachFromQuadrant();
					_startPosition = base.transform.position;
					_moveTo = LevelQuadrants.getFromQuadrant(_orientation, 3);
					_moveToFinal = LevelQuadrants.getFromQuadrant(_orientation, 2);
					_destOrientation = _orientation;
				}
				else if (ManageLevel.monstersInLevel == 0 && !(_respawnTimer > 3f))
				{
					// The 3-second countdown then advances only while no monsters are left.
					_respawnTimer += Time.deltaTime;
					MonsterPosition.DropRawMonster(base.gameObject, _orientation, _position);
				}
				// After the countdown, the meshes fade in, with alpha equal to the elapsed
				// seconds, while the boss walks in. Arrival starts the patrol with a fresh spawn
				// roll.
				if (!(_respawnTimer <= 3f))
				{
					_fadeTimer += Time.deltaTime;
					if (!(_fadeTimer >= 1f))
					{
						float mesh1Alpha = _fadeTimer;
						Color color = ((Renderer)this.SummonMesh1.renderer).material.color;
						color.a = mesh1Alpha;
						((Renderer)this.SummonMesh1.renderer).material.color = color;
						float mesh2Alpha = _fadeTimer;
						Color mesh2Color = ((Renderer)this.SummonMesh2.renderer).material.color;
						mesh2Color.a = mesh2Alpha;
						((Renderer)this.SummonMesh2.renderer).material.color = mesh2Color;
					}
					else
					{
						int mesh1Alpha = 1;
						Color mesh1Color = ((Renderer)this.SummonMesh1.renderer).material.color;
						mesh1Color.a = mesh1Alpha;
						((Renderer)this.SummonMesh1.renderer).material.color = mesh1Color;
						int mesh2Alpha = 1;
						Color mesh2Color = ((Renderer)this.SummonMesh2.renderer).material.color;
						mesh2Color.a = mesh2Alpha;
						((Renderer)this.SummonMesh2.renderer).material.color = mesh2Color;
					}
					if (base.transform.position != _moveToFinal)
					{
						this.MoveToNextPosition();
						this.CastRottingOnQuadrant();
					}
					else
					{
						_position = 2;
						_innerState = 1;
						_lastInnerState = 1;
						_animationChanged = false;
						_spawnTimer = 0f;
						SetLastSpawnValues();
						this.SetNextSpawnTime();
					}
				}
			}
			if (_innerState == 1)
			{
				_lastInnerState = 1;
				this.GenericSpawnControl();
				if (base.transform.position != _moveToFinal)
				{
					this.MoveToNextPosition();
					this.CastRottingOnQuadrant();
				}
				else if (_moveCounter < 4)
				{
					// Patrol: four moves, each one step counterclockwise at the same position, for
					// example from N through NW, W and SW to S. The next arrival sends the boss
					// inward to position 1 for a castle attack.
					_moveCounter++;
					_animationChanged = false;
					_destOrientation = this.NextOrientation(_orientation, true);
					_destPosition = _position;
					_moveToFinal = LevelQuadrants.getFromQuadrant(_destOrientation, _destPosition);
				}
				else
				{
					_moveCounter = 0;
					_destPosition = 1;
					_moveToFinal = LevelQuadrants.getFromQuadrant(_orientation, _destPosition);
					_innerState = 2;
					_lastInnerState = 2;
					_animationChanged = false;
					_startAttacking = true;
				}
			}
			else if (_innerState == 2)
			{
				_lastInnerState = 2;
				if (base.transform.position != _moveToFinal)
				{
					this.MoveToNextPosition();
					this.CastRottingOnQuadrant();
				}
				else if (_startAttacking)
				{
					_innerState = 5;
					this.TargetTheCastle();
				}
				else
				{
					// Back from the castle attack, which cleared _startAttacking, the boss returns
					// outward to position 2 and resumes the patrol with _moveCounter reset.
					_animationChanged = false;
					_destPosition = 2;
					_moveToFinal = LevelQuadrants.getFromQuadrant(_orientation, _destPosition);
					_innerState = 1;
				}
			}
			else if (_innerState == 5)
			{
				this.DropShield();
				_attackAnimationTimer += Time.deltaTime;
				this.AttackTarget();
				if (!(_attackAnimationTimer <= 1f))
				{
					if (_attackFinished)
					{
						_innerState = _lastInnerState;
						_attackFinished = false;
					}
					_attackAnimationTimer = 0f;
				}
			}
		}
		else
		{
			// Death: the same retreat as phase one along the current orientation, then a
			// one-second fade. _fadeTimer is zeroed on reaching the out-of-reach point because it
			// still holds the fade-in time.
			ActivateShield();
			if (_innerState == 0)
			{
				Speed = 8f;
				_destOrientation = _orientation;
				_destPosition = 3;
				_moveToFinal = LevelQuadrants.getFromQuadrant(_destOrientation, _destPosition);
				_innerState = 1;
			}
			else if (_innerState == 1)
			{
				if (base.transform.position != _moveToFinal)
				{
					this.MoveToNextPosition();
				}
				else
				{
					_moveToFinal = this.GoOutOfReachFromQuadrant();
					_innerState = 2;
				}
			}
			else if (_innerState == 2)
			{
				if (base.transform.position != _moveToFinal)
				{
					this.MoveToNextPosition();
				}
				else
				{
					_innerState = 3;
					_fadeTimer = 0f;
				}
			}
			else if (_innerState == 3)
			{
				_fadeTimer += Time.deltaTime;
				if (!(_fadeTimer >= 1f))
				{
					float mesh1Alpha = 1f - _fadeTimer;
					Color color = ((Renderer)this.SummonMesh1.renderer).material.color;
					color.a = mesh1Alpha;
					((Renderer)this.SummonMesh1.renderer).material.color = color;
					float mesh2Alpha = 1f - _fadeTimer;
					Color mesh2Color = ((Renderer)this.SummonMesh2.renderer).material.color;
					mesh2Color.a = mesh2Alpha;
					((Renderer)this.SummonMesh2.renderer).material.color = mesh2Color;
				}
				else
				{
					int mesh1Alpha = 0;
					Color mesh1Color = ((Renderer)this.SummonMesh1.renderer).material.color;
					mesh1Color.a = mesh1Alpha;
					((Renderer)this.SummonMesh1.renderer).material.color = mesh1Color;
					int mesh2Alpha = 0;
					Color mesh2Color = ((Renderer)this.SummonMesh2.renderer).material.color;
					mesh2Color.a = mesh2Alpha;
					((Renderer)this.SummonMesh2.renderer).material.color = mesh2Color;
					if (this.BossShield.activeInHierarchy)
					{
						this.BossShield.SetActive(false);
					}
					_isDead = false;
					_fadeTimer = 0f;
					_respawnTimer = 0f;
					_spawnTimer = 0f;
					// Hole timing is rolled before SetThirdValues so phase three starts with
					// usable hole values.
					this.SetNewHoleValues();
					SetThirdValues();
				}
			}
		}
	}

	/// <summary>
	/// Phase three: a shielded entry and a first wave, then a hole-spawning stance whose shield
	/// drops only after the level is clear, alternating with new waves. Death plays the final
	/// animation and ends the level as won after 3 seconds.
	/// </summary>
	public virtual void Behaviour3()
	{
		if (GUIControl.currentState != 1)
		{
			return;
		}
		_updateTimer += Time.deltaTime;
		if (!(_updateTimer <= 0.5f))
		{
			_updateTimer = 0f;
			this.UpdateQuadrant();
		}
		if (!_isDead)
		{
			if (_innerState == 0)
			{
				this.ActivateShield();
				_lastInnerState = 0;
				// The entry countdown advances only while 3 or fewer monsters are in the level.
				if (ManageLevel.monstersInLevel <= 3)
				{
					_respawnTimer += Time.deltaTime;
				}
				if (!(_respawnTimer <= 3f))
				{
					if (base.transform.position != _moveToFinal)
					{
						this.MoveToNextPosition();
						// Holding _spawnTimer at _secondToSpawn during the walk makes the first
						// LastSpawnControl call on arrival spawn at once, since one more frame
						// pushes it past the threshold.
						_spawnTimer = this._secondToSpawn;
					}
					else
					{
						this.SpawnAnimation();
						if (this.LastSpawnControl())
						{
							this.ActivateShield();
							_position = 2;
							_destPosition = 2;
							_innerState = 1;
							_lastInnerState = 1;
							_animationChanged = false;
							this.SpawnPermanentHoles();
						}
					}
				}
				// The boss calls DropRawMonster for its slot on every frame of this state, as it
				// does in states 1 and 2.
				MonsterPosition.DropRawMonster(base.gameObject, _orientation, _position);
			}
			if (_innerState == 1)
			{
				this.SpawnFromHolesControl();
				_lastInnerState = 1;
				// The shield is down only while no monsters are alive and ShieldOffDuration has
				// not run out. When it runs out, damage counting restarts and state 2 calls a
				// wave. A living monster raises the shield without resetting _shieldTimeCounter.
				if (ManageLevel.monstersInLevel < 1)
				{
					_shieldTimeCounter += Time.deltaTime;
					if (!(_shieldTimeCounter >= this.State3.ShieldOffDuration))
					{
						this.DropShield();
					}
					else
					{
						_damageCounter = 0;
						MonsterPosition.DropRawMonster(base.gameObject, _orientation, _position);
						this.ActivateShield();
						_innerState = 2;
						_animationChanged = false;
					}
				}
				else
				{
					MonsterPosition.DropRawMonster(base.gameObject, _orientation, _position);
					this.ActivateShield();
				}
			}
			else if (_innerState == 2)
			{
				_lastInnerState = 2;
				// A completed wave restarts the shield clock and returns to state 1.
				if (this.LastSpawnControl())
				{
					_shieldTimeCounter = 0f;
					this.ActivateShield();
					_innerState = 1;
					_lastInnerState = 1;
					_animationChanged = false;
				}
				MonsterPosition.DropRawMonster(base.gameObject, _orientation, _position);
			}
			else if (_innerState == 5)
			{
				this.SpawnFromHolesControl();
				this.DropShield();
				this.AttackTarget();
				_attackAnimationTimer += Time.deltaTime;
				if (!(_attackAnimationTimer <= 1f))
				{
					if (_attackFinished)
					{
						_innerState = _lastInnerState;
						_attackFinished = false;
					}
					_attackAnimationTimer = 0f;
				}
			}
		}
		else if (_innerState == 0)
		{
			// Final death: the grunt plays once, and the death animation and floor blood are
			// applied again each frame. After 3 seconds MonsterDying ends the level as won.
			if (!_deathGruntUsed)
			{
				AudioSource.PlayClipAtPoint(this.DeathGrunt, base.transform.position);
				_deathGruntUsed = true;
			}
			this.DieAnimation();
			this.DropFloorBlood();
			_deadTimer += Time.deltaTime;
			if (!(_deadTimer <= 3f))
			{
				this.MonsterDying();
			}
		}
	}

	/// <summary>
	/// Starts timing the current particle effect. Update drops it after newTime seconds, and 0
	/// turns the timeout off.
	/// </summary>
	public virtual void SetMonsterEffectTime(float newTime)
	{
		_effectMaxTime = newTime;
		_effectTimer = 0f;
	}

	/// <summary>
	/// Replaces any current effect with a copy of newParticle at the boss, 0.2 lower in z and
	/// parented so it follows. Passing null only removes the old effect.
	/// </summary>
	public virtual void AddParticleEffect(GameObject newParticle)
	{
		if (_particleEffect != null)
		{
			UnityEngine.Object.Destroy(_particleEffect);
		}
		if (newParticle != null)
		{
			_particleEffect = (GameObject)UnityEngine.Object.Instantiate(newParticle, base.transform.position, newParticle.transform.rotation);
			float effectZ = _particleEffect.transform.position.z - 0.2f;
			Vector3 position = _particleEffect.transform.position;
			position.z = effectZ;
			_particleEffect.transform.position = position;
			_particleEffect.transform.parent = base.transform;
		}
	}

	/// <summary>
	/// Destroys the effect and clears its timeout so Update stops timing it.
	/// </summary>
	public virtual void DropParticleEffect()
	{
		if (_particleEffect != null)
		{
			UnityEngine.Object.Destroy(_particleEffect);
			_particleEffect = null;
		}
		_effectMaxTime = 0f;
	}

	/// <summary>
	/// Every RandomGruntEach seconds, an integer from 0 to 99 is divided by 100 and the grunt plays
	/// if the result is below RandomGruntChance. A chance of 0.25 passes on rolls 0 to 24, which is
	/// 25%.
	/// </summary>
	public virtual void DoRandomGrunt()
	{
		_randomGruntTimer += Time.deltaTime;
		if (!(_randomGruntTimer <= this.RandomGruntEach))
		{
			_randomGruntTimer = 0f;
			float gruntRoll = UnityEngine.Random.Range(0, 100);
			gruntRoll /= 100f;
			if (!(gruntRoll >= this.RandomGruntChance))
			{
				AudioSource.PlayClipAtPoint(this.RandomGrunt, base.transform.position);
			}
		}
	}

	/// <summary>
	/// _startSize records mesh 1's scale before SetStartValues rewrites its x scale.
	/// </summary>
	public virtual void Start()
	{
		this._startSize = this.SummonMesh1.transform.localScale;
		SetStartValues();
	}

	/// <summary>
	/// Per-frame driver. It does nothing while frozen by DontMove or while GUIControl.currentState
	/// is 2. Otherwise it advances the shared timers and runs the current phase's behaviour.
	/// </summary>
	public virtual void Update()
	{
		if (!this._bossActive)
		{
			return;
		}
		if (GUIControl.currentState == 2)
		{
			return;
		}
		// _colorTimer is positive only after a hit, and 0.3 seconds later both meshes are set back
		// to colour 1.
		if (!(_colorTimer <= 0f))
		{
			_colorTimer += Time.deltaTime;
			if (!(_colorTimer <= 0.3f))
			{
				_animation1.changeColor(1);
				_animation2.changeColor(1);
			}
		}
		// Attack cooldown: once more than AttackDelay seconds have passed since AttackTarget last
		// reset _currentTime, the next AttackTarget call can strike.
		_currentTime += Time.deltaTime;
		if (!(_currentTime <= AttackDelay))
		{
			_canAttack = true;
		}
		if (_effectMaxTime != 0f)
		{
			_effectTimer += Time.deltaTime;
			if (!(_effectTimer <= _effectMaxTime))
			{
				this.DropParticleEffect();
			}
		}
		this.DoRandomGrunt();
		if (_bossState == 1)
		{
			this.Behaviour1();
		}
		else if (_bossState == 2)
		{
			this.Behaviour2();
		}
		else if (_bossState == 3)
		{
			this.Behaviour3();
		}
	}
}
