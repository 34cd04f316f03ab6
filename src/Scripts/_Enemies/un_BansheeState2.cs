/*
 * Runs a boss fight as a per-frame state machine. Update does nothing while the boss is
 * deactivated or the in-game editor is open; otherwise it plays random grunts and dispatches to
 * Behaviour1, 2 or 3 by _bossState. changeSizeBarHP receives each new hit-point value, scales the
 * health bar, moves _bossState from 1 to 2 to 3 as health falls past 65% and 35%, and marks the
 * boss dead at zero. Inside a stage, _innerState alternates spell casting (ManageSpells, by
 * stage-specific intervals) with timed walks between N and its neighbours at ring position 2.
 * Stage 3 adds monster waves and a dark shield, and handles death by fading in a white screen and
 * spawning ThirdBanshee.
 */
using UnityEngine;


public class BansheeState2 :MonoBehaviour{
	
	/// <summary>
	/// Monsters spawned so far in the current wave. SpawnControl compares it with _setToSpawn and
	/// zeroes it when the wave ends; the stage-3 shield in ManageSpells also zeroes it.
	/// </summary>
	int _spawnCounter = 0;
	bool _usingShield;
	int _darkMissileToSpawn;
	float _darkMissileCounter = 0;
	/// <summary>
	/// Latch between health stages. It is set the first time stage 2 is entered and cleared when
	/// stage 3 is entered, so each stage's reset block in changeSizeBarHP runs once; the stage-3
	/// block runs only if the stage-2 block ran before it.
	/// </summary>
	bool _justChangedState;
	/// <summary>
	/// Multiplier on Speed in MoveToNextPosition. SetStartValues sets it to 1 and SetSpecialSlow
	/// replaces it; a value of 0 stops the walk.
	/// </summary>
	float _specialSlowModifier;
	

	//Stats
	public int HealthPoints;
	public float Speed;
	
	//Deny spell
	public GameObject DenySpell;
	/// <summary>
	/// The digit after each EverySeconds field is the health stage (_bossState) whose ManageSpells
	/// branch uses that interval. The dark missile fields follow the same rule through
	/// ManageDarkMissiles.
	/// </summary>
	public float DenySpellEverySeconds1;//1
	public float DenySpellEverySeconds2;//2
	public float DenySpellEverySeconds3;//3
	public float DenySpellDuration;
	
	//Lightning sphere
	public GameObject LightningSphereObject;
	public float LightningSphereEverySeconds1;//1
	public float LightningSphereEverySeconds2;//2
	public float LightningSphereEverySeconds3;//3

	//Dark missiles
	public GameObject DarkMissileObject;
	/// <summary>
	/// Inclusive bounds. The burst size is rolled with the int form of Random.Range(MinMissiles,
	/// MaxMissiles + 1), which excludes its upper argument.
	/// </summary>
	public int MinMissiles;
	public int MaxMissiles;
	public float DarkMissileEverySeconds1;//1
	public float DarkMissileEverySeconds2;//2
	public float DarkMissileEverySeconds3;//3
	/// <summary>
	/// Must be non-empty, because CastDarkMissiles indexes it with Random.Range(0, Length).
	/// </summary>
	public string[] DarkMissileOrientations;
		
	//Sand Wall
	public GameObject SandWallObject;
	/// <summary>
	/// Together with SandWallDuration this sets the wall's lifetime. Each wall is destroyed after
	/// SandWallDuration + 2 × TimeForWallsToAppear + 1 seconds.
	/// </summary>
	public float TimeForWallsToAppear;
	public float SandWallDuration;
	public float SandWallEverySeconds2;
	public float SandWallEverySeconds3;
	
	//Monster spawning
	public GameObject MonsterToSpawn;
	/// <summary>
	/// Must be non-empty. SpawnControl picks one entry at random for each monster and spawns the
	/// monster at ring position 3.
	/// </summary>
	public string[] MonsterOrientations;
	/// <summary>
	/// Bounds for the delay before a wave. Both ends are reachable because SetSpawnTime uses the
	/// float form of Random.Range.
	/// </summary>
	public float MinTimeBetweenWaves;
	public float MaxTimeBetweenWaves;
	/// <summary>
	/// Inclusive bounds on wave size, rolled in SetSpawnValues with MaxMonsters + 1 for the same
	/// reason as the missile bounds.
	/// </summary>
	public int MinMonsters;
	public int MaxMonsters;
	
	//Dark Shield
	public float DarkShieldEverySeconds3;
	
	//Frost Nova
	public GameObject FrostNovaObject;
	public float FrostNovaEverySeconds3;
	
	
	
	//Movement
	public float MoveEvery;

	//Monster Spawning
	float _nextSpawnTime;
	/// <summary>
	/// Seconds since the current wave began. It is compared against _secondToSpawn, which grows by
	/// 2 after each spawn.
	/// </summary>
	float _monsterSpawnTimer;
	
	//Money drop
	public GameObject GoldObject;
	public int GoldDrop;

	//Health bar
	public GameObject RedBar;
	public Transform GreenBar;
	
	//Sounds
	public AudioClip SpawnGrunt;
	public float SpawnGruntDelay;
	float _spawnGruntTimer = 0.01f;

	public AudioClip RandomGrunt;
	/// <summary>
	/// Probability from 0 to 1. DoRandomGrunt compares it with a whole-percent roll from 0.00 to
	/// 0.99, so a value of 1 or more always plays the grunt and 0 never does.
	/// </summary>
	public float RandomGruntChance;
	float _randomGruntTimer;
	public float RandomGruntEach;

	public AudioClip DenySpellGrunt;
	public AudioClip LightningSpellGrunt;
	public AudioClip DarkMissileGrunt;
	public AudioClip SandWallGrunt;
	public AudioClip DarkShieldGrunt;
	bool _deathGruntUsed;
	public AudioClip MakeSpawnGrunt;


	public AudioClip DeathGrunt;


	//Custom stats control
	int _hp;
	/// <summary>
	/// Current quadrant, as a compass name and a ring position. UpdateQuadrant refreshes them from
	/// the transform every half second, and they key this object's entry in MonsterPosition.
	/// </summary>
	string _orientation;
	int _position;
	/// <summary>
	/// Quadrant the current walk ends at. UpdateMovement steps toward it one neighbouring quadrant
	/// at a time.
	/// </summary>
	string _destOrientation;
	int _destPosition;

	BansheeState2Animation _animationController;
	bool _animationChanged;
	/// <summary>
	/// Set from outside through SetIdleState. States 0 and 4 wait for it to become true, and the
	/// casting methods clear it.
	/// </summary>
	bool _isIdling;
	
	
	Vector3 _startPosition;
	Vector3 _moveTo;
	/// <summary>
	/// _moveTo is the next waypoint and _moveToFinal is the world position of the destination
	/// quadrant. The boss walks from waypoint to waypoint until its position equals _moveToFinal.
	/// </summary>
	Vector3 _moveToFinal;
	
	float _currentTime;
	
	/// <summary>
	/// Behaviour1 state 0 fades this object's alpha down and destroys it before the boss starts
	/// acting.
	/// </summary>
	public void SetBlackScreen( GameObject newScreen ){
		_theBlackScreen = newScreen;
	}
	
	/// <summary>
	/// Makes Update return at once from then on, which freezes timers, movement and spells; nothing
	/// in this class sets _bossActive back to true.
	/// </summary>
	public void DontMove(){
		_bossActive = false;
	}
	
	public void SetSpecialSlow( float newSlowValue ){
		_specialSlowModifier = newSlowValue;
	}
	
	public void SetIdleState( bool newValue ){
		_isIdling = newValue;
	}
	
	//ATTACK
	bool _isDead;
	bool _isAttacking;
	bool _startAttacking;
	float _attackAnimationTimer;
	bool _attackFinished;
	string _justAttackedTo = string.Empty;
	int _lastPosition;
	string _lastOrientation;
	
	/// <summary>
	/// Only marks the attack as done. State 5 in Behaviour1 and Behaviour2 calls it every frame, so
	/// the boss returns to _lastInnerState once more than one second of attack time has passed.
	/// </summary>
	public void AttackTarget(  ){
		_attackFinished = true;
		
	}
	
