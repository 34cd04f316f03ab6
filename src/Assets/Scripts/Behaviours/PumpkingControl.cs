using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class PumpkingControl : MonoBehaviour
{
	/// <summary>
	/// Combat and speed values are copied from State1, State2 or State3 whenever a stage is loaded.
	/// </summary>
	private int Attack = 0;
	private float AttackDelay = 0f;
	private float AttackDistance = 0f;
	private float Speed;
	/// <summary>
	/// Multiplies every movement step in MoveToNextPosition. It starts at 0 and SetStartValues
	/// raises it to 1, so the boss cannot move before Start, and SetSpecialSlow(0) halts it.
	/// </summary>
	private float _specialSlowModifier = 0f;
	public GameObject BossShield;
	public GameObject ImpactShieldEffect;
	public float RespawnTime = 0;
	public Transform SummonMesh1;
	public Transform SummonMesh2;
	public GameObject RedBar;
	public Transform GreenBar;
	public FirstPumpkinKingState State1;
	public SecondPumpkinKingState State2;
	public ThirdPumpkinKingState State3;
	public GameObject BloodFloor;
	public GameObject BloodParticles;
	public Color BloodColor;
	public AudioClip SpawnGrunt;
	public float SpawnGruntDelay = 0;
	public AudioClip RandomGrunt;
	public float RandomGruntChance;
	public float RandomGruntEach;
	public AudioClip AttackGrunt;
	public AudioClip SummonGrunt;
	public AudioClip SummonMagicNoise;
	public AudioClip DeathGrunt;
	/// <summary>
	/// Counts up from a small positive value toward SpawnGruntDelay in Behaviour1. Setting it to 0
	/// after the grunt plays stops the counting, so the spawn grunt plays once.
	/// </summary>
	private float _spawnGruntTimer = 0.01f;
	private float _randomGruntTimer = 0;
	private bool _deathGruntUsed = false;
	private GameObject _particleEffect;
	private float _effectTimer = 0;
	private float _effectMaxTime;
	private GameObject HolesToSpawn;
	private int _hp;
	/// <summary>
	/// Current cell on the quadrant grid, as a compass string and a ring index. UpdateQuadrant
	/// refreshes both from the transform, and UpdateMovement reads them to plan the next step.
	/// </summary>
	private string _orientation;
	private int _position;
	/// <summary>
	/// Target cell that UpdateMovement approaches one neighbouring cell at a time.
	/// </summary>
	private string _destOrientation;
	private int _destPosition;
	private animationControl _animation1;
	private animationControl _animation2;
	/// <summary>
	/// Set once TurnToDirection has chosen a walk animation for the current leg; clearing it makes
	/// the next call choose the facing again.
	/// </summary>
	private bool _animationChanged;
	private Vector3 _startPosition;
	/// <summary>
	/// _moveTo is the next cell centre being walked to, while _moveToFinal is where the whole walk
	/// ends; behaviours compare the transform with _moveToFinal to detect arrival.
	/// </summary>
	private Vector3 _moveTo;
	private Vector3 _moveToFinal;
	/// <summary>
	/// Seconds since the last attack attempt. AttackTarget resets it, and Update sets _canAttack
	/// once it exceeds AttackDelay.
	/// </summary>
	private float _currentTime;
	private bool _isDead;
	private bool _isAttacking;
	private float _respawnTimer;
	/// <summary>
	/// Set when a behaviour sends the boss at the castle. It lets AttackTarget strike the castle
	/// even beyond AttackDistance, and it is cleared after a castle hit.
	/// </summary>
	private bool _startAttacking;
	private float _loadCounter;
	private MonsterPosition _monsterPosition;
	private float _attackAnimationTimer;
	/// <summary>
	/// Raised by AttackTarget when the current attack ends; the state-5 branches read it to return
	/// to _lastInnerState.
	/// </summary>
	private bool _attackFinished;
	/// <summary>
	/// Compass label of the last attack pose, written by AttackTowards and cleared by
	/// CheckClickArea.
	/// </summary>
	private string _justAttackedTo = string.Empty;
	/// <summary>
	/// Zero while no hit tint is active. SetDamage seeds it with the frame time, so Update starts
	/// counting toward the 0.3 s tint reset.
	/// </summary>
	private float _colorTimer = 0;
	private int _spawnCounter;
	private int _lastPosition;
	private string _lastOrientation;
	private float _updateTimer = 0;
	private float _spawnTimer;
	private float _deadTimer;
	private bool _justSpawned = false;
	private float _deadAnimationTimer;
	private Vector3 _startSize;
	private bool _wasDead = false;
	/// <summary>
	/// Set by Update once the AttackDelay cooldown has passed, and consumed by AttackTarget.
	/// </summary>
	private bool _canAttack;
	private GameObject _monsterTarget;
	private Vector3 _attackedCollider;
	/// <summary>
	/// Stage selector: 1, 2 or 3 picks the behaviour Update runs and the State asset that
	/// GetCurrentMaxHP and changeSizeBarHP read.
	/// </summary>
	private int _bossState = 0;
	/// <summary>
	/// Sub-state inside a stage: 0, 1 and 2 are walking and spawning steps, and 5 is attacking.
	/// SetTargetToAttack forces 5, and _lastInnerState holds the state to go back to.
	/// </summary>
	private int _innerState = 0;
	private int _lastInnerState = 0;
	/// <summary>
	/// Shared by SpawnMonsters and SpawnPermanentHoles. At 0 the next call opens the holes; after
	/// that it counts up until it passes 3 seconds.
	/// </summary>
	private float _monsterSpawnTimer = 0;
	/// <summary>
	/// Spawners of the four permanent holes opened in stage three; SpawnMonsterFromRandomPoint
	/// picks among them at random.
	/// </summary>
	private bossHoleSpawner _hole1;
	private bossHoleSpawner _hole2;
	private bossHoleSpawner _hole3;
	private bossHoleSpawner _hole4;
	/// <summary>
	/// Cleared by DontMove; while it is false, Update returns at once and the boss is frozen
	/// entirely.
	/// </summary>
	private bool _bossActive = true;
	/// <summary>
	/// Damage multiplier that SetDamage applies only when it is above zero.
	/// </summary>
	private float _lightMultiplier;
	
	/// <summary>
	/// Maximum hit points of the current stage, or 0 when _bossState is outside 1 to 3.
	/// </summary>
	public virtual int GetCurrentMaxHP() 
	{
		int hp = 0;
		if (_bossState == 1)
		{
			hp = State1.HealthPoints;
		}
		else if (_bossState == 2)
		{
			hp = State2.HealthPoints;
		}
		else if (_bossState == 3)
		{
			hp = State3.HealthPoints;
		}
		return hp;
	}

	public virtual void SetLightMultiplier(float newValue)
	{
		_lightMultiplier = newValue;
	}
	
	/// <summary>
	/// Hides the shield only when it is showing. Behaviours call this when the boss starts spawning
	/// or attacking.
	/// </summary>
	public virtual void DropShield()
	{
		if (BossShield.activeInHierarchy)
		{
			BossShield.SetActive(false);
		}
	}
	
	/// <summary>
	/// Shows the shield and also hides any impact effect still active on it.
	/// </summary>
	public virtual void ActivateShield()
	{
		if (!BossShield.activeInHierarchy)
		{
			BossShield.SetActive(true);
		}
		if (ImpactShieldEffect.activeInHierarchy)
		{
			ImpactShieldEffect.SetActive(false);
		}
	}
	
	/// <summary>
	/// Turns the impact effect off before turning it on, so a call made while it is still active
	/// re-enables it rather than doing nothing.
	/// </summary>
	public virtual void ActivateImpactEffect()
	{
		if (ImpactShieldEffect.activeInHierarchy)
		{
			ImpactShieldEffect.SetActive(false);
		}
		ImpactShieldEffect.SetActive(true);
	}
	
	/// <summary>
	/// Freezes this instance: with _bossActive false, Update skips all further logic. AttackTarget
	/// also calls it on a copy of the boss.
	/// </summary>
	public virtual void DontMove()
	{
		_bossActive = false;
	}
	
	/// <summary>
	/// Enables the blood particles if needed, tints their material with grey and BloodColor, and
	/// plays them. SetDamage calls it on every hit.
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
	/// Shows the floor blood with the same tint and plays the blood particle system. Stage three
	/// calls it on every frame of its death sequence.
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
	
	/// <summary>
	/// Stores the factor that MoveToNextPosition multiplies into speed; 1 means normal speed.
	/// </summary>
	public virtual void SetSpecialSlow(float newSlowValue)
	{
		_specialSlowModifier = newSlowValue;
	}
	
	/// <summary>
	/// Runs one attack tick while _innerState is 5. When Update's cooldown has set _canAttack, it
	/// checks the target, its range and its kind, deals Attack damage, and sets _attackFinished
	/// once the attack should end. Between hits it keeps the boss facing the attack point.
	/// </summary>
	public virtual void AttackTarget()
	{
		if (_isDead) return;
		Vector3 DestinationDir = default(Vector3);
		if (_canAttack)
		{
			// Consuming the flag and zeroing _currentTime restarts the AttackDelay cooldown
			// whether or not a hit lands.
			_canAttack = false;
			_currentTime = 0;
			// A target needs a healthControl and must not carry ThornsOfNature; any other target
			// ends the attack at once in the outer else.
			if ((_monsterTarget != null) && (_monsterTarget.GetComponent(typeof(healthControl)) != null) && !(bool)_monsterTarget.GetComponent(typeof(ThornsOfNature)))
			{
				_isAttacking = true;
				bool attacked = false;
				// step packs two facts: 1 when a castle run is under way, plus 2 when the target
				// is within range. In range without a castle run gives 2; a castle run out of
				// range gives 1; both together give 3.
				int step = 0;
				if (_startAttacking)
				{
					step = 1;
				}
				float distBetweenObjects = Vector3.Distance(transform.position, _attackedCollider);
				// Range is measured to _attackedCollider, the attack point stored with the target,
				// not to the target's transform.
				if (!(distBetweenObjects >= AttackDistance))
				{
					step += 2;
				}
				if (!(distBetweenObjects >= AttackDistance) || _startAttacking)
				{
					// The castle is hit whenever this block runs, so during a castle run it is hit
					// even from out of range.
					if (_monsterTarget.tag == "castle")
					{
						attacked = true;
						// A false result from setDamage freezes this boss. If
						// GUIControl.LastMonster is still empty, a copy of this object is placed
						// at the same spot, frozen through its own DontMove, and registered there.
						if (!((castleControl)_monsterTarget.GetComponent(typeof(castleControl))).setDamage(Attack))
						{
							DontMove();
							if (GUIControl.LastMonster == null)
							{
								GameObject boss = (GameObject)(Instantiate(gameObject, transform.position, transform.rotation));
								((PumpkingControl)boss.GetComponent(typeof(PumpkingControl))).DontMove();
								GUIControl.LastMonster = boss;
							}
						}
						_attackFinished = true;
						_startAttacking = false;
					}
					else if (_monsterTarget.tag == "summon" && (step > 1))
					{
						// Summons can move, so the attack point is fetched again and the range
						// re-checked before the hit.
						_attackedCollider = ObjectsInLevel.GetPositionFromObject(_monsterTarget, _orientation);
						distBetweenObjects = Vector3.Distance(transform.position, _attackedCollider);
						if (!(distBetweenObjects >= AttackDistance))
						{
							attacked = true;
							// Damage goes to whichever of SummonMonster or DragonSummonControl the
							// summon has. A false result ends the attack and lets the walk
							// animation be chosen again.
							if ((bool)_monsterTarget.GetComponent(typeof(SummonMonster)))
							{
								if (!((SummonMonster)_monsterTarget.GetComponent(typeof(SummonMonster))).SetDamage(Attack))
								{
									_isAttacking = false;
									_attackFinished = true;
									_animationChanged = false;
								}
							}
							else if ((bool)_monsterTarget.GetComponent(typeof(DragonSummonControl)) && !((DragonSummonControl)_monsterTarget.GetComponent(typeof(DragonSummonControl))).SetDamage(Attack))
							{
								_isAttacking = false;
								_attackFinished = true;
								_animationChanged = false;
							}
						}
						else
						{
							// Out of range after the refresh, so the attack ends without a hit.
							_attackFinished = true;
							_animationChanged = false;
						}
					}
					else if (step > 1)
					{
						// Any other tag is treated as a barricade and damaged through
						// BarricadeControl; a false result ends the attack.
						attacked = true;
						if (!((BarricadeControl)_monsterTarget.GetComponent(typeof(BarricadeControl))).SetDamage(Attack))
						{
							_isAttacking = false;
							_attackFinished = true;
							_animationChanged = false;
						}
					}
					else if (step == 1)
					{
						// A castle run facing a non-castle target that is out of range ends the
						// attack without a hit.
						_attackFinished = true;
					}
					// A hit plays the attack pose toward the attack point, along with the grunt;
					// otherwise the boss only turns to face that point.
					if (attacked)
					{
						DestinationDir = _attackedCollider - transform.position;
						AttackTowards(DestinationDir);
						AudioSource.PlayClipAtPoint(AttackGrunt, transform.position);
					}
					else
					{
						DestinationDir = _attackedCollider - transform.position;
						IdleToDirection(DestinationDir);
					}
				}
				else
				{
					// Out of range and no castle run, so this target is given up.
					_isAttacking = false;
					_attackFinished = true;
				}
			}
			else
			{
				_isAttacking = false;
				_attackFinished = true;
			}
		}
		else if (!(_currentTime <= 1) && _isAttacking)
		{
			// Between hits, once more than a second has passed, the attack pose is replaced by an
			// idle frame facing the target.
			DestinationDir = _attackedCollider - transform.position;
			IdleToDirection(DestinationDir);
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
	/// Points the boss at the grid cell nearest the mouse: converts the pointer to world space,
	/// snaps it to the closest quadrant, records that quadrant's ring and orientation as the
	/// destination, and plans the first step.
	/// </summary>
	public virtual void SetMovement()
	{
		Vector3 wantedPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		_moveToFinal = LevelQuadrants.getClosestQuadrant(wantedPosition);
		_destPosition = LevelQuadrants.getPosition(_moveToFinal);
		_destOrientation = LevelQuadrants.getOrientation(_moveToFinal);
		_startPosition = transform.position;
		_animationChanged = false;
		UpdateMovement();
	}
	
	/// <summary>
	/// Plans the next single cell toward _moveToFinal. Orientation is fixed first, by moving around
	/// the same ring to whichever neighbour is nearer the goal; then the ring index moves one step
	/// toward _destPosition. For example, from N ring 3 toward S ring 1 the boss first walks round
	/// ring 3 to S, then steps from 3 to 2 to 1.
	/// </summary>
	public virtual void UpdateMovement()
	{
		if (_orientation != _destOrientation)
		{
			string leftOrientation = GetCloseOrientation(_orientation, true);
			string rightOrientation = GetCloseOrientation(_orientation, false);
			Vector3 leftQuadrant = LevelQuadrants.getFromQuadrant(leftOrientation, _position);
			Vector3 rightQuadrant = LevelQuadrants.getFromQuadrant(rightOrientation, _position);
			float leftDistance = Vector3.Distance(leftQuadrant, _moveToFinal);
			float rightDistance = Vector3.Distance(rightQuadrant, _moveToFinal);
			// Ties go left: equal distances keep leftQuadrant.
			if (!(leftDistance > rightDistance))
			{
				_moveTo = leftQuadrant;
				return;
			}
			_moveTo = rightQuadrant;
		}
		else if (_position != _destPosition)
		{
			if (_position > _destPosition)
			{
				_moveTo = LevelQuadrants.getFromQuadrant(_orientation, _position - 1);
			}
			else
			{
				_moveTo = LevelQuadrants.getFromQuadrant(_orientation, _position + 1);
			}
		}
		else if (_isDead)
		{
			// Once orientation and ring match, only a dead boss heads straight for _moveToFinal,
			// which is how the exit points outside the grid are reached; a living boss keeps its
			// current _moveTo.
			_moveTo = _moveToFinal;
		}
	}
	
	/// <summary>
	/// Returns the compass neighbour of an orientation: isLeft steps counter-clockwise (N to NW),
	/// otherwise clockwise (N to NE). Any string outside the eight gives N.
	/// </summary>
	public virtual string GetCloseOrientation(string theOrientation, bool isLeft)
	{
		return (!(theOrientation == "N")) ? ((!(theOrientation == "NE")) ? ((!(theOrientation == "E")) ? ((!(theOrientation == "SE")) ? ((!(theOrientation == "S")) ? ((!(theOrientation == "SW")) ? ((!(theOrientation == "W")) ? ((!(theOrientation == "NW")) ? "N" : ((!isLeft) ? "N" : "W")) : ((!isLeft) ? "NW" : "SW")) : ((!isLeft) ? "W" : "S")) : ((!isLeft) ? "SW" : "SE")) : ((!isLeft) ? "S" : "E")) : ((!isLeft) ? "SE" : "NE")) : ((!isLeft) ? "E" : "N")) : ((!isLeft) ? "NE" : "NW");
	}
	
	/// <summary>
	/// Re-aims movement at the mouse position and clears the last attack direction.
	/// </summary>
	public virtual void CheckClickArea()
	{
		Camera.main.WorldToScreenPoint(transform.position);
		SetMovement();
		_justAttackedTo = string.Empty;
	}
	
	/// <summary>
	/// Chooses a walk animation for a direction, only once per leg while _animationChanged is
	/// false. The signs of x and y pick the quadrant, and a 0.3 ratio (0.25 when x is negative and
	/// y positive) splits it into mostly vertical, mostly horizontal or diagonal. For example, (1,
	/// 5) gives 1 &lt; 1.5, so mesh 2 plays frames 40 to 48; (5, 1) gives 1.5 &gt; 1, so mesh 1
	/// plays 56 to 64; (3, 3) and the zero vector fall through to 16 to 24 on mesh 2.
	/// </summary>
	public virtual void TurnToDirection(Vector3 theDirection)
	{
		if (!_animationChanged)
		{
			int step = 0;
			if ((theDirection.x >= 0) && (theDirection.y >= 0))
			{
				if (theDirection.x < theDirection.y * 0.3f)
				{
					step = 2;
					_animation2.walkAnimationStart = 40;
					_animation2.walkAnimationEnd = 48;
					_animation2.changeMaterial(_animation2.atlas2, 1);
				}
				else if (theDirection.x * 0.3f > theDirection.y)
				{
					step = 1;
					_animation1.walkAnimationStart = 56;
					_animation1.walkAnimationEnd = 64;
					_animation1.changeMaterial(_animation1.atlas1, -1);
				}
				else
				{
					step = 2;
					_animation2.walkAnimationStart = 16;
					_animation2.walkAnimationEnd = 24;
					_animation2.changeMaterial(_animation2.atlas2, -1);
				}
			}
			else if ((theDirection.x >= 0) && (theDirection.y <= 0))
			{
				if (theDirection.x < theDirection.y * -0.3f)
				{
					step = 1;
					_animation1.walkAnimationStart = 0;
					_animation1.walkAnimationEnd = 8;
					_animation1.changeMaterial(_animation1.atlas1, 1);
				}
				else if (theDirection.x * 0.3f > theDirection.y * -1)
				{
					step = 1;
					_animation1.walkAnimationStart = 56;
					_animation1.walkAnimationEnd = 64;
					_animation1.changeMaterial(_animation1.atlas1, -1);
				}
				else
				{
					step = 1;
					_animation1.walkAnimationStart = 32;
					_animation1.walkAnimationEnd = 40;
					_animation1.changeMaterial(_animation1.atlas1, -1);
				}
			}
			else if ((theDirection.x <= 0) && (theDirection.y <= 0))
			{
				if (theDirection.x * -1 < theDirection.y * -0.3f)
				{
					step = 1;
					_animation1.walkAnimationStart = 0;
					_animation1.walkAnimationEnd = 8;
					_animation1.changeMaterial(_animation1.atlas1, 1);
				}
				else if (theDirection.x * -0.3f > theDirection.y * -1)
				{
					step = 1;
					_animation1.walkAnimationStart = 56;
					_animation1.walkAnimationEnd = 64;
					_animation1.changeMaterial(_animation1.atlas1, 1);
				}
				else
				{
					step = 1;
					_animation1.walkAnimationStart = 32;
					_animation1.walkAnimationEnd = 40;
					_animation1.changeMaterial(_animation1.atlas1, 1);
				}
			}
			else if ((theDirection.x <= 0) && (theDirection.y >= 0))
			{
				if (theDirection.x * -1 < theDirection.y * 0.25f)
				{
					step = 2;
					_animation2.walkAnimationStart = 40;
					_animation2.walkAnimationEnd = 48;
					_animation2.changeMaterial(_animation2.atlas2, 1);
				}
				else if (theDirection.x * -0.3f > theDirection.y)
				{
					step = 1;
					_animation1.walkAnimationStart = 56;
					_animation1.walkAnimationEnd = 64;
					_animation1.changeMaterial(_animation1.atlas1, 1);
				}
				else
				{
					step = 2;
					_animation2.walkAnimationStart = 16;
					_animation2.walkAnimationEnd = 24;
					_animation2.changeMaterial(_animation2.atlas2, 1);
				}
			}
			// step names the mesh whose animator was set: only that mesh stays visible and
			// looping, while the other is hidden and its loop set to 0.
			if (step == 1)
			{
				if (!SummonMesh1.renderer.enabled)
				{
					SummonMesh1.renderer.enabled = true;
				}
				if (SummonMesh2.renderer.enabled)
				{
					SummonMesh2.renderer.enabled = false;
				}
				_animation1.animationLoop = 1;
				_animation2.animationLoop = 0;
			}
			else if (step == 2)
			{
				if (SummonMesh1.renderer.enabled)
				{
					SummonMesh1.renderer.enabled = false;
				}
				if (!SummonMesh2.renderer.enabled)
				{
					SummonMesh2.renderer.enabled = true;
				}
				_animation1.animationLoop = 0;
				_animation2.animationLoop = 1;
			}
			_animationChanged = true;
		}
	}
	
	/// <summary>
	/// Uses the same direction split as TurnToDirection but sets one-frame ranges, giving a still
	/// pose. It runs on every call, with no _animationChanged guard.
	/// </summary>
	public virtual void IdleToDirection(Vector3 theDirection)
	{
		int step = 0;
		if ((theDirection.x >= 0) && (theDirection.y >= 0))
		{
			if (theDirection.x < theDirection.y * 0.3f)
			{
				step = 2;
				_animation2.walkAnimationStart = 48;
				_animation2.walkAnimationEnd = 49;
				_animation2.changeMaterial(_animation2.atlas2, 1);
			}
			else if (theDirection.x * 0.3f > theDirection.y)
			{
				step = 2;
				_animation2.walkAnimationStart = 0;
				_animation2.walkAnimationEnd = 1;
				_animation2.changeMaterial(_animation2.atlas2, -1);
			}
			else
			{
				step = 2;
				_animation2.walkAnimationStart = 24;
				_animation2.walkAnimationEnd = 25;
				_animation2.changeMaterial(_animation2.atlas2, -1);
			}
		}
		else if ((theDirection.x >= 0) && (theDirection.y <= 0))
		{
			if (theDirection.x < theDirection.y * -0.3f)
			{
				step = 1;
				_animation1.walkAnimationStart = 8;
				_animation1.walkAnimationEnd = 9;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}
			else if (theDirection.x * 0.3f > theDirection.y * -1)
			{
				step = 2;
				_animation2.walkAnimationStart = 0;
				_animation2.walkAnimationEnd = 1;
				_animation2.changeMaterial(_animation2.atlas2, -1);
			}
			else
			{
				step = 1;
				_animation1.walkAnimationStart = 40;
				_animation1.walkAnimationEnd = 41;
				_animation1.changeMaterial(_animation1.atlas1, -1);
			}
		}
		else if ((theDirection.x <= 0) && (theDirection.y <= 0))
		{
			if (theDirection.x * -1 < theDirection.y * -0.3f)
			{
				step = 1;
				_animation1.walkAnimationStart = 8;
				_animation1.walkAnimationEnd = 9;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}
			else if (theDirection.x * -0.3f > theDirection.y * -1)
			{
				step = 2;
				_animation2.walkAnimationStart = 0;
				_animation2.walkAnimationEnd = 1;
				_animation2.changeMaterial(_animation2.atlas2, 1);
			}
			else
			{
				step = 1;
				_animation1.walkAnimationStart = 40;
				_animation1.walkAnimationEnd = 41;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}
		}
		else if ((theDirection.x <= 0) && (theDirection.y >= 0))
		{
			if (theDirection.x * -1 < theDirection.y * 0.25f)
			{
				step = 2;
				_animation2.walkAnimationStart = 48;
				_animation2.walkAnimationEnd = 49;
				_animation2.changeMaterial(_animation2.atlas2, 1);
			}
			else if (theDirection.x * -0.3f > theDirection.y)
			{
				step = 2;
				_animation2.walkAnimationStart = 0;
				_animation2.walkAnimationEnd = 1;
				_animation2.changeMaterial(_animation2.atlas2, 1);
			}
			else
			{
				step = 2;
				_animation2.walkAnimationStart = 24;
				_animation2.walkAnimationEnd = 25;
				_animation2.changeMaterial(_animation2.atlas2, 1);
			}
		}
		if (step == 1)
		{
			if (!SummonMesh1.renderer.enabled)
			{
				SummonMesh1.renderer.enabled = true;
			}
			if (SummonMesh2.renderer.enabled)
			{
				SummonMesh2.renderer.enabled = false;
			}
			_animation1.animationLoop = 1;
			_animation2.animationLoop = 0;
		}
		else if (step == 2)
		{
			if (SummonMesh1.renderer.enabled)
			{
				SummonMesh1.renderer.enabled = false;
			}
			if (!SummonMesh2.renderer.enabled)
			{
				SummonMesh2.renderer.enabled = true;
			}
			_animation1.animationLoop = 0;
			_animation2.animationLoop = 1;
		}
	}
	
	/// <summary>
	/// Uses the same direction split again, with eight-frame attack ranges, and records the compass
	/// label of the chosen pose in _justAttackedTo.
	/// </summary>
	public virtual void AttackTowards(Vector3 theDirection)
	{
		int step = 0;
		if ((theDirection.x >= 0) && (theDirection.y >= 0))
		{
			if (theDirection.x < theDirection.y * 0.3f)
			{
				step = 2;
				_justAttackedTo = "S";
				_animation2.walkAnimationStart = 48;
				_animation2.walkAnimationEnd = 56;
				_animation2.changeMaterial(_animation2.atlas2, 1);
			}
			else if (theDirection.x * 0.3f > theDirection.y)
			{
				step = 2;
				_justAttackedTo = "W";
				_animation2.walkAnimationStart = 0;
				_animation2.walkAnimationEnd = 8;
				_animation2.changeMaterial(_animation2.atlas2, -1);
			}
			else
			{
				step = 2;
				_justAttackedTo = "SW";
				_animation2.walkAnimationStart = 24;
				_animation2.walkAnimationEnd = 32;
				_animation2.changeMaterial(_animation2.atlas2, -1);
			}
		}
		else if ((theDirection.x >= 0) && (theDirection.y <= 0))
		{
			if (theDirection.x < theDirection.y * -0.3f)
			{
				step = 1;
				_justAttackedTo = "N";
				_animation1.walkAnimationStart = 8;
				_animation1.walkAnimationEnd = 16;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}
			else if (theDirection.x * 0.3f > theDirection.y * -1)
			{
				step = 2;
				_justAttackedTo = "W";
				_animation2.walkAnimationStart = 0;
				_animation2.walkAnimationEnd = 8;
				_animation2.changeMaterial(_animation2.atlas2, -1);
			}
			else
			{
				step = 1;
				_justAttackedTo = "NW";
				_animation1.walkAnimationStart = 40;
				_animation1.walkAnimationEnd = 48;
				_animation1.changeMaterial(_animation1.atlas1, -1);
			}
		}
		else if ((theDirection.x <= 0) && (theDirection.y <= 0))
		{
			if (theDirection.x * -1 < theDirection.y * -0.3f)
			{
				step = 1;
				_justAttackedTo = "N";
				_animation1.walkAnimationStart = 8;
				_animation1.walkAnimationEnd = 16;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}
			else if (theDirection.x * -0.3f > theDirection.y * -1)
			{
				step = 2;
				_justAttackedTo = "E";
				_animation2.walkAnimationStart = 0;
				_animation2.walkAnimationEnd = 8;
				_animation2.changeMaterial(_animation2.atlas2, 1);
			}
			else
			{
				step = 1;
				_justAttackedTo = "NE";
				_animation1.walkAnimationStart = 40;
				_animation1.walkAnimationEnd = 48;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}
		}
		else if ((theDirection.x <= 0) && (theDirection.y >= 0))
		{
			if (theDirection.x * -1 < theDirection.y * 0.25f)
			{
				step = 2;
				_justAttackedTo = "S";
				_animation2.walkAnimationStart = 48;
				_animation2.walkAnimationEnd = 56;
				_animation2.changeMaterial(_animation2.atlas2, 1);
			}
			else if (theDirection.x * -0.3f > theDirection.y)
			{
				step = 2;
				_justAttackedTo = "E";
				_animation2.walkAnimationStart = 0;
				_animation2.walkAnimationEnd = 8;
				_animation2.changeMaterial(_animation2.atlas2, 1);
			}
			else
			{
				step = 2;
				_justAttackedTo = "SE";
				_animation2.walkAnimationStart = 24;
				_animation2.walkAnimationEnd = 32;
				_animation2.changeMaterial(_animation2.atlas2, 1);
			}
		}
		if (step == 1)
		{
			if (!SummonMesh1.renderer.enabled)
			{
				SummonMesh1.renderer.enabled = true;
			}
			if (SummonMesh2.renderer.enabled)
			{
				SummonMesh2.renderer.enabled = false;
			}
			_animation1.animationLoop = 1;
			_animation2.animationLoop = 0;
		}
		else if (step == 2)
		{
			if (SummonMesh1.renderer.enabled)
			{
				SummonMesh1.renderer.enabled = false;
			}
			if (!SummonMesh2.renderer.enabled)
			{
				SummonMesh2.renderer.enabled = true;
			}
			_animation1.animationLoop = 0;
			_animation2.animationLoop = 1;
		}
	}
	
	/// <summary>
	/// Plays frames 24 to 32 on mesh 1 and hides mesh 2; both spawning methods call it when holes
	/// appear.
	/// </summary>
	public virtual void SpawnAnimation()
	{
		_animation1.walkAnimationStart = 24;
		_animation1.walkAnimationEnd = 32;
		_animation1.changeMaterial(_animation1.atlas1, 1);
		if (!SummonMesh1.renderer.enabled)
		{
			SummonMesh1.renderer.enabled = true;
		}
		if (SummonMesh2.renderer.enabled)
		{
			SummonMesh2.renderer.enabled = false;
		}
		_animation1.animationLoop = 1;
		_animation2.animationLoop = 0;
	}
	
	/// <summary>
	/// Advances toward _moveTo at Speed times _specialSlowModifier units per second. On exact
	/// arrival the reached cell becomes the new start, UpdateMovement picks the next cell, and the
	/// facing is recomputed. The facing uses the vector from _startPosition, so it stays fixed for
	/// the whole leg.
	/// </summary>
	public virtual void MoveToNextPosition()
	{
		Vector3 NextDestination = _moveTo - _startPosition;
		TurnToDirection(NextDestination);
		transform.position = Vector3.MoveTowards(transform.position, _moveTo, Time.deltaTime * Speed * _specialSlowModifier);
		if (transform.position == _moveTo)
		{
			_startPosition = _moveTo;
			UpdateMovement();
			_animationChanged = false;
		}
	}
	
	/// <summary>
	/// Loads stage one: plans a walk from N ring 3 to N ring 2, copies the State1 stats, caches
	/// both animators, shows both meshes, and hides the health bars until the first hit.
	/// </summary>
	public virtual void SetStartValues()
	{
		_specialSlowModifier = 1;
		_orientation = "N";
		_position = 3;
		_startPosition = transform.position;
		_moveToFinal = LevelQuadrants.getFromQuadrant("N", 2);
		_moveTo = LevelQuadrants.getFromQuadrant("N", 3);
		_destPosition = 2;
		_destOrientation = "N";
		_hp = State1.HealthPoints;
		_bossState = 1;
		_innerState = 0;
		HolesToSpawn = State1.HolesToSpawn;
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
		if (!SummonMesh1.renderer.enabled)
		{
			SummonMesh1.renderer.enabled = true;
		}
		if (!SummonMesh2.renderer.enabled)
		{
			SummonMesh2.renderer.enabled = true;
		}
		// Sets each mesh's x scale equal to its y scale.
		float localYScale = SummonMesh1.transform.localScale.y;
		Vector3 localScale = SummonMesh1.transform.localScale;
		Vector3 localScaleX = localScale;
		float localScaleY;
		localScaleX.x = localScaleY = localYScale;
		SummonMesh1.transform.localScale = localScaleX;
		float localYScale2 = SummonMesh2.transform.localScale.y;
		Vector3 localScale2 = SummonMesh2.transform.localScale;
		Vector3 localScaleX2 = localScale2;
		float localScaleX3;
		localScaleX2.x = localScaleX3 = localYScale2;
		SummonMesh2.transform.localScale = localScaleX2;
		// Lifts the red bar by half the mesh height and moves it 1.8 to the left; the green bar is
		// then placed at the red bar's world position, 0.2 lower on z.
		float positionY = RedBar.transform.localPosition.y + SummonMesh1.transform.localScale.y / 2;
		Vector3 localPosition = RedBar.transform.localPosition;
		Vector3 localPositionY = localPosition;
		float localPositionY2;
		localPositionY.y = localPositionY2 = positionY;
		RedBar.transform.localPosition = localPositionY;
		float positionX = RedBar.transform.localPosition.x - 1.8f;
		Vector3 localPosition2 = RedBar.transform.localPosition;
		Vector3 localPositionX = localPosition2;
		float localPositionX2;
		localPositionX.x = localPositionX2 = positionX;
		RedBar.transform.localPosition = localPositionX;
		GreenBar.position = RedBar.transform.position;
		float positionZ = GreenBar.position.z - 0.2f;
		Vector3 position = GreenBar.position;
		Vector3 positionZ2 = position;
		float positionZ3;
		positionZ2.z = positionZ3 = positionZ;
		GreenBar.position = positionZ2;
		if (RedBar.activeInHierarchy)
		{
			RedBar.SetActive(false);
		}
		if (GreenBar.gameObject.activeInHierarchy)
		{
			GreenBar.gameObject.SetActive(false);
		}
		BloodFloor.SetActive(false);
		BloodParticles.SetActive(false);
		_justSpawned = true;
		_wasDead = false;
	}
	
	/// <summary>
	/// Loads stage two while the boss is off screen: plans a walk from S ring 3 to S ring 1, copies
	/// the State2 stats, hides the bars, removes the boss from MonsterPosition and clears any
	/// attached particle effect. Behaviour2 then waits before walking in.
	/// </summary>
	public virtual void SetSecondValues()
	{
		_orientation = "S";
		_position = 3;
		_startPosition = transform.position;
		_moveToFinal = LevelQuadrants.getFromQuadrant("S", 1);
		_moveTo = LevelQuadrants.getFromQuadrant("S", 3);
		_destPosition = 1;
		_destOrientation = "S";
		_hp = State2.HealthPoints;
		_bossState = 2;
		_innerState = 0;
		HolesToSpawn = State2.HolesToSpawn;
		Attack = State2.AttackValue;
		AttackDelay = State2.AttackDelay;
		AttackDistance = State2.AttackRange;
		Speed = State2.Speed;
		_isDead = false;
		_respawnTimer = 0;
		if (RedBar.activeInHierarchy)
		{
			RedBar.SetActive(false);
		}
		if (GreenBar.gameObject.activeInHierarchy)
		{
			GreenBar.gameObject.SetActive(false);
		}
		_justSpawned = true;
		_wasDead = false;
		MonsterPosition.DropRawMonster(gameObject, _orientation, _position);
		DropParticleEffect();
	}
	
	/// <summary>
	/// Loads stage three the same way, with the walk ending at N ring 3, the State3 stats and the
	/// spawn counter reset.
	/// </summary>
	public virtual void SetThirdValues()
	{
		_orientation = "N";
		_position = 3;
		_startPosition = transform.position;
		_moveToFinal = LevelQuadrants.getFromQuadrant("N", 3);
		_moveTo = LevelQuadrants.getFromQuadrant("N", 3);
		_destPosition = 3;
		_destOrientation = "N";
		_hp = State3.HealthPoints;
		_bossState = 3;
		_innerState = 0;
		HolesToSpawn = State3.HolesToSpawn;
		Attack = State3.AttackValue;
		AttackDelay = State3.AttackDelay;
		AttackDistance = State3.AttackRange;
		Speed = State3.Speed;
		_isDead = false;
		_respawnTimer = 0;
		if (RedBar.activeInHierarchy)
		{
			RedBar.SetActive(false);
		}
		if (GreenBar.gameObject.activeInHierarchy)
		{
			GreenBar.gameObject.SetActive(false);
		}
		_justSpawned = true;
		_wasDead = false;
		_spawnCounter = 0;
		MonsterPosition.DropRawMonster(gameObject, _orientation, _position);
		DropParticleEffect();
	}
	
	/// <summary>
	/// Keeps this object's ObjectsInLevel entry under the cell nearest the transform, removing and
	/// re-adding it whenever the ring or orientation changes, and removing it outright once dead.
	/// </summary>
	public virtual void UpdateObjectPosition()
	{
		Vector3 newQuadrant = LevelQuadrants.getClosestQuadrant(transform.position);
		int newPosition = LevelQuadrants.getPosition(newQuadrant);
		string newOrientation = LevelQuadrants.getOrientation(newQuadrant);
		if (!_isDead)
		{
			if (newPosition != _lastPosition)
			{
				ObjectsInLevel.DropObject(gameObject, _lastOrientation, _lastPosition);
				_lastPosition = newPosition;
				ObjectsInLevel.AddObject(gameObject, _lastOrientation, _lastPosition);
			}
			if (newOrientation != _lastOrientation)
			{
				ObjectsInLevel.DropObject(gameObject, _lastOrientation, _lastPosition);
				_lastOrientation = newOrientation;
				ObjectsInLevel.AddObject(gameObject, _lastOrientation, _lastPosition);
			}
		}
		else
		{
			ObjectsInLevel.DropObject(gameObject, _lastOrientation, _lastPosition);
		}
	}
	
	/// <summary>
	/// Runs a spawn cycle over several frames. The first call, with the timer at 0, opens two holes
	/// at the left and right neighbours on the current ring, each given a duration of 8, and plays
	/// the summon sounds and spawn pose. Later calls add the frame time and return true on the
	/// first frame the timer passes 3 seconds, resetting it, so callers keep calling until it
	/// returns true.
	/// </summary>
	public virtual bool SpawnMonsters()
	{
		if (_monsterSpawnTimer == 0)
		{
			string leftOrientation = GetCloseOrientation(_orientation, true);
			string rightOrientation = GetCloseOrientation(_orientation, false);
			Vector3 leftQuadrant = LevelQuadrants.getFromQuadrant(leftOrientation, _position);
			Vector3 rightQuadrant = LevelQuadrants.getFromQuadrant(rightOrientation, _position);
			GameObject hole1 = (GameObject)(Instantiate(HolesToSpawn, leftQuadrant, transform.rotation));
			GameObject hole2 = (GameObject)(Instantiate(HolesToSpawn, rightQuadrant, transform.rotation));
			((HoleControl)hole1.GetComponent(typeof(HoleControl))).SetLocation(leftQuadrant);
			((HoleControl)hole1.GetComponent(typeof(HoleControl))).SetDuration(8);
			((HoleControl)hole1.GetComponent(typeof(HoleControl))).SetOrientation(leftOrientation);
			((HoleControl)hole1.GetComponent(typeof(HoleControl))).SetPosition(_position);
			((HoleControl)hole2.GetComponent(typeof(HoleControl))).SetLocation(rightQuadrant);
			((HoleControl)hole2.GetComponent(typeof(HoleControl))).SetDuration(8);
			((HoleControl)hole2.GetComponent(typeof(HoleControl))).SetOrientation(rightOrientation);
			((HoleControl)hole2.GetComponent(typeof(HoleControl))).SetPosition(_position);
			AudioSource.PlayClipAtPoint(SummonGrunt, transform.position);
			AudioSource.PlayClipAtPoint(SummonMagicNoise, transform.position);
			SpawnAnimation();
		}
		bool done;
		if (!(_monsterSpawnTimer <= 3))
		{
			_monsterSpawnTimer = 0;
			done = true;
		}
		else
		{
			_monsterSpawnTimer += Time.deltaTime;
			done = false;
		}
		return done;
	}
	
	/// <summary>
	/// Runs the same timed cycle but opens four holes at ring 2 of NE, SE, SW and NW with duration
	/// 0, and keeps their bossHoleSpawner components for SpawnMonsterFromRandomPoint.
	/// </summary>
	public virtual bool SpawnPermanentHoles()
	{
		if (_monsterSpawnTimer == 0)
		{
			Vector3 quadrant1 = LevelQuadrants.getFromQuadrant("NE", 2);
			Vector3 quadrant2 = LevelQuadrants.getFromQuadrant("SE", 2);
			Vector3 quadrant3 = LevelQuadrants.getFromQuadrant("SW", 2);
			Vector3 quadrant4 = LevelQuadrants.getFromQuadrant("NW", 2);
			GameObject hole1 = (GameObject)(Instantiate(HolesToSpawn, quadrant1, transform.rotation));
			GameObject hole2 = (GameObject)(Instantiate(HolesToSpawn, quadrant2, transform.rotation));
			GameObject hole3 = (GameObject)(Instantiate(HolesToSpawn, quadrant3, transform.rotation));
			GameObject hole4 = (GameObject)(Instantiate(HolesToSpawn, quadrant4, transform.rotation));
			((HoleControl)hole1.GetComponent(typeof(HoleControl))).SetLocation(quadrant1);
			((HoleControl)hole1.GetComponent(typeof(HoleControl))).SetDuration(0);
			((HoleControl)hole1.GetComponent(typeof(HoleControl))).SetOrientation("NE");
			((HoleControl)hole1.GetComponent(typeof(HoleControl))).SetPosition(2);
			((HoleControl)hole2.GetComponent(typeof(HoleControl))).SetLocation(quadrant2);
			((HoleControl)hole2.GetComponent(typeof(HoleControl))).SetDuration(0);
			((HoleControl)hole2.GetComponent(typeof(HoleControl))).SetOrientation("SE");
			((HoleControl)hole2.GetComponent(typeof(HoleControl))).SetPosition(2);
			((HoleControl)hole3.GetComponent(typeof(HoleControl))).SetLocation(quadrant3);
			((HoleControl)hole3.GetComponent(typeof(HoleControl))).SetDuration(0);
			((HoleControl)hole3.GetComponent(typeof(HoleControl))).SetOrientation("SW");
			((HoleControl)hole3.GetComponent(typeof(HoleControl))).SetPosition(2);
			((HoleControl)hole4.GetComponent(typeof(HoleControl))).SetLocation(quadrant4);
			((HoleControl)hole4.GetComponent(typeof(HoleControl))).SetDuration(0);
			((HoleControl)hole4.GetComponent(typeof(HoleControl))).SetOrientation("NW");
			((HoleControl)hole4.GetComponent(typeof(HoleControl))).SetPosition(2);
			_hole1 = (bossHoleSpawner)hole1.GetComponent(typeof(bossHoleSpawner));
			_hole2 = (bossHoleSpawner)hole2.GetComponent(typeof(bossHoleSpawner));
			_hole3 = (bossHoleSpawner)hole4.GetComponent(typeof(bossHoleSpawner));
			_hole4 = (bossHoleSpawner)hole3.GetComponent(typeof(bossHoleSpawner));
			AudioSource.PlayClipAtPoint(SummonGrunt, transform.position);
			AudioSource.PlayClipAtPoint(SummonMagicNoise, transform.position);
			SpawnAnimation();
		}
		bool done;
		if (!(_monsterSpawnTimer <= 3))
		{
			_monsterSpawnTimer = 0;
			done = true;
		}
		else
		{
			_monsterSpawnTimer += Time.deltaTime;
			done = false;
		}
		return done;
	}
	
	/// <summary>
	/// Draws 0 to 3 and forces a spawn from the matching stored hole; a null slot means no spawn
	/// this time.
	/// </summary>
	public virtual void SpawnMonsterFromRandomPoint()
	{
		int i = UnityEngine.Random.Range(0, 4);
		if (i == 0)
		{
			if (_hole1 != null)
			{
				_hole1.ForceSpawnMonster();
			}
		}
		else if (i == 1)
		{
			if (_hole2 != null)
			{
				_hole2.ForceSpawnMonster();
			}
		}
		else if (i == 2)
		{
			if (_hole3 != null)
			{
				_hole3.ForceSpawnMonster();
			}
		}
		else if (i == 3 && _hole4 != null)
		{
			_hole4.ForceSpawnMonster();
		}
	}
	
	/// <summary>
	/// Picks one of the eight orientations uniformly; if it equals the current one, the next in N,
	/// NE, E order is taken instead, so the result always differs from _orientation. The
	/// orientation that follows the current one therefore gets twice the chance, for example 2 in 8
	/// for SE when standing at E.
	/// </summary>
	public virtual string RandomNewOrientation()
	{
		int orientation = UnityEngine.Random.Range(0, 8);
		string newOrientation = "N";
		if (orientation == 0)
		{
			newOrientation = "N";
			if (_orientation == "N")
			{
				newOrientation = "NE";
			}
		}
		else if (orientation == 1)
		{
			newOrientation = "NE";
			if (_orientation == "NE")
			{
				newOrientation = "E";
			}
		}
		else if (orientation == 2)
		{
			newOrientation = "E";
			if (_orientation == "E")
			{
				newOrientation = "SE";
			}
		}
		else if (orientation == 3)
		{
			newOrientation = "SE";
			if (_orientation == "SE")
			{
				newOrientation = "S";
			}
		}
		else if (orientation == 4)
		{
			newOrientation = "S";
			if (_orientation == "S")
			{
				newOrientation = "SW";
			}
		}
		else if (orientation == 5)
		{
			newOrientation = "SW";
			if (_orientation == "SW")
			{
				newOrientation = "W";
			}
		}
		else if (orientation == 6)
		{
			newOrientation = "W";
			if (_orientation == "W")
			{
				newOrientation = "NW";
			}
		}
		else if (orientation == 7)
		{
			newOrientation = "NW";
			if (_orientation == "NW")
			{
				newOrientation = "N";
			}
		}
		return newOrientation;
	}
	
	/// <summary>
	/// Returns one of the two neighbours of theOrientation with equal chance; a draw of 0 gives the
	/// same neighbour as GetCloseOrientation with isLeft true. Input outside the eight gives null.
	/// </summary>
	public virtual string RandomNextOrientation(string theOrientation)
	{
		int nextOrientation = UnityEngine.Random.Range(0, 2);
		bool clockwise;
		clockwise = false;
		string newOrientation = null;
		if (nextOrientation == 0)
		{
			clockwise = true;
		}
		else
		{
			clockwise = false;
		}
		if (theOrientation == "N")
		{
			if (clockwise)
			{
				newOrientation = "NW";
			}
			else
			{
				newOrientation = "NE";
			}
		}
		else if (theOrientation == "NE")
		{
			if (clockwise)
			{
				newOrientation = "N";
			}
			else
			{
				newOrientation = "E";
			}
		}
		else if (theOrientation == "E")
		{
			if (clockwise)
			{
				newOrientation = "NE";
			}
			else
			{
				newOrientation = "SE";
			}
		}
		else if (theOrientation == "SE")
		{
			if (clockwise)
			{
				newOrientation = "E";
			}
			else
			{
				newOrientation = "S";
			}
		}
		else if (theOrientation == "S")
		{
			if (clockwise)
			{
				newOrientation = "SE";
			}
			else
			{
				newOrientation = "SW";
			}
		}
		else if (theOrientation == "SW")
		{
			if (clockwise)
			{
				newOrientation = "S";
			}
			else
			{
				newOrientation = "W";
			}
		}
		else if (theOrientation == "W")
		{
			if (clockwise)
			{
				newOrientation = "SW";
			}
			else
			{
				newOrientation = "NW";
			}
		}
		else if (theOrientation == "NW")
		{
			if (clockwise)
			{
				newOrientation = "W";
			}
			else
			{
				newOrientation = "N";
			}
		}
		return newOrientation;
	}
	
	/// <summary>
	/// Sets a death frame range on the mesh matching _orientation and sets that animator's loop to
	/// 3; an orientation outside the eight changes nothing.
	/// </summary>
	public virtual void DieAnimation()
	{
		int step = 0;
		if (_orientation == "N")
		{
			step = 1;
			_animation1.dieAnimationStart = 16;
			_animation1.dieAnimationEnd = 24;
			_animation1.changeMaterial(_animation1.atlas1, 1);
		}
		else if (_orientation == "NE")
		{
			step = 1;
			_animation1.dieAnimationStart = 48;
			_animation1.dieAnimationEnd = 56;
			_animation1.changeMaterial(_animation1.atlas1, 1);
		}
		else if (_orientation == "E")
		{
			step = 2;
			_animation2.dieAnimationStart = 8;
			_animation2.dieAnimationEnd = 16;
			_animation2.changeMaterial(_animation2.atlas2, 1);
		}
		else if (_orientation == "SE")
		{
			step = 2;
			_animation2.dieAnimationStart = 32;
			_animation2.dieAnimationEnd = 40;
			_animation2.changeMaterial(_animation2.atlas2, 1);
		}
		else if (_orientation == "S")
		{
			step = 2;
			_animation2.dieAnimationStart = 56;
			_animation2.dieAnimationEnd = 64;
			_animation2.changeMaterial(_animation2.atlas2, 1);
		}
		else if (_orientation == "SW")
		{
			step = 2;
			_animation2.dieAnimationStart = 32;
			_animation2.dieAnimationEnd = 40;
			_animation2.changeMaterial(_animation2.atlas2, -1);
		}
		else if (_orientation == "W")
		{
			step = 2;
			_animation2.dieAnimationStart = 8;
			_animation2.dieAnimationEnd = 16;
			_animation2.changeMaterial(_animation2.atlas2, -1);
		}
		else if (_orientation == "NW")
		{
			step = 1;
			_animation1.dieAnimationStart = 48;
			_animation1.dieAnimationEnd = 56;
			_animation1.changeMaterial(_animation1.atlas1, -1);
		}
		if (step == 1)
		{
			if (!SummonMesh1.renderer.enabled)
			{
				SummonMesh1.renderer.enabled = true;
			}
			if (SummonMesh2.renderer.enabled)
			{
				SummonMesh2.renderer.enabled = false;
			}
			_animation1.animationLoop = 3;
			_animation2.animationLoop = 0;
		}
		else if (step == 2)
		{
			if (SummonMesh1.renderer.enabled)
			{
				SummonMesh1.renderer.enabled = false;
			}
			if (!SummonMesh2.renderer.enabled)
			{
				SummonMesh2.renderer.enabled = true;
			}
			_animation1.animationLoop = 0;
			_animation2.animationLoop = 3;
		}
	}
	
	/// <summary>
	/// Works out the cell nearest the transform and, while the boss is alive, moves its
	/// MonsterPosition entry along with it; a dead boss only updates its fields. A living boss then
	/// looks for something in range to attack.
	/// </summary>
	public virtual void UpdateQuadrant()
	{
		Vector3 quadrant = LevelQuadrants.getClosestQuadrant(transform.position);
		string orientation = LevelQuadrants.getOrientation(quadrant);
		int insideQuadrant = LevelQuadrants.getPosition(quadrant);
		if (orientation != _orientation)
		{
			if (!_isDead)
			{
				MonsterPosition.DropRawMonster(gameObject, _orientation, _position);
				_orientation = orientation;
				MonsterPosition.AddRawMonster(gameObject, _orientation, _position);
			}
			else
			{
				_orientation = orientation;
			}
		}
		if (!RuntimeServices.EqualityOperator(insideQuadrant, transform.position))
		{
			if (!_isDead)
			{
				MonsterPosition.DropRawMonster(gameObject, _orientation, _position);
				_position = insideQuadrant;
				MonsterPosition.AddRawMonster(gameObject, _orientation, _position);
			}
			else
			{
				_position = insideQuadrant;
			}
		}
		if (!_isDead)
		{
			FindObjectsToAttack();
		}
	}
	
	/// <summary>
	/// Applies a hit: scales the damage by _lightMultiplier when positive, then subtracts and
	/// truncates to int. For example, 100 hp with 7.5 damage and a multiplier of 2 leaves 85, and
	/// 10 hp minus 2.7 leaves 7. Each hit tints both meshes, starts the tint timer and sprays
	/// blood; hits at 0 hp or below are ignored.
	/// </summary>
	public virtual void SetDamage(float damage)
	{
		if (_lightMultiplier > 0)
		{
			damage *= _lightMultiplier;
		}
		if (_hp > 0)
		{
			_hp = (int)(_hp - damage);
			_animation1.changeColor(2);
			_animation2.changeColor(2);
			_colorTimer = Time.deltaTime;
			MakeBloodEffect();
			// Death resets _innerState to 0 so the stage's death branch starts from its first
			// step, and removes the boss from MonsterPosition.
			if (_hp <= 0)
			{
				_respawnTimer = 0;
				_isDead = true;
				_isAttacking = false;
				_innerState = 0;
				MonsterPosition.DropRawMonster(gameObject, _orientation, _position);
				// In the first two stages the bar stays visible at a small size; the last stage
				// hides the green bar.
				if (_bossState != 3)
				{
					changeSizeBarHP();
				}
				else if (GreenBar.gameObject.activeInHierarchy)
				{
					GreenBar.gameObject.SetActive(false);
				}
			}
			else
			{
				changeSizeBarHP();
			}
		}
	}

	/// <summary>
	/// Sizes the green bar to half the hp fraction of the current stage's maximum: 50 of 200 gives
	/// 0.125. Hp at 0 or below is drawn as 10, so a finished stage still shows a sliver. The first
	/// call shows both bars.
	/// </summary>
	public virtual void changeSizeBarHP()
	{
		float barSize = 0f;
		float tmpHP = _hp;
		float maxHP = 0f;
		if (!(tmpHP > 0))
		{
			tmpHP = 10;
		}
		if (_bossState == 1)
		{
			maxHP = State1.HealthPoints;
			barSize = tmpHP / maxHP * 0.5f;
		}
		else if (_bossState == 2)
		{
			maxHP = State2.HealthPoints;
			barSize = tmpHP / maxHP * 0.5f;
		}
		else if (_bossState == 3)
		{
			maxHP = State3.HealthPoints;
			barSize = tmpHP / maxHP * 0.5f;
		}
		if (!RedBar.activeInHierarchy)
		{
			RedBar.SetActive(true);
			GreenBar.gameObject.SetActive(true);
		}
		GreenBar.localScale = new Vector3(barSize, 1, 0.5f);
	}
	
	/// <summary>
	/// Takes the nearest object in the current orientation and, if it is within AttackDistance,
	/// makes it the target, which switches _innerState to 5.
	/// </summary>
	public virtual void FindObjectsToAttack()
	{
		GameObject monsterObj = ObjectsInLevel.GetRawClosestObjectFrom(transform.position, _orientation);
		float distToMonster = ObjectsInLevel.GetDistanceFromObject(transform.position, monsterObj, _orientation);
		if (!(distToMonster > AttackDistance))
		{
			SetTargetToAttack(monsterObj);
			_attackedCollider = ObjectsInLevel.GetPositionFromObject(monsterObj, _orientation);
		}
	}
	
	/// <summary>
	/// Makes the castle the target and stores its attack point for the current orientation, which
	/// also switches to state 5.
	/// </summary>
	public virtual void TargetTheCastle()
	{
		GameObject castle = ObjectsInLevel.GetCastle();
		SetTargetToAttack(castle);
		_attackedCollider = ObjectsInLevel.GetPositionFromObject(castle, _orientation);
	}
	
	/// <summary>
	/// Ignored while dead, for a null object, or for one carrying ThornsOfNature; otherwise it sets
	/// the target and forces _innerState to 5 without touching _lastInnerState.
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
	/// Updates the static level counters to mark the game as ended and won.
	/// </summary>
	public virtual void MonsterDying()
	{
		ManageLevel.monstersInLevel--;
		ManageLevel.isGameEnded = true;
		ManageLevel.isGameWon = true;
	}
	
	/// <summary>
	/// Stage one. State 0 walks in, drops the shield and spawns; it runs before the
	/// GUIControl.currentState check. State 1 then repeats a walk to a random other orientation on
	/// the same ring followed by a spawn cycle, and attacks cut in through state 5. On death the
	/// boss raises its shield, runs at speed 8 to S ring 3 and then off screen, and loads stage
	/// two.
	/// </summary>
	public virtual void Behaviour1()
	{
		if (!_isDead)
		{
			if (_innerState == 0)
			{
				if (!(_spawnGruntTimer <= 0))
				{
					_spawnGruntTimer += Time.deltaTime;
					if (!(_spawnGruntTimer <= SpawnGruntDelay))
					{
						AudioSource.PlayClipAtPoint(SpawnGrunt, transform.position);
						_spawnGruntTimer = 0;
					}
				}
				_lastInnerState = 0;
				if (transform.position != _moveToFinal)
				{
					_startAttacking = false;
					MoveToNextPosition();
				}
				else
				{
					DropShield();
					// _position is forced to 2 so the holes open beside ring 2.
					_position = 2;
					if (SpawnMonsters())
					{
						_innerState = 1;
						_animationChanged = false;
						// _destPosition keeps its value of 2 from SetStartValues, so the boss
						// circles ring 2.
						_destOrientation = RandomNewOrientation();
						_moveToFinal = LevelQuadrants.getFromQuadrant(_destOrientation, _destPosition);
					}
				}
			}
			// The remaining steps run only while GUIControl.currentState is 1.
			if (GUIControl.currentState != 1)
			{
				return;
			}
			_updateTimer += Time.deltaTime;
			if (!(_updateTimer <= 0.5f))
			{
				_updateTimer = 0;
				UpdateQuadrant();
			}
			if (_innerState == 1)
			{
				_lastInnerState = 1;
				if (transform.position != _moveToFinal)
				{
					MoveToNextPosition();
				}
				else if (SpawnMonsters())
				{
					_animationChanged = false;
					_destOrientation = RandomNewOrientation();
					_moveToFinal = LevelQuadrants.getFromQuadrant(_destOrientation, _destPosition);
				}
			}
			else if (_innerState == 5)
			{
				// Attack state: after each second of attacking, the boss returns to
				// _lastInnerState if AttackTarget has finished.
				_attackAnimationTimer += Time.deltaTime;
				AttackTarget();
				if (!(_attackAnimationTimer <= 1))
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
			// Death branch: states 0 to 2 are reused for the exit walk.
			ActivateShield();
			_updateTimer += Time.deltaTime;
			if (!(_updateTimer <= 0.5f))
			{
				_updateTimer = 0;
				UpdateQuadrant();
			}
			if (_innerState == 0)
			{
				Speed = 8;
				_destOrientation = "S";
				_destPosition = 3;
				_moveToFinal = LevelQuadrants.getFromQuadrant(_destOrientation, _destPosition);
				_innerState = 1;
			}
			else if (_innerState == 1)
			{
				if (transform.position != _moveToFinal)
				{
					MoveToNextPosition();
				}
				else
				{
					// Exit point at y -30; reaching it triggers stage two.
					_moveToFinal = new Vector3(0, -30, -2);
					_innerState = 2;
				}
			}
			else if (_innerState == 2)
			{
				if (transform.position != _moveToFinal)
				{
					MoveToNextPosition();
				}
				else
				{
					// _isDead is cleared before SetSecondValues so the new stage starts alive.
					_isDead = false;
					SetSecondValues();
				}
			}
		}
	}

	/// <summary>
	/// Stage two: after a wait, the boss walks to S ring 1 and attacks the castle. It then loops:
	/// retreat to ring 3 of the current orientation, three spawn cycles each followed by a walk to
	/// a random orientation, and a return to ring 1 for another castle attack. The shield is raised
	/// in state 0 and lowered in state 5. On death the boss exits through N ring 3 and y 30, then
	/// loads stage three.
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
			_updateTimer = 0;
			UpdateQuadrant();
		}
		if (!_isDead)
		{
			if (_innerState == 0)
			{
				ActivateShield();
				_lastInnerState = 0;
				// The wait advances only while at most three monsters remain in the level, and the
				// boss stays out of MonsterPosition during it; it ends after more than 3 seconds.
				if (ManageLevel.monstersInLevel <= 3)
				{
					_respawnTimer += Time.deltaTime;
					MonsterPosition.DropRawMonster(gameObject, _orientation, _position);
				}
				if (!(_respawnTimer <= 3))
				{
					if (transform.position != _moveToFinal)
					{
						MoveToNextPosition();
					}
					else
					{
						// TargetTheCastle switches to state 5 at once. _lastInnerState 1 brings
						// the boss back to state 1 after the castle hit, where the cleared
						// _startAttacking leads to the retreat.
						_position = 1;
						_innerState = 1;
						_lastInnerState = 1;
						_animationChanged = false;
						_startAttacking = true;
						TargetTheCastle();
					}
				}
			}
			if (_innerState == 1)
			{
				_lastInnerState = 1;
				if (transform.position != _moveToFinal)
				{
					MoveToNextPosition();
				}
				else if (_startAttacking)
				{
					_innerState = 5;
					TargetTheCastle();
				}
				else
				{
					_animationChanged = false;
					_destPosition = 3;
					_moveToFinal = LevelQuadrants.getFromQuadrant(_destOrientation, _destPosition);
					_innerState = 2;
				}
			}
			else if (_innerState == 2)
			{
				_lastInnerState = 2;
				if (transform.position != _moveToFinal)
				{
					MoveToNextPosition();
				}
				else if (_spawnCounter < 3)
				{
					// Each completed cycle picks a new random orientation on ring 3; after three,
					// the boss heads back to ring 1 to attack.
					if (SpawnMonsters())
					{
						_animationChanged = false;
						_destOrientation = RandomNewOrientation();
						_moveToFinal = LevelQuadrants.getFromQuadrant(_destOrientation, _destPosition);
						_spawnCounter++;
					}
				}
				else
				{
					_spawnCounter = 0;
					_destPosition = 1;
					_moveToFinal = LevelQuadrants.getFromQuadrant(_destOrientation, _destPosition);
					_innerState = 1;
					_lastInnerState = 1;
					_animationChanged = false;
					_startAttacking = true;
				}
			}
			else if (_innerState == 5)
			{
				DropShield();
				_attackAnimationTimer += Time.deltaTime;
				AttackTarget();
				if (!(_attackAnimationTimer <= 1))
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
			ActivateShield();
			if (_innerState == 0)
			{
				Speed = 8;
				_destOrientation = "N";
				_destPosition = 3;
				_moveToFinal = LevelQuadrants.getFromQuadrant(_destOrientation, _destPosition);
				_innerState = 1;
			}
			else if (_innerState == 1)
			{
				if (transform.position != _moveToFinal)
				{
					MoveToNextPosition();
				}
				else
				{
					_moveToFinal = new Vector3(0, 30, -2);
					_innerState = 2;
				}
			}
			else if (_innerState == 2)
			{
				if (transform.position != _moveToFinal)
				{
					MoveToNextPosition();
				}
				else
				{
					_isDead = false;
					SetThirdValues();
				}
			}
		}
	}
	
	/// <summary>
	/// Stage three: waits as in stage two, walks to N ring 3, opens four permanent holes, then goes
	/// to ring 1 to attack the castle. Afterwards it moves between neighbouring orientations on
	/// ring 1, forcing a spawn from a random hole at each of three stops, then attacks again. On
	/// death it plays the death grunt once and shows the death animation and floor blood; after 3
	/// seconds it ends the level.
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
			_updateTimer = 0;
			UpdateQuadrant();
		}
		if (!_isDead)
		{
			if (_innerState == 0)
			{
				ActivateShield();
				_lastInnerState = 0;
				if (ManageLevel.monstersInLevel <= 3)
				{
					_respawnTimer += Time.deltaTime;
					MonsterPosition.DropRawMonster(gameObject, _orientation, _position);
				}
				if (!(_respawnTimer <= 3))
				{
					if (transform.position != _moveToFinal)
					{
						MoveToNextPosition();
						// Zeroing the timer during the walk makes SpawnPermanentHoles start a
						// fresh cycle on arrival.
						_monsterSpawnTimer = 0;
					}
					else if (SpawnPermanentHoles())
					{
						DropShield();
						// _position 3 matches where the boss stands. _destPosition 1 is not
						// changed again in this stage, so later moves keep to ring 1.
						_position = 3;
						_destPosition = 1;
						_moveToFinal = LevelQuadrants.getFromQuadrant(_destOrientation, _destPosition);
						_innerState = 1;
						_lastInnerState = 1;
						_animationChanged = false;
						_startAttacking = true;
					}
				}
			}
			if (_innerState == 1)
			{
				_lastInnerState = 1;
				if (transform.position != _moveToFinal)
				{
					MoveToNextPosition();
				}
				else if (_startAttacking)
				{
					_innerState = 5;
					TargetTheCastle();
				}
				else
				{
					_animationChanged = false;
					_destOrientation = RandomNextOrientation(_orientation);
					_moveToFinal = LevelQuadrants.getFromQuadrant(_destOrientation, _destPosition);
					_innerState = 2;
				}
			}
			else if (_innerState == 2)
			{
				_lastInnerState = 2;
				if (transform.position != _moveToFinal)
				{
					MoveToNextPosition();
				}
				else if (_spawnCounter < 3)
				{
					// Unlike stage two there is no 3-second wait: a hole spawns and the next leg
					// is planned in the same frame.
					SpawnMonsterFromRandomPoint();
					_animationChanged = false;
					_destOrientation = RandomNextOrientation(_orientation);
					_moveToFinal = LevelQuadrants.getFromQuadrant(_destOrientation, _destPosition);
					_spawnCounter++;
				}
				else
				{
					_spawnCounter = 0;
					_destOrientation = RandomNextOrientation(_orientation);
					_moveToFinal = LevelQuadrants.getFromQuadrant(_destOrientation, _destPosition);
					_innerState = 1;
					_lastInnerState = 1;
					_animationChanged = false;
					_startAttacking = true;
				}
			}
			else if (_innerState == 5)
			{
				DropShield();
				AttackTarget();
				_attackAnimationTimer += Time.deltaTime;
				if (!(_attackAnimationTimer <= 1))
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
		else if (_innerState == 0)
		{
			// The flag limits the death sound to a single play, while the animation and floor
			// blood are reapplied every frame.
			if (!_deathGruntUsed)
			{
				AudioSource.PlayClipAtPoint(DeathGrunt, transform.position);
				_deathGruntUsed = true;
			}
			DieAnimation();
			DropFloorBlood();
			_deadTimer += Time.deltaTime;
			if (!(_deadTimer <= 3))
			{
				MonsterDying();
			}
		}
	}
	
	/// <summary>
	/// Starts a timed particle effect: Update drops it once _effectTimer passes newTime, and 0
	/// means no expiry.
	/// </summary>
	public virtual void SetMonsterEffectTime(float newTime)
	{
		_effectMaxTime = newTime;
		_effectTimer = 0;
	}
	
	/// <summary>
	/// Replaces any current effect with a copy of newParticle, placed 0.2 lower on z and parented
	/// to the boss so it follows. A null argument only destroys the old effect.
	/// </summary>
	public virtual void AddParticleEffect(GameObject newParticle)
	{
		if (_particleEffect != null)
		{
			UnityEngine.Object.Destroy(_particleEffect);
		}
		if (newParticle != null)
		{
			_particleEffect = (GameObject)(Instantiate(newParticle, transform.position, newParticle.transform.rotation));
			float positionZ = _particleEffect.transform.position.z - 0.2f;
			Vector3 position = _particleEffect.transform.position;
			Vector3 positionZ2 = position;
			float positionZ3;
			positionZ2.z = positionZ3 = positionZ;
			_particleEffect.transform.position = positionZ2;
			_particleEffect.transform.parent = transform;
		}
	}
	
	/// <summary>
	/// Destroys the attached effect and sets _effectMaxTime to 0, which stops Update's expiry
	/// countdown.
	/// </summary>
	public virtual void DropParticleEffect()
	{
		if (_particleEffect != null)
		{
			UnityEngine.Object.Destroy(_particleEffect);
			_particleEffect = null;
		}
		_effectMaxTime = 0;
	}
	
	/// <summary>
	/// Every RandomGruntEach seconds, rolls a whole number from 0 to 99, scales it to 0.00 to 0.99,
	/// and plays the grunt when it is below RandomGruntChance. A chance of 0.25 plays on rolls 0 to
	/// 24, one time in four.
	/// </summary>
	public virtual void DoRandomGrunt()
	{
		_randomGruntTimer += Time.deltaTime;
		if (!(_randomGruntTimer <= RandomGruntEach))
		{
			_randomGruntTimer = 0;
			float randomChance = UnityEngine.Random.Range(0, 100);
			randomChance /= 100;
			if (!(randomChance >= RandomGruntChance))
			{
				AudioSource.PlayClipAtPoint(RandomGrunt, transform.position);
			}
		}
	}
	
	/// <summary>
	/// Records the mesh's scale before SetStartValues changes it.
	/// </summary>
	public virtual void Start()
	{
		_startSize = SummonMesh1.transform.localScale;
		SetStartValues();
	}
	
	/// <summary>
	/// Per-frame driver: runs the shared timers, then the current stage's behaviour. It skips
	/// everything once DontMove has run or while GUIControl.currentState is 2.
	/// </summary>
	public virtual void Update()
	{
		if (!_bossActive)
		{
			return;
		}
		if (GUIControl.currentState == 2)
		{
			return;
		}
		// Restores the normal tint more than 0.3 s after a hit; the timer only runs once SetDamage
		// has made it positive.
		if (!(_colorTimer <= 0))
		{
			_colorTimer += Time.deltaTime;
			if (!(_colorTimer <= 0.3f))
			{
				_animation1.changeColor(1);
				_animation2.changeColor(1);
			}
		}
		_currentTime += Time.deltaTime;
		// Arms the next attack once AttackDelay has passed since the last one.
		if (!(_currentTime <= AttackDelay))
		{
			_canAttack = true;
		}
		if (_effectMaxTime != 0)
		{
			_effectTimer += Time.deltaTime;
			if (!(_effectTimer <= _effectMaxTime))
			{
				DropParticleEffect();
			}
		}
		DoRandomGrunt();
		if (_bossState == 1)
		{
			Behaviour1();
		}
		else if (_bossState == 2)
		{
			Behaviour2();
		}
		else if (_bossState == 3)
		{
			Behaviour3();
		}
	}
}
