/*
 * Drives a two-phase boss that walks a ring of compass quadrants, raises sand walls, opens
 * monster-spawning holes and attacks barricades, summons and the castle. Update advances the
 * shared timers (hit tint, attack cooldown, particle timeout, random grunts) and then dispatches
 * to Behaviour1 or Behaviour2 by _bossState. Each behaviour is a state machine keyed on
 * _innerState, with _lastInnerState remembering where to resume after an attack in state 5.
 * Movement flows from _moveToFinal (leg goal) through UpdateMovement (next neighbouring quadrant)
 * to MoveToNextPosition (per-frame step), while UpdateQuadrant keeps _orientation, _position and
 * the MonsterPosition registration in sync every half second. Phase 1 ends at zero HP with a
 * retreat, a fade-out and SetSecondValues, and the phase-2 death marks the level as won.
 */
using UnityEngine;

[System.Serializable]
public class SandGolemControl : MonoBehaviour 
{
	/// <summary>
	/// Seconds passed to MountainControl.AnimateAppear and AnimateDie; it also pads the
	/// DestroyAfterTime delays given to walls.
	/// </summary>
	public float TimeForWallsToAppear = 0.5f;
	public float WallDuration;
	public GameObject WallsToSpawn;
	public GameObject HolesToSpawn1;
	public GameObject HolesToSpawn2;
	/// <summary>
	/// Holes created by SpawnPermanentHoles; SpawnMonsterFromRandomHole draws from this array in
	/// both phases, so it must hold at least one hole before any monster spawn.
	/// </summary>
	private GameObject[] _holeList;
	/// <summary>
	/// Buffer of up to eight wall objects; _wallIndex is the next slot to fill, and phase 1 treats
	/// reaching 8 as the sign that a wall stands on every orientation.
	/// </summary>
	private GameObject[] _wallList = new GameObject[8];
	private int _wallIndex;
	/// <summary>
	/// Interval before WallSpawnControl raises its next batch; it starts at zero, so the first call
	/// with any elapsed time spawns a batch at once.
	/// </summary>
	private float _wallTimeToSpawn;
	
	/// <summary>
	/// Combat stats copied from State1 or State2 by SetStartValues and SetSecondValues.
	/// </summary>
	private int Attack;
	private float AttackDelay;
	private float AttackDistance;
	private float Speed;
	/// <summary>
	/// Multiplier on movement speed, set to 1 at start and replaced through SetSpecialSlow.
	/// </summary>
	private float _specialSlowModifier;
	private GameObject _monsterToSpawn;
	private GameObject[] _monstersList;
	
	public Transform SummonMesh1;
	public Transform SummonMesh2;	
	
	public GameObject RedBar;
	public Transform GreenBar;
		
	public FirstSandGolemState State1;
	public SecondSandGolemState State2;
	
	public GameObject BloodFloor;
	public GameObject BloodParticles;
	public Color BloodColor;

	public AudioClip SpawnGrunt;
	public float SpawnGruntDelay;
	public AudioClip RandomGrunt;
	public float RandomGruntChance;
	public float RandomGruntEach;
	public AudioClip AttackGrunt;
	public AudioClip SummonGrunt;
	public AudioClip DeathGrunt;
	/// <summary>
	/// Starts above zero so Behaviour1 counts up to SpawnGruntDelay, plays the spawn grunt once and
	/// then parks the timer at zero for good.
	/// </summary>
	private float _spawnGruntTimer = 0.01f;
	private float _randomGruntTimer = 0;
	private bool _deathGruntUsed;
	private GameObject _particleEffect;
	/// <summary>
	/// _effectTimer counts toward _effectMaxTime; a max of zero means the attached particle effect
	/// has no timeout.
	/// </summary>
	private float _effectTimer;
	private float _effectMaxTime;
	private GameObject HolesToSpawn;
	
	/// <summary>
	/// Current HP; SetDamage only subtracts while it is above zero, so hits after death are
	/// ignored.
	/// </summary>
	private int _hp;
	/// <summary>
	/// _orientation/_position hold the quadrant occupied now, as refreshed by UpdateQuadrant;
	/// _destOrientation/_destPosition name the quadrant of the current leg goal _moveToFinal.
	/// </summary>
	private string _orientation;
	private int _position;
	private string _destOrientation;
	private int _destPosition;
	
	private animationControl _animation1;
	private animationControl _animation2;
	
	/// <summary>
	/// Cleared whenever a new leg starts so TurnToDirection picks the walk frames once for that leg
	/// instead of every frame.
	/// </summary>
	private bool _animationChanged;
	
	/// <summary>
	/// _startPosition is where the current step began, _moveTo the next neighbouring quadrant point
	/// and _moveToFinal the goal of the whole leg.
	/// </summary>
	private Vector3 _startPosition;
	private Vector3 _moveTo;
	private Vector3 _moveToFinal;
	/// <summary>
	/// Attack cooldown clock: Update sets _canAttack once it passes AttackDelay, and AttackTarget
	/// resets it on every swing attempt.
	/// </summary>
	private float _currentTime;
	
	private bool _isDead;
	private bool _isAttacking;
	private float _respawnTimer;
	/// <summary>
	/// Set when phase 2 heads for position 1 to strike the castle; it lets a castle hit land even
	/// outside AttackDistance.
	/// </summary>
	private bool _startAttacking;
	private int _maxWallAmounts;
	private MonsterPosition _monsterPosition;
	/// <summary>
	/// Counts time spent in state 5; each time it passes one second, a finished attack hands
	/// control back to _lastInnerState.
	/// </summary>
	private float _attackAnimationTimer;
	private bool _attackFinished;
	
	private string _justAttackedTo = string.Empty;
	/// <summary>
	/// Non-zero once the golem is hit; Update advances it and restores the normal tint after 0.3
	/// seconds.
	/// </summary>
	private float _colorTimer;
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
	
	/// <summary>
	/// Target chosen by SetTargetToAttack; _attackedCollider is the point on it, from
	/// ObjectsInLevel, used for range checks and facing.
	/// </summary>
	private GameObject _monsterTarget;
	private Vector3 _attackedCollider;
	
	private int _bossState; //1 - primeiro boss, 2 - segundo boss
	private int _innerState; //0 - anda para posição, 1 - criando camadas de areia 1, 2 - monstros surgindo, 3 - se movendo ataque, 4 - sendo atacado, 5 - Atacando
	/// <summary>
	/// State that a finished attack (state 5) returns to; the behaviours set it as each state runs.
	/// </summary>
	private int _lastInnerState;
	
	/// <summary>
	/// Shared clock for SpawnPermanentHoles, where zero means the holes are created on this call,
	/// and for SpawnControl.
	/// </summary>
	private float _monsterSpawnTimer;
	/// <summary>
	/// Cleared by DontMove; while false, Update does nothing at all.
	/// </summary>
	private bool _bossActive = true;
	private float _fadeTimer;
	private GameObject[] _rottingObjects = new GameObject[3];
	
	/// <summary>
	/// _moveCounter counts phase-2 ring steps toward _movesToAttack; _movingLeft picks the
	/// direction and flips after each castle hit.
	/// </summary>
	private int _moveCounter;
	private bool _movingLeft;
	private int _movesToAttack;
	/// <summary>
	/// _setToSpawn monsters per wave, the first spawned once _monsterSpawnTimer passes
	/// _secondToSpawn.
	/// </summary>
	private int _setToSpawn;
	private float _secondToSpawn;
	private int _lastUsedIndex;
	
	private int _damageCounter;
	/// <summary>
	/// Damage multiplier that SetDamage applies only when it is above zero.
	/// </summary>
	private float _lightMultiplier;
	
	/// <summary>
	/// Returns the HealthPoints of the current phase, or 0 for any _bossState other than 1 or 2.
	/// </summary>
	public virtual int GetCurrentMaxHP()
	{
		int maximumHP = 0;
		if (_bossState == 1) maximumHP = State1.HealthPoints;
		else if (_bossState == 2) maximumHP = State2.HealthPoints;
		
		return maximumHP;
	}
	
	/// <summary>
	/// Adds theValue and clamps the sum at GetCurrentMaxHP; for example, 90 HP with a max of 100
	/// healed by 20 ends at 100. Ignored once dead.
	/// </summary>
	public virtual void HealMonster(int theValue)
	{
		if (_isDead) return;
		
		if (_hp + theValue > GetCurrentMaxHP()) _hp = GetCurrentMaxHP();
		else _hp += theValue;
	}
	
	public virtual void SetLightMultiplier(float newValue)
	{
		_lightMultiplier = newValue;
	}
	
	public virtual void DontMove()
	{
		_bossActive = false;
	}
	
	/// <summary>
	/// Shows the hit particles tinted grey with the blood colour as emission, restarting them on
	/// every hit.
	/// </summary>
	public virtual void MakeBloodEffect()
	{
		if (!BloodParticles.activeInHierarchy) BloodParticles.SetActive(true);
		BloodParticles.renderer.material.SetColor("_Color", Color.grey);
		BloodParticles.renderer.material.SetColor("_Emission", BloodColor);
		BloodParticles.renderer.material.SetColor("_SpecColor", Color.grey);
		BloodParticles.particleSystem.Play();
	}	
	