	public void SetPosition( int newPosition ){
		_position = newPosition;
	}
	
	public void SetOrientation( string newOrientation ){
		_orientation = newOrientation;
	}
	
	//MOVE
	public void UpdateMovement(){
		
		if ( _orientation != _destOrientation ){
			
			string orientationLeft = GetCloseOrientation( _orientation , true );
			string orientationRight = GetCloseOrientation( _orientation , false );
			
			Vector3 moveToLeft = LevelQuadrants.getFromQuadrant( orientationLeft , _position);
			Vector3 moveToRight = LevelQuadrants.getFromQuadrant( orientationRight , _position );
			
			float distanceLeft = Vector3.Distance( moveToLeft, _moveToFinal );
			float distanceRight = Vector3.Distance( moveToRight, _moveToFinal );
			
			// Of the two compass neighbours at the current ring position, the one whose world
			// point lies nearer _moveToFinal wins; a tie goes to the left neighbour.
			if ( distanceLeft > distanceRight ){
				_moveTo = moveToRight;
			} else {
				_moveTo = moveToLeft;	
			}
		} else if( _position != _destPosition ){
			// Ring position changes by one per waypoint. For example, going from position 3 to a
			// destination of 1 passes through 2.
			if ( _position > _destPosition ){
				_moveTo = LevelQuadrants.getFromQuadrant( _orientation , _position - 1 );
			} else {
				_moveTo = LevelQuadrants.getFromQuadrant( _orientation , _position + 1 );	
			}
		} else if ( _isDead ){
			_moveTo = _moveToFinal;
		} 
	}
	
	/// <summary>
	/// Returns a fixed offset for the current orientation, 30 units along one axis for N, E, S and
	/// W, always with z = -2. An orientation outside the eight yields the zero vector.
	/// </summary>
	public Vector3 GoOutOfReachFromQuadrant(  ){
		Vector3 away = new Vector3();
		if ( _orientation == "N" ){
			away = new Vector3( 0 , 30 ,  -2 );
		} else if ( _orientation == "NE" ){
			away = new Vector3( 23 , 23 ,  -2 );
		} else if ( _orientation == "E" ){
			away = new Vector3( 30 , 0 ,  -2 );
		} else if ( _orientation == "SE" ) {
			away = new Vector3( 23 , -23 ,  -2 );
		} else if ( _orientation == "S" ){
			away = new Vector3( 0 , -30 ,  -2 );
		} else if ( _orientation == "SW" ){
			away = new Vector3( -23 , -23 ,  -2 );
		} else if ( _orientation == "W" ){
			away = new Vector3( -30 , 0 ,  -2 );
		} else if ( _orientation == "NW" ){
			away = new Vector3( -23 , 30 ,  -2 );
		} 
		return away;
	}
	
	/// <summary>
	/// Returns the counterclockwise neighbour when isLeft is true (N→NW) and the clockwise one
	/// otherwise (N→NE). Any name outside the eight yields "N".
	/// </summary>
	public string GetCloseOrientation( string theOrientation, bool isLeft ){
		string targetOrientation = (  theOrientation == "N"  ? (
		isLeft ? "NW" : "NE" ) : ( theOrientation == "NE" ? (
		isLeft ? "N" : "E" ) : ( theOrientation == "E" ? (
		isLeft ? "NE" : "SE" ) : ( theOrientation == "SE" ? (
		isLeft ? "E" : "S" ) : ( theOrientation == "S" ? (
		isLeft ? "SE" : "SW" ) : ( theOrientation == "SW" ? (
		isLeft ? "S" : "W" ) : ( theOrientation == "W" ? (
		isLeft ? "SW" : "NW" ) : ( theOrientation == "NW" ? (
		isLeft ? "W" : "N" ) : ( "N"
		)))))))));
		return targetOrientation;
	}
	
	public void TurnToOrientation( string theOrientation ){
		
		if ( !_animationChanged ){
			_animationChanged = true;
		}
		
	}
	
	public void IdleToDirection( Vector3 theDirection ){
		
		if ( !_animationChanged ){
			_animationChanged = true;
		}
		
	}
	
	public void AttackTowards( string theOrientation ){
		
		if ( !_animationChanged ){
			_animationChanged = true;
		}
		
	}
	
	/// <summary>
	/// Advances toward _moveTo by Speed × _specialSlowModifier units per second.
	/// Vector3.MoveTowards never overshoots, so arrival can be detected by equality.
	/// </summary>
	public void MoveToNextPosition(  ){
		
		TurnToOrientation( _orientation );
		
		transform.position = Vector3.MoveTowards( transform.position , _moveTo , Time.deltaTime * Speed * _specialSlowModifier );
		
		// When a new walk starts, _moveTo still holds the waypoint already reached, so this test
		// passes at once and UpdateMovement picks up the new destination. _orientation and
		// _position change only in UpdateQuadrant every half second, so the same waypoint can be
		// recomputed until that refresh happens.
		if ( transform.position == _moveTo ){
			_startPosition = _moveTo;
			
			UpdateMovement();
			
			
			_animationChanged = false;
		}
		
	}
	
	
	/// <summary>
	/// Needs _healthConnection, so Start assigns it before calling this. Sets the boss logically at
	/// N ring 1 heading for N ring 2, restores full health and starts stage 1 at _innerState 0.
	/// </summary>
	public void SetStartValues(  ){
		_specialSlowModifier = 1;
		_orientation = "N";
		_position = 1;
		
		_startPosition = transform.position;
		_moveToFinal = LevelQuadrants.getFromQuadrant( "N" , 2 );
		_moveTo = LevelQuadrants.getFromQuadrant( "N" , 2 );
		_destPosition = 2;
		_destOrientation = "N";
		_hp = HealthPoints;
		
		_healthConnection.SetHealth( HealthPoints );
		_healthConnection.SetBackConnection( 2 );
		_innerState = 0;

		// Size of the first dark missile burst. CastDarkMissiles rerolls it after each completed
		// burst.
		_darkMissileToSpawn = Random.Range( MinMissiles , MaxMissiles + 1);
		
		_bossState = 1;
		
		_isDead = false;
		
		// Places the red bar at local x -1.8 and y 8. The green bar is put on it in world space
		// with z 0.2 lower, and both stay hidden until changeSizeBarHP sees less than full health.
		int barY = 8;
		Vector3 barPosition = RedBar.transform.localPosition;
		barPosition.y = barY;
		RedBar.transform.localPosition = barPosition;
		
		float barX = -1.8f;
		barPosition = RedBar.transform.localPosition;
		barPosition.x = barX;
		RedBar.transform.localPosition = barPosition;
		
		GreenBar.position = RedBar.transform.position;
		float setZ = GreenBar.position.z - 0.2f;
		barPosition = GreenBar.position;
		barPosition.z = setZ;
		GreenBar.position = barPosition;
		
		if ( RedBar.activeInHierarchy ){
			RedBar.SetActive( false );
		}
		
		if ( GreenBar.gameObject.activeInHierarchy ){
			GreenBar.gameObject.SetActive( false );
		}
		_justSpawned = true;
		_wasDead = false;
		
		// Writes GoldDrop into the gold object's TextMesh. The object stays hidden until death
		// activates it.
		GoldObject.GetComponentInChildren( typeof( TextMesh ) ).GetComponent<TextMesh>().text = GoldDrop.ToString();
		
		if ( GoldObject.activeInHierarchy ){
			GoldObject.SetActive( false );
		}
	}
	
