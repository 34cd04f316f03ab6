/*
 * Drives one boss enemy as a Unity component: each frame Update ticks the hit-flash,
 * attack-cooldown, particle-effect and random-grunt timers, then runs Behaviour1, a state machine
 * keyed on _isDead and _innerState. While surfaced the boss walks leg by leg between
 * LevelQuadrants points (MoveToNextPosition and UpdateMovement), fires torpedo waves at each stop,
 * and switches to attacking when UpdateQuadrant finds a target in range. Enough damage sends it
 * underwater, where it spawns monster waves, circles the ring and resurfaces once
 * ManageLevel.monstersInLevel drops to 1 or less; zero HP plays the death sequence and ends the
 * game as won. _bossState indexes the per-stage arrays of State1, and the boss keeps its
 * MonsterPosition entry in step with its own _orientation and _position.
 */
using UnityEngine;

[System.Serializable]
public class HornedTurtleControl : MonoBehaviour {

	/// <summary>
	/// Combat stats, filled from State1 by SetStartValues and refreshed per stage by UpdateValues.
	/// </summary>
	private int Attack;
	private float AttackDelay;
	private float AttackDistance;
	private float Speed;

	/**
	 * G A M E   O B J E C T   S 
	 */	
	public GameObject BossShield;
	public GameObject ImpactShieldEffect;
	public Transform SummonMesh1;
	public Transform SummonMesh2;

	public GameObject RedBar;
	public Transform GreenBar;
	public HornedTurtleState State1;
	
	public GameObject BloodFloor;
	public GameObject BloodParticles;
	public Color BloodColor;
	
	public GameObject UnderWaterObject;
	public GameObject SplashEffect;
	
	private GameObject HolesToSpawn = null;
	
	public AudioClip SpawnGrunt;
	public float SpawnGruntDelay;
	
	public AudioClip RandomGrunt;
	public float RandomGruntChance;
	public float RandomGruntEach;
	
	public AudioClip AttackGrunt;
	public AudioClip SummonGrunt = null;
	public AudioClip SummonMagicNoise = null;
	public AudioClip DeathGrunt;
	
	/// <summary>
	/// The spawn grunt timer starts just above zero so Behaviour1 counts it up; it is set to 0
	/// after the grunt plays, which stops the count, so the grunt sounds once.
	/// </summary>
	private float _spawnGruntTimer = 0.01f,
				  _randomGruntTimer;
	
	private bool _deathGruntUsed;
	
	/**
	 * M O N S T E R   V A L U E S
	 */	
	private int _hp;
	private string _orientation;
	private int _position;
	private string _destOrientation;
	private int _destPosition;
	/// <summary>
	/// Animation controllers of SummonMesh1 and SummonMesh2; only one of the two meshes is shown at
	/// a time by the facing methods.
	/// </summary>
	private animationControl _animation1;
	private animationControl _animation2;
	/// <summary>
	/// Set once TurnToDirection has picked a walking pose for the current leg, so the pose is not
	/// re-chosen every frame; cleared whenever a new leg or target starts.
	/// </summary>
	private bool _animationChanged;
	private Vector3 _startPosition,
					_moveTo,
					_moveToFinal;
	private float _currentTime = 0;
	/// <summary>
	/// True both while the boss hides underwater and once it is really killed; _innerState tells
	/// the two apart in Behaviour1.
	/// </summary>
	private bool _isDead;
	private bool _isAttacking;
	private float _respawnTimer;
	/// <summary>
	/// Set after the first torpedo wave; lets AttackTarget strike the castle even when out of range
	/// and marks out-of-range attacks as finished.
	/// </summary>
	private bool _startAttacking;
	private float _loadCounter = 0;
	private MonsterPosition _monsterPosition;
	private float _attackAnimationTimer;
	private bool _attackFinished;
	private string _justAttackedTo = string.Empty;
	/// <summary>
	/// Set to a positive value by SetDamage to start the hit flash; Update counts it up and
	/// restores the normal colour after 0.3 s.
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
	private GameObject _monsterTarget;
	/// <summary>
	/// Contact point on the current target as given by ObjectsInLevel; attack range and facing are
	/// measured to this point, not to the target's transform.
	/// </summary>
	private Vector3 _attackedCollider;
	/// <summary>
	/// Index of the current boss stage into the State1 per-stage arrays; raised after each
	/// underwater spawn wave and clamped to the last entry.
	/// </summary>
	private int _bossState;
	/// <summary>
	/// Behaviour1 states: 0 first approach and torpedoes, 1 patrol (or underwater circling while
	/// _isDead), 2 hide underwater or die, 3 resurface, 4 idle, 5 attack a target.
	/// </summary>
	private int _innerState;
	private int _lastInnerState;
	private float _monsterSpawnTimer;
	private bool _bossActive = true;
	private bool _leftOrRight;
	private float _fadeTimer;
	/// <summary>
	/// Damage summed across hits and compared by SetDamage with the current stage's share of
	/// maximum HP.
	/// </summary>
	private int _damageCounter; 
	private int _torpedoesToLaunch;
	private int _torpedoesLaunched;
	private float _torpedoTimer;
	private int _monstersToSpawn;
	private int _monstersSpawned;
	/// <summary>
	/// Toggled before each spawn so monster waves alternate between State1.Monsters[0] and [1],
	/// starting with index 0.
	/// </summary>
	private bool _lastSpawned = false;
	private float _monsterTimer = 0;
	private GameObject _particleEffect;
	private float _effectTimer;
	private float _effectMaxTime;
	/// <summary>
	/// Damage multiplier; 0 or less leaves incoming damage unscaled.
	/// </summary>
	private float _lightMultiplier;
	/// <summary>
	/// Multiplies walking speed in MoveToNextPosition; SetStartValues sets it to 1, and 0 would
	/// halt movement.
	/// </summary>
	private float _specialSlowModifier;
	
	private bool _useSpawnNoise = true;

	#region Special states methods
	/// <summary>
	/// Maximum HP always comes from State1, whatever the current stage.
	/// </summary>
	public virtual int GetCurrentMaxHP() {
		return State1.HealthPoints;
	}
	
	public virtual void SetLightMultiplier(float newValue) {
		this._lightMultiplier = newValue;
	}
	
	public virtual void DropShield() {
		if (BossShield.activeInHierarchy) BossShield.SetActive(false);
	}
	
	/// <summary>
	/// Raising the shield also hides any impact effect still showing.
	/// </summary>
	public virtual void ActivateShield() {
		if (!BossShield.activeInHierarchy) BossShield.SetActive(true);
		if (ImpactShieldEffect.activeInHierarchy) ImpactShieldEffect.SetActive(false);
	}
	
	/// <summary>
	/// Turning the effect off first makes it re-enable even when it is already active, so its
	/// enable-time behaviour runs again on each hit.
	/// </summary>
	public virtual void ActivateImpactEffect() {
		if (ImpactShieldEffect.activeInHierarchy) ImpactShieldEffect.SetActive(false);
		ImpactShieldEffect.SetActive(true);
	}
	
	/// <summary>
	/// Clearing _bossActive makes Update return at once, freezing all behaviour of this instance.
	/// </summary>
	public virtual void DontMove () {
		_bossActive = false;
	}
	
	/// <summary>
	/// Tints the particle material through the shader colour properties _Color, _Emission and
	/// _SpecColor, then replays the particle system.
	/// </summary>
	public virtual void MakeBloodEffect() {
		if (!BloodParticles.activeInHierarchy) BloodParticles.SetActive(true);
		BloodParticles.renderer.material.SetColor("_Color", Color.grey);
		BloodParticles.renderer.material.SetColor("_Emission", BloodColor);
		BloodParticles.renderer.material.SetColor("_SpecColor", Color.grey);
		BloodParticles.particleSystem.Play();
	}
	
	/// <summary>
	/// Shows the floor blood with the same tint; Behaviour1 calls it every frame of the death
	/// sequence.
	/// </summary>
	public virtual void DropFloorBlood() {
		if (!BloodFloor.activeInHierarchy) BloodFloor.SetActive(true);
		BloodFloor.renderer.material.SetColor("_Color", Color.grey);
		BloodFloor.renderer.material.SetColor("_Emission", BloodColor);
		BloodFloor.renderer.material.SetColor("_SpecColor", Color.grey);
		BloodParticles.particleSystem.Play();
	}
	