	/// <summary>
	/// Activates the floor blood object with the same tinting; Behaviour2 calls this on every frame
	/// of the phase-2 death.
	/// </summary>
	public virtual void DropFloorBlood()
	{
		if (!BloodFloor.activeInHierarchy) BloodFloor.SetActive(true);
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
	/// Performs at most one swing each time the cooldown opens: castle, summon or other targets are
	/// damaged depending on tag and range, and _attackFinished is set so state 5 can return to
	/// _lastInnerState.
	/// </summary>
	public virtual void AttackTarget()
	{
		if (_isDead) return;
		Vector3 distance = new Vector3();
		if (_canAttack)
		{
			_canAttack = false;
			// Resetting the clock closes the cooldown until Update sees it pass AttackDelay again.
			_currentTime = 0;
			// Targets without healthControl, missing targets and ThornsOfNature end the attack at
			// once through the else branch below.
			if (_monsterTarget != null && _monsterTarget.GetComponent(typeof(healthControl)) != null && !_monsterTarget.GetComponent(typeof(ThornsOfNature)))
			{
				_isAttacking = true;
				bool hasHit = false;
				// sumWalls encodes two conditions: +1 for _startAttacking, +2 for being within
				// AttackDistance. Example: a castle run from 5 units away with AttackDistance 3
				// gives 1, so only the castle branch can hit; being in range without the flag
				// gives 2.
				int sumWalls = 0;
				if (_startAttacking) sumWalls = 1;
				float distanceToObject = Vector3.Distance(transform.position, _attackedCollider);
				if (distanceToObject < AttackDistance) sumWalls += 2;
				if (distanceToObject < AttackDistance || _startAttacking)
				{
					// Castle hits need only the outer condition, so _startAttacking alone is
					// enough even when out of range.
					if (_monsterTarget.tag == "castle")
					{
						hasHit = true;
						// A false result from setDamage freezes this golem, and if
						// GUIControl.LastMonster is still null a frozen copy of it is instantiated
						// in place and stored there.
						if (((castleControl)_monsterTarget.GetComponent(typeof(castleControl))).setDamage(Attack) == false)
						{
							DontMove();
							if (GUIControl.LastMonster == null)
							{
								GameObject creation = (GameObject)Object.Instantiate(gameObject, transform.position, transform.rotation);
								((SandGolemControl)(creation.GetComponent(typeof(SandGolemControl)))).DontMove();
								GUIControl.LastMonster = creation;
							}
						}

						// Each castle hit reverses the ring direction, ends the attack and clears
						// the castle flag, so resuming state 2 sends the golem back to position 2.
						_movingLeft = !_movingLeft;
						_attackFinished = true;
						_startAttacking = false;
					}
					else if (_monsterTarget.tag == "summon" && sumWalls > 1)
					{
						// The target point is looked up again for the current orientation and the
						// range re-checked against it; out of range ends the attack without a hit.
						_attackedCollider = ObjectsInLevel.GetPositionFromObject(_monsterTarget, _orientation);
						distanceToObject = Vector3.Distance(transform.position, _attackedCollider);
						if (distanceToObject < AttackDistance)
						{
							hasHit = true;
							if (_monsterTarget.GetComponent(typeof(SummonMonster)))
							{
								// A false SetDamage result ends the attack and clears
								// _animationChanged so the next leg picks walk frames again.
								if (((SummonMonster)_monsterTarget.GetComponent(typeof(SummonMonster))).SetDamage(Attack) == false)
								{
									_isAttacking = false;
									_attackFinished = true;
									_animationChanged = false;
								}
							}
							else if (_monsterTarget.GetComponent(typeof(DragonSummonControl)))
							{
								if (((DragonSummonControl)_monsterTarget.GetComponent(typeof(DragonSummonControl))).SetDamage(Attack) == false)
								{
									_isAttacking = false;
									_attackFinished = true;
									_animationChanged = false;
								}
							}
						}
						else
						{
							_attackFinished = true;
							_animationChanged = false;
						}
					}
					else if (sumWalls > 1)
					{
						// Any other tag within range is treated as a BarricadeControl.
						hasHit = true;
						if (((BarricadeControl)_monsterTarget.GetComponent(typeof(BarricadeControl))).SetDamage(Attack) == false)
						{
							_isAttacking = false;
							_attackFinished = true;
							_animationChanged = false;
							// When a barricade falls during the phase-2 castle run, the resume
							// state becomes 1 with a goal at position 2 of _destOrientation
							// instead of continuing the run.
							if (_bossState == 2 && _lastInnerState == 2)
							{
								_lastInnerState = 1;
								_destPosition = 2;
								_animationChanged = false;
								_moveToFinal = LevelQuadrants.getFromQuadrant(_destOrientation, _destPosition);
							}
						}
					}
					else if (sumWalls == 1)
					{
						_attackFinished = true;
					}
				}
				
				// A hit plays the attack frames toward the target with the attack grunt; otherwise
				// the golem idles facing it.
				if (hasHit)
				{
					distance = _attackedCollider - transform.position;
					AttackTowards(distance);
					AudioSource.PlayClipAtPoint(AttackGrunt, transform.position);
				}
				else
				{
					distance = _attackedCollider - transform.position;
					IdleToDirection(distance);
				}
			}
			else
			{
				_isAttacking = false;
				_attackFinished = true;
			}
		}
		else if (_currentTime > 1 && _isAttacking)
		{
			distance = _attackedCollider - transform.position;
			IdleToDirection(distance);
		}
	}	
	
	public virtual void SetPosition(int newPosition)
	{
		_position = newPosition;
	}
	
	public virtual void SetOrientation (string newOrientation)
	{
		_orientation = newOrientation;
	}
	
	/// <summary>
	/// Sets a new leg goal at the quadrant nearest the mouse cursor in world space and plans the
	/// first step.
	/// </summary>
	public virtual void SetMovement()
	{
		Vector3 clostestQuadrant = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		_moveToFinal = LevelQuadrants.getClosestQuadrant(clostestQuadrant);
		_destPosition = LevelQuadrants.getPosition(_moveToFinal);
		_destOrientation = LevelQuadrants.getOrientation(_moveToFinal);
		_startPosition = transform.position;
		
		_animationChanged = false;
		
		UpdateMovement();
	}

	/// <summary>
	/// Plans the next single step toward _moveToFinal: first around the ring to the goal
	/// orientation, then along it one position at a time. Example: at NE 3 heading for N 2, the
	/// neighbour N 3 is nearer the goal than E 3, so it steps there, then to N 2.
	/// </summary>
	public virtual void UpdateMovement()
	{
		if (_orientation != _destOrientation)
		{
			string orientationLeft = GetCloseOrientation(_orientation, true);
			string orientationRight = GetCloseOrientation(_orientation, false);
			Vector3 moveLeft = LevelQuadrants.getFromQuadrant(orientationLeft, _position);
			Vector3 moveRight = LevelQuadrants.getFromQuadrant(orientationRight, _position);
			float distanceLeft = Vector3.Distance(moveLeft, _moveToFinal);
			float DistanceRight = Vector3.Distance(moveRight, _moveToFinal);
			// Ties go to the left (counter-clockwise) neighbour.
			if (distanceLeft <= DistanceRight) _moveTo = moveLeft;
			else _moveTo = moveRight;
		}
		else
		{
			if (_position != _destPosition)
			{
				if (_position > _destPosition)
					_moveTo = LevelQuadrants.getFromQuadrant(_orientation, _position - 1);
				else _moveTo = LevelQuadrants.getFromQuadrant(_orientation, _position + 1);
			}
			else if (_isDead) _moveTo = _moveToFinal;
		}
	}
	
	/// <summary>
	/// Returns a fixed retreat point for the current orientation at the z of -2 used for spawning;
	/// an unknown orientation gives the zero vector.
	/// </summary>
	public virtual Vector3 GoOutOfReachFromQuadrant()
	{
		Vector3 outOfReach = new Vector3();
		
		if (_orientation == "N") outOfReach = new Vector3(0, 30, -2);
		else if (_orientation == "NE") outOfReach = new Vector3(23, 23, -2);
		else if (_orientation == "E") outOfReach = new Vector3(30, 0, -2);
		else if (_orientation == "SE") outOfReach = new Vector3(23, -23, -2);
		else if (_orientation == "S") outOfReach = new Vector3(0, -30, -2);
		else if (_orientation == "SW") outOfReach = new Vector3(-23, -23, -2);
		else if (_orientation == "W") outOfReach = new Vector3(-30, 0, -2);
		else if (_orientation == "NW") outOfReach = new Vector3(-23, 30, -2);
		
		return outOfReach;
	}
	
	/// <summary>
	/// Returns a neighbour of theOrientation in the eight-point ring: left is counter-clockwise (N
	/// to NW), right is clockwise (N to NE); unknown input yields N.
	/// </summary>
	public virtual string GetCloseOrientation(string theOrientation, bool isLeft)
	{
		return (theOrientation == "N" ? isLeft ? "NW" : "NE" :
				theOrientation == "NE" ? isLeft ? "N" : "E" :
					theOrientation == "E" ? isLeft ? "NE" : "SE" :
						theOrientation == "SE" ? isLeft ? "E" : "S" :
							theOrientation == "S" ? isLeft ? "SE" : "SW" :
								theOrientation == "SW" ? isLeft ? "S" : "W" :
									theOrientation == "W" ? isLeft ? "SW" : "NW" :
										theOrientation == "NW" ? isLeft ? "W" : "N" : "N");
	}
	
	/// <summary>
	/// Picks walk frames and which of the two meshes shows from the signs of the components and
	/// their ratio; the 0.3 factor (0.25 in one test) splits each quarter into near-vertical,
	/// near-horizontal and diagonal bands. Example: (1, 10) has 1 &lt; 3, so mesh 2 plays frames
	/// 32–40; (10, 1) has 3 &gt; 1, so mesh 1 plays 48–56; a zero vector lands in the first
	/// diagonal band, mesh 2 frames 8–16.
	/// </summary>
	public virtual void TurnToDirection (Vector3 theDirection)
	{
		//troca a forma que o monstro olha dependendo da direção que ele toma. Porém apenas uma vez ao movimentar, então para que isso seja válido, tem que colocar o na terceira quadrante do centro!
		if (!_animationChanged)
		{
			int whichMesh = 0;
			//segundo quadrante da face norte
			if ((theDirection.x >= 0) && (theDirection.y >= 0))
			if (theDirection.x < theDirection.y * 0.3f)
			{
				whichMesh = 2;
				_animation2.walkAnimationStart = 32;
				_animation2.walkAnimationEnd = 40;
				_animation2.changeMaterial(_animation2.atlas2, 1);
			}
			else if(theDirection.x * 0.3f > theDirection.y)
			{
				whichMesh = 1;
				_animation1.walkAnimationStart = 48;
				_animation1.walkAnimationEnd = 56;
				_animation1.changeMaterial(_animation1.atlas1, -1);
			}
			else
			{
				whichMesh = 2;
				_animation2.walkAnimationStart = 8;
				_animation2.walkAnimationEnd = 16;
				_animation2.changeMaterial(_animation2.atlas2, -1);
			}
			//terceiro cone da face oeste
			else if ((theDirection.x >= 0) && (theDirection.y <= 0))
			if (theDirection.x < theDirection.y * -0.3f)
			{
				whichMesh = 1;
				_animation1.walkAnimationStart = 0;
				_animation1.walkAnimationEnd = 8;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}
			else if(theDirection.x * 0.3f > theDirection.y * -1)
			{
				whichMesh = 1;
				_animation1.walkAnimationStart = 48;
				_animation1.walkAnimationEnd = 56;
				_animation1.changeMaterial(_animation1.atlas1, -1);
			}
			else
			{
				whichMesh = 1;
				_animation1.walkAnimationStart = 24;
				_animation1.walkAnimationEnd = 32;
				_animation1.changeMaterial(_animation1.atlas1, -1);
			}
			else if ((theDirection.x <= 0) && (theDirection.y <= 0))
			if (theDirection.x * -1 < theDirection.y * -0.3f)
			{
				whichMesh = 1;
				_animation1.walkAnimationStart = 0;
				_animation1.walkAnimationEnd = 8;
				_animation1.changeMaterial(_animation1.atlas1, 1);				
			}
			else if(theDirection.x * -0.3f > theDirection.y * -1)
			{
				whichMesh = 1;
				_animation1.walkAnimationStart = 48;
				_animation1.walkAnimationEnd = 56;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}
			else
			{
				whichMesh = 1;
				_animation1.walkAnimationStart = 24;
				_animation1.walkAnimationEnd = 32;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}
			//terceiro cone da face leste
			else if ((theDirection.x <= 0) && (theDirection.y >= 0))
			if (theDirection.x * -1 < theDirection.y * 0.25f)
			{
				whichMesh = 2;
				_animation2.walkAnimationStart = 32;
				_animation2.walkAnimationEnd = 40;
				_animation2.changeMaterial(_animation2.atlas2, 1);
			}
			else if(theDirection.x * -0.3f > theDirection.y)
			{
				whichMesh = 1;
				_animation1.walkAnimationStart = 48;
				_animation1.walkAnimationEnd = 56;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}
			else
			{
				whichMesh = 2;
				_animation2.walkAnimationStart = 8;
				_animation2.walkAnimationEnd = 16;
				_animation2.changeMaterial(_animation2.atlas2, 1);
			}
			
			// Shows only the chosen mesh and gives it animationLoop 1 while the hidden one gets 0.
			if (whichMesh == 1)
			{
				if(!SummonMesh1.renderer.enabled) SummonMesh1.renderer.enabled = true;
				if(SummonMesh2.renderer.enabled) SummonMesh2.renderer.enabled = false;
				
				_animation1.animationLoop = 1;
				_animation2.animationLoop = 0;
			}
			else if(whichMesh == 2)
			{
				if(SummonMesh1.renderer.enabled) SummonMesh1.renderer.enabled = false;
				if(!SummonMesh2.renderer.enabled) SummonMesh2.renderer.enabled = true;
				
				_animation1.animationLoop = 0;
				_animation2.animationLoop = 1;
			}
			
			// Latched until a new leg clears it, so the frames are not reset on every frame of the
			// walk.
			_animationChanged = true;
		}
	}

	/// <summary>
	/// Uses the same direction bands as TurnToDirection, but each band picks a one-frame range just
	/// past its walk range, giving a still pose; it runs on every call, without the
	/// _animationChanged latch.
	/// </summary>
	public virtual void IdleToDirection (Vector3 theDirection)
	{
			int whichMesh = 0;
			//segundo quadrante da face norte
			if ((theDirection.x >= 0) 
			&& (theDirection.y >= 0))
			if (theDirection.x < theDirection.y * 0.3f)
			{
				whichMesh = 2;
				_animation2.walkAnimationStart = 40;
				_animation2.walkAnimationEnd = 41;
				_animation2.changeMaterial(_animation2.atlas2, 1);
			}
			else if(theDirection.x * 0.3f > theDirection.y)
			{
				whichMesh = 1;
				_animation1.walkAnimationStart = 56;
				_animation1.walkAnimationEnd = 57;
				_animation1.changeMaterial(_animation1.atlas1, -1);
			}
			else
			{
				whichMesh = 2;
				_animation2.walkAnimationStart = 16;
				_animation2.walkAnimationEnd = 17;
				_animation2.changeMaterial(_animation2.atlas2, -1);
			}
			//terceiro cone da face oeste
			else if ((theDirection.x >= 0) 
			&& (theDirection.y <= 0))
			if (theDirection.x < theDirection.y * -0.3f)
			{
				whichMesh = 1;
				_animation1.walkAnimationStart = 8;
				_animation1.walkAnimationEnd = 9;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}
			else if(theDirection.x * 0.3f > theDirection.y * -1)
			{
				whichMesh = 1;
				_animation1.walkAnimationStart = 56;
				_animation1.walkAnimationEnd = 57;
				_animation1.changeMaterial(_animation1.atlas1, -1);
			}
			else
			{
				whichMesh = 1;
				_animation1.walkAnimationStart = 32;
				_animation1.walkAnimationEnd = 33;
				_animation1.changeMaterial(_animation1.atlas1, -1);
			}
			else if ((theDirection.x <= 0) 
			&& (theDirection.y <= 0))
			if (theDirection.x * -1 < theDirection.y * -0.3f)
			{
				whichMesh = 1;
				_animation1.walkAnimationStart = 8;
				_animation1.walkAnimationEnd = 9;
				_animation1.changeMaterial(_animation1.atlas1, 1);				
			}
			else if(theDirection.x * -0.3f > theDirection.y * -1)
			{
				whichMesh = 1;
				_animation1.walkAnimationStart = 56;
				_animation1.walkAnimationEnd = 57;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}
			else
			{
				whichMesh = 1;
				_animation1.walkAnimationStart = 32;
				_animation1.walkAnimationEnd = 33;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}
			//terceiro cone da face leste
			else if ((theDirection.x <= 0) 
				&& (theDirection.y >= 0))
			if (theDirection.x * -1 < theDirection.y * 0.25f)
			{
				whichMesh = 2;
				_animation2.walkAnimationStart = 40;
				_animation2.walkAnimationEnd = 41;
				_animation2.changeMaterial(_animation2.atlas2, 1);
			}
			else if(theDirection.x * -0.3f > theDirection.y)
			{
				whichMesh = 1;
				_animation1.walkAnimationStart = 56;
				_animation1.walkAnimationEnd = 57;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}
			else
			{
				whichMesh = 2;
				_animation2.walkAnimationStart = 16;
				_animation2.walkAnimationEnd = 17;
				_animation2.changeMaterial(_animation2.atlas2, 1);
			}
		
			if (whichMesh == 1)
			{
				if(!SummonMesh1.renderer.enabled) SummonMesh1.renderer.enabled = true;
				if(SummonMesh2.renderer.enabled) SummonMesh2.renderer.enabled = false;
				
				_animation1.animationLoop = 1;
				_animation2.animationLoop = 0;
			}
			else if(whichMesh == 2)
			{
				if(SummonMesh1.renderer.enabled) SummonMesh1.renderer.enabled = false;
				if(!SummonMesh2.renderer.enabled) SummonMesh2.renderer.enabled = true;
				
				_animation1.animationLoop = 0;
				_animation2.animationLoop = 1;
			}
	}
	
	/// <summary>
	/// Uses the same bands again with eight-frame attack ranges and records the chosen band as a
	/// compass label in _justAttackedTo.
	/// </summary>
	public virtual void AttackTowards(Vector3 theDirection)
	{
		int whichMesh = 0;
		//segundo quadrante da face norte
		if ((theDirection.x >= 0) && (theDirection.y >= 0))
		if (theDirection.x < theDirection.y * 0.3f)
		{
			whichMesh = 2;
			_justAttackedTo = "S";
			_animation2.walkAnimationStart = 40;
			_animation2.walkAnimationEnd = 48;
			_animation2.changeMaterial(_animation2.atlas2, 1);
		}
		else if(theDirection.x * 0.3f > theDirection.y)
		{
			whichMesh = 1;
			_justAttackedTo = "W";
			_animation1.walkAnimationStart = 56;
			_animation1.walkAnimationEnd = 64;
			_animation1.changeMaterial(_animation1.atlas1, -1);
		}
		else
		{
			whichMesh = 2;
			_justAttackedTo = "SW";
			_animation2.walkAnimationStart = 16;
			_animation2.walkAnimationEnd = 24;
			_animation2.changeMaterial(_animation2.atlas2, -1);
		}
		//terceiro cone da face oeste
		else if ((theDirection.x >= 0) && (theDirection.y <= 0))
		if (theDirection.x < theDirection.y * -0.3f)
		{
			whichMesh = 1;
			_justAttackedTo = "N";
			_animation1.walkAnimationStart = 8;
			_animation1.walkAnimationEnd = 16;
			_animation1.changeMaterial(_animation1.atlas1, 1);
		}
		else if(theDirection.x * 0.3f > theDirection.y * -1)
		{
			whichMesh = 1;
			_justAttackedTo = "W";
			_animation1.walkAnimationStart = 56;
			_animation1.walkAnimationEnd = 64;
			_animation1.changeMaterial(_animation1.atlas1, -1);
		}
		else
		{
			whichMesh = 1;
			_justAttackedTo = "NW";
			_animation1.walkAnimationStart = 32;
			_animation1.walkAnimationEnd = 40;
			_animation1.changeMaterial(_animation1.atlas1, -1);
		}
		else if ((theDirection.x <= 0) && (theDirection.y <= 0))
		if (theDirection.x * -1 < theDirection.y * -0.3f)
		{
			whichMesh = 1;
			_justAttackedTo = "N";
			_animation1.walkAnimationStart = 8;
			_animation1.walkAnimationEnd = 16;
			_animation1.changeMaterial(_animation1.atlas1, 1);
		}
		else if(theDirection.x * -0.3f > theDirection.y * -1)
		{
			whichMesh = 1;
			_justAttackedTo = "W";
			_animation1.walkAnimationStart = 56;
			_animation1.walkAnimationEnd = 64;
			_animation1.changeMaterial(_animation1.atlas1, 1);
		}
		else
		{
			whichMesh = 1;
			_justAttackedTo = "NW";
			_animation1.walkAnimationStart = 32;
			_animation1.walkAnimationEnd = 40;
			_animation1.changeMaterial(_animation1.atlas1, 1);
		}
		//terceiro cone da face leste
		else if ((theDirection.x <= 0) && (theDirection.y >= 0))
		if (theDirection.x * -1 < theDirection.y * 0.25f)
		{
			whichMesh = 2;
			_justAttackedTo = "S";
			_animation2.walkAnimationStart = 40;
			_animation2.walkAnimationEnd = 48;
			_animation2.changeMaterial(_animation2.atlas2, 1);
		}
		else if(theDirection.x * -0.3f > theDirection.y)
		{
			whichMesh = 1;
			_justAttackedTo = "W";
			_animation1.walkAnimationStart = 56;
			_animation1.walkAnimationEnd = 64;
			_animation1.changeMaterial(_animation1.atlas1, 1);
		}
		else
		{
			whichMesh = 2;
			_justAttackedTo = "SW";
			_animation2.walkAnimationStart = 16;
			_animation2.walkAnimationEnd = 24;
			_animation2.changeMaterial(_animation2.atlas2, 1);
		}
		
		if (whichMesh == 1)
		{
			if(!SummonMesh1.renderer.enabled) SummonMesh1.renderer.enabled = true;
			if(SummonMesh2.renderer.enabled) SummonMesh2.renderer.enabled = false;
			
			_animation1.animationLoop = 1;
			_animation2.animationLoop = 0;
		}
		else if(whichMesh == 2)
		{
			if(SummonMesh1.renderer.enabled) SummonMesh1.renderer.enabled = false;
			if(!SummonMesh2.renderer.enabled) SummonMesh2.renderer.enabled = true;
			
			_animation1.animationLoop = 0;
			_animation2.animationLoop = 1;
		}	
	}	
	
	/// <summary>
	/// Advances one frame toward _moveTo at Speed scaled by the slow modifier; facing comes from
	/// the whole step vector from _startPosition, so it stays steady during the walk.
	/// </summary>
	public virtual void MoveToNextPosition()
	{
		Vector3 distance = (_moveTo - _startPosition);
		TurnToDirection(distance);
		
		transform.position = Vector3.MoveTowards(transform.position, _moveTo, Time.deltaTime * Speed * _specialSlowModifier);
		
		// MoveTowards lands exactly on the target once within one step, so this equality marks
		// arrival; the next step is then planned and the walk frames re-picked.
		if(transform.position == _moveTo)
		{
			_startPosition = _moveTo;	
			UpdateMovement();
			_animationChanged = false;
		}
	}
	
	/// <summary>
	/// Resets the golem to phase 1: placed at (30, 30) and heading for NE position 2 through NE
	/// position 3, with State1 stats, both meshes visible and HP bars hidden until the first
	/// damage.
	/// </summary>
	public virtual void SetStartValues()
	{
		transform.position = new Vector3(30, 30, -2);
		_specialSlowModifier = 1;
		
		_orientation = "NE";
		_position = 3;
		_startPosition = transform.position;
		_moveToFinal = LevelQuadrants.getFromQuadrant("NE", 2);
		_moveTo = LevelQuadrants.getFromQuadrant("NE", 3);
		_destPosition = 2;
		_destOrientation = "NE";
		
		_hp = State1.HealthPoints;
		_bossState = 1;
		_innerState = 0;
		
		Attack = State1.AttackValue;
		AttackDelay = State1.AttackDelay;
		AttackDistance = State1.AttackRange;
		Speed = State1.Speed;
		
		_isDead = false;
		_respawnTimer = 0;
		_animation1 = (animationControl)SummonMesh1.GetComponent(typeof(animationControl));
		_animation2 = (animationControl)SummonMesh2.GetComponent(typeof(animationControl));
		_animation1.walkAnimationStart = 0;
		_animation1.walkAnimationEnd = 8;
		_animation2.walkAnimationStart = 0;
		_animation2.walkAnimationEnd = 8;
		_animation1.changeMaterial(_animation1.atlas1, 1);
		_animation2.changeMaterial(_animation2.atlas2, 1);
		
		_animation1.animationLoop = 1;
		_animation2.animationLoop = 1;
		
		if(!SummonMesh1.renderer.enabled) SummonMesh1.renderer.enabled = true;
		if(!SummonMesh2.renderer.enabled) SummonMesh2.renderer.enabled = true;
		
		// Copies y into x on both meshes so their scale is uniform in x and y.
		Vector3 newScale1 = SummonMesh1.transform.localScale;
		newScale1.x = newScale1.y;
		SummonMesh1.transform.localScale = newScale1;
		Vector3 newScale2 = SummonMesh2.transform.localScale;
		newScale2.x = newScale2.y;
		SummonMesh2.transform.localScale = newScale2;
		
		// The red bar sits half a mesh height up and 1.8 units to the left; the green bar is
		// placed on it, 0.2 lower on z.
		float newHeight = SummonMesh1.transform.localScale.y / 2;
		Vector3 barPosition = RedBar.transform.localPosition;
		barPosition.y = newHeight;
		RedBar.transform.localPosition = barPosition;
		float newX = -1.8f;
		barPosition = RedBar.transform.localPosition;
		barPosition.x = newX;
		RedBar.transform.localPosition = barPosition;
		GreenBar.position = RedBar.transform.position;
		float newDepth = GreenBar.position.z - 0.2f;
		Vector3 greenPosition = GreenBar.position;
		greenPosition.z = newDepth;
		GreenBar.position = greenPosition;
		if (RedBar.activeInHierarchy) RedBar.SetActive(false);
		if (GreenBar.gameObject.activeInHierarchy) GreenBar.gameObject.SetActive(false);
		
		BloodFloor.SetActive(false);
		BloodParticles.SetActive(false);
		_justSpawned = true;
		_wasDead = false;
	}
	
	/// <summary>
	/// Restarts the golem as phase 2 at (0, 30), heading for N position 2 through N position 3 with
	/// State2 stats; it also removes its MonsterPosition entry and any attached particle effect.
	/// The meshes keep the zero alpha left by the phase-1 fade until Behaviour2 fades them in.
	/// </summary>
	public virtual void SetSecondValues()
	{
		transform.position = new Vector3(0, 30, -2);		
		_orientation = "N";
		_position = 3;
		_startPosition = transform.position;
		_moveToFinal = LevelQuadrants.getFromQuadrant("N", 2);
		_moveTo = LevelQuadrants.getFromQuadrant("N", 3);
		_destPosition = 2;
		_destOrientation = "N";
		
		_hp = State2.HealthPoints;
		_bossState = 2;
		_innerState = 0;
		
		Attack = State2.AttackValue;
		AttackDelay = State2.AttackDelay;
		AttackDistance = State2.AttackRange;
		Speed = State2.Speed;
		
		_isDead = false;
		_respawnTimer = 0;
		if (RedBar.activeInHierarchy) RedBar.SetActive(false);
		if (GreenBar.gameObject.activeInHierarchy) GreenBar.gameObject.SetActive(false);
		
		_justSpawned = true;
		_wasDead = false;
		
		MonsterPosition.DropRawMonster(gameObject, _orientation, _position);
		DropParticleEffect();
	}

	/// <summary>
	/// Draws one of the eight orientations uniformly (the int Random.Range excludes 8). If the draw
	/// equals the current orientation, its clockwise neighbour is taken instead, so the current one
	/// is never returned and that neighbour comes up 2 times in 8.
	/// </summary>
	public virtual string RandomNewOrientation()
	{
		int newQuadrant = Random.Range(0, 8);
		string newOrientation = "N";
		if(newQuadrant == 0)
		{
			newOrientation = "N";
			if (_orientation == "N") newOrientation = "NE";
		}
		else if(newQuadrant == 1)
		{
			newOrientation = "NE";
			if (_orientation == "NE") newOrientation = "E";
		}
		else if(newQuadrant == 2)
		{
			newOrientation = "E";
			if (_orientation == "E") newOrientation = "SE";
		}
		else if(newQuadrant == 3)
		{
			newOrientation = "SE";
			if (_orientation == "SE") newOrientation = "S";
		}
		else if(newQuadrant == 4)
		{
			newOrientation = "S";
			if (_orientation == "S") newOrientation = "SW";
		}
		else if(newQuadrant == 5)
		{
			newOrientation = "SW";
			if (_orientation == "SW") newOrientation = "W";
		}
		else if(newQuadrant == 6)
		{
			newOrientation = "W";
			if (_orientation == "W") newOrientation = "NW";
		}
		else if(newQuadrant == 7)
		{
			newOrientation = "NW";
			if (_orientation == "NW") newOrientation = "N";
		}
		
		return newOrientation;
	}
	
	/// <summary>
	/// Steps clockwise among the four cardinal points only; diagonals and unknown input return
	/// null.
	/// </summary>
	public virtual string ClockWiseNextCardinalPoint()
	{
		string nextOrientation = null;
		if (_orientation == "N") nextOrientation = "E";
		else if (_orientation == "E") nextOrientation = "S";
		else if (_orientation == "S") nextOrientation = "W";
		else if (_orientation == "W") nextOrientation = "N";
		return nextOrientation;
	}
	
	/// <summary>
	/// Flips a coin between the left and right neighbours from the same table as NextOrientation;
	/// unknown input returns null.
	/// </summary>
	public virtual string RandomNextOrientation(string theOrientation)
	{
		int randomNumber = Random.Range(0, 2);
		bool isLeft;
		string newOrientation = null;
		if (randomNumber == 0) isLeft = true;
		else isLeft = false;
		
		if (theOrientation == "N") if (isLeft) newOrientation = "NW"; else newOrientation = "NE";
		else if (theOrientation == "NE") if(isLeft) newOrientation = "N"; else newOrientation = "E";
		else if (theOrientation == "E") if (isLeft) newOrientation = "NE"; else newOrientation = "SE";
		else if (theOrientation == "SE") if (isLeft) newOrientation = "E"; else newOrientation = "S";
		else if (theOrientation == "S") if (isLeft) newOrientation = "SE"; else newOrientation = "SW";
		else if (theOrientation == "SW") if (isLeft) newOrientation = "S"; else newOrientation = "W";
		else if (theOrientation == "W") if (isLeft) newOrientation = "SW"; else newOrientation = "NW";
		else if (theOrientation == "NW") if (isLeft) newOrientation = "W"; else newOrientation = "N";
		
		return newOrientation;
	}
	
	/// <summary>
	/// Neighbour lookup like GetCloseOrientation, except that unknown input returns null instead of
	/// N; the behaviours walk the ring with it, left counter-clockwise and right clockwise.
	/// </summary>
	public virtual string NextOrientation(string theOrientation, bool isLeft)
	{
		string newOrientation = null;
		if (theOrientation == "N") if (isLeft) newOrientation = "NW"; else newOrientation = "NE";
		else if (theOrientation == "NE") if(isLeft) newOrientation = "N"; else newOrientation = "E";
		else if (theOrientation == "E") if (isLeft) newOrientation = "NE"; else newOrientation = "SE";
		else if (theOrientation == "SE") if (isLeft) newOrientation = "E"; else newOrientation = "S";
		else if (theOrientation == "S") if (isLeft) newOrientation = "SE"; else newOrientation = "SW";
		else if (theOrientation == "SW") if (isLeft) newOrientation = "S"; else newOrientation = "W";
		else if (theOrientation == "W") if (isLeft) newOrientation = "SW"; else newOrientation = "NW";
		else if (theOrientation == "NW") if (isLeft) newOrientation = "W"; else newOrientation = "N";
		
		return newOrientation;
	}
	
	/// <summary>
	/// Chooses die frames and mesh by the current orientation and sets animationLoop 3 on the
	/// visible mesh; the SW, W and NW entries reuse the SE, E and NE frames with -1 passed to
	/// changeMaterial.
	/// </summary>
	public virtual void DieAnimation()
	{
		int whichMesh = 0;
		if (_orientation == "N")
		{
			whichMesh = 1;
			_animation1.dieAnimationStart = 16;
			_animation1.dieAnimationEnd = 24;
			_animation1.changeMaterial(_animation1.atlas1, 1);
		}
		else if (_orientation == "NE")
		{
			whichMesh = 1;
			_animation1.dieAnimationStart = 40;
			_animation1.dieAnimationEnd = 48;
			_animation1.changeMaterial(_animation1.atlas1, 1);
		}
		else if (_orientation == "E")
		{
			whichMesh = 2;
			_animation2.dieAnimationStart = 0;
			_animation2.dieAnimationEnd = 8;
			_animation2.changeMaterial(_animation2.atlas2, 1);
		}
		else if (_orientation == "SE")
		{
			whichMesh = 2;
			_animation2.dieAnimationStart = 24;
			_animation2.dieAnimationEnd = 32;
			_animation2.changeMaterial(_animation2.atlas2, 1);
		}
		else if (_orientation == "S")
		{
			whichMesh = 2;
			_animation2.dieAnimationStart = 48;
			_animation2.dieAnimationEnd = 56;
			_animation2.changeMaterial(_animation2.atlas2, 1);
		}
		else if (_orientation == "SW")
		{
			whichMesh = 2;
			_animation2.dieAnimationStart = 24;
			_animation2.dieAnimationEnd = 32;
			_animation2.changeMaterial(_animation2.atlas2, -1);
		}
		else if (_orientation == "W")
		{
			whichMesh = 2;
			_animation2.dieAnimationStart = 0;
			_animation2.dieAnimationEnd = 8;
			_animation2.changeMaterial(_animation2.atlas2, -1);
		}
		else if (_orientation == "NW")
		{
			whichMesh = 1;
			_animation1.dieAnimationStart = 40;
			_animation1.dieAnimationEnd = 48;
			_animation1.changeMaterial(_animation1.atlas1, -1);
		}
		
		if (whichMesh == 1)
		{
			if(!SummonMesh1.renderer.enabled) SummonMesh1.renderer.enabled = true;
			if(SummonMesh2.renderer.enabled) SummonMesh2.renderer.enabled = false;
			
			_animation1.animationLoop = 3;
			_animation2.animationLoop = 0;
		}
		else if(whichMesh == 2)
		{
			if(SummonMesh1.renderer.enabled) SummonMesh1.renderer.enabled = false;
			if(!SummonMesh2.renderer.enabled) SummonMesh2.renderer.enabled = true;
			
			_animation1.animationLoop = 0;
			_animation2.animationLoop = 3;
		}			
	}
	
	/// <summary>
	/// Snaps the golem to the nearest quadrant and, while alive, moves its MonsterPosition entry
	/// from the old cell to the new one, with orientation and position changed in two separate
	/// drop/add steps. A living golem then looks for something in range to attack.
	/// </summary>
	public virtual void UpdateQuadrant()
	{
		Vector3 clostestQuadrant = LevelQuadrants.getClosestQuadrant(transform.position);
		string theOrientation = LevelQuadrants.getOrientation(clostestQuadrant);
		int thePosition = LevelQuadrants.getPosition(clostestQuadrant);
		
		if (theOrientation != _orientation)
		{
			//monster is not dead and was placed in the array
			if (!_isDead)
			{
				MonsterPosition.DropRawMonster(gameObject, _orientation, _position);
				_orientation = theOrientation;
				MonsterPosition.AddRawMonster(gameObject, _orientation, _position);
			}
			else _orientation = theOrientation;
		}
		if (thePosition != _position)
		{
			//monster is not dead and was placed in the array
			if (!_isDead)
			{
				MonsterPosition.DropRawMonster(gameObject, _orientation, _position);
				_position = thePosition;
				MonsterPosition.AddRawMonster(gameObject, _orientation, _position);
			}
			else _position = thePosition;
		}
		
		//alive monsters should
		if (!_isDead) FindObjectsToAttack();
	}

	/// <summary>
	/// Applies the light multiplier when above zero, truncates the result into HP, and flashes the
	/// hit tint and blood. Example: 100 HP hit for 10.7 becomes (int)89.3 = 89. Reaching zero marks
	/// the golem dead and resets _innerState to 0, so the behaviour runs its death sequence.
	/// </summary>
	public virtual void SetDamage(float damage)
	{
		if (_lightMultiplier > 0) damage *= _lightMultiplier;
		
		if (_hp > 0)
		{
			_hp = (int)(_hp - damage);
			_animation1.changeColor(2);
			_animation2.changeColor(2);
			// Any non-zero value starts the tint timer in Update; deltaTime makes it begin just
			// above zero.
			_colorTimer = Time.deltaTime;
			MakeBloodEffect();
			
			if (_hp <= 0)
			{
				_respawnTimer = 0;
				_isDead = true;
				_isAttacking = false;
				_innerState = 0;
				MonsterPosition.DropRawMonster(gameObject, _orientation, _position);
				if (_bossState != 3) changeSizeBarHP();
				else if (GreenBar.gameObject.activeInHierarchy) GreenBar.gameObject.SetActive(false);
			}
			else changeSizeBarHP();
		}
	}

	/// <summary>
	/// Scales the green bar's x to half the HP fraction: 250 of 1000 HP gives 0.125, full HP gives
	/// 0.5. HP at or below zero counts as 10 so a sliver stays, and other boss states give 0. The
	/// first call shows both bars.
	/// </summary>
	public virtual void changeSizeBarHP()
	{
		float distance = 0;
		float newHP = _hp;
		float stateHP = 0;
		if (newHP <= 0) newHP = 10;
		
		if (_bossState == 1)
		{
			stateHP = State1.HealthPoints;
			distance = newHP / stateHP * 0.5f;
		}
		else if (_bossState == 2)
		{
			stateHP = State2.HealthPoints;
			distance = newHP / stateHP * 0.5f;	
		}

		if (!RedBar.activeInHierarchy)
		{
			RedBar.SetActive(true);
			GreenBar.gameObject.SetActive(true);
		}
		
		GreenBar.localScale = new Vector3(distance, 1, 0.5f);
	}
	
	/// <summary>
	/// Targets the nearest object in the golem's own orientation when it lies within
	/// AttackDistance, which also switches to state 5 through SetTargetToAttack.
	/// </summary>
	public virtual void FindObjectsToAttack()
	{
		GameObject closestObject = ObjectsInLevel.GetRawClosestObjectFrom(transform.position, _orientation);
		float distance = ObjectsInLevel.GetDistanceFromObject(transform.position, closestObject, _orientation);
		
		if (distance <= AttackDistance)
		{
			SetTargetToAttack(closestObject);
			_attackedCollider = ObjectsInLevel.GetPositionFromObject(closestObject, _orientation);
		}
	}
	
	/// <summary>
	/// Used by the phase-2 castle run; it sets the castle as target regardless of distance.
	/// </summary>
	public virtual void TargetTheCastle()
	{
		GameObject castle = ObjectsInLevel.GetCastle();
		SetTargetToAttack(castle);
		_attackedCollider = ObjectsInLevel.GetPositionFromObject(castle, _orientation);
	}
	
	/// <summary>
	/// Rejects the call when the golem is dead or the target is null or has ThornsOfNature;
	/// otherwise stores the target and enters state 5 while _lastInnerState keeps the resume point.
	/// </summary>
	public virtual void SetTargetToAttack(GameObject targetObject)
	{
		if (!_isDead && targetObject != null && !targetObject.GetComponent(typeof(ThornsOfNature)))
		{
			_monsterTarget = targetObject;
			_innerState = 5;
		}
	}
	
	/// <summary>
	/// Ends the level as a win through the static flags of ManageLevel.
	/// </summary>
	public virtual void MonsterDying()
	{
		ManageLevel.isGameEnded = true;
		ManageLevel.isGameWon = true;
	}
	
	/// <summary>
	/// Returns a copy one element shorter, without the element at theIndex and in the same order;
	/// theIndex must be valid and the array non-empty, or the copy overruns or the allocation
	/// throws.
	/// </summary>
	public virtual string[] TakeFromStringArray(string[] theArray, int theIndex)
	{
		string[] newArray = new string[theArray.Length - 1];
		int currentPosition = 0;
		for (int i = 0; i < theArray.Length; i++)
		{
			if (i != theIndex)
			{
				newArray[currentPosition] = theArray[i];
				currentPosition++;
			}
		}
		return newArray;
	}
	
	/// <summary>
	/// On the first call of a cycle (_spawnTimer zero), raises one wall at position 1 of
	/// theOrientation and shows the summon pose. Returns true once more than a second has passed
	/// and resets the shared _spawnTimer. _wallIndex is not wrapped here; Behaviour1 stops at
	/// eight.
	/// </summary>
	public virtual bool SpawnSingleSandWall(string theOrientation)
	{
		bool hasFinished = false;
		Vector3 newPosition = new Vector3();
		
		if (_spawnTimer == 0)
		{
			_wallList[_wallIndex] = (GameObject)Object.Instantiate(WallsToSpawn, new Vector3(0, 0, 0), 
				WallsToSpawn.transform.rotation);
			((MountainControl)_wallList[_wallIndex].GetComponent(typeof(MountainControl))).Orientation = theOrientation;
			((MountainControl)_wallList[_wallIndex].GetComponent(typeof(MountainControl))).Position = 1;
			((MountainControl)_wallList[_wallIndex].GetComponent(typeof(MountainControl))).OrderMountain();
			((MountainControl)_wallList[_wallIndex].GetComponent(typeof(MountainControl))).AnimateAppear(TimeForWallsToAppear);
			_wallIndex++;
			
			SpawnAnimation();				
		}

		_spawnTimer += Time.deltaTime;
		if (_spawnTimer > 1)
		{
			hasFinished = true;
			_spawnTimer = 0;
		}
		
		return hasFinished;
	}
	
	/// <summary>
	/// Sinks every stored wall over TimeForWallsToAppear and sets DestroyAfterTime to remove it a
	/// second after that, overwriting any delay it already had. Slots whose objects are destroyed
	/// compare equal to null in Unity and are skipped. _wallIndex serves as the loop variable and
	/// ends at 0, so later walls refill from the first slot.
	/// </summary>
	public virtual void DropAllSandWalls()
	{
		for (_wallIndex = 0; _wallIndex < 8; _wallIndex++)
		{
			if (_wallList[_wallIndex] == null)
			{
				continue;
			}
			
			((MountainControl)_wallList[_wallIndex].GetComponent(typeof(MountainControl))).AnimateDie(TimeForWallsToAppear);
			
			if (!_wallList[_wallIndex].GetComponent(typeof(DestroyAfterTime))) _wallList[_wallIndex].AddComponent(typeof(DestroyAfterTime));
			((DestroyAfterTime)_wallList[_wallIndex].GetComponent(typeof(DestroyAfterTime))).SecondsToDestroy = TimeForWallsToAppear + 1;
		} 
		_wallIndex = 0;
	}
	
	/// <summary>
	/// Integer Random.Range excludes its upper bound, hence the + 1 that makes MaxMonsters
	/// reachable.
	/// </summary>
	public virtual void SetSpawnValues()
	{
		if (_bossState == 1) _setToSpawn = Random.Range(State1.MinMonsters, State1.MaxMonsters + 1);
		else if (_bossState == 2) _setToSpawn = Random.Range(State2.MinMonsters, State2.MaxMonsters + 1); 
	}
	
	/// <summary>
	/// Float Random.Range includes both bounds.
	/// </summary>
	public virtual void SetSpawnTime()
	{
		if (_bossState == 1) _secondToSpawn = Random.Range(State1.MinTimeBetweenWaves, State1.MaxTimeBetweenWaves);
		if (_bossState == 2) _secondToSpawn = Random.Range(State2.MinTimeBetweenWaves, State2.MaxTimeBetweenWaves);
	}

	public virtual void SetSandSpawnValues() 
	{
		if (_bossState == 1)
		{
			_wallTimeToSpawn = Random.Range(State1.MinTimeBetweenWalls, State1.MaxTimeBetweenWalls);
			_maxWallAmounts = Random.Range(State1.MinWallsToSpawn, State1.MaxWallsToSpawn + 1);
		}
		else if (_bossState == 2)
		{
			_wallTimeToSpawn = Random.Range(State2.MinTimeBetweenWalls, State2.MaxTimeBetweenWalls);
			_maxWallAmounts = Random.Range(State2.MinWallsToSpawn, State2.MaxWallsToSpawn + 1);
		}
	}
	
	/// <summary>
	/// Spawns a wave gradually: while fewer than _setToSpawn monsters have come out, one spawns
	/// each time the clock passes _secondToSpawn, and the threshold then moves two seconds later.
	/// Example: with a threshold of 4 and three monsters, spawns come at about 4, 6 and 8 s; the
	/// next call resets, rerolls and returns true.
	/// </summary>
	public virtual bool SpawnControl()
	{
		bool hasFinished = false;
		_monsterSpawnTimer += Time.deltaTime;
		
		if (_spawnCounter < _setToSpawn)
		{
			if (_monsterSpawnTimer > _secondToSpawn)
			{
				_spawnCounter++;
				_secondToSpawn += 2;
				SpawnMonsterFromRandomHole();
			}
		}
		else if (_spawnCounter == _setToSpawn)
		{
			_monsterSpawnTimer = 0;
			_spawnCounter = 0;
			SetSpawnValues();
			SetSpawnTime();
			
			hasFinished = true;
		}
		
		return hasFinished;
	}
	
	/// <summary>
	/// Every _wallTimeToSpawn seconds, rerolls the interval and count, then raises _maxWallAmounts
	/// walls at distinct orientations drawn from GetSpecialOrientationsList. With WallDuration 5
	/// and TimeForWallsToAppear 0.5, each wall is destroyed after 5 + 1 + 1 = 7 s, covering appear,
	/// stay and vanish. The list holds five entries, so at most five walls can be drawn.
	/// </summary>
	public virtual void WallSpawnControl()
	{
		_spawnTimer += Time.deltaTime;
		if (_spawnTimer > _wallTimeToSpawn)
		{
			SetSandSpawnValues();
			_spawnTimer = 0;
		}
		else return;
		
		string[] orientationsList = GetSpecialOrientationsList();
		int arrayMax;
		int theIndex;
		string theOrientation = null;
		int newPosition;
		
		for (int i = 0; i < _maxWallAmounts; i++)
		{
			arrayMax = orientationsList.Length;
			theIndex = Random.Range(0, arrayMax);
			theOrientation = orientationsList[theIndex];
			
			// Integer range, so the position is 1 or 2.
			newPosition = Random.Range(1, 3);
			orientationsList = TakeFromStringArray(orientationsList, theIndex);
			
			_wallList[_wallIndex] = (GameObject)Object.Instantiate(WallsToSpawn, new Vector3(0, 0, 0), 
				WallsToSpawn.transform.rotation);
			((MountainControl)_wallList[_wallIndex].GetComponent(typeof(MountainControl))).Orientation = theOrientation;
			((MountainControl)_wallList[_wallIndex].GetComponent(typeof(MountainControl))).Position = newPosition;
			((MountainControl)_wallList[_wallIndex].GetComponent(typeof(MountainControl))).OrderMountain();
			((MountainControl)_wallList[_wallIndex].GetComponent(typeof(MountainControl))).AnimateAppear(TimeForWallsToAppear);
			((MountainControl)_wallList[_wallIndex].GetComponent(typeof(MountainControl))).GiveTimeToDissapear(
				WallDuration);
			
			_wallList[_wallIndex].AddComponent(typeof(DestroyAfterTime));
			float idealTime = WallDuration + TimeForWallsToAppear * 2 + 1;
			((DestroyAfterTime)_wallList[_wallIndex].GetComponent(typeof(DestroyAfterTime))).SecondsToDestroy = idealTime;
			_wallIndex++;
			// Wraps so the oldest slot is reused.
			if (_wallIndex >= _wallList.Length) _wallIndex = 0;
		}
	}
	
	/// <summary>
	/// Lists the five orientations that are neither the current one nor the next two in the travel
	/// direction. Example: at NE moving left, NE, N and NW are dropped, leaving E, SE, S, SW and W.
	/// _orientation must be one of the eight names, since exactly three must be dropped to fit the
	/// five slots.
	/// </summary>
	public virtual string[] GetSpecialOrientationsList()
	{
		string[] orientationsList = new string[5];
		int arrayCounter = 0;
		
		if (_movingLeft == true)
		{
			if (_orientation != "N" && _orientation != "NE" && _orientation != "E")
			{
				orientationsList[arrayCounter] = "N";
				arrayCounter++;
			}
			if (_orientation != "NE" && _orientation != "E" && _orientation != "SE")
			{
				orientationsList[arrayCounter] = "NE";
				arrayCounter++;
			}
			if (_orientation != "E" && _orientation != "SE" && _orientation != "S")
			{
				orientationsList[arrayCounter] = "E";
				arrayCounter++;
			}
			if (_orientation != "SE" && _orientation != "S" && _orientation != "SW")
			{
				orientationsList[arrayCounter] = "SE";
				arrayCounter++;
			}
			if (_orientation != "S" && _orientation != "SW" && _orientation != "W")
			{
				orientationsList[arrayCounter] = "S";
				arrayCounter++;
			}
			if (_orientation != "SW" && _orientation != "W" && _orientation != "NW")
			{
				orientationsList[arrayCounter] = "SW";
				arrayCounter++;
			}
			if (_orientation != "W" && _orientation != "NW" && _orientation != "N")
			{
				orientationsList[arrayCounter] = "W";
				arrayCounter++;
			}
			if (_orientation != "NW" && _orientation != "N" && _orientation != "NE")
			{
				orientationsList[arrayCounter] = "NW";
				arrayCounter++;
			}
		}
		else
		{
			if (_orientation != "N" && _orientation != "NW" && _orientation != "W")
			{
				orientationsList[arrayCounter] = "N";
				arrayCounter++;
			}
			if (_orientation != "NW" && _orientation != "W" && _orientation != "SW")
			{
				orientationsList[arrayCounter] = "NW";
				arrayCounter++;
			}
			if (_orientation != "W" && _orientation != "SW" && _orientation != "S")
			{
				orientationsList[arrayCounter] = "W";
				arrayCounter++;
			}
			if (_orientation != "SW" && _orientation != "S" && _orientation != "SE")
			{
				orientationsList[arrayCounter] = "SW";
				arrayCounter++;
			}
			if (_orientation != "S" && _orientation != "SE" && _orientation != "E")
			{
				orientationsList[arrayCounter] = "S";
				arrayCounter++;
			}
			if (_orientation != "SE" && _orientation != "E" && _orientation != "NE")
			{
				orientationsList[arrayCounter] = "SE";
				arrayCounter++;
			}
			if (_orientation != "E" && _orientation != "NE" && _orientation != "N")
			{
				orientationsList[arrayCounter] = "E";
				arrayCounter++;
			}
			if (_orientation != "NE" && _orientation != "N" && _orientation != "NW")
			{
				orientationsList[arrayCounter] = "NE";
				arrayCounter++;
			}			
		}
		
		return orientationsList;
	}
	
	/// <summary>
	/// On the first call (_monsterSpawnTimer zero), creates a State1-rolled number of holes at
	/// position 2 of distinct random orientations, alternating the two prefabs (three holes go 1,
	/// 2, 1) with duration 0, and plays the summon grunt and pose. Returns true once more than a
	/// second has passed, leaving the shared timer at zero. The count must not exceed eight.
	/// </summary>
	public virtual bool SpawnPermanentHoles()
	{
		bool hasFinished;
		if (_monsterSpawnTimer == 0)
		{
			int maxAmount = Random.Range(State1.MinHolesToSpawn, State1.MaxHolesToSpawn + 1);
			_holeList = new GameObject[maxAmount];

			string[] orientationList = new string[8];
			orientationList[0] = "N";
			orientationList[1] = "NE";
			orientationList[2] = "E";
			orientationList[3] = "SE";
			orientationList[4] = "S";
			orientationList[5] = "SW";
			orientationList[6] = "W";
			orientationList[7] = "NW";
			string theOrientation = null;
			int thePosition = 2;
			int arrayMax;
			int theIndex;
			GameObject holeType = null;
			
			Vector3 newHolePosition = new Vector3();

			bool useHole1 = true;
			
			for (int i = 0; i < maxAmount; i++)
			{
				if (useHole1) holeType = HolesToSpawn1;
				else holeType = HolesToSpawn2;
				
				arrayMax = orientationList.Length;
				theIndex = Random.Range(0, arrayMax);
				theOrientation = orientationList[theIndex];
				newHolePosition = LevelQuadrants.getFromQuadrant(theOrientation, thePosition);
				orientationList = TakeFromStringArray(orientationList, theIndex);

				_holeList[i] = (GameObject)Object.Instantiate(holeType, newHolePosition, holeType.transform.rotation);
				((HoleControl)_holeList[i].GetComponent(typeof(HoleControl))).SetLocation(newHolePosition);
				((HoleControl)_holeList[i].GetComponent(typeof(HoleControl))).SetDuration(0);
				((HoleControl)_holeList[i].GetComponent(typeof(HoleControl))).SetOrientation(theOrientation);
				((HoleControl)_holeList[i].GetComponent(typeof(HoleControl))).SetPosition(thePosition);
				useHole1 = !useHole1;
			}
			
			AudioSource.PlayClipAtPoint(SummonGrunt, transform.position);
			
			SpawnAnimation();
		}
	
		if (_monsterSpawnTimer > 1)
		{
			_monsterSpawnTimer = 0;
			hasFinished = true;
		}
		else
		{
			_monsterSpawnTimer += Time.deltaTime;
			hasFinished = false;				
		}
		
		return hasFinished;
	}
	
	/// <summary>
	/// Forces a spawn from a random hole in _holeList; the holes must exist and carry a
	/// bossHoleSpawner.
	/// </summary>
	public virtual void SpawnMonsterFromRandomHole()
	{
		int maxArray = _holeList.Length;
		int chooseMonsterHole = Random.Range(0, maxArray);
		((bossHoleSpawner)_holeList[chooseMonsterHole].GetComponent(typeof(bossHoleSpawner))).ForceSpawnMonster();
	}
	
	/// <summary>
	/// Summon pose: frames 56–64 on mesh 2 only.
	/// </summary>
	public virtual void SpawnAnimation()
	{
		_animation2.walkAnimationStart = 56;
		_animation2.walkAnimationEnd = 64;
		_animation2.changeMaterial(_animation2.atlas2, 1);
		
		if(SummonMesh1.renderer.enabled) SummonMesh1.renderer.enabled = false;
		if(!SummonMesh2.renderer.enabled) SummonMesh2.renderer.enabled = true;
		
		_animation1.animationLoop = 0;
		_animation2.animationLoop = 1;
	}
	
	public virtual void SetMovesToAttack()
	{
		_movesToAttack = Random.Range(State2.MinQuadrantsToAttack, State2.MaxQuadrantsToAttack + 1);
	}
	
	/// <summary>
	/// Phase-1 state machine. While alive, it walks to NE 2 and raises a wall, circles left raising
	/// a wall on each orientation until eight stand, steps out to position 3 to replace them with
	/// holes, then circles right spawning monsters and walls. When dead, it heads to position 3,
	/// retreats out of reach, fades out and restarts as phase 2.
	/// </summary>
	public virtual void Behaviour1()
	{
		if (!_isDead) //not dead yet
		{
			if (_innerState == 0) //go to first position
			{
				if (_spawnGruntTimer > 0)
				{
					_spawnGruntTimer += Time.deltaTime;
					if (_spawnGruntTimer > SpawnGruntDelay)
					{
						AudioSource.PlayClipAtPoint(SpawnGrunt, transform.position);
						_spawnGruntTimer = 0;
					}
				}
				_lastInnerState = 0;
				if (transform.position != _moveToFinal) MoveToNextPosition();
				else if (SpawnSingleSandWall(_orientation))
				{
					_destOrientation = NextOrientation(_orientation, true);
					_destPosition = 2;
					_innerState = 1;
					_lastInnerState = 1;
					_animationChanged = false;
					_moveToFinal = LevelQuadrants.getFromQuadrant(_destOrientation, _destPosition);
				}
			}
			
			// State 0 runs even outside GUIControl.currentState 1; every later state, and the
			// quadrant tracking, needs that state.
			if (GUIControl.currentState != 1) return;
			
			_updateTimer += Time.deltaTime;
			if (_updateTimer > 0.5f)
			{
				_updateTimer = 0;
				UpdateQuadrant();
			}
			
			if (_innerState == 1) //summon sand 1
			{
				_lastInnerState = 1;
				if (transform.position != _moveToFinal) MoveToNextPosition();
				else if (SpawnSingleSandWall(_orientation))
				{
					// From NE, walls at NE, N, NW, W, SW, S, SE and E bring _wallIndex to 8.
					if (_wallIndex < 8)
					{
						_destOrientation = NextOrientation(_orientation, true);
						_animationChanged = false;
						_moveToFinal = LevelQuadrants.getFromQuadrant(_destOrientation, _destPosition);								
					}
					else
					{
						// _destOrientation already names the quadrant just reached, so only the
						// position changes.
						_destPosition = 3;
						_lastInnerState = 2;
						_innerState = 2;
						_moveToFinal = LevelQuadrants.getFromQuadrant(_destOrientation, _destPosition);
					}
				}
			}
			else if (_innerState == 2) //summon monsters
			{
				_lastInnerState = 2;
				if (transform.position != _moveToFinal) MoveToNextPosition();
				else
				{
					// Walls are sunk on arrival; DropAllSandWalls resets _wallIndex, so this runs
					// only once.
					if (_wallIndex > 0) DropAllSandWalls();
					if (SpawnPermanentHoles())
					{
						_innerState = 3;
						SetSpawnTime();
						SetSpawnValues();
					}
				}
			}
			else if (_innerState == 3) //middle attack - move around
			{
				_lastInnerState = 3;
				SpawnControl();
				WallSpawnControl();
				
				if (transform.position != _moveToFinal) MoveToNextPosition();
				else
				{
					_destOrientation = NextOrientation(_orientation, false);
					_animationChanged = false;
					_moveToFinal = LevelQuadrants.getFromQuadrant(_destOrientation, _destPosition);
				}
			}
			else if (_innerState == 4)
			{
			}
			else if (_innerState == 5) //attacking target
			{
				_attackAnimationTimer += Time.deltaTime;
				AttackTarget();
				
				if (_attackAnimationTimer > 1)
				{
					// The return happens only at a one-second tick after AttackTarget has marked
					// the attack finished.
					if (_attackFinished) { _innerState = _lastInnerState; _attackFinished = false; }
					_attackAnimationTimer = 0;
				}					
			}
			
		}
		else
		{
			_updateTimer += Time.deltaTime;
			if (_updateTimer > 0.5f)
			{
				_updateTimer = 0;
				UpdateQuadrant();
			}
			
			// Entered through SetDamage, which resets _innerState to 0. The retreat runs at speed
			// 8 to position 3 of the last goal orientation, and holes are created here if none
			// exist so that phase 2 can spawn from them; the timer is cleared afterwards because
			// that call advanced it.
			if (_innerState == 0) //just got killed
			{
				Speed = 8;
				_destPosition = 3;
				_moveToFinal = LevelQuadrants.getFromQuadrant(_destOrientation, _destPosition);
				_innerState = 1;
				DropAllSandWalls();
				if (_holeList == null || _holeList.Length == 0)
				{
					SpawnPermanentHoles();
					_monsterSpawnTimer = 0;
				}
			}
			else if (_innerState == 1) //goes out off reach of the player
			{
				if (transform.position != _moveToFinal) MoveToNextPosition();
				else
				{
					// The next goal is the retreat point; UpdateMovement walks straight to it once
					// the quadrant matches.
					_moveToFinal = GoOutOfReachFromQuadrant();
					_innerState = 2;
				}
			}
			else if (_innerState == 2)
			{
				if (transform.position != _moveToFinal) MoveToNextPosition();
				else
				{
					_innerState = 3;
				}
			}
			else
			if (_innerState == 3) //fades out
			{
				// Alpha falls linearly from 1 to 0 over one second on both meshes, then is pinned
				// at 0 before phase 2 is set up.
				_fadeTimer += Time.deltaTime;
				if (_fadeTimer < 1)
				{
					float newAlpha = 1 - _fadeTimer;
					Color theColor = SummonMesh1.renderer.material.color;
					theColor.a = newAlpha;
					SummonMesh1.renderer.material.color = theColor;
					
					newAlpha = 1 - _fadeTimer;
					Color theColor2 = SummonMesh2.renderer.material.color;
					theColor2.a = newAlpha;
					SummonMesh2.renderer.material.color = theColor2;
				}
				else
				{
					int newAlpha = 0;
					Color theColor = SummonMesh1.renderer.material.color;
					theColor.a = newAlpha;
					SummonMesh1.renderer.material.color = theColor;
					
					newAlpha = 0;
					Color theColor2 = SummonMesh2.renderer.material.color;
					theColor2.a = newAlpha;
					SummonMesh2.renderer.material.color = theColor2;
					
					_isDead = false;
					_fadeTimer = 0;
					_respawnTimer = 0;
					SetMovesToAttack();
					SetSecondValues();
				}
			}
		}
	}
	
	/// <summary>
	/// Phase-2 state machine, run only in GUIControl.currentState 1. It waits for the level to
	/// clear, fades in and walks to N 2, then circles and spawns until _movesToAttack steps are
	/// done. It dives to position 1 to hit the castle and returns to position 2 after each hit,
	/// with the direction flipped. On death it plays the death grunt once and ends the level as won
	/// after three seconds.
	/// </summary>
	public virtual void Behaviour2()
	{
		if (GUIControl.currentState != 1) return;
		
		_updateTimer += Time.deltaTime;
		if (_updateTimer > 0.5f)
		{
			_updateTimer = 0;
			UpdateQuadrant();
		}
		
		if (!_isDead) //not dead yet
		{
			if (_innerState == 0) //wait for monsters to be 0
			{
				_lastInnerState = 0;
				// The first frame with at most one monster starts the timer; after that the timer
				// only advances while no monsters remain, up to just past three seconds. The golem
				// keeps itself out of MonsterPosition while waiting.
				if (ManageLevel.monstersInLevel <= 1 && _respawnTimer == 0)
				{
					_respawnTimer += Time.deltaTime;
					MonsterPosition.DropRawMonster(gameObject, _orientation, _position);
				}
				else if (ManageLevel.monstersInLevel == 0 && _respawnTimer <= 3)
				{
					_respawnTimer += Time.deltaTime;
					MonsterPosition.DropRawMonster(gameObject, _orientation, _position);
				}
				
				if (_respawnTimer > 3)
				{
					// Alpha rises from 0 to 1 over one second, then stays pinned at 1 while the
					// golem walks in.
					_fadeTimer += Time.deltaTime;
					if (_fadeTimer < 1)
					{
						float newAlpha = _fadeTimer;
						Color theColor = SummonMesh1.renderer.material.color;
						theColor.a = newAlpha;
						SummonMesh1.renderer.material.color = theColor;
						
						newAlpha = _fadeTimer;
						Color theColor2 = SummonMesh2.renderer.material.color;
						theColor2.a = newAlpha;
						SummonMesh2.renderer.material.color = theColor2;
					}
					else
					{
						int newAlpha = 1;
						Color theColor = SummonMesh1.renderer.material.color;
						theColor.a = newAlpha;
						SummonMesh1.renderer.material.color = theColor;
						
						newAlpha = 1;
						Color theColor2 = SummonMesh2.renderer.material.color;
						theColor2.a = newAlpha;
						SummonMesh2.renderer.material.color = theColor2;
					}
						
					if (transform.position != _moveToFinal) MoveToNextPosition();
					else
					{
						// _position is set directly to 2 instead of waiting for UpdateQuadrant.
						_position = 2;
						_innerState = 1;
						_lastInnerState = 1;
						_animationChanged = false;
					}
				}
			}
			
			if (_innerState == 1) //summon sand 1
			{
				_lastInnerState = 1;
				SpawnControl();
				WallSpawnControl();
				
				if (transform.position != _moveToFinal) MoveToNextPosition();
				else
				{
					// Each arrival takes one more step around the ring at the same position, left
					// or right per _movingLeft.
					if (_moveCounter < _movesToAttack)
					{
						_moveCounter++;
						_animationChanged = false;
						_destOrientation = NextOrientation(_orientation, _movingLeft);
						_destPosition = _position;
						_moveToFinal = LevelQuadrants.getFromQuadrant(_destOrientation, _destPosition);
					}
					else
					{
						_moveCounter = 0;
						SetMovesToAttack();
						// Dives toward position 1 of the current orientation; the walls are sunk
						// before the attack.
						_destPosition = 1;
						_moveToFinal = LevelQuadrants.getFromQuadrant(_orientation, _destPosition);
						_innerState = 2;
						_lastInnerState = 2;
						_animationChanged = false;
						_startAttacking = true;
						DropAllSandWalls();
					}
				}
			}
			else if (_innerState == 2) //attack position
			{
				_lastInnerState = 2;
				if (transform.position != _moveToFinal) MoveToNextPosition();
				else if (_startAttacking)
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
			else if (_innerState == 3)
			{
			}
			else if (_innerState == 4)
			{
			}
			else if (_innerState == 5) //attacking target
			{
				_attackAnimationTimer += Time.deltaTime;
				AttackTarget();
				
				if (_attackAnimationTimer > 1)
				{
					if (_attackFinished) { _innerState = _lastInnerState; _attackFinished = false; }
					_attackAnimationTimer = 0;
				}					
			}			
		}
		else
		{
			// Runs on every frame while dead: the die frames and floor blood are re-applied each
			// time, and MonsterDying fires on each frame once more than three seconds have passed.
			if (_innerState == 0) //dead animation
			{
				if (!_deathGruntUsed)
				{
					AudioSource.PlayClipAtPoint(DeathGrunt, transform.position);
					_deathGruntUsed = true;
				}
				DieAnimation();
				DropFloorBlood();
				_deadTimer += Time.deltaTime;
				if (_deadTimer > 3) MonsterDying();
			}
		}
	}
	
	/// <summary>
	/// Starts a timeout for the attached particle effect; Update drops the effect once _effectTimer
	/// passes newTime, and 0 turns the timeout off.
	/// </summary>
	public virtual void SetMonsterEffectTime(float newTime)
	{
		_effectMaxTime = newTime;
		_effectTimer = 0;
	}
	
	/// <summary>
	/// Replaces any current particle effect with a new instance placed on the golem, 0.2 lower on z
	/// and parented to it so it follows; null just removes the old one.
	/// </summary>
	public virtual void AddParticleEffect(GameObject newParticle)
	{
		if (_particleEffect != null) Destroy(_particleEffect);
		if (newParticle != null)
		{
			_particleEffect = (GameObject)Object.Instantiate (newParticle, transform.position,
				newParticle.transform.rotation);
			float newDepth = _particleEffect.transform.position.z - 0.2f;
			Vector3 particlePosition = _particleEffect.transform.position;
			particlePosition.z = newDepth;
			_particleEffect.transform.position = particlePosition;
			_particleEffect.transform.parent = transform;
		}
	}
	
	public virtual void DropParticleEffect()
	{
		if (_particleEffect != null)
		{
			Destroy(_particleEffect);
			_particleEffect = null;
		}
		_effectMaxTime = 0;
	}
	
	/// <summary>
	/// Every RandomGruntEach seconds, rolls an int from 0 to 99 (both Random.Range bounds are ints,
	/// so 100 is excluded) and divides it to 0.00–0.99. RandomGruntChance 0.25 plays the grunt for
	/// rolls 0–24, 25 in 100.
	/// </summary>
	public virtual void DoRandomGrunt()
	{
		_randomGruntTimer += Time.deltaTime;
		if (_randomGruntTimer > RandomGruntEach)
		{
			_randomGruntTimer = 0;
			float chance = Random.Range(0, 100);
			chance /= 100;
			if (chance < RandomGruntChance) AudioSource.PlayClipAtPoint(RandomGrunt, transform.position);
		}
	}
	
	/// <summary>
	/// _startSize is read before SetStartValues rewrites the mesh scale.
	/// </summary>
	public virtual void Start (){
		_startSize = SummonMesh1.transform.localScale;
		SetStartValues();
	}
	
	/// <summary>
	/// Per-frame driver: frozen golems and GUIControl.currentState 2 skip everything; otherwise the
	/// shared timers advance before the phase behaviour runs, so an attack opened here can be used
	/// in the same frame.
	/// </summary>
	public virtual void Update () {
		if (!_bossActive) return;
		
		if (GUIControl.currentState == 2) return;
		
		if (_colorTimer > 0)
		{
			_colorTimer += Time.deltaTime;
			// Past 0.3 s the normal tint is applied; _colorTimer keeps growing until the next hit
			// sets it again.
			if (_colorTimer > 0.3f)
			{
				_animation1.changeColor(1);
				_animation2.changeColor(1);
			}
		}
		
		_currentTime += Time.deltaTime;
		if (_currentTime > AttackDelay) _canAttack = true;
		
		if (_effectMaxTime != 0)
		{
			_effectTimer += Time.deltaTime;
			if (_effectTimer > _effectMaxTime) DropParticleEffect();
		}
		
		DoRandomGrunt();
		
		if (_bossState == 1) Behaviour1();
		else if (_bossState == 2) Behaviour2();
	}
}