	/// <summary>
	/// Random.Range(0, 8) yields 0 to 7. A roll that lands on the current orientation moves one
	/// step clockwise, so the result never equals a valid current orientation and the clockwise
	/// neighbour is twice as likely (2 in 8) as the others.
	/// </summary>
	public string RandomNewOrientation(  ){
		int random = Random.Range( 0 , 8);
		string theOrientation = "N";
			
		if ( random == 0 ){
			theOrientation = "N";
			if ( _orientation == theOrientation ){
				theOrientation = "NE";
			}
		} else if ( random == 1 ){
			theOrientation = "NE";
			if ( _orientation == theOrientation ){
				theOrientation = "E";
			}
		} else if ( random == 2 ){
			theOrientation = "E";
			if ( _orientation == theOrientation ){
				theOrientation = "SE";
			}
		} else if ( random == 3 ){
			theOrientation = "SE";
			if ( _orientation == theOrientation ){
				theOrientation = "S";
			}
		} else if ( random == 4 ){
			theOrientation = "S";
			if ( _orientation == theOrientation ){
				theOrientation = "SW";
			}
		} else if ( random == 5 ){
			theOrientation = "SW";
			if ( _orientation == theOrientation ){
				theOrientation = "W";
			}
		} else if ( random == 6 ){
			theOrientation = "W";
			if ( _orientation == theOrientation ){
				theOrientation = "NW";
			}
		} else if ( random == 7 ){
			theOrientation = "NW";
			if ( _orientation == theOrientation ){
				theOrientation = "N";
			}
		}
		return theOrientation;
	}
	
	/// <summary>
	/// Handles only N, E, S and W. A diagonal or any other value returns null.
	/// </summary>
	public string ClockWiseNextCardinalPoint(  ){
		string theNextOrientation = null;
		
		if ( _orientation == "N" ){
			theNextOrientation = "E";
		}  else if ( _orientation == "E" ){
			theNextOrientation = "S";
		}   else if ( _orientation == "S" ){
			theNextOrientation = "W";
		}   else if ( _orientation == "W" ){
			theNextOrientation = "N";
		}
			
		return theNextOrientation;
	}
	
	/// <summary>
	/// Uses the same neighbour table as NextOrientation but picks the side at random. It records
	/// the side in _movingLeft, which GetSpecialOrientationsList reads; an unknown input returns
	/// null.
	/// </summary>
	public string RandomNextOrientation( string theOrientation ){
		int random = Random.Range( 0 , 2);
		bool left = random == 0;
		_movingLeft = left;
		
		string theNextOrientation = null;
			
		if ( theOrientation == "N" ){
			if ( left ){
				theNextOrientation = "NW";	
			} else {
				theNextOrientation = "NE";
			}
		} else if ( theOrientation == "NE" ){
			if ( left ){
				theNextOrientation = "N";
			} else {
				theNextOrientation = "E";
			}
		} else if ( theOrientation == "E" ){
			if ( left ){
				theNextOrientation = "NE";
			} else {
				theNextOrientation = "SE";
			}
		} else if ( theOrientation == "SE" ){
			if ( left ){
				theNextOrientation = "E";
			} else {
				theNextOrientation = "S";
			}
		} else if ( theOrientation == "S" ){
			if ( left ){
				theNextOrientation = "SE";
			} else {
				theNextOrientation = "SW";
			}
		} else if ( theOrientation == "SW" ){
			if ( left ){
				theNextOrientation = "S";
			} else {
				theNextOrientation = "W";
			}
		} else if ( theOrientation == "W" ){
			if ( left ){
				theNextOrientation = "SW";	
			} else {
				theNextOrientation = "NW";
			}
		} else if ( theOrientation == "NW" ){
			if ( left ){
				theNextOrientation = "W";
			} else {
				theNextOrientation = "N";
			}
		}
		return theNextOrientation;
	}
	
	/// <summary>
	/// Gives the same neighbours as GetCloseOrientation, except that an unknown name returns null
	/// rather than "N".
	/// </summary>
	public string NextOrientation( string theOrientation, bool isLeft ){
		string nextOrientation = null;
		
		if ( theOrientation == "N" ){
			if ( isLeft ){
				nextOrientation = "NW";
			} else {
				nextOrientation = "NE";
			}
		} else if ( theOrientation == "NE" ){
			if ( isLeft ){
				nextOrientation = "N";
			} else {
				nextOrientation = "E";
			}
		} else if ( theOrientation == "E" ){
			if ( isLeft ){
				nextOrientation = "NE";
			} else {
				nextOrientation = "SE";
			}
		} else if ( theOrientation == "SE" ){
			if ( isLeft ){
				nextOrientation = "E";
			} else {
				nextOrientation = "S";
			}
		} else if ( theOrientation == "S" ){
			if ( isLeft ){
				nextOrientation = "SE";
			} else {
				nextOrientation = "SW";
			}
		} else if ( theOrientation == "SW" ){
			if ( isLeft ){
				nextOrientation = "S";
			} else {
				nextOrientation = "W";
			}
		} else if ( theOrientation == "W" ){
			if ( isLeft ){
				nextOrientation = "SW";
			} else {
				nextOrientation = "NW";
			}
		} else if ( theOrientation == "NW" ){
			if ( isLeft ){
				nextOrientation = "W";
			} else {
				nextOrientation = "N";
			}
		}
		return nextOrientation;
	}
	
	public void DieAnimation(  ){
		if ( !_animationChanged ){
			_animationChanged = true;
		}
	}
	
	/// <summary>
	/// Snaps the transform to its nearest quadrant. If the orientation or position differs, the
	/// boss is re-registered in MonsterPosition; the drop must come before the field changes
	/// because it is keyed by the old values. Once the boss is dead, only the fields are updated.
	/// </summary>
	public void UpdateQuadrant(  ){
		Vector3 theQuadrant = LevelQuadrants.getClosestQuadrant( transform.position );
	
		string orientationFound = LevelQuadrants.getOrientation( theQuadrant );
		int positionFound = LevelQuadrants.getPosition( theQuadrant );

		if ( orientationFound != _orientation ){
			if ( !_isDead ){
				MonsterPosition.DropRawMonster( gameObject , _orientation , _position);
			
				_orientation = orientationFound;
			
				MonsterPosition.AddRawMonster( gameObject , _orientation , _position);
				_animationChanged = false;
			} else {
				_orientation = orientationFound;
			}
		}
	
		if ( positionFound != _position ){
			
			if ( !_isDead ){
				MonsterPosition.DropRawMonster( gameObject , _orientation , _position);
				
				_position = positionFound;
				
				MonsterPosition.AddRawMonster( gameObject , _orientation , _position);
			} else {
				_position = positionFound;
			}
		}
	}
	
	//HEALTH
	public void changeSizeBarHP( int newHP ){
		
		_hp = newHP;
		
		float newValueOfHealth = _hp;
		
		if ( newValueOfHealth < 0 ){
			newValueOfHealth = 0;
			_hp = 0;
		}
		
		// The shield is brightened on every health update made while _usingShield is set.
		if ( _usingShield ){
			_animationController.MakeShieldBright();
		}
		
		float originalValue = HealthPoints;
		float effectVisually = newValueOfHealth / originalValue;
		float toScale = effectVisually * 0.5f;
		
		// Thresholds are strict, so exactly 65% counts as stage 2 and exactly 35% as stage 3.
		if ( effectVisually > 0.65f ){
			_bossState = 1;
		} else if ( effectVisually > 0.35f ){
			_bossState = 2;
			
			// Runs once, on the first update below 65%. It restarts the inner state machine so
			// Behaviour2 waits for idle, and switches the animation controller to stage 2.
			if ( !_justChangedState ){
				_justChangedState = true;
				_innerState = 0;
				_isIdling = false;
				
				_animationController.ChangeState( 2 );
				_animationController.ChangeAnimation( 8 );
			}
		} else {
			_bossState = 3;
			
			// Runs only if the stage-2 block ran first, so a single update that drops health from
			// above 65% to 35% or less leaves _innerState and the animation unchanged. It also
			// records the kill count that the dark shield counts from.
			if ( _justChangedState ){
				_justChangedState = false;
				_innerState = 0;
				
				_isIdling = false;
				
				_animationController.ChangeState( 3 );
				_animationController.ChangeAnimation( 16 );

				_lastDeadMonsters = GUIControl.DeadCounter;
			}
		}
		
		// The bars appear on the first update below full health (scale under 0.5). They hide again
		// only at exactly full health, where the scale is 0.5.
		if ( RedBar != null && RedBar.activeInHierarchy == false && toScale < 0.5f ){
			RedBar.SetActive( true );
			GreenBar.gameObject.SetActive( true );	
		} else if ( RedBar != null && RedBar.activeInHierarchy == true && toScale == 0.5f ){
			RedBar.SetActive( false );
			GreenBar.gameObject.SetActive( false );
		}
		
		GreenBar.localScale = new Vector3( toScale , 1 , 0.5f );
		
		// Zero health always maps to stage 3, so Behaviour3 handles the death. _wasDead lets this
		// run once, and only with a GoldObject assigned does it show the gold, pay the money and
		// set _isDead.
		if ( newValueOfHealth == 0 && !_wasDead ){
			_innerState = 0;//FINAL STATE
			if ( GoldObject != null && !_wasDead ){
				_wasDead = true;
				if ( !GoldObject.activeInHierarchy ){
					GoldObject.SetActive( true ); 
				}
				MoneyControl.addMoney( GoldDrop );
				_isDead = true;
			}
		}
	}
	