	public virtual void SetSpecialSlow(float newSlowValue) {
		_specialSlowModifier = newSlowValue;
	}
	
	#endregion

	#region public methods
	/// <summary>
	/// Runs every frame while _innerState is 5, but only strikes when Update has set _canAttack
	/// after AttackDelay seconds; the strike resets _currentTime so the cooldown starts again.
	/// </summary>
	public virtual void AttackTarget() {		
		if (_isDead) return;
		
		Vector3 lightning;
		if (_canAttack) {
			_canAttack = false;
			_currentTime = 0;
			// A target counts only if it still has a healthControl and no ThornsOfNature;
			// otherwise the attack ends at once and Behaviour1 returns to its previous state.
			if (_monsterTarget != null 
			    && _monsterTarget.GetComponent(typeof(healthControl)) != null 
				&& !_monsterTarget.GetComponent(typeof(ThornsOfNature))) {
				
				_isAttacking = true;
				bool isMove = false;
				// Bit 1 means _startAttacking, bit 2 means within AttackDistance. Example:
				// _startAttacking true and distance 3 with range 5 gives 3, so summons and
				// barricades can be hit; at distance 8 it gives 1, so only the castle is struck.
				int value = 0;
				if (_startAttacking) value = 1;
				float distance = Vector3.Distance(transform.position, _attackedCollider);
				if (distance < AttackDistance) value += 2;
				
				if (distance < AttackDistance || _startAttacking) {
					// Castle strikes happen even out of range once _startAttacking is set, and
					// always finish the attack.
					if (_monsterTarget.tag == "castle") {
						isMove = true;
						castleControl castleHp = (castleControl)_monsterTarget.GetComponent(typeof(castleControl));
						// A false return from the castle's setDamage freezes this boss and, if
						// GUIControl.LastMonster is still null, creates one frozen copy of this
						// object at the same spot and stores it there.
						if (!castleHp.setDamage(Attack)) {
							DontMove();
							if (GUIControl.LastMonster == null) {
								GameObject bossClone = (GameObject)Instantiate(gameObject, transform.position, transform.rotation);
								((HornedTurtleControl)bossClone.GetComponent(typeof(HornedTurtleControl))).DontMove();
								GUIControl.LastMonster = bossClone;
							}
						}
						this._attackFinished = true;
						this._startAttacking = false;
					}else if (_monsterTarget.tag == "summon" && value > 1) {
						// For summons the contact point is read again and the range rechecked
						// against the fresh point; out of range ends the attack without a hit.
						_attackedCollider = ObjectsInLevel.GetPositionFromObject(_monsterTarget, _orientation);
						distance = Vector3.Distance(transform.position, _attackedCollider);
						if (distance < AttackDistance) {
							isMove = true;
							// The summon is hit through SummonMonster or DragonSummonControl,
							// whichever it carries; a false return from SetDamage ends the attack.
							if (_monsterTarget.GetComponent(typeof(SummonMonster))) {
								SummonMonster clone = (SummonMonster)_monsterTarget.GetComponent(typeof(SummonMonster));
								if (!clone.SetDamage(Attack)) {
									this._isAttacking = false;
									this._attackFinished = true;
									_animationChanged = false;
								}
							}else if (_monsterTarget.GetComponent(typeof(DragonSummonControl))) {
								DragonSummonControl clone = (DragonSummonControl)_monsterTarget.GetComponent(typeof(DragonSummonControl));
								if (!clone.SetDamage(Attack)) {
									this._isAttacking = false;
									this._attackFinished = true;
									_animationChanged = false;
								}
							}
						}else {
							this._attackFinished = true;
							_animationChanged = false;
						}
					}else if (value > 1) {
						isMove = true;
						BarricadeControl barricadeHp = (BarricadeControl)_monsterTarget.GetComponent(typeof(BarricadeControl));
						if (!barricadeHp.SetDamage(Attack)) {
							this._isAttacking = false;
							this._attackFinished = true;
							_animationChanged = false;
						}
					}else if (value == 1){
						this._attackFinished = true;	
					}
					
					// A strike shows the attack pose toward the contact point and plays the attack
					// grunt; no strike shows the idle pose facing it.
					if (isMove) {
						lightning = _attackedCollider - transform.position;
						AttackTowards(lightning);
						AudioSource.PlayClipAtPoint(AttackGrunt, transform.position);
					}else {
						lightning = _attackedCollider - transform.position;
						IdleToDirection(lightning);						
					}
					
				}
				
			}else {
				_isAttacking = false;
				_attackFinished = true;
			}
		}
			
		
		// More than one second after the last strike reset _currentTime, the boss falls back to
		// the idle frame facing its target while it keeps attacking.
		if (_currentTime > 1 && _isAttacking) {
			lightning = _attackedCollider - transform.position;
			IdleToDirection(lightning);
		}
	}
	
	public virtual void SetPosition (int newPosition) {
		_position = newPosition;
	}
	
	public virtual void SetOrientation(string newOrientation) {
		_orientation = newOrientation;
	}
	
	/// <summary>
	/// Uses the mouse position in world space, snapped to the nearest quadrant, as the final
	/// destination, then plans the first leg toward it.
	/// </summary>
	public virtual void SetMovement () {
			
		Vector3 _movement = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		_moveToFinal = LevelQuadrants.getClosestQuadrant (_movement);
		_destPosition = LevelQuadrants.getPosition(_moveToFinal);
		_destOrientation = LevelQuadrants.getOrientation(_moveToFinal);
		_startPosition = transform.position;
		_animationChanged = false;
		
		UpdateMovement ();
	}
	
	
	/// <summary>
	/// Picks the next leg end _moveTo from _orientation/_position toward
	/// _destOrientation/_destPosition: first it steps sideways round the ring, then along the
	/// position index, and while _isDead with both matching it heads straight for _moveToFinal. If
	/// none applies, _moveTo stays as it was.
	/// </summary>
	public virtual void UpdateMovement() {
		
		// Of the two neighbouring orientations at the same position index, the one whose point
		// lies nearer the final target wins, ties going to the left one. Example: at "S" heading
		// for "E", the points for "SE" and "SW" are compared.
		if (_orientation != _destOrientation) {
				string backQuadrantL = GetCloseOrientation(_orientation, true);
				string backQuadrantR = GetCloseOrientation(_orientation, false);
				Vector3 backQuadrantLeft = LevelQuadrants.getFromQuadrant(backQuadrantL, _position);
				Vector3 backQuadrantRight = LevelQuadrants.getFromQuadrant(backQuadrantR, _position);
				
				float leftDistance = Vector3.Distance(backQuadrantLeft, _moveToFinal);
				float rightDistance = Vector3.Distance(backQuadrantRight, _moveToFinal);
				
				if (leftDistance <= rightDistance) {
					_moveTo = backQuadrantLeft;
				}else {
					_moveTo = backQuadrantRight;
				}
		}else if (_position != _destPosition) {

			// The position index moves one step at a time toward the destination index.
			if (_position > _destPosition) {
				_moveTo = LevelQuadrants.getFromQuadrant (_orientation, _position - 1);
			}else {
				_moveTo = LevelQuadrants.getFromQuadrant (_orientation, _position + 1);
			}
		}else if (_isDead) {
			_moveTo = _moveToFinal;
		}
	}
	
	
	
	/// <summary>
	/// Returns a fixed world point for each of the eight orientations, all at z -2; any other
	/// string gives the zero vector.
	/// </summary>
	public virtual Vector3 GoOutOfReachFromQuadrant(){
		Vector3 theQuadrant = new Vector3();
		
		if (_orientation == "N") {
			theQuadrant = new Vector3(0, 30, -2);
		}else if (_orientation == "NE") {
			theQuadrant = new Vector3(23, 23, -2);
		}else if (_orientation == "E") {
			theQuadrant = new Vector3(30, 0, -2);
		}else if (_orientation == "SE") {
			theQuadrant = new Vector3(23, -23, -2);
		}else if (_orientation == "S") {
			theQuadrant = new Vector3(0, -30, -2);
		}else if (_orientation == "SW") {
			theQuadrant = new Vector3(-23, -23, -2);
		}else if (_orientation == "W") {
			theQuadrant = new Vector3(-30, 0, -2);
		}else if (_orientation == "NW") {
			theQuadrant = new Vector3(-23, 30, -2);
		}
		
		return theQuadrant;
	}
	
	
	/// <summary>
	/// Neighbour on the compass ring: isLeft steps counter-clockwise (N to NW), otherwise clockwise
	/// (N to NE); an unknown string gives "N".
	/// </summary>
	public virtual string GetCloseOrientation (string theOrientation, bool isLeft) {
		return theOrientation == "N"  ? (isLeft ? "NW" : "NE")
			: theOrientation == "NE" ? (isLeft ? "N" : "E")
			: theOrientation == "E"  ? (isLeft ? "NE" : "SE")
			: theOrientation == "SE" ? (isLeft ? "E" : "S")
			: theOrientation == "S"   ? (isLeft ? "SE" : "SW")
			: theOrientation == "SW" ? (isLeft ? "S" : "W")
			: theOrientation == "W"   ? (isLeft ? "SW" : "NW")
			: theOrientation == "NW" ? (isLeft ? "W" : "N")
			: "N";
	}
	
	
	#endregion

	#region private methods
	/// <summary>
	/// Chooses a walking pose from a movement vector, once per leg. The signs of x and y pick the
	/// quarter, then ratios pick near-vertical, near-horizontal or diagonal. Example: (1,5) has 1
	/// &lt; 5*0.3, so mesh 2 frames 32 to 40; (5,1) has 5*0.3 &gt; 1, so mesh 1 frames 48 to 56;
	/// (3,3) matches neither, so mesh 2 frames 8 to 16.
	/// </summary>
	public virtual void TurnToDirection(Vector3 theDirection) {
		
		if (!_animationChanged) {
	
			int changeTo = 0;
			
			if (theDirection.x >= 0 && theDirection.y >= 0) {
				if (theDirection.x < theDirection.y * 0.3f) {
					changeTo = 2;
					_animation2.walkAnimationStart = 32;
					_animation2.walkAnimationEnd = 40;
					_animation2.changeMaterial(_animation2.atlas2, 1);
				}else {
					if (theDirection.x * 0.3f > theDirection.y) {
						changeTo = 1;
						_animation1.walkAnimationStart = 48;
						_animation1.walkAnimationEnd = 56;
						_animation1.changeMaterial(_animation1.atlas1, -1);
						
					}else {
						changeTo = 2;
						_animation2.walkAnimationStart = 8;
						_animation2.walkAnimationEnd = 16;
						_animation2.changeMaterial(_animation2.atlas2, -1);
					}
				}
			}else if (theDirection.x >= 0 && theDirection.y <= 0) {
				if (theDirection.x < theDirection.y * -0.3f) {
					changeTo = 1;
					_animation1.walkAnimationStart = 0;
					_animation1.walkAnimationEnd = 8;
					_animation1.changeMaterial(_animation1.atlas1, 1);
				}else {
					if (theDirection.x * 0.3f > theDirection.y * -1) {
						changeTo = 1;
						_animation1.walkAnimationStart = 48;
						_animation1.walkAnimationEnd = 56;
						_animation1.changeMaterial(_animation1.atlas1, -1);
					}else {
						changeTo = 1;
						_animation1.walkAnimationStart = 24;
						_animation1.walkAnimationEnd = 32;
						_animation1.changeMaterial(_animation1.atlas1, -1);
					}
				}
			}else if (theDirection.x <= 0 && theDirection.y <= 0) {
				if (theDirection.x * -1 < theDirection.y * -0.3f) {
					changeTo = 1;
					_animation1.walkAnimationStart = 0;
					_animation1.walkAnimationEnd = 8;
					_animation1.changeMaterial(_animation1.atlas1, 1);
				}else {
					if (theDirection.x * -0.3f > theDirection.y * -1) {
						changeTo = 1;
						_animation1.walkAnimationStart = 48;
						_animation1.walkAnimationEnd = 56;
						_animation1.changeMaterial(_animation1.atlas1, 1);
					}else {
						changeTo = 1;
						_animation1.walkAnimationStart = 24;
						_animation1.walkAnimationEnd = 32;
						_animation1.changeMaterial(_animation1.atlas1, 1);
					}
				}
			}else if (theDirection.x <= 0 && theDirection.y >= 0) {
				// In this quarter the near-vertical test uses 0.25 instead of 0.3.
				if (theDirection.x * -1 < theDirection.y * 0.25f) {
					changeTo = 2;
					_animation2.walkAnimationStart = 32;
					_animation2.walkAnimationEnd = 40;
					_animation2.changeMaterial(_animation2.atlas2, 1);
				}else {
					if (theDirection.x * -0.3f > theDirection.y) {
						changeTo = 1;
						_animation1.walkAnimationStart = 48;
						_animation1.walkAnimationEnd = 56;
						_animation1.changeMaterial(_animation1.atlas1, 1);
					}else {
						changeTo = 2;
						_animation2.walkAnimationStart = 8;
						_animation2.walkAnimationEnd = 16;
						_animation2.changeMaterial(_animation2.atlas2, 1);
					}
				}
			}
			
			
			// The chosen mesh is shown and looped, the other hidden and stopped; with changeTo
			// still 0 nothing changes.
			if (changeTo == 1) {
				if (!SummonMesh1.renderer.enabled) SummonMesh1.renderer.enabled =true;
				if (SummonMesh2.renderer.enabled) SummonMesh2.renderer.enabled = false;
				_animation1.animationLoop = 1;
				_animation2.animationLoop = 0;
			}else if (changeTo == 2) {
				if (SummonMesh1.renderer.enabled) SummonMesh1.renderer.enabled =false;
				if (!SummonMesh2.renderer.enabled) SummonMesh2.renderer.enabled = true;
				_animation1.animationLoop = 0;
				_animation2.animationLoop = 1;
			}
			
			_animationChanged = true;
		}
	}
	
	/// <summary>
	/// Same direction split as TurnToDirection, but it selects a single frame (end is start plus
	/// one) eight frames further on, and it runs on every call with no _animationChanged guard.
	/// </summary>
	public virtual void IdleToDirection (Vector3 theDirection) {
		int changeTo = 0;
		
		if (theDirection.x >= 0 && theDirection.y >= 0) {
			if (theDirection.x < theDirection.y * 0.3f) {
				changeTo = 2;
				_animation2.walkAnimationStart = 40;
				_animation2.walkAnimationEnd = 41;
				_animation2.changeMaterial(_animation2.atlas2, 1);
			}else {
				if (theDirection.x * 0.3f > theDirection.y) {
					changeTo = 1;
					_animation1.walkAnimationStart = 56;
					_animation1.walkAnimationEnd = 57;
					_animation1.changeMaterial(_animation1.atlas1, -1);
				}else {
					changeTo = 2;
					_animation2.walkAnimationStart = 16;
					_animation2.walkAnimationEnd = 17;
					_animation2.changeMaterial(_animation2.atlas2, -1);
				}
			}
		}else if (theDirection.x >= 0 && theDirection.y <= 0) {
			if (theDirection.x < theDirection.y * -0.3f) {
				changeTo = 1;
				_animation1.walkAnimationStart = 8;
				_animation1.walkAnimationEnd = 9;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}else {
				if (theDirection.x * 0.3f > theDirection.y * -1) {
					changeTo = 1;
					_animation1.walkAnimationStart = 56;
					_animation1.walkAnimationEnd = 57;
					_animation1.changeMaterial(_animation1.atlas1, -1);
				}else {
					changeTo = 1;
					_animation1.walkAnimationStart = 32;
					_animation1.walkAnimationEnd = 33;
					_animation1.changeMaterial(_animation1.atlas1, -1);
				}
			}
		}else if (theDirection.x <= 0 && theDirection.y <= 0) {
			if (theDirection.x * -1 < theDirection.y * -0.3f) {
				changeTo = 1;
				_animation1.walkAnimationStart = 8;
				_animation1.walkAnimationEnd = 9;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}else {
				if (theDirection.x * -0.3f > theDirection.y * -1) {
					changeTo = 1;
					_animation1.walkAnimationStart = 56;
					_animation1.walkAnimationEnd = 57;
					_animation1.changeMaterial(_animation1.atlas1, 1);
				}else {
					changeTo = 1;
					_animation1.walkAnimationStart = 32;
					_animation1.walkAnimationEnd = 33;
					_animation1.changeMaterial(_animation1.atlas1, 1);
				}
			}
		}else if (theDirection.x <= 0 && theDirection.y >= 0) {
			if (theDirection.x * -1 < theDirection.y * 0.25f) {
				changeTo = 2;
				_animation2.walkAnimationStart = 40;
				_animation2.walkAnimationEnd = 41;
				_animation2.changeMaterial(_animation2.atlas2, 1);
			}else {
				if (theDirection.x * -0.3f > theDirection.y) {
					changeTo = 1;
					_animation1.walkAnimationStart = 56;
					_animation1.walkAnimationEnd = 57;
					_animation1.changeMaterial(_animation1.atlas1, 1);
				}else {
					changeTo = 2;
					_animation2.walkAnimationStart = 16;
					_animation2.walkAnimationEnd = 17;
					_animation2.changeMaterial(_animation2.atlas2, 1);
				}
			}
		}
		
		if (changeTo == 1) {
			if (!SummonMesh1.renderer.enabled) SummonMesh1.renderer.enabled =true;
			if (SummonMesh2.renderer.enabled) SummonMesh2.renderer.enabled = false;
			_animation1.animationLoop = 1;
			_animation2.animationLoop = 0;
		}else if (changeTo == 2) {
			if (SummonMesh1.renderer.enabled) SummonMesh1.renderer.enabled =false;
			if (!SummonMesh2.renderer.enabled) SummonMesh2.renderer.enabled = true;
			_animation1.animationLoop = 0;
			_animation2.animationLoop = 1;
		}
	}
	