	/// <summary>
	/// Sends the castle through SetTargetToAttack and stores the castle point that ObjectsInLevel
	/// gives for the boss's current orientation.
	/// </summary>
	public void TargetTheCastle(  ){
		GameObject castle = ObjectsInLevel.GetCastle();
		SetTargetToAttack( castle );
		_attackedCollider = ObjectsInLevel.GetPositionFromObject( castle , _orientation );
	}
	
	
	GameObject _monsterTarget;
	Vector3 _attackedCollider;
	
	/// <summary>
	/// Health stage from 1 to 3, chosen by changeSizeBarHP. Update dispatches on it, and
	/// ManageSpells and CastLightningSpell vary their behaviour by it.
	/// </summary>
	int _bossState;
	
	/// <summary>
	/// Step within a stage: 0 waits to start, 1 casts and counts toward the next move, 2 walks, 3
	/// fires a missile burst, 4 waits for idle after a cast, 5 attacks (in stage 3, holds the
	/// shield and wave), and 6 winds up lightning. States 3 and 4 return to _lastInnerState, as
	/// does 5 in stages 1 and 2.
	/// </summary>
	int _innerState;
	int _lastInnerState;
	/// <summary>
	/// Ignored once the boss is dead, for null, or for a target carrying ThornsOfNature; otherwise
	/// the boss switches to attack state 5.
	/// </summary>
	public void SetTargetToAttack( GameObject targetObject ){
		if ( !_isDead && targetObject != null && !( targetObject.GetComponent( typeof( ThornsOfNature ) ) ) ){
			_monsterTarget = targetObject;
			_innerState = 5;
		}
	}
	
	/// <summary>
	/// Called every frame after death. It creates the white screen once at z -9 with alpha 0, then
	/// raises the alpha by deltaTime each frame. On the frame the sum would pass 1, the alpha is
	/// clamped to 1 and ThirdBanshee is spawned and handed the screen and this object; with the
	/// alpha at 1 the fade branch stops, so that spawn happens once.
	/// </summary>
	public void MonsterDying(  ){
		
		if ( WhiteScreenEffect != null && _theWhiteScreen == null ){
			_theWhiteScreen = (GameObject)Instantiate( WhiteScreenEffect , new Vector3( 0, 0, -9) , WhiteScreenEffect.transform.rotation );
			int theAlpha = 0;
			Color tempColor = _theWhiteScreen.renderer.material.color;
				tempColor.a = theAlpha;
			_theWhiteScreen.renderer.material.color = tempColor;
		}
		
		
		if ( _theWhiteScreen != null ){
			if ( _theWhiteScreen.renderer.material.color.a < 1){
				float newA = _theWhiteScreen.renderer.material.color.a + Time.deltaTime;
			
				if ( newA > 1 ){
					newA = 1;
				
					GameObject spawn = (GameObject)Instantiate( ThirdBanshee , ThirdBanshee.transform.position , ThirdBanshee.transform.rotation );
					( (BansheeState3)spawn.GetComponent( typeof( BansheeState3 ) ) ).SetWhiteScreen( _theWhiteScreen );
					
					( (BansheeState3)spawn.GetComponent( typeof( BansheeState3 ) ) ).SetTheOtherBanshee( gameObject );
				}
			
				float theA = newA;
				Color tempColor = _theWhiteScreen.renderer.material.color;
					tempColor.a = theA;
				_theWhiteScreen.renderer.material.color = tempColor;
			}
		}
		
	}
	
	
	
	//BOSS STYLE

	
	public string[] TakeFromStringArray( string[] theArray, int theIndex ){
		string[] returnArray = new string[theArray.Length - 1];
		int counterReference = 0;
		
		for ( int i = 0; i < theArray.Length  ; i++){
			if ( i != theIndex ){
				returnArray[ counterReference ] = theArray[ i ];
				counterReference ++;
			}
		}
		return returnArray;
	}
	
	/// <summary>
	/// Instantiates the prefab at the world point of the given quadrant and writes position and
	/// origin into monsterData before calling ForcePositionUpdate. It then sets the fade time and
	/// monsterState 1 and registers the monster in MonsterPosition. The prefab must carry
	/// monsterControl and a child FadeColors.
	/// </summary>
	public GameObject SpawnMonsterInLocation( GameObject monsterToSpawn, string theOrientation, int thePosition ){
		GameObject spawn = null;
		
		Vector3 thePosition2 = LevelQuadrants.getFromQuadrant( theOrientation , thePosition  );
		spawn = (GameObject)Instantiate( monsterToSpawn , thePosition2 , monsterToSpawn.transform.rotation );
		
		((monsterControl)spawn.GetComponent( typeof( monsterControl ))).monsterData.setPosition( thePosition );
		((monsterControl)spawn.GetComponent( typeof( monsterControl )) ).monsterData.setOrigin( theOrientation );
		((monsterControl)spawn.GetComponent( typeof( monsterControl ))).ForcePositionUpdate();
		
		((FadeColors)spawn.GetComponentInChildren( typeof( FadeColors ) )).ChangeTime( 1 );

		((monsterControl)spawn.GetComponent( typeof( monsterControl ))).monsterData.monsterState = 1;
		
		MonsterPosition.AddRawMonster( spawn , theOrientation , thePosition );
		
		return spawn;
	}
	
	/// <summary>
	/// Works like SpawnMonsterInLocation but places the monster at an explicit world point, while
	/// still registering it under the given quadrant. newDirection 1 sets monsterState 4,
	/// lastRotation 2 and ForceNewMoveTo(false); 2 mirrors that with lastRotation 1 and true; any
	/// other value leaves monsterState at 1.
	/// </summary>
	public GameObject SpawnMonsterInSpecificLocation( GameObject monsterToSpawn, string theOrientation, int thePosition, Vector3 theLocation, int newDirection ){
		GameObject spawn = null;
		
		Vector3 thePosition2 = theLocation;
		spawn = (GameObject)Instantiate( monsterToSpawn , thePosition2 , monsterToSpawn.transform.rotation );
		
		((monsterControl)spawn.GetComponent( typeof( monsterControl ))).monsterData.setPosition( thePosition );
		((monsterControl)spawn.GetComponent( typeof( monsterControl )) ).monsterData.setOrigin( theOrientation );
		((monsterControl)spawn.GetComponent( typeof( monsterControl ))).ForcePositionUpdate();
		
		((FadeColors)spawn.GetComponentInChildren( typeof( FadeColors ) )).ChangeTime( 1 );

		((monsterControl)spawn.GetComponent( typeof( monsterControl ))).monsterData.monsterState = 1;
		
		if ( newDirection == 1 ){
			((monsterControl)spawn.GetComponent( typeof( monsterControl ))).monsterData.monsterState = 4;
			((monsterControl)spawn.GetComponent( typeof( monsterControl ))).monsterData.lastRotation = 2;
			((monsterControl)spawn.GetComponent( typeof( monsterControl ))).ForceNewMoveTo( false );
		} else if ( newDirection == 2 ){
			((monsterControl)spawn.GetComponent( typeof( monsterControl ))).monsterData.monsterState = 4;
			((monsterControl)spawn.GetComponent( typeof( monsterControl ))).monsterData.lastRotation = 1;
			((monsterControl)spawn.GetComponent( typeof( monsterControl ))).ForceNewMoveTo( true );
		}
		
		
		MonsterPosition.AddRawMonster( spawn , theOrientation , thePosition );
	
		
		return spawn;
	}
	