	/// <summary>
	/// Same direction split again, selecting the eight-frame attack ranges that follow the walk
	/// ranges, and it records a compass label for the chosen facing in _justAttackedTo.
	/// </summary>
	public virtual void AttackTowards(Vector3 theDirection) {
		int changeTo = 0;
		if (theDirection.x >= 0 && theDirection.y >= 0) {
			if (theDirection.x < theDirection.y * 0.3f) {
				changeTo = 2;
				_justAttackedTo = "S";
				_animation2.walkAnimationStart = 40;
				_animation2.walkAnimationEnd = 48;
				_animation2.changeMaterial(_animation2.atlas2, 1);
			}else {
				if (theDirection.x * 0.3f > theDirection.y) {
					changeTo = 1;
					_justAttackedTo = "W";
					_animation1.walkAnimationStart = 56;
					_animation1.walkAnimationEnd = 64;
					_animation1.changeMaterial(_animation1.atlas1, -1);
				}else {
					changeTo = 2;
					_justAttackedTo = "SW";
					_animation2.walkAnimationStart = 16;
					_animation2.walkAnimationEnd = 24;
					_animation2.changeMaterial(_animation2.atlas2, -1);
				}
			}
		}else if (theDirection.x >= 0 && theDirection.y <= 0) {
			if (theDirection.x < theDirection.y * -0.3f) {
				changeTo = 1;
				_justAttackedTo = "N";
				_animation1.walkAnimationStart = 8;
				_animation1.walkAnimationEnd = 16;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}else {
				if (theDirection.x * 0.3f > theDirection.y * -1) {
					changeTo = 1;
					_justAttackedTo = "W";
					_animation1.walkAnimationStart = 56;
					_animation1.walkAnimationEnd = 64;
					_animation1.changeMaterial(_animation1.atlas1, -1);					
				}else {
					changeTo = 1;
					_justAttackedTo = "NW";
					_animation1.walkAnimationStart = 32;
					_animation1.walkAnimationEnd = 40;
					_animation1.changeMaterial(_animation1.atlas1, -1);
				}
			}
		}else if (theDirection.x <= 0 && theDirection.y <= 0) {
			if (theDirection.x * -1 < theDirection.y * -0.3f) {
				changeTo = 1;
				_justAttackedTo = "N";
				_animation1.walkAnimationStart = 8;
				_animation1.walkAnimationEnd = 16;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}else {
				if (theDirection.x * -0.3f > theDirection.y * -1) {
					changeTo = 1;
					_justAttackedTo = "E";
					_animation1.walkAnimationStart = 56;
					_animation1.walkAnimationEnd = 64;
					_animation1.changeMaterial(_animation1.atlas1, 1);
				}else {
					changeTo = 1;
					_justAttackedTo = "NE";
					_animation1.walkAnimationStart = 32;
					_animation1.walkAnimationEnd = 40;
					_animation1.changeMaterial(_animation1.atlas1, 1);
				}
			}
		}else if (theDirection.x <= 0 && theDirection.y >= 0) {
			if (theDirection.x * -1 < theDirection.y * 0.25f) {
				changeTo = 2;
				_justAttackedTo = "S";
				_animation2.walkAnimationStart = 40;
				_animation2.walkAnimationEnd = 48;
				_animation2.changeMaterial(_animation2.atlas2, 1);
			}else {
				if (theDirection.x * -0.3f > theDirection.y) {
					changeTo = 1;
					_justAttackedTo = "E";
					_animation1.walkAnimationStart = 56;
					_animation1.walkAnimationEnd = 64;
					_animation1.changeMaterial(_animation1.atlas1, 1);
				}else {
					changeTo = 2;
					_justAttackedTo = "SE";
					_animation2.walkAnimationStart = 16;
					_animation2.walkAnimationEnd = 24;
					_animation2.changeMaterial(_animation2.atlas2, 1);
				}
			}
		}
		
		if (changeTo == 1) {
			if (!SummonMesh1.renderer.enabled) SummonMesh1.renderer.enabled =true;
			if (SummonMesh2.renderer.enabled) SummonMesh2.renderer.enabled = false;
			_animation1.animationLoop = 1;
			_animation2.animationLoop = 0;
		}else if (changeTo == 2) {
			if (SummonMesh1.renderer.enabled) SummonMesh1.renderer.enabled =false;
			if (!SummonMesh2.renderer.enabled) SummonMesh2.renderer.enabled = true;
			_animation1.animationLoop = 0;
			_animation2.animationLoop = 1;
		}
	}
	
	/// <summary>
	/// Sets the attack pose straight from an orientation string rather than a vector, using the
	/// same frame ranges and labels as AttackTowards; an unknown string changes nothing.
	/// </summary>
	public virtual void LookAttackTowards(string theOrientation) {
		int changeTo = 0;
		if (theOrientation == "N") {
			changeTo = 1;
			_justAttackedTo = "N";
			_animation1.walkAnimationStart = 8;
			_animation1.walkAnimationEnd = 16;
			_animation1.changeMaterial(_animation1.atlas1, 1);
		}else if (theOrientation == "NE") {
			changeTo = 1;
			_justAttackedTo = "NE";
			_animation1.walkAnimationStart = 32;
			_animation1.walkAnimationEnd = 40;
			_animation1.changeMaterial(_animation1.atlas1, 1);
		}else if (theOrientation == "E") {
			changeTo = 1;
			_justAttackedTo = "E";
			_animation1.walkAnimationStart = 56;
			_animation1.walkAnimationEnd = 64;
			_animation1.changeMaterial(_animation1.atlas1, 1);
		}else if (theOrientation == "SE") {
			changeTo = 2;
			_justAttackedTo = "SE";
			_animation2.walkAnimationStart = 16;
			_animation2.walkAnimationEnd = 24;
			_animation2.changeMaterial(_animation2.atlas2, 1);
		}else if (theOrientation == "S") {
			changeTo = 2;
			_justAttackedTo = "S";
			_animation2.walkAnimationStart = 40;
			_animation2.walkAnimationEnd = 48;
			_animation2.changeMaterial(_animation2.atlas2, 1);
		}else if (theOrientation == "SW") {
			changeTo = 2;
			_justAttackedTo = "SW";
			_animation2.walkAnimationStart = 16;
			_animation2.walkAnimationEnd = 24;
			_animation2.changeMaterial(_animation2.atlas2, -1);
		}else if (theOrientation == "W") {
			changeTo = 1;
			_justAttackedTo = "W";
			_animation1.walkAnimationStart = 56;
			_animation1.walkAnimationEnd = 64;
			_animation1.changeMaterial(_animation1.atlas1, -1);					
		}else if (theOrientation == "NW") {
			changeTo = 1;
			_justAttackedTo = "NW";
			_animation1.walkAnimationStart = 32;
			_animation1.walkAnimationEnd = 40;
			_animation1.changeMaterial(_animation1.atlas1, -1);
		}
		
		if (changeTo == 1) {
			if (!SummonMesh1.renderer.enabled) SummonMesh1.renderer.enabled =true;
			if (SummonMesh2.renderer.enabled) SummonMesh2.renderer.enabled = false;
			_animation1.animationLoop = 1;
			_animation2.animationLoop = 0;
		}else if (changeTo == 2) {
			if (SummonMesh1.renderer.enabled) SummonMesh1.renderer.enabled =false;
			if (!SummonMesh2.renderer.enabled) SummonMesh2.renderer.enabled = true;
			_animation1.animationLoop = 0;
			_animation2.animationLoop = 1;
		}
	}
	