	public void SetSpawnValues(  ){
		_setToSpawn = Random.Range( MinMonsters , MaxMonsters + 1);
	}
	
	public void SetSpawnTime(  ){
		_secondToSpawn = Random.Range( MinTimeBetweenWaves , MaxTimeBetweenWaves);
	}
	int _setToSpawn;
	float _secondToSpawn;
	float _spawnTimer;
	int _lastUsedIndex;
	int _damageCounter;
	float _lightMultiplier;
	BansheeHealthControl _healthConnection;
	
	/// <summary>
	/// Advances the wave timer and spawns at most one monster per call. It returns true on the call
	/// that closes a wave and rolls the next one.
	/// </summary>
	public bool SpawnControl(  ){
		bool finished = false;
		
		_monsterSpawnTimer += Time.deltaTime;
		
		if ( _spawnCounter < _setToSpawn && _monsterSpawnTimer > _secondToSpawn){
			
			int getOrientation = Random.Range( 0 , MonsterOrientations.Length );
			SpawnMonsterInLocation( MonsterToSpawn , MonsterOrientations[getOrientation] , 3);
			_spawnCounter++;
			// Each spawn moves the threshold 2 s later. With _secondToSpawn 4 and a wave of three,
			// monsters appear once the timer passes 4, 6 and 8 s.
			_secondToSpawn += 2;
			
		} else if ( _spawnCounter == _setToSpawn ){
			_monsterSpawnTimer = 0;
			_spawnCounter = 0;
			SetSpawnValues();
			SetSpawnTime();
			finished = true;
		} 
		
		return finished;
	}
	
	public void AutomaticMissileSpawnControl(  ){

		_monsterSpawnTimer += Time.deltaTime;
		
		if ( _spawnCounter < _setToSpawn && _monsterSpawnTimer > _secondToSpawn){
			_spawnCounter++;
			_secondToSpawn += 2;
		} else if ( _spawnCounter >= _setToSpawn ){
			_monsterSpawnTimer = 0;
			_spawnCounter = 0;
			SetSpawnValues();
			SetSpawnTime();
		} 
		
		
	}
	
	float _denyTimer;
	float _lightningSphereTimer;
	float _darkMissileTimer;
	float _sandWallTimer;
	float _darkShieldTimer;
	float _frostNovaTimer;
	float _moveTimer;

	/// <summary>
	/// Returns the five orientations left after removing the current one and its two next
	/// neighbours: counterclockwise ones when _movingLeft is set, clockwise ones otherwise. For
	/// example, E while moving left removes E, NE and N. An orientation outside the eight would try
	/// to write all eight names into the five slots and throw.
	/// </summary>
	public string[] GetSpecialOrientationsList(  ){
		string[] theList = new string[5];
		int listInsertCounter = 0;
		
		if ( _movingLeft ){
			if ( _orientation != "N" && _orientation != "NE" && _orientation != "E" ){
				theList[listInsertCounter] = "N";
				listInsertCounter++;
			}
			
			if ( _orientation != "NE" && _orientation != "E" && _orientation != "SE" ){
				theList[listInsertCounter] = "NE";
				listInsertCounter++;
			}
			
			if ( _orientation != "E" && _orientation != "SE" && _orientation != "S" ){
				theList[listInsertCounter] = "E";
				listInsertCounter++;
			}
			
			if ( _orientation != "SE" && _orientation != "S" && _orientation != "SW" ){
				theList[listInsertCounter] = "SE";
				listInsertCounter++;
			}
			
			if ( _orientation != "S" && _orientation != "SW" && _orientation != "W" ){
				theList[listInsertCounter] = "S";
				listInsertCounter++;
			}
			
			if ( _orientation != "SW" && _orientation != "W" && _orientation != "NW" ){
				theList[listInsertCounter] = "SW";
				listInsertCounter++;
			}
			
			if ( _orientation != "W" && _orientation != "NW" && _orientation != "N" ){
				theList[listInsertCounter] = "W";
				listInsertCounter++;
			}
			
			if ( _orientation != "NW" && _orientation != "N" && _orientation != "NE" ){
				theList[listInsertCounter] = "NW";
				listInsertCounter++;
			}
			
		} else {
			
			if ( _orientation != "N" && _orientation != "NW" && _orientation != "W" ){
				theList[listInsertCounter] = "N";
				listInsertCounter++;
			}
			
			if ( _orientation != "NW" && _orientation != "W" && _orientation != "SW" ){
				theList[listInsertCounter] = "NW";
				listInsertCounter++;
			}
			
			if ( _orientation != "W" && _orientation != "SW" && _orientation != "S" ){
				theList[listInsertCounter] = "W";
				listInsertCounter++;
			}
			
			if ( _orientation != "SW" && _orientation != "S" && _orientation != "SE" ){
				theList[listInsertCounter] = "SW";
				listInsertCounter++;
			}
			
			if ( _orientation != "S" && _orientation != "SE" && _orientation != "E" ){
				theList[listInsertCounter] = "S";
				listInsertCounter++;
			}
			
			if ( _orientation != "SE" && _orientation != "E" && _orientation != "NE" ){
				theList[listInsertCounter] = "SE";
				listInsertCounter++;
			}
			
			if ( _orientation != "E" && _orientation != "NE" && _orientation != "N" ){
				theList[listInsertCounter] = "E";
				listInsertCounter++;
			}
			
			if ( _orientation != "NE" && _orientation != "N" && _orientation != "NW" ){
				theList[listInsertCounter] = "NE";
				listInsertCounter++;
			}
			
		}
		
		return theList;
	}

	public void SpawnAnimation(  ){
		if ( !_animationChanged ){
			_animationChanged = true;
		}
	}
	
	
	public void SummonAnimation( string theOrientation ){
		if ( !_animationChanged ){
			_animationChanged = true;
		}
	}
	
	public void MakeDyingAnimation( string theOrientation ){
		if ( !_animationChanged ){
			_animationChanged = true;
		}
	}
	
	/// <summary>
	/// Spawns the deny spell at the boss with DenySpellDuration, resets only the deny timer, and
	/// enters state 4 to wait for idle. Behaviour1 state 0 overrides that state with 1.
	/// </summary>
	public void CastDeny(  ){
		_animationController.ChangeAnimation( 2 );
		_isIdling = false;
		GameObject spawn = (GameObject)Instantiate( DenySpell , transform.position , transform.rotation );
		( (DenyControl)spawn.GetComponent( typeof( DenyControl ) ) ).TimeToDeny = DenySpellDuration;
		_denyTimer = 0;
		_innerState = 4;//MOVE TO SPECIAL
	}
	
	/// <summary>
	/// The number of spheres grows with the stage. Stage 1 spawns one from the left hand with no
	/// forced direction; stages 2 and 3 spawn one from each hand with directions 1 and 2. Each hand
	/// position is moved one unit lower in z.
	/// </summary>
	public void CastLightningSpell(  ){
		_animationController.ChangeAnimation( 3 );
		_isIdling = false;
		
		Vector3 LightningPosition = new Vector3();
		
		if ( _bossState == 1){
		
			LightningPosition = _animationController.LeftHandLightning.transform.position;
			LightningPosition.z -= 1;
			SpawnMonsterInSpecificLocation( LightningSphereObject , _orientation , _position , LightningPosition , 0 );
			
		_lightningSphereTimer = 0;
		
		} else if ( _bossState == 2 ){
			LightningPosition = _animationController.LeftHandLightning.transform.position;
			LightningPosition.z -= 1;
			SpawnMonsterInSpecificLocation( LightningSphereObject , _orientation , _position , LightningPosition , 1 );
			
			LightningPosition = _animationController.RightHandLightning.transform.position;
			LightningPosition.z -= 1;
			SpawnMonsterInSpecificLocation( LightningSphereObject , _orientation , _position , LightningPosition , 2 );
			
			_lightningSphereTimer = 0;
		} else if ( _bossState == 3 ){
			LightningPosition = _animationController.LeftHandLightning.transform.position;
			LightningPosition.z -= 1;
			SpawnMonsterInSpecificLocation( LightningSphereObject , _orientation , _position , LightningPosition , 1 );
			
			LightningPosition = _animationController.RightHandLightning.transform.position;
			LightningPosition.z -= 1;
			SpawnMonsterInSpecificLocation( LightningSphereObject , _orientation , _position , LightningPosition , 2 );
			
			// Stage 3 adds a third sphere at the boss's own quadrant, then sets its z to -8.
			GameObject spawn = SpawnMonsterInLocation( LightningSphereObject , _orientation , _position );
			
			int moveBackToBear = -8;
			Vector3 backToBear = spawn.transform.position;
				backToBear.z = moveBackToBear;
			spawn.transform.position = backToBear;
			
			_lightningSphereTimer = 0;
		}
	}
	
	int _moveCounter;
	int _movesToAttack;
	bool _movingLeft;
	float _fadeTimer;
	
	public GameObject ThirdBanshee;
	
	public GameObject WhiteScreenEffect;
	GameObject _theWhiteScreen;
	
	/// <summary>
	/// The first missile of a burst needs the timer to pass setTime + 2. After each spawn the timer
	/// is reset to setTime, so later missiles follow every 2 s. With setTime 5, missiles fire past
	/// 7 s and then 2 s apart until the rolled count is reached; a true return means the burst is
	/// over and a new count has been rolled.
	/// </summary>
	public bool CastDarkMissiles( float setTime ){
		bool finished = false;
		
		if ( _darkMissileCounter < _darkMissileToSpawn && _darkMissileTimer > (setTime + 2 ) ){
			string[] theList = DarkMissileOrientations;
			int getOrientation = Random.Range( 0 , theList.Length );
			SpawnMonsterInLocation( DarkMissileObject , theList[getOrientation] , 3);
			_darkMissileCounter += 1;
			_darkMissileTimer = setTime;
		} else if ( _darkMissileCounter >= _darkMissileToSpawn ){
			_darkMissileTimer = 0;
			_darkMissileCounter = 0;
			_darkMissileToSpawn = Random.Range( MinMissiles , MaxMissiles + 1 );
			finished = true;
		} 
		
		return finished;
	}
	
	/// <summary>
	/// Spawns the nova at the fixed world point (-30, 30, -5), resets its timer, and waits in state
	/// 4.
	/// </summary>
	public void CastFrostNova(  ){
		_animationController.ChangeAnimation( 7 );
		_isIdling = false;
		GameObject spawn = (GameObject)Instantiate( FrostNovaObject , new Vector3( -30 , 30 , -5) , FrostNovaObject.transform.rotation );
		_frostNovaTimer = 0;
		_innerState = 4;//MOVE TO SPECIAL
	}
	
	/// <summary>
	/// The wall uses the boss's current _orientation at ring position 1, whatever argument is
	/// passed.
	/// </summary>
	public void SpawnSingleSandWall( string theOrientation ){
		_animationController.ChangeAnimation( 6 );
		_isIdling = false;
		GameObject spawn = (GameObject)Instantiate( SandWallObject , new Vector3( 0 , 0  , 0 ) , SandWallObject.transform.rotation );
		( (MountainControl)spawn.GetComponent( typeof( MountainControl ) ) ).Orientation = _orientation;
		( (MountainControl)spawn.GetComponent( typeof( MountainControl ) ) ).Position = 1;
		( (MountainControl)spawn.GetComponent( typeof( MountainControl ) ) ).OrderMountain();
		( (MountainControl)spawn.GetComponent( typeof( MountainControl ) ) ).AnimateAppear( TimeForWallsToAppear );
		( (MountainControl)spawn.GetComponent( typeof( MountainControl ) ) ).GiveTimeToDissapear( SandWallDuration );
		// The wall destroys itself after its appear animation, its duration, a disappear of equal
		// length and one extra second. For example, a 5 s duration with a 1 s appear gives 8 s.
		spawn.AddComponent( typeof( DestroyAfterTime ) );
		( (DestroyAfterTime)spawn.GetComponent( typeof( DestroyAfterTime ) ) ).SecondsToDestroy = SandWallDuration + ( TimeForWallsToAppear * 2 ) + 1;  
		_sandWallTimer = 0;
		_innerState = 4;//MOVE TO SPECIAL
	}
	
	/// <summary>
	/// Turns the shield on and returns to state 0. Unlike the shield raised in ManageSpells, this
	/// neither enters state 5 nor resets the wave.
	/// </summary>
	public void UseDarkShield(  ){
		_animationController.SetShieldState( true );
		_animationController.ChangeAnimation( 2 );
		_isIdling = false;
		_usingShield = true;
		( (BansheeHealthControl)GetComponent( typeof( BansheeHealthControl ) ) ).SetUsingShield( true );
		_darkShieldTimer = 0;
		_innerState = 0;
	}
	
	//START
	GameObject _theBlackScreen;
	/// <summary>
	/// Looks up the health and animation components before SetStartValues, which uses the health
	/// component, then plays the spawn grunt.
	/// </summary>
	public void Start(  ){
		_healthConnection = (BansheeHealthControl)GetComponent( typeof( BansheeHealthControl ) );
		
		_animationController = (BansheeState2Animation)GetComponent( typeof( BansheeState2Animation ) );
		
		SetStartValues();
		
		AudioSource.PlayClipAtPoint( SpawnGrunt, transform.position );
	}
	
	bool _bossActive = true;
	
	//BossState
	public bool ManageSpells(  ){
		bool spellActivated = false;
		
		if ( _bossState == 1 ){
			_denyTimer += Time.deltaTime;
			_lightningSphereTimer += Time.deltaTime;
			
			if ( _denyTimer > DenySpellEverySeconds1 ){
				
				AudioSource.PlayClipAtPoint( DenySpellGrunt , transform.position );
				CastDeny();
				spellActivated = true;
			} else if ( _lightningSphereTimer > LightningSphereEverySeconds1 ){
				
				AudioSource.PlayClipAtPoint( LightningSpellGrunt , transform.position );
				
				spellActivated = true;
				// Lightning only switches to wind-up state 6. Its timer is reset in
				// CastLightningSpell 0.4 s later.
				_innerState = 6;
			} 
		} else if ( _bossState == 2 ){
			_denyTimer += Time.deltaTime;
			_lightningSphereTimer += Time.deltaTime;
			_sandWallTimer += Time.deltaTime;
			
			if ( _denyTimer > DenySpellEverySeconds2 ){
				
				AudioSource.PlayClipAtPoint( DenySpellGrunt , transform.position );
				CastDeny();
				spellActivated = true;
			} else if ( _lightningSphereTimer > LightningSphereEverySeconds2 ){
				
				AudioSource.PlayClipAtPoint( LightningSpellGrunt , transform.position );
				
				spellActivated = true;
				_innerState = 6;
			} else if ( _sandWallTimer > SandWallEverySeconds2 ){
				
				AudioSource.PlayClipAtPoint( SandWallGrunt , transform.position );
				
				SpawnSingleSandWall( _orientation );
				spellActivated = true;
			}
			
		} else if ( _bossState == 3 ){
			_denyTimer += Time.deltaTime;
			_lightningSphereTimer += Time.deltaTime;
			_sandWallTimer += Time.deltaTime;
			_frostNovaTimer += Time.deltaTime;
			
			// Writes the frost nova timer to the log on every stage-3 call.
			Debug.Log( "Frost Nova from: " +_frostNovaTimer.ToString() + ", out of: " + FrostNovaEverySeconds3.ToString() );
			
			// The shield interval counts only while the boss is unshielded; it was zeroed when the
			// shield went up, so it counts from 0 again after the shield drops.
			if ( !_usingShield ){
				_darkShieldTimer += Time.deltaTime;
			}
			
			if ( _denyTimer > DenySpellEverySeconds3 ){
				AudioSource.PlayClipAtPoint( DenySpellGrunt , transform.position );
				CastDeny();
				spellActivated = true;
			} else if ( _lightningSphereTimer > LightningSphereEverySeconds3 ){
				AudioSource.PlayClipAtPoint( LightningSpellGrunt , transform.position );
				spellActivated = true;
				_innerState = 6;
			} else if ( _sandWallTimer > SandWallEverySeconds3 ){
				AudioSource.PlayClipAtPoint( SandWallGrunt , transform.position );
				SpawnSingleSandWall( _orientation );
				spellActivated = true;
			} else if ( _darkShieldTimer > DarkShieldEverySeconds3 && !_usingShield ){
				_darkShieldTimer = 0;
				AudioSource.PlayClipAtPoint( DarkShieldGrunt , transform.position );
				
				_innerState = 5;
				_usingShield = true;
				( (BansheeHealthControl)GetComponent( typeof( BansheeHealthControl ) ) ).SetUsingShield( true );
				_isIdling = false;
				_spawnCounter = 0;
				
				// Setting the threshold to the current timer makes the first monster of the shield
				// wave spawn on the next SpawnControl call.
				_secondToSpawn = _monsterSpawnTimer;
				
				spellActivated = true;
				
				_animationController.SetShieldState( true );
				_animationController.ChangeAnimation( 6 );
			} else if ( _frostNovaTimer > FrostNovaEverySeconds3 ){
				// The frost nova plays MakeSpawnGrunt rather than a nova-specific clip.
				AudioSource.PlayClipAtPoint( MakeSpawnGrunt , transform.position );
				CastFrostNova();
				spellActivated = true;
			}
		}
		
		return spellActivated;
	}
	