	/// <summary>
	/// Advances one frame along the current leg. Example: Speed 2, slow modifier 0.5 and deltaTime
	/// 0.02 move 0.02 units.
	/// </summary>
	public virtual void MoveToNextPosition() {
		
		// The pose is taken from the whole leg (start to end), not from the remaining distance, so
		// it stays steady along the leg.
		Vector3 direction = this._moveTo - _startPosition;
		TurnToDirection (direction);
		transform.position = Vector3.MoveTowards (this.transform.position, _moveTo, Time.deltaTime * Speed * _specialSlowModifier);
		
		// MoveTowards lands exactly on _moveTo on the last step, so this equality ends the leg;
		// the next leg is planned and the pose is freed to change.
		if (transform.position == _moveTo) {
			_startPosition = _moveTo;
			UpdateMovement ();
			_animationChanged = false;
		}
	}
	#endregion
	
	#region protected methods
	/// <summary>
	/// Resets the boss to its spawn setup: orientation "S" at position index 3 heading for index 2,
	/// stage 0 values from State1, both meshes visible, health bars and blood hidden. Start calls
	/// it, and it must run before any facing method because it fetches the animation controllers.
	/// </summary>
	public virtual void SetStartValues() {
		
		_specialSlowModifier = 1;
		_orientation = "S";
		_position = 3;
		_startPosition = this.transform.position;
		_moveToFinal = LevelQuadrants.getFromQuadrant(_orientation, 2);
		_moveTo = LevelQuadrants.getFromQuadrant(_orientation, _position);
		_destPosition = 2;
		_destOrientation = _orientation;
		_hp = State1.HealthPoints;
		_bossState = 0;
		_innerState = 0;
		AttackDelay = State1.AttackDelay;
		AttackDistance = State1.AttackRange;
		// Stage values come from index 0 of each State1 per-stage array.
		Attack = State1.StateAttacks[0];
		Speed = State1.StateSpeeds[0];
		_torpedoesToLaunch= State1.StateTorpedoesQuatities[0];
		_monstersToSpawn = State1.StateMonstersQuantities[0];
		_isDead = false;
		_respawnTimer = 0;
		_animation1 = (animationControl)SummonMesh1.GetComponent(typeof(animationControl));
		_animation2 = (animationControl) SummonMesh2.GetComponent(typeof(animationControl));
		_animation1.walkAnimationStart = 0;
		_animation1.walkAnimationEnd = 8;
		
		_animation2.walkAnimationStart = 0;
		_animation2.walkAnimationEnd = 8;
		
		_animation1.changeMaterial(_animation1.atlas1, 1);
		_animation2.changeMaterial(_animation2.atlas2, 1);
		
		_animation1.animationLoop = 1;
		_animation2.animationLoop = 1;
		
		if (!SummonMesh1.renderer.enabled) SummonMesh1.renderer.enabled = true;
		if (!SummonMesh2.renderer.enabled) SummonMesh2.renderer.enabled = true;
		
		// Each mesh's x scale is set equal to its y scale.
		Vector3 meshScale = SummonMesh1.transform.localScale;
		meshScale.x = meshScale.y;
		SummonMesh1.transform.localScale = meshScale;
		meshScale = SummonMesh2.transform.localScale;
		meshScale.x = meshScale.y;
		SummonMesh2.transform.localScale = meshScale;
		
		// The red bar is placed at half the mesh height and at x -1.8 in local space; the green
		// bar takes the red bar's world position and sits 0.2 lower in z.
		float value = SummonMesh1.transform.localScale.y / 2;
		Vector3 barPosition = RedBar.transform.localPosition;
		barPosition.y = value;
		RedBar.transform.localPosition = barPosition;
		value = -1.8f;
		barPosition = RedBar.transform.localPosition;
		barPosition.x = value;
		RedBar.transform.localPosition = barPosition;
		
		GreenBar.position = RedBar.transform.position;
		value = GreenBar.position.z - 0.2f;
		Vector3 greenPosition = GreenBar.position;
		greenPosition.z = value;
		GreenBar.position = greenPosition;
		
		if (RedBar.activeInHierarchy) RedBar.SetActive(false);
		if (GreenBar.gameObject.activeInHierarchy) GreenBar.gameObject.SetActive(false);
		
		BloodFloor.SetActive(false);
		BloodParticles.SetActive(false);
		_justSpawned = true;
		_wasDead = false;
	}
	
	/// <summary>
	/// Reloads the stage values for _bossState; every State1 per-stage array must hold at least
	/// StateDamagePercentages.Length entries or this indexing throws.
	/// </summary>
	public virtual void UpdateValues() {
		Attack = State1.StateAttacks[this._bossState];
		Speed = State1.StateSpeeds[this._bossState];
		_torpedoesToLaunch = State1.StateTorpedoesQuatities[this._bossState];
		_monstersToSpawn = State1.StateMonstersQuantities[this._bossState];
	}
	
	public virtual void SetThirdValues() {
	}

	
	/// <summary>
	/// Random.Range(0, 8) returns an int from 0 to 7, mapped to the eight compass points. A roll
	/// equal to the current orientation is moved one step clockwise, so the result differs from
	/// _orientation whenever that is one of the eight. Example: at "S" a roll of 4 gives "SW".
	/// </summary>
	public virtual string RandomNewOrientation() {
		int newOrientation = UnityEngine.Random.Range (0, 8);
		string orientationX = "N";
		if (newOrientation == 0) {
			orientationX = "N";
			if (this._orientation == "N") orientationX = "NE";
		}else if (newOrientation == 1) {
			orientationX = "NE";
			if (this._orientation == "NE") orientationX = "E";
		}else if (newOrientation == 2) {
			orientationX = "E";
			if (this._orientation == "E") orientationX = "SE";
		}else if (newOrientation == 3) {
			orientationX = "SE";
			if (this._orientation == "SE") orientationX = "S";
		}else if (newOrientation == 4) {
			orientationX = "S";
			if (this._orientation == "S") orientationX = "SW";
		}else if (newOrientation == 5) {
			orientationX = "SW";
			if (this._orientation == "SW") orientationX = "W";
		}else if (newOrientation == 6) {
			orientationX = "W";
			if (this._orientation == "W") orientationX = "NW";
		}else if (newOrientation == 7) {
			orientationX = "NW";
			if (this._orientation == "NW") orientationX = "N";
		}
		
		return orientationX;
	}
	
	/// <summary>
	/// Only the four cardinal points are stepped clockwise; any other orientation gives null.
	/// </summary>
	public virtual string ClockWiseNextCardinalPoint () {
		string newOrientation = null;
		
		if (this._orientation == "N") {
			newOrientation = "E";
		}else if (this._orientation == "E") {
			newOrientation = "S";
		}else if (this._orientation == "S") {
			newOrientation = "W";
		}else if (this._orientation == "W") {
			newOrientation = "N";
		}
		
		return newOrientation;
	}
	
	/// <summary>
	/// Random.Range(0, 2) yields 0 or 1, choosing the counter-clockwise or clockwise neighbour; an
	/// unknown orientation gives null.
	/// </summary>
	public virtual string RandomNextOrientation (string theOrientation) {
		int left_right = UnityEngine.Random.Range (0, 2);
		bool isLeft;
		string orientationX = null;
		if (left_right == 0) {
			isLeft = true;
		}else{
			isLeft = false;
		}
		
		if (theOrientation == "N") {
			if (isLeft) orientationX = "NW"; else orientationX = "NE";
		}else if (theOrientation == "NE") {
			if (isLeft) orientationX = "N"; else orientationX = "E";
		}else if (theOrientation == "E") {
			if (isLeft) orientationX = "NE"; else orientationX = "SE";
		}else if (theOrientation == "SE") {
			if (isLeft) orientationX = "E"; else orientationX = "S";
		}else if (theOrientation == "S") {
			if (isLeft) orientationX = "SE"; else orientationX = "SW";
		}else if (theOrientation == "SW") {
			if (isLeft) orientationX = "S"; else orientationX = "W";
		}else if (theOrientation == "W") {
			if (isLeft) orientationX = "SW"; else orientationX = "NW";
		}else if (theOrientation == "NW") {
			if (isLeft) orientationX = "W"; else orientationX = "N";
		}
		
		return orientationX;
	}
	
	/// <summary>
	/// Deterministic neighbour: isLeft steps counter-clockwise ("E" to "NE"), otherwise clockwise
	/// ("E" to "SE"); an unknown orientation gives null.
	/// </summary>
	public virtual string NextOrientation (string theOrientation, bool isLeft) {
		string orientationX = null;
		if (theOrientation == "N") {
			if (isLeft) orientationX = "NW"; else orientationX = "NE";
		}else if (theOrientation == "NE") {
			if (isLeft) orientationX = "N"; else orientationX = "E";
		}else if (theOrientation == "E") {
			if (isLeft) orientationX = "NE"; else orientationX = "SE";
		}else if (theOrientation == "SE") {
			if (isLeft) orientationX = "E"; else orientationX = "S";
		}else if (theOrientation == "S") {
			if (isLeft) orientationX = "SE"; else orientationX = "SW";
		}else if (theOrientation == "SW") {
			if (isLeft) orientationX = "S"; else orientationX = "W";
		}else if (theOrientation == "W") {
			if (isLeft) orientationX = "SW"; else orientationX = "NW";
		}else if (theOrientation == "NW") {
			if (isLeft) orientationX = "W"; else orientationX = "N";
		}
		
		return orientationX;
	}
	
	/// <summary>
	/// Picks the death frame range on mesh 1 or 2 from _orientation and sets animationLoop 3 on the
	/// mesh shown; Behaviour1 calls it every frame of the death sequence.
	/// </summary>
	public virtual void DieAnimation() {
		// this just death animation
		int changeTo =0;
		if (_orientation == "N") {
			changeTo = 1;
			_animation1.dieAnimationStart = 16;
			_animation1.dieAnimationEnd = 24;
			_animation1.changeMaterial(_animation1.atlas1, 1);
		}else if (_orientation == "NE") {
			changeTo = 1;
			_animation1.dieAnimationStart = 40;
			_animation1.dieAnimationEnd = 48;
			_animation1.changeMaterial(_animation1.atlas1, 1);
		}else if (_orientation == "E") {
			changeTo = 2;
			_animation2.dieAnimationStart = 0;
			_animation2.dieAnimationEnd = 8;
			_animation2.changeMaterial(_animation2.atlas2, 1);
		}else if (_orientation == "SE") {
			changeTo = 2;
			_animation2.dieAnimationStart = 24;
			_animation2.dieAnimationEnd = 32;
			_animation2.changeMaterial(_animation2.atlas2, 1);
		}else if (_orientation == "S") {
			changeTo = 2;
			_animation2.dieAnimationStart = 48;
			_animation2.dieAnimationEnd = 56;
			_animation2.changeMaterial(_animation2.atlas2, 1);
		}else if (_orientation == "SW") {
			changeTo = 2;
			_animation2.dieAnimationStart = 24;
			_animation2.dieAnimationEnd = 32;
			_animation2.changeMaterial(_animation2.atlas2, -1);
		}else if (_orientation == "W") {
			changeTo = 2;
			_animation2.dieAnimationStart = 0;
			_animation2.dieAnimationEnd = 8;
			_animation2.changeMaterial(_animation2.atlas2, -1);
		}else if (_orientation == "NW") {
			changeTo = 1;
			_animation1.dieAnimationStart = 40;
			_animation1.dieAnimationEnd = 48;
			_animation1.changeMaterial(_animation1.atlas1, -1);
		}
		
		if (changeTo == 1) {
			if (!SummonMesh1.renderer.enabled) SummonMesh1.renderer.enabled =true;
			if (SummonMesh2.renderer.enabled) SummonMesh2.renderer.enabled = false;
			_animation1.animationLoop = 3;
			_animation2.animationLoop = 0;
		}else if (changeTo == 2) {
			if (SummonMesh1.renderer.enabled) SummonMesh1.renderer.enabled =false;
			if (!SummonMesh2.renderer.enabled) SummonMesh2.renderer.enabled = true;
			_animation1.animationLoop = 0;
			_animation2.animationLoop = 3;
		}
	}
	#endregion
	