	int _lastDeadMonsters;
	int _deadMonsterCounter;
	/// <summary>
	/// Counts calls on which GUIControl.DeadCounter has risen, not the number of deaths, so several
	/// kills between two calls count once. On the fifth such call the shield drops, the count
	/// resets and the boss returns to state 1.
	/// </summary>
	public bool ManageDarkShieldAndMonsters(  ){
		bool yesNo = false;
		
		if ( GUIControl.DeadCounter > _lastDeadMonsters ){
			_lastDeadMonsters = GUIControl.DeadCounter;
			_deadMonsterCounter++;
		}
		
		if ( _deadMonsterCounter > 4 ){
			
			_usingShield = false;
			( (BansheeHealthControl)GetComponent( typeof( BansheeHealthControl ) ) ).SetUsingShield( false );
			_innerState = 1;
			
			_animationController.SetShieldState( false );
			_animationController.ChangeAnimation( 6 );
			
			_deadMonsterCounter = 0;
			
			yesNo = true;
		}
		
		return yesNo;
	}
	
	/// <summary>
	/// Adds this frame's time to the missile timer and tries to continue the burst with the
	/// interval for the given stage.
	/// </summary>
	public void ManageDarkMissiles( int theState ){
		_darkMissileTimer += Time.deltaTime;
		
		if ( theState == 1 ){
			CastDarkMissiles( DarkMissileEverySeconds1 );
		} else if ( theState == 2 ){
			CastDarkMissiles( DarkMissileEverySeconds2 );
		} else if ( theState == 3 ){
			CastDarkMissiles( DarkMissileEverySeconds3 );
		}
	}

	int _lookingDirection;
	
	
	public void Behaviour1(  ){
		if ( !_isDead ){
			_updateTimer += Time.deltaTime;
			// Quadrant bookkeeping runs every half second rather than every frame.
			if ( _updateTimer > 0.5f ){
				_updateTimer = 0;
				UpdateQuadrant();
			}
			
			if ( _innerState == 0 ){
				// The boss waits for the black screen to fade, at one alpha unit per second, and
				// be destroyed before it reacts to idling.
				if ( _theBlackScreen != null ){
					float theAlpha = _theBlackScreen.renderer.material.color.a;
					theAlpha -= Time.deltaTime;
					if ( theAlpha > 0 ){
						float theAlpha2 = theAlpha;
						Color tempColor = _theBlackScreen.renderer.material.color;
							tempColor.a = theAlpha2;
						_theBlackScreen.renderer.material.color = tempColor;
					} else {
						int alpha = 0;
						
						Color tempColor = _theBlackScreen.renderer.material.color;
							tempColor.a = alpha;
						_theBlackScreen.renderer.material.color = tempColor;
						
						Destroy( _theBlackScreen );
						_theBlackScreen = null;
					}
				} else if ( _isIdling ){
					// The opening deny cast sets state 4, but it is overridden so the boss goes
					// straight to state 1.
					CastDeny();
					_lastInnerState = 1;
					_innerState = 1;
				}
			} else if ( _innerState == 1 ){
				_lastInnerState = 1;
				
				// Move time accrues only on calls where no spell fired, so spells delay the next
				// walk.
				if ( !ManageSpells() ){
					_moveTimer += Time.deltaTime;
				}
				ManageDarkMissiles( 1 );
				
				if ( _moveTimer > MoveEvery ){
					
					// Alternates the boss between N and its neighbours: from N it picks a random
					// side, and from NE or NW it returns to N; any other orientation keeps the
					// previous destination. Look direction 1 accompanies counterclockwise moves
					// (N→NW, NE→N) and 2 accompanies clockwise ones.
					if ( _orientation == "N" ){
						int getSide = Random.Range( 0 , 2 );
						if ( getSide == 0 ){
							_destOrientation = "NW";
							_animationController.MakeLookToDirection( 1 );
						} else {
							_destOrientation = "NE";
							_animationController.MakeLookToDirection( 2 );
						}
					} else if ( _orientation == "NE" ){
						_destOrientation = "N";
						_animationController.MakeLookToDirection( 1 );
					} else if ( _orientation == "NW" ){
						_destOrientation = "N";
						_animationController.MakeLookToDirection( 2 );
					}
					
					
					_innerState = 2;

					_destPosition = 2;
					_moveToFinal = LevelQuadrants.getFromQuadrant( _destOrientation , _destPosition );
				}
			} else if ( _innerState == 2 ){
				
				_lastInnerState = 2;
				
				// When the walk ends, the move timer restarts and the boss faces forward again
				// (direction 0).
				if ( transform.position != _moveToFinal ){
					MoveToNextPosition();
				} else {
					_moveTimer = 0;
					_innerState = 1;
					
					_animationController.MakeLookToDirection( 0 );
				}
			} else if ( _innerState == 3 ){
				_darkMissileTimer += Time.deltaTime;
				
				if ( CastDarkMissiles( DarkMissileEverySeconds1 ) ){
					_innerState = _lastInnerState;
				}
				
			} else if ( _innerState == 4 ){
				if ( _isIdling ){
					_innerState = _lastInnerState;
				}
			} else if ( _innerState == 5 ){
				// Attack time builds up; past one second, a finished attack returns to the
				// previous state.
				_attackAnimationTimer += Time.deltaTime;
				
				AttackTarget();
				
				if ( _attackAnimationTimer > 1f ){
					if ( _attackFinished ){
						_innerState = _lastInnerState;
						_attackFinished = false;
					}
					_attackAnimationTimer = 0;
				}
			} else if ( _innerState == 6 ){
				// A 0.4 s wind-up comes before the spheres are spawned, and the boss then waits in
				// state 4 for idle.
				_attackAnimationTimer += Time.deltaTime;
				if ( _attackAnimationTimer > 0.4f ){
					CastLightningSpell();
					_attackAnimationTimer = 0;
					_innerState = 4;
				}
			}
		}
	}
	
	/// <summary>
	/// Same machine as Behaviour1 with stage-2 missile intervals, except that state 0 only waits
	/// for idle, with no black-screen fade and no opening deny cast.
	/// </summary>
	public void Behaviour2(  ){
		if ( !_isDead ){
			
			_updateTimer += Time.deltaTime;
			if ( _updateTimer > 0.5f ){
				_updateTimer = 0;
				UpdateQuadrant();
			}
			
			if ( _innerState == 0 ){
				if ( _isIdling ){
					_lastInnerState = 1;
					_innerState = 1;
				}
			} else if ( _innerState == 1 ){
				_lastInnerState = 1;
				
				if ( !ManageSpells() ){
					_moveTimer += Time.deltaTime;
				}
				ManageDarkMissiles( 2 );
				
				if ( _moveTimer > MoveEvery ){
					
					if ( _orientation == "N" ){
						int getSide = Random.Range( 0 , 2 );
						if ( getSide == 0 ){
							_destOrientation = "NW";
							_animationController.MakeLookToDirection( 1 );
						} else {
							_destOrientation = "NE";
							_animationController.MakeLookToDirection( 2 );
						}
					} else if ( _orientation == "NE" ){
						_destOrientation = "N";
						_animationController.MakeLookToDirection( 1 );
					} else if ( _orientation == "NW" ){
						_destOrientation = "N";
						_animationController.MakeLookToDirection( 2 );
					}
					
					
					_innerState = 2;

					_destPosition = 2;
					_moveToFinal = LevelQuadrants.getFromQuadrant( _destOrientation , _destPosition );
				}
			} else if ( _innerState == 2 ){
				
				_lastInnerState = 2;
				
				if ( transform.position != _moveToFinal ){
					MoveToNextPosition();
				} else {
					_moveTimer = 0;
					_innerState = 1;
					
					_animationController.MakeLookToDirection( 0 );
				}
			} else if ( _innerState == 3 ){
				_darkMissileTimer += Time.deltaTime;
				
				if ( CastDarkMissiles( DarkMissileEverySeconds2 ) ){
					_innerState = _lastInnerState;
				}
			} else if ( _innerState == 4 ){
				if ( _isIdling ){
					_innerState = _lastInnerState;
				}
			} else if ( _innerState == 5 ){
				_attackAnimationTimer += Time.deltaTime;
				
				AttackTarget();
				
				if ( _attackAnimationTimer > 1f ){
					if ( _attackFinished ){
						_innerState = _lastInnerState;
						_attackFinished = false;
					}
					_attackAnimationTimer = 0;
				}
			} else if ( _innerState == 6 ){
				_attackAnimationTimer += Time.deltaTime;
				if ( _attackAnimationTimer > 0.4f ){
					CastLightningSpell();
					_attackAnimationTimer = 0;
					_innerState = 4;
				}
			}
		}
	}
	
	/// <summary>
	/// Stage 3 runs monster waves through SpawnControl in states 1, 2, 4 and 5 and raises the dark
	/// shield on entry. It also handles death, since zero health always maps to this stage.
	/// </summary>
	public void Behaviour3(  ){
		if ( !_isDead ){
			
			_updateTimer += Time.deltaTime;
			
			if ( _updateTimer > 0.5f ){
				_updateTimer = 0;
				
				UpdateQuadrant();
			
			}
			
			if ( _innerState == 0 ){
				if ( _isIdling ){
					
					// On the first idle in stage 3, the boss shields itself and holds in state 5
					// until ManageDarkShieldAndMonsters drops the shield.
					_usingShield = true;
					( (BansheeHealthControl)GetComponent( typeof( BansheeHealthControl ) ) ).SetUsingShield( true );
					_animationController.SetShieldState( true );
					_animationController.ChangeAnimation( 6 );
					_isIdling = false;
					_lastInnerState = 1;
					_innerState = 5;
					
					SetSpawnValues();
					_spawnTimer = _secondToSpawn;
				}
			} else if ( _innerState == 1 ){
				_lastInnerState = 1;
				
				SpawnControl();
				
				if ( !ManageSpells() ){
					_moveTimer += Time.deltaTime;
				}
				ManageDarkMissiles( 3 );
				
				if ( _moveTimer > MoveEvery ){
					
					if ( _orientation == "N" ){
						int getSide = Random.Range( 0 , 2 );
						if ( getSide == 0 ){
							_destOrientation = "NW";
							_animationController.MakeLookToDirection( 1 );
						} else {
							_destOrientation = "NE";
							_animationController.MakeLookToDirection( 2 );
						}
					} else if ( _orientation == "NE" ){
						_destOrientation = "N";
						_animationController.MakeLookToDirection( 1 );
					} else if ( _orientation == "NW" ){
						_destOrientation = "N";
						_animationController.MakeLookToDirection( 2 );
					}
					
					
					_innerState = 2;

					_destPosition = 2;
					_moveToFinal = LevelQuadrants.getFromQuadrant( _destOrientation , _destPosition );
				}
			} else if ( _innerState == 2 ){
				SpawnControl();
				
				_lastInnerState = 2;
				
				if ( transform.position != _moveToFinal ){
					MoveToNextPosition();
				} else {
					_moveTimer = 0;
					_innerState = 1;
					
					_animationController.MakeLookToDirection( 0 );
				}
			} else if ( _innerState == 3 ){
				_darkMissileTimer += Time.deltaTime;
				
				if ( CastDarkMissiles( DarkMissileEverySeconds3 ) ){
					
					_innerState = _lastInnerState;
				}
				
			} else if ( _innerState == 4 ){
				SpawnControl();
				
				if ( _isIdling ){
					_innerState = _lastInnerState;
				}
			} else if ( _innerState == 5 ){
				SpawnControl();
				
				// Recording 5 means that a deny or lightning cast fired from here returns to the
				// shielded state afterwards.
				_lastInnerState = 5;
				
				ManageSpells();
				
				ManageDarkShieldAndMonsters();
			} else if ( _innerState == 6 ){
				_attackAnimationTimer += Time.deltaTime;
				if ( _attackAnimationTimer > 0.4f ){
					CastLightningSpell();
					_attackAnimationTimer = 0;
					_innerState = 4;
				}
			} 
			
		} else {
			// While the boss is dead it is dropped from MonsterPosition every frame. The death
			// grunt plays once, and after 3 s MonsterDying runs on each frame.
			if ( _innerState == 0 ){
				MonsterPosition.DropRawMonster( gameObject , _orientation , _position);
				
				if ( !_deathGruntUsed ){
					AudioSource.PlayClipAtPoint( DeathGrunt, transform.position );
					_deathGruntUsed = true;
				}
				
				_deadTimer += Time.deltaTime;
				
				if ( _deadTimer > 3f ){
					MonsterDying();
				}
			} 
		}
		
	}
	
	/// <summary>
	/// Every RandomGruntEach seconds it rolls a whole number from 0 to 99 and divides it by 100.
	/// With RandomGruntChance 0.25, rolls 0 to 24 play the grunt, which is a 25% chance.
	/// </summary>
	public void DoRandomGrunt(  ){
		_randomGruntTimer += Time.deltaTime;
		
		if ( _randomGruntTimer > RandomGruntEach ){
			_randomGruntTimer = 0;
			
			float gruntChance = Random.Range( 0 , 100 );
			gruntChance /= 100f;
			
			if ( gruntChance < RandomGruntChance ){
				AudioSource.PlayClipAtPoint( RandomGrunt, transform.position );
			}
		}
	}
	
	
	float _updateTimer;
	float _deadTimer;
	bool _justSpawned;
	float _deadAnimationTimer;
	bool _wasDead;

	bool _canAttack;
	
	/// <summary>
	/// Runs DoRandomGrunt and the behaviour for the current stage once per frame, unless the boss
	/// has been stopped through DontMove or the game is in its in-game editor state.
	/// </summary>
	public void Update(  ){
		
		if ( !_bossActive ){
			return;
		}
		
		if ( GUIControl.currentState == (int)STATES.STATE_INGAME_EDITOR ){
			return;
		}
		
		DoRandomGrunt();
		
		if ( _bossState == 1 ){
			Behaviour1();
		} else if ( _bossState == 2 ){
			Behaviour2();
		} else if ( _bossState == 3  ){
			Behaviour3();
		}
	}
}