	/// <summary>
	/// Runs every half second from Behaviour1. It snaps the boss to the nearest quadrant and takes
	/// its orientation and position index from there.
	/// </summary>
	public virtual void UpdateQuadrant() {

		Vector3 quadrant = LevelQuadrants.getClosestQuadrant (this.transform.position);
		
		string orientation = LevelQuadrants.getOrientation(quadrant);
		// While surfaced, the MonsterPosition entry is moved: dropped under the old key, then
		// added under the new one. While _isDead only the field changes, since the boss is kept
		// out of the registry then.
		if (orientation != _orientation) {
			if (!_isDead){
				MonsterPosition.DropRawMonster(this.gameObject, this._orientation, this._position);
				_orientation = orientation;
				MonsterPosition.AddRawMonster(this.gameObject, this._orientation, this._position);
			}else _orientation = orientation;
		}
		
		
		// Same re-registration for the position index.
		int position = LevelQuadrants.getPosition(quadrant);
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(position, this.transform.position)) {
			if (!_isDead){
				MonsterPosition.DropRawMonster(this.gameObject, this._orientation, this._position);
				_position = position;
				MonsterPosition.AddRawMonster(this.gameObject, this._orientation, this._position);
			}else _position = position;
		}
		// Only a surfaced boss looks for something to attack; a hit switches Behaviour1 to state
		// 5.
		if (!_isDead) FindObjectsToAttack();
	}
	
	/// <summary>
	/// Ignored once HP is 0 or less. Example: damage 10 with light multiplier 1.5 deals 15, and an
	/// HP of 100 becomes (int)(100 - 15) = 85.
	/// </summary>
	public virtual void SetDamage(float damage) {
		if (_lightMultiplier > 0) damage *= _lightMultiplier;
		if (_hp > 0) {
			_hp = (int)(_hp - damage);
			_animation1.changeColor(2);
			_animation2.changeColor(2);
			// Holding _colorTimer above zero starts the hit-flash countdown in Update.
			_colorTimer = Time.deltaTime;
			MakeBloodEffect();
			
			// Example: HealthPoints 1000 and stage percentage 0.25 give a limit of 250; hits of
			// 100, 100 and 100 bring the counter to 300, and the boss goes to state 2 to hide.
			_damageCounter = (int)(_damageCounter + damage);
			int damageToChange = (int)(State1.HealthPoints * State1.StateDamagePercentages[_bossState]);
			if (_damageCounter > State1.HealthPoints * State1.StateDamagePercentages[_bossState]) {
				_isAttacking = false;
				_innerState = 2;
			}
			
			// At zero HP the boss is marked dead with _innerState 2, which Behaviour1 reads as the
			// death sequence, and it is removed from MonsterPosition.
			if (_hp <= 0) {
				_isDead = true;
				_isAttacking = false;
				_innerState = 2;
				MonsterPosition.DropRawMonster(this.gameObject, this._orientation, this._position);
				
				if (GreenBar.gameObject.activeInHierarchy) GreenBar.gameObject.SetActive(false);
			}else {
				changeSizeBarHP();
			}
		}
	}
	
	/// <summary>
	/// Green bar x scale is half the HP fraction. Example: 600 of 1000 HP gives 0.3; HP of 0 or
	/// less is drawn as if it were 10. The first hit shows both bars.
	/// </summary>
	public virtual void changeSizeBarHP() {
		float hpBonus = 0;
		float newHpValue = this._hp;
		float newTotalHp;
		if (!(newHpValue > 0)) newHpValue = 10;
		newTotalHp = State1.HealthPoints;
		hpBonus = newHpValue / newTotalHp * 0.5f;	
		
		if (!RedBar.activeInHierarchy) {
			RedBar.SetActive(true);
			GreenBar.gameObject.SetActive(true);
		}
		GreenBar.localScale = new Vector3(hpBonus, 1, 0.5f);	
	}
	
	
	/// <summary>
	/// Takes the closest object in the boss's own orientation from ObjectsInLevel; if it lies
	/// within AttackDistance it becomes the target and its contact point is stored for
	/// AttackTarget.
	/// </summary>
	public virtual void FindObjectsToAttack() {
		GameObject objectToAttack = ObjectsInLevel.GetRawClosestObjectFrom(this.transform.position, this._orientation);
		float distanceFromObject = ObjectsInLevel.GetDistanceFromObject(this.transform.position, objectToAttack, this._orientation);
		if (distanceFromObject <= AttackDistance) {
			SetTargetToAttack(objectToAttack);
			_attackedCollider = ObjectsInLevel.GetPositionFromObject(objectToAttack, _orientation);
		}
	}

	/*
	 *	Launch the raw castle as target 
	 */
	public virtual void TargetTheCastle() {
		// Targets the castle with no range check; AttackTarget strikes it only once in range or
		// once _startAttacking is set.
		GameObject objectToAttack = ObjectsInLevel.GetCastle();
		SetTargetToAttack(objectToAttack);
		this._attackedCollider = ObjectsInLevel.GetPositionFromObject(objectToAttack, this._orientation);
	}
	
	/// <summary>
	/// A valid target switches Behaviour1 to state 5; null, ThornsOfNature targets and calls while
	/// _isDead are ignored.
	/// </summary>
	public virtual void SetTargetToAttack (GameObject targetObject) {
		if (!_isDead && targetObject != null && !(bool)targetObject.GetComponent(typeof(ThornsOfNature))) {
			_monsterTarget = targetObject;
			_innerState = 5;
		}
	}
	
	/// <summary>
	/// Reports the boss's death to ManageLevel: one monster fewer, game ended and won.
	/// </summary>
	public virtual void MonsterDying() {
		ManageLevel.monstersInLevel--;
		ManageLevel.isGameEnded = true;
		ManageLevel.isGameWon = true;
	}
	
	/// <summary>
	/// Called every frame at a stop. Every 0.5 s it fires one torpedo at position index 2 of the
	/// current orientation, with a random moveFromCenter flag. Once the count is reached, the next
	/// call resets it and returns true. Example: 3 torpedoes leave at about 0.5, 1.0 and 1.5 s;
	/// with a count of 0 it returns true at once.
	/// </summary>
	public virtual bool LaunchTorpedoes () {
		bool torpedoesLaunched = false;
		LookAttackTowards(this._orientation);
		if (_torpedoesLaunched < _torpedoesToLaunch) {
			_torpedoTimer += Time.deltaTime;
			if (_torpedoTimer > 0.5f) {
				_torpedoTimer = 0;
				_torpedoesLaunched++;
				
				bool isLeft;
				int leftOrRight = UnityEngine.Random.Range(0, 2);
				if (leftOrRight == 0) isLeft = false; else isLeft = true;
				SpawnMonstersInLocation(State1.Torpedoes, this._orientation, 2, isLeft);
			}
		}else {
			_torpedoesLaunched = 0;
			torpedoesLaunched = true;
		}
		
		return torpedoesLaunched;
	}
	
	/// <summary>
	/// Spawns one monster every AttackDelay seconds at position index 3 of a random orientation
	/// other than the boss's own, alternating the two monster prefabs; the call after the last
	/// spawn resets the count and returns true.
	/// </summary>
	public virtual bool SpawnTheMonsters() {
		_spawnTimer += Time.deltaTime;
		LookAttackTowards(this._orientation);
		bool spawned = false;
		
		if (_monstersSpawned < _monstersToSpawn) {
			if (_spawnTimer > AttackDelay) {
				_monstersSpawned++;
				_lastSpawned = !_lastSpawned;
				int _selectMonster;
				if (_lastSpawned) _selectMonster = 0; else _selectMonster = 1;
				GameObject monsterToSpawn = State1.Monsters[_selectMonster];
				_spawnTimer = 0;
				string direction = RandomNewOrientation();
				SpawnMonstersInLocation(monsterToSpawn, direction, 3, false);
			}
		}else if (_monstersSpawned == _monstersToSpawn) {
			_monstersSpawned = 0;
			spawned = true;
		}
		
		return spawned;
	}
	
	/// <summary>
	/// Instantiates a prefab at the quadrant point, gives its monsterControl the position and
	/// origin, and registers it in MonsterPosition. The prefab must carry monsterControl and a
	/// FadeColors in its children. moveFromCenter selects monsterState 4, otherwise 1.
	/// </summary>
	public virtual GameObject SpawnMonstersInLocation (GameObject monsterToSpawn, string theQuadrant, int theSetPosition, bool moveFromCenter) {
		GameObject monster = null;
		Vector3 theMovement = LevelQuadrants.getFromQuadrant(theQuadrant, theSetPosition);
		monster = (GameObject)Instantiate(monsterToSpawn, theMovement, monsterToSpawn.transform.rotation);
		((monsterControl)monster.GetComponent(typeof(monsterControl))).monsterData.setPosition(theSetPosition);
		((monsterControl)monster.GetComponent(typeof(monsterControl))).monsterData.setOrigin(theQuadrant);
		((monsterControl)monster.GetComponent(typeof(monsterControl))).ForcePositionUpdate();
		((FadeColors)monster.GetComponentInChildren(typeof(FadeColors))).ChangeTime(1);
		
		if (moveFromCenter) {
			((monsterControl)monster.GetComponent(typeof(monsterControl))).monsterData.monsterState = 4;
		}else {
			((monsterControl)monster.GetComponent(typeof(monsterControl))).monsterData.monsterState = 1;
		}
		
		MonsterPosition.AddRawMonster(monster, theQuadrant, theSetPosition);
		
		return monster;
	}
	
	/// <summary>
	/// Restarts the splash, hides both meshes and shows the underwater object; it finishes at once
	/// and always returns true.
	/// </summary>
	public virtual bool HideInWaterAnimation () {
		bool isReadyToProcess = false;
		if (SplashEffect.activeInHierarchy) SplashEffect.SetActive(false);
		SplashEffect.SetActive(true);
		
		if (SummonMesh1.gameObject.activeInHierarchy) SummonMesh1.gameObject.SetActive(false);
		if (SummonMesh2.gameObject.activeInHierarchy) SummonMesh2.gameObject.SetActive(false);
		if (!UnderWaterObject.activeInHierarchy) UnderWaterObject.SetActive(true);
		
		isReadyToProcess = true;
		return isReadyToProcess;
	}
	
	/// <summary>
	/// Reverse of HideInWaterAnimation: restarts the splash, shows both meshes and hides the
	/// underwater object; always returns true.
	/// </summary>
	public virtual bool LeaveWaterAnimation () {
		bool isReadyToProcess = false;
		if (SplashEffect.activeInHierarchy) SplashEffect.SetActive(false);
		SplashEffect.SetActive(true);
		
		if (!SummonMesh1.gameObject.activeInHierarchy) SummonMesh1.gameObject.SetActive(true);
		if (!SummonMesh2.gameObject.activeInHierarchy) SummonMesh2.gameObject.SetActive(true);
		if (UnderWaterObject.activeInHierarchy) UnderWaterObject.SetActive(false);
		
		isReadyToProcess = true;
		return isReadyToProcess;
	}
	
	/// <summary>
	/// Per-frame state machine. The surfaced branch runs state 0 at any time, but states 1 to 5
	/// only while GUIControl.currentState is 1. The _isDead branch handles the underwater spawn
	/// cycle (0 and 1) and the real death (2).
	/// </summary>
	public virtual void Behaviour1() {
		if (!_isDead) {
			if (_innerState == 0) {
				if (_spawnGruntTimer > 0) {
					_spawnGruntTimer += Time.deltaTime;
					if (_spawnGruntTimer > SpawnGruntDelay) {
						AudioSource.PlayClipAtPoint(SpawnGrunt, this.transform.position);
						_spawnGruntTimer = 0;
					}
				}
				_lastInnerState = 0;
				// First approach: walk to the first stop with the shield down, then play the
				// summon grunt once and fire torpedoes.
				if (transform.position != _moveToFinal) {
					DropShield();
					MoveToNextPosition();
				}else {
					if (_useSpawnNoise) {
						AudioSource.PlayClipAtPoint(SummonGrunt, this.transform.position);
						_useSpawnNoise = false;
					}
					// After the first wave the boss is treated as standing at index 2, begins
					// attacking, and patrols toward a random new orientation in state 1.
					if (LaunchTorpedoes()) {
						_position = 2;
						_startAttacking = true;
						_destOrientation = RandomNewOrientation();
						_moveToFinal = LevelQuadrants.getFromQuadrant(_destOrientation, _destPosition);
						_innerState = 1;
						_lastInnerState = 1;
						_animationChanged = false;
						_useSpawnNoise = true;
					}
				}
			}
			if (GUIControl.currentState == 1) {
				_updateTimer += Time.deltaTime;
				if (_updateTimer > 0.5f) {
					_updateTimer = 0;
					UpdateQuadrant();
				}
				// Patrol: walk to the stop, fire a torpedo wave, then pick another random
				// orientation at the same destination index.
				if (_innerState == 1) {
					_lastInnerState = 1;
					if (transform.position != _moveToFinal) MoveToNextPosition();
					else {
						if (_useSpawnNoise) {
							AudioSource.PlayClipAtPoint(SummonGrunt, this.transform.position);
							_useSpawnNoise = false;
						}
						if (LaunchTorpedoes()) {
							_destOrientation = RandomNewOrientation();
							_moveToFinal = LevelQuadrants.getFromQuadrant(_destOrientation, _destPosition);
							_innerState = 1;
							_lastInnerState = 1;
							_animationChanged = false;
							_useSpawnNoise = true;
						}
					}
				}else if (_innerState == 2) {
					// make the logic to hide the monster
					MonsterPosition.DropRawMonster(this.gameObject, this._orientation, this._position);
					// Hiding marks the boss _isDead with _innerState 0, which starts the
					// underwater spawn cycle in the other branch.
					if (HideInWaterAnimation()) {
						_isDead = true;
						_innerState = 0;
					}
				}else if (_innerState == 3) {
					// Resurfacing shows the boss again and resumes the patrol.
					MonsterPosition.DropRawMonster(this.gameObject, this._orientation, this._position);
					if (LeaveWaterAnimation()) _innerState = 1;
				}else if (_innerState == 4) {
					
				} else if (_innerState == 5) {
					// The attack continues until AttackTarget sets _attackFinished; this is
					// checked once per second, then the state saved in _lastInnerState resumes.
					DropShield();
					_attackAnimationTimer += Time.deltaTime;
					AttackTarget();
					if (_attackAnimationTimer > 1) {
						if (_attackFinished) { _innerState = this._lastInnerState; _attackFinished = false; }
						_attackAnimationTimer = 0;
					}
				}
			}
		}else {
			this._updateTimer += Time.deltaTime;
			if (this._updateTimer > 0.5f) {
				this._updateTimer = 0;
				UpdateQuadrant();
			}
			// Dropped from MonsterPosition every frame, so a hidden or dying boss is never
			// targeted as a monster.
			MonsterPosition.DropRawMonster(this.gameObject, this._orientation, this._position);
			
			// After each finished spawn wave the stage goes up and the circling direction flips,
			// so successive waves circle the other way.
			if (_innerState == 0) {
				if (SpawnTheMonsters()) {
					_bossState++;
					// Example: with three percentages, stage 2 plus one gives 3, which is clamped
					// back to 2.
					if (_bossState >= State1.StateDamagePercentages.Length) _bossState = State1.StateDamagePercentages.Length - 1;
					
					_leftOrRight = !_leftOrRight;
					_destOrientation = NextOrientation(this._orientation, this._leftOrRight);
					_moveToFinal = LevelQuadrants.getFromQuadrant(_destOrientation, _destPosition);
					_innerState = 1;
					UpdateValues();
				}
			}else if (_innerState == 1) {
				// Underwater circling: on each arrival the boss resurfaces if
				// ManageLevel.monstersInLevel is 1 or less, otherwise it heads one more step round
				// the ring.
				if (transform.position != _moveToFinal) MoveToNextPosition();
				else if (ManageLevel.monstersInLevel <= 1){
					_isDead = false;
					_innerState = 3;
				}else {
					_destOrientation = NextOrientation(this._orientation, this._leftOrRight);
					_moveToFinal = LevelQuadrants.getFromQuadrant(_destOrientation, _destPosition);
				}
			}else if (_innerState == 2) {
				// Death sequence: one death grunt, the die frames and floor blood each frame, then
				// MonsterDying once more than 3 s have passed.
				if (!_deathGruntUsed) {
					AudioSource.PlayClipAtPoint(DeathGrunt, this.transform.position);
					_deathGruntUsed = true;
				}
				DieAnimation();
				DropFloorBlood();
				this._deadTimer += Time.deltaTime;
				if (_deadTimer > 3) MonsterDying();
			}	
		}
	}
	
	/// <summary>
	/// Starts a timed effect; Update drops the particle effect after newTime seconds, and 0 means
	/// no limit.
	/// </summary>
	public virtual void SetMonsterEffectTime (float newTime) {
		this._effectMaxTime = newTime;
		this._effectTimer = 0;
	}
	
	/// <summary>
	/// Any earlier effect is destroyed first, so at most one is attached. The new one is placed 0.2
	/// lower in z and parented to the boss so it follows it.
	/// </summary>
	public virtual void AddParticleEffect (GameObject newParticle) {
		if (_particleEffect != null) Destroy(_particleEffect);
		
		if (newParticle != null){
			_particleEffect = (GameObject)Instantiate(newParticle, this.transform.position, newParticle.transform.rotation);
			float value = _particleEffect.transform.position.z - 0.2f;
			Vector3 effectPosition = _particleEffect.transform.position;
			effectPosition.z = value;
			_particleEffect.transform.position = effectPosition;
			_particleEffect.transform.parent = this.transform;
		}
	}
	
	/// <summary>
	/// Also sets _effectMaxTime to 0, which stops Update from timing an effect.
	/// </summary>
	public virtual void DropParticleEffect() {
		if (_particleEffect != null) {
			Destroy(_particleEffect);
			_particleEffect = null;
		}
		_effectMaxTime = 0;
	}
	
	/// <summary>
	/// Every RandomGruntEach seconds one roll is made. Random.Range(0, 100) with int arguments
	/// gives 0 to 99, so the chance ranges from 0.00 to 0.99. Example: a RandomGruntChance of 0.25
	/// plays the grunt on rolls 0 to 24, 25 times in 100.
	/// </summary>
	public virtual void DoRandomGrunt() {
		_randomGruntTimer += Time.deltaTime;
		
		if (_randomGruntTimer > RandomGruntEach) {
			
			_randomGruntTimer = 0;
			float chance;
			chance = UnityEngine.Random.Range(0, 100);
			chance /= 100;
			if (chance < RandomGruntChance) {
				AudioSource.PlayClipAtPoint(RandomGrunt, this.transform.position);
			}
		}
		
	}
	#region start and update
	public virtual void Start() {
		// The mesh scale is kept before SetStartValues changes its x to match y.
		_startSize = SummonMesh1.transform.localScale;
		SetStartValues ();
	}

	public virtual void Update() {
		// Frozen instances and GUIControl.currentState 2 skip the whole frame, timers included.
		if (!_bossActive) return;
		if (GUIControl.currentState == 2) return;
		
		// to change the monster back to it's normal color
		if (_colorTimer > 0) {
			_colorTimer += Time.deltaTime;
			if (_colorTimer > 0.3f) {
				_animation1.changeColor(1);
				_animation2.changeColor(1);
			}
		}

		// _canAttack stays true until AttackTarget uses it and resets _currentTime.
		_currentTime += Time.deltaTime;
		if (_currentTime > AttackDelay) _canAttack = true;
		
		// An _effectMaxTime of 0 means the current particle effect is not timed.
		if (_effectMaxTime != 0) {
			_effectTimer += Time.deltaTime;
			
			if (_effectTimer > _effectMaxTime) {
				DropParticleEffect();
			}
		}
		
		// Timers and sounds run before the state machine, so Behaviour1 sees this frame's
		// _canAttack.
		DoRandomGrunt();
		Behaviour1 ();
	}
	#endregion
	
	public virtual void Main() { }
}
