/*
 * Runs a three-phase boss fight: Update picks Behaviour1, Behaviour2 or Behaviour3 from
 * _bossState, and each one steps its own _innerState machine once per frame. changeSizeBarHP turns
 * the health fraction into the phase (above 0.65 is phase 1, above 0.35 is phase 2, above zero is
 * phase 3, otherwise dead) and runs one-time entry work. Phase 1 fades in, drops meteors, then
 * spawns hand and head objects with their own HP that receive this GameObject. Phase 2 swaps the
 * hand references to wing meshes and fires beams. Phase 3 casts missiles and infernos, then plays
 * the death fade. Start must run first, since it fetches the components every behaviour uses.
 */
using System;
using UnityEngine;

[Serializable]
public class BansheeState3 : MonoBehaviour
{
	/// <summary>
	/// Full health. SetStartValues copies it into _hp, and changeSizeBarHP divides the current
	/// health by it to get the fraction that picks both the head frames and the phase.
	/// </summary>
	public int HealthPoints;
	public GameObject MeteoritaObject;
	public int MeteoritaDamage;
	/// <summary>
	/// Total meteors in the phase 1 opening, counting the final one. With 4, three land on random
	/// sectors and the fourth has no target and ends the barrage. It must be at least 1, or
	/// SpawnMeteorita never reports the last meteor and phase 1 stays in inner state 1.
	/// </summary>
	public int MeteoritaQuantity;
	public GameObject HandsAttackSpell;
	public int HandsHP;
	public int HandsDamage;
	public float HandsTimeToHeal;
	/// <summary>
	/// Seconds between hand attacks; ManageHandAttacks compares its accumulated timer against this.
	/// </summary>
	public float HandsAttackEverySeconds;
	/// <summary>
	/// Seconds that inner state 3 of phase 1 keeps the mask open before both hands come back.
	/// </summary>
	public float MaskVulnerableDuration;
	public GameObject DarkEnergyBeam;
	public int DarkEnergyBeamDamage;
	/// <summary>
	/// The Min/Max pairs feed the float Random.Range in ManageWingHeadAttacks and Behaviour2 to
	/// roll the next beam interval for each wing and for the head.
	/// </summary>
	public float MinWestWingTime;
	public float MaxWestWingTime;
	public float MinEastWingTime;
	public float MaxEastWingTime;
	public float MinHeadTime;
	public float MaxHeadTime;
	public int WingsHP;
	public GameObject DarkMissileObject;
	/// <summary>
	/// One entry is picked at random for each dark missile, so the array must hold at least one
	/// entry once phase 3 starts casting.
	/// </summary>
	public string[] DarkMissileOrientations;
	public int DarkMissileAttack;
	/// <summary>
	/// MinMissiles and MaxMissiles form an inclusive range because the integer Random.Range calls
	/// add 1 to the maximum. With 2 and 4, a batch has 2, 3 or 4 missiles.
	/// </summary>
	public int MinMissiles;
	public int MaxMissiles;
	public float MinMissilesSpawnTime;
	public float MaxMissilesSpawnTime;
	public GameObject DarkInfernoSpawn;
	/// <summary>
	/// Each non-empty entry gets one inferno at ring 3 every DarkInfernoEverySeconds. Null or empty
	/// entries are skipped.
	/// </summary>
	public string[] DarkInfernoOrientations;
	public float DarkInfernoEverySeconds;
	public GameObject BansheeExtremities;
	public GameObject BansheeHead;
	public GameObject BansheeLeftHandDestructionEffects;
	public GameObject BansheeRightHandDestructionEffects;
	public GameObject BansheeLeftArmDestructionEffects;
	public GameObject BansheeRightArmDestructionEffects;
	public GameObject BansheeLeftWingDestructionEffects;
	public GameObject BansheeRightWingDestructionEffects;
	public GameObject BansheeHeadDestructionEffects;
	public GameObject BansheeCoreDestructionEffects1;
	public GameObject BansheeCoreDestructionEffects2;
	public GameObject BansheeCoreDestructionEffects3;
	public GameObject GhostEventContainer;
	
	private float _nextSpawnTime;
	private int _spawnCounter;
	private float _specialSlowModifier;
	
	public AudioClip SpawnGrunt;
	public float SpawnGruntDelay;
	public AudioClip DarkBeamGrunt;
	public AudioClip DarkInfernoGrunt;
	public AudioClip MeteorGrunt;
	public AudioClip AttackGrunt;
	public AudioClip DeathGrunt;
	private float _spawnGruntTimer;
	private float _randomGruntTimer;
	/// <summary>
	/// Makes the death grunt play only on the first frame of the dying step.
	/// </summary>
	private bool _deathGruntUsed;
	
	/// <summary>
	/// Current health, clamped at zero by changeSizeBarHP.
	/// </summary>
	private int _hp;
	/// <summary>
	/// Compass sector as one of "N", "NE", "E", "SE", "S", "SW", "W", "NW", paired with _position
	/// as the ring index used by LevelQuadrants.
	/// </summary>
	private string _orientation;
	private int _position;
	private string _destOrientation;
	private int _destPosition;
	private BansheeState3Animation _animationController;
	/// <summary>
	/// A latch that the turn, idle, attack and die methods raise and UpdateQuadrant clears whenever
	/// the sector changes.
	/// </summary>
	private bool _animationChanged;
	/// <summary>
	/// Set from outside through SetIdleState. Phase 1 only drops meteors and starts hand attacks
	/// while it is true, and ManageHandAttacks clears it.
	/// </summary>
	private bool _isIdling;
	private Vector3 _startPosition;
	private Vector3 _moveTo;
	private Vector3 _moveToFinal;
	private float _currentTime;
	private bool _isDead;
	private bool _isAttacking;
	private bool _startAttacking;
	private float _attackAnimationTimer;
	private bool _attackFinished;
	private string _justAttackedTo;
	private int _lastPosition;
	private string _lastOrientation;
	private float _updateTimer;
	private float _deadTimer;
	private bool _justSpawned;
	private float _deadAnimationTimer;
	private bool _wasDead;
	private bool _canAttack;
	private GameObject _monsterTarget;
	private Vector3 _attackedCollider;
	/// <summary>
	/// Current phase, 1 to 3. Update dispatches on it, and changeSizeBarHP rewrites it on each
	/// health change.
	/// </summary>
	private int _bossState;
	/// <summary>
	/// Step inside the current phase. The same numbers mean different things in each Behaviour
	/// method, and in phase 3 they are reused for the death sequence once _isDead is set.
	/// </summary>
	private int _innerState;
	/// <summary>
	/// The step that phase 1 returns to after a hand attack (inner state 5) has fired its spell.
	/// </summary>
	private int _lastInnerState;
	private float _monsterSpawnTimer;
	private bool _bossActive;
	private float _fadeTimer;
	private int _moveCounter;
	/// <summary>
	/// Direction chosen by RandomNextOrientation. GetSpecialOrientationsList reads it to decide
	/// which sectors to leave out.
	/// </summary>
	private bool _movingLeft;
	private int _movesToAttack;
	private int _setToSpawn;
	/// <summary>
	/// Delay in seconds that Behaviour3 passes to CastDarkMissiles. It is re-rolled at the end of
	/// every missile batch.
	/// </summary>
	private float _secondToSpawn;
	private float _spawnTimer;
	private int _lastUsedIndex;
	private int _damageCounter;
	private float _lightMultiplier;
	private BansheeHealthControl _healthConnection;
	private float _darkMissileTimer;
	/// <summary>
	/// A float counter compared against the integer _darkMissileToSpawn, which is the size of the
	/// current missile batch.
	/// </summary>
	private float _darkMissileCounter;
	private int _darkMissileToSpawn;
	private float _moveTimer;
	private bool _usingShield;
	/// <summary>
	/// A latch for phase transitions. The first phase 2 health update sets it and resets the inner
	/// state; the phase 3 teardown runs only while it is true and clears it, so that teardown needs
	/// phase 2 to have been entered first.
	/// </summary>
	private bool _justChangedState;
	private int _lookingDirection;
	private int _lastDeadMonsters;
	private int _deadMonsterCounter;
	private GameObject _whiteScreen;
	private float _whiteScreenWaitTimer;
	private GameObject _theOtherBanshee;
	private int _meteoritaCounter;
	private float _meteoritaTimer;
	/// <summary>
	/// These point to the hand meshes in phase 1. Behaviour2 repoints them to the wing meshes, so
	/// SetHandState and the wings created afterwards act on the wings.
	/// </summary>
	private GameObject _theLeftHand;
	private GameObject _theRightHand;
	/// <summary>
	/// These mark whether each hand (later each wing) still counts as active. ManageHandAttacks and
	/// ManageWingHeadAttacks only use active sides.
	/// </summary>
	private bool _rightHandActive;
	private bool _leftHandActive;
	private float _handAttackTimer;
	/// <summary>
	/// Besides setting the wait before the spell, the value tells which hand fires: 0.5 is left,
	/// 0.51 is right and 0.52 is both. Behaviour1 inner state 5 reads it back by exact comparison
	/// with the same literals.
	/// </summary>
	private float _handAttackDelay;
	private float _handAttackDelayTimer;
	/// <summary>
	/// Counts up while the mask is open in phase 1. CanHandsReactivate reports a wait while it is
	/// above zero.
	/// </summary>
	private float _maskVulnerableTimer;
	private float _westWingTimer;
	private float _eastWingTimer;
	private float _headTimer;
	/// <summary>
	/// Next interval for each beam source. These stay zero until Behaviour2 rolls them on entering
	/// phase 2.
	/// </summary>
	private float _nextWestWingBeam;
	private float _nextEastWingBeam;
	private float _nextHeadBeam;
	private GameObject _theHeadShape;
	private BansheeState3Head _theHeadController;
	private float _darkInfernoTimer;
	private GameObject _PreAudio;
	private GameObject _LevelAudio;
	/// <summary>
	/// Cleared when the intro scream starts. Update then starts the boss music once the scream has
	/// stopped and sets it back.
	/// </summary>
	private bool _firstReplayDone;
	private bool _doDarkInfernoNoise;
	/// <summary>
	/// Shared by all three beam sources, so the beam grunt plays at most once every 3 seconds even
	/// when several beams fire together.
	/// </summary>
	private float _lastDarkBeamUsedTimer;
	
	/// <summary>
	/// Sets the defaults that must hold before Start: the intro runs once because _justSpawned is
	/// true. _firstReplayDone is true so Update does not start the boss music before the scream has
	/// begun.
	/// </summary>
	public BansheeState3()
	{
		_spawnGruntTimer = 0.01f;
		_justAttackedTo = string.Empty;
		_justSpawned = true;
		_bossActive = true;
		_rightHandActive = true;
		_leftHandActive = true;
		_firstReplayDone = true;
		_doDarkInfernoNoise = true;
	}
	
	
	
	/// <summary>
	/// Stores the full-screen object. Behaviour1 fades it out at the start and the death sequence
	/// fades it back in, so it must be set before the first Update.
	/// </summary>
	public void SetWhiteScreen(GameObject theScreen)
	{
		_whiteScreen = theScreen;
	}
	
	/// <summary>
	/// Stores the object that phase 1 destroys while it waits for the white screen.
	/// </summary>
	public void SetTheOtherBanshee(GameObject newValue)
	{
		_theOtherBanshee = newValue;
	}
	
	/// <summary>
	/// In phase 2 the same flags describe the wings, because Behaviour2 reuses them.
	/// </summary>
	public bool IsHandSupposedToBeActive(bool isLeft)
	{
		//This is for when one of the extremities is destroyed
		bool itIsActive;
		itIsActive = default(bool);
		if (isLeft)
		{
			itIsActive = _leftHandActive;
		}
		else
		{
			itIsActive = _rightHandActive;
		}
		
		return itIsActive;
	}
	
	/// <summary>
	/// A third answer exists: 2 means the boss is past phase 1. Inner state 3 starts the mask timer
	/// at 0.1 rather than 0, so the answer is 1 from the very first frame the mask opens. It
	/// returns to 0 when the window closes.
	/// </summary>
	public int CanHandsReactivate()
	{
		//0: they can be placed, 1: they have to wait a bit
		int msg;
		msg = default(int);
		
		if (_bossState != 1)
		{
			msg = 2;
		}
		else
		{
			if (_maskVulnerableTimer > 0)
			{
				msg = 1;
			}
			else
			{
				msg = 0;
			}
		}
		
		return msg;
	}
	
	/// <summary>
	/// An inactive side gets a red emission and an active side gets grey. Both hand references must
	/// be assigned, which SetStartValues and Behaviour2 do.
	/// </summary>
	public void SetHandState(bool isLeft, bool newState)
	{
		//This manages the extremities state, on or off, to control if they kill or not
		
		if (isLeft)
		{
			Debug.Log("left Hand state is now: " + newState.ToString() + ", at: " + Time.time.ToString());
			_leftHandActive = newState;
			
			if (newState == false)
			{
				_theLeftHand.renderer.material.SetColor("_Emission", Color.red);
			}
			else
			{
				_theLeftHand.renderer.material.SetColor("_Emission", Color.grey);
			}
		}
		else
		{
			_rightHandActive = newState;
			
			if (newState == false)
			{
				_theRightHand.renderer.material.SetColor("_Emission", Color.red);
			}
			else
			{
				_theRightHand.renderer.material.SetColor("_Emission", Color.grey);
			}
		}
	}

	/// <summary>
	/// This sets the phase directly, but the next changeSizeBarHP call recomputes it from health.
	/// </summary>
	public void SetBossState(int newState)
	{
		_bossState = newState;
	}
	
	public int GetBansheeState()
	{
		return _bossState;
	}
	
	/// <summary>
	/// After this call, Update returns at once every frame, so no phase logic or timer runs. Only
	/// the constructor sets the flag to true.
	/// </summary>
	public void DontMove()
	{
		_bossActive = false;
	}
	
	public void SetSpecialSlow(float newSlowValue)
	{
		_specialSlowModifier = newSlowValue;
	}

	public void SetIdleState(bool newValue)
	{
		_isIdling = newValue;
	}
	
	/// <summary>
	/// Does nothing after death. The spawned hand spell records this boss's GameObject as its
	/// launcher, faces theOrientation, has a range of 25 and deals HandsDamage.
	/// </summary>
	public void AttackTarget(Vector3 startPosition, GameObject theLauncher, string theOrientation)
	{
		if (_isDead)
		{
			return;
		}
		
		GameObject newAttack = (GameObject)Instantiate(HandsAttackSpell, startPosition, HandsAttackSpell.transform.rotation);
		((monsterProjectile)newAttack.GetComponent(typeof(monsterProjectile))).SetLauncher(gameObject);
		((monsterProjectile)newAttack.GetComponent(typeof(monsterProjectile))).rotateToOrientation(theOrientation);
		((monsterProjectile)newAttack.GetComponent(typeof(monsterProjectile))).originPosition = startPosition;
		((monsterProjectile)newAttack.GetComponent(typeof(monsterProjectile))).distance = 25;
		((monsterProjectile)newAttack.GetComponent(typeof(monsterProjectile))).attackPoints = HandsDamage;
		AudioSource.PlayClipAtPoint(AttackGrunt, transform.position);
	}
	
	public void SetPosition(int newPosition)
	{
		_position = newPosition;
	}
	
	public void SetOrientation(string newOrientation)
	{
		_orientation = newOrientation;
	}
	
	/// <summary>
	/// Picks the next step toward _moveToFinal. The sector is settled first, then the ring, and a
	/// dead boss heads straight to _moveToFinal.
	/// </summary>
	public void UpdateMovement()
	{
		if (_orientation != _destOrientation)
		{
			// Both neighbouring sectors at the current ring are tested, and the one whose point is
			// nearer the final target wins; ties go to the left one. For example, from N with the
			// target eastward, NE is nearer than NW, so the step goes to NE.
			string string1 = GetCloseOrientation(_orientation, true);
			string string2 = GetCloseOrientation(_orientation, false);
			
			Vector3 moveTo1 = LevelQuadrants.getFromQuadrant(string1, _position);
			Vector3 moveTo2 = LevelQuadrants.getFromQuadrant(string2, _position);
			
			float dist1 = Vector3.Distance(moveTo1, _moveToFinal);
			float dist2 = Vector3.Distance(moveTo2, _moveToFinal);
			
			if (dist1 <= dist2)
			{
				_moveTo = moveTo1;
			}
			else
			{
				_moveTo = moveTo2;
			}
		}
		else if (_position != _destPosition)
		{
			// The ring changes by exactly one per call, so going from ring 3 to ring 1 takes two
			// steps.
			if (_position > _destPosition)
			{
				//Close to Origin: c - 1
				_moveTo = LevelQuadrants.getFromQuadrant(_orientation, _position - 1);
			}
			else
			{
				//Far from Origin: c + 1
				_moveTo = LevelQuadrants.getFromQuadrant(_orientation, _position + 1);
			}
		}
		else
		{
			if (_isDead)
			{
				//Head to the center
				_moveTo = _moveToFinal;
			}
		}
	}
	
	/// <summary>
	/// Returns a fixed offset for the current sector: 30 along the axis for the four main sectors,
	/// and 23 on each axis for the diagonals (23√2 ≈ 32.5, about the same reach). Any other
	/// orientation gives the zero vector.
	/// </summary>
	public Vector3 GoOutOfReachFromQuadrant()
	{
		//If alive, this blastFar must move as far as possible from his current position
		Vector3 blastOutVect;
		blastOutVect = default(Vector3);
		
		if (_orientation == "N")
		{
			blastOutVect = new Vector3(0, 30, -2);
		}
		else if (_orientation == "NE")
		{
			blastOutVect = new Vector3(23, 23, -2);
		}
		else if (_orientation == "E")
		{
			blastOutVect = new Vector3(30, 0, -2);
		}
		else if (_orientation == "SE")
		{
			blastOutVect = new Vector3(23, -23, -2);
		}
		else if (_orientation == "S")
		{
			blastOutVect = new Vector3(0, -30, -2);
		}
		else if (_orientation == "SW")
		{
			blastOutVect = new Vector3(-23, -23, -2);
		}
		else if (_orientation == "W")
		{
			blastOutVect = new Vector3(-30, 0, -2);
		}
		else if (_orientation == "NW")
		{
			blastOutVect = new Vector3(-23, 23, -2);
		}
		
		return blastOutVect;
	}
	
	public string GetCloseOrientation(string theOrientation, bool isLeft)
	{
		// Neighbour one sector counterclockwise (isLeft) or clockwise, so N gives NW or NE. An
		// unknown input falls through to "N".
		return theOrientation == "N" ? isLeft ? "NW" : "NE" : theOrientation == "NE" ? isLeft ? "N" : "E" : theOrientation == "E" ? isLeft ? "NE" : "SE" : theOrientation == "SE" ? isLeft ? "E" : "S" : theOrientation == "S" ? isLeft ? "SE" : "SW" : theOrientation == "SW" ? isLeft ? "S" : "W" : theOrientation == "W" ? isLeft ? "SW" : "NW" : theOrientation == "NW" ? isLeft ? "W" : "N" : "N";
	}
	
	/// <summary>
	/// This and the three similar methods only raise _animationChanged. Their arguments do not
	/// change what they do.
	/// </summary>
	public void TurnToOrientation(string theOrientation)
	{
		if (_animationChanged == false)
		{
			_animationChanged = true;
		}
	}
	
	public void IdleToDirection(Vector3 theDirection)
	{
		if (_animationChanged == false)
		{
			_animationChanged = true;
		}
	}
	
	public void AttackTowards(string theOrientation)
	{
		if (_animationChanged == false)
		{
			_animationChanged = true;
		}
	}
	
	/// <summary>
	/// Resets the boss to the first phase, starting at N ring 1 and heading to N ring 2. It needs
	/// _healthConnection and _animationController, which is why Start fetches them before calling
	/// it.
	/// </summary>
	public void SetStartValues()
	{
		//Standard values
		_specialSlowModifier = 1;
		_orientation = "N";
		_position = 1;
		_startPosition = transform.position;
		
		//Pasos y values
		_moveToFinal = LevelQuadrants.getFromQuadrant("N", 2);
		_moveTo = LevelQuadrants.getFromQuadrant("N", 2);
		_destPosition = 2;
		_destOrientation = "N";
		
		_hp = HealthPoints;
		// The health component gets the full value and the number 3 as its back connection.
		_healthConnection.SetHealth(HealthPoints);
		_healthConnection.SetBackConnection(3);
		_innerState = 0;
		_darkMissileToSpawn = UnityEngine.Random.Range(MinMissiles, MaxMissiles + 1);
		
		_bossState = 1;
		_isDead = false;
		_justSpawned = true;
		_wasDead = false;
		
		// The west hand is used as the left hand and the east hand as the right hand throughout
		// phase 1.
		_theLeftHand = _animationController.BansheeDemon3WestHand;
		_theRightHand = _animationController.BansheeDemon3EastHand;
		_maskVulnerableTimer = 0;
		
		// Every destruction effect is switched off so that none shows until a later step turns it
		// on. Each null check allows effects to be left unassigned.
		if (BansheeLeftHandDestructionEffects != null)
		{
			if (BansheeLeftHandDestructionEffects.activeInHierarchy)
			{
				BansheeLeftHandDestructionEffects.SetActive(false);
			}
		}
		if (BansheeRightHandDestructionEffects != null)
		{
			if (BansheeRightHandDestructionEffects.activeInHierarchy)
			{
				BansheeRightHandDestructionEffects.SetActive(false);
			}
		}
		if (BansheeLeftArmDestructionEffects != null)
		{
			if (BansheeLeftArmDestructionEffects.activeInHierarchy)
			{
				BansheeLeftArmDestructionEffects.SetActive(false);
			}
		}
		if (BansheeRightArmDestructionEffects != null)
		{
			if (BansheeRightArmDestructionEffects.activeInHierarchy)
			{
				BansheeRightArmDestructionEffects.SetActive(false);
			}
		}
		if (BansheeLeftWingDestructionEffects != null)
		{
			if (BansheeLeftWingDestructionEffects.activeInHierarchy)
			{
				BansheeLeftWingDestructionEffects.SetActive(false);
			}
		}
		if (BansheeRightWingDestructionEffects != null)
		{
			if (BansheeRightWingDestructionEffects.activeInHierarchy)
			{
				BansheeRightWingDestructionEffects.SetActive(false);
			}
		}
		if (BansheeHeadDestructionEffects != null)
		{
			if (BansheeHeadDestructionEffects.activeInHierarchy)
			{
				BansheeHeadDestructionEffects.SetActive(false);
			}
		}
		if (BansheeCoreDestructionEffects1 != null)
		{
			if (BansheeCoreDestructionEffects1.activeInHierarchy)
			{
				BansheeCoreDestructionEffects1.SetActive(false);
			}
		}
		if (BansheeCoreDestructionEffects2 != null)
		{
			if (BansheeCoreDestructionEffects2.activeInHierarchy)
			{
				BansheeCoreDestructionEffects2.SetActive(false);
			}
		}
		if (BansheeCoreDestructionEffects3 != null)
		{
			if (BansheeCoreDestructionEffects3.activeInHierarchy)
			{
				BansheeCoreDestructionEffects3.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Picks one of eight sectors evenly. If that is the current sector, it moves one step
	/// clockwise, so the result never equals a valid current sector. The sector after the current
	/// one gets two chances in eight. For example, from E, both index 2 and index 3 give SE.
	/// </summary>
	public string RandomNewOrientation()
	{
		int selectedIndex = UnityEngine.Random.Range(0, 8);
		string selectedString = "N";
		
		if (selectedIndex == 0)
		{
			selectedString = "N";
			if (_orientation == "N")
			{
				selectedString = "NE";
			}
		}
		else if (selectedIndex == 1)
		{
			selectedString = "NE";
			if (_orientation == "NE")
			{
				selectedString = "E";
			}
		}
		else if (selectedIndex == 2)
		{
			selectedString = "E";
			if (_orientation == "E")
			{
				selectedString = "SE";
			}
		}
		else if (selectedIndex == 3)
		{
			selectedString = "SE";
			if (_orientation == "SE")
			{
				selectedString = "S";
			}
		}
		else if (selectedIndex == 4)
		{
			selectedString = "S";
			if (_orientation == "S")
			{
				selectedString = "SW";
			}
		}
		else if (selectedIndex == 5)
		{
			selectedString = "SW";
			if (_orientation == "SW")
			{
				selectedString = "W";
			}
		}
		else if (selectedIndex == 6)
		{
			selectedString = "W";
			if (_orientation == "W")
			{
				selectedString = "NW";
			}
		}
		else if (selectedIndex == 7)
		{
			selectedString = "NW";
			if (_orientation == "NW")
			{
				selectedString = "N";
			}
		}
		
		return selectedString;
	}
	
	/// <summary>
	/// Only the four main sectors have a successor here. A diagonal or unknown orientation returns
	/// null.
	/// </summary>
	public string ClockWiseNextCardinalPoint()
	{
		string selectedString = null;
		if (_orientation == "N")
		{
			selectedString = "E";
		}
		else if (_orientation == "E")
		{
			selectedString = "S";
		}
		else if (_orientation == "S")
		{
			selectedString = "W";
		}
		else if (_orientation == "W")
		{
			selectedString = "N";
		}
		
		return selectedString;
	}
	
	public string RandomNextOrientation(string theOrientation)
	{
		// The integer Random.Range excludes its maximum, so this is a fair coin: 0 means left, 1
		// means right.
		int selectedIndex = UnityEngine.Random.Range(0, 2);
		bool movingLeft;
		movingLeft = default(bool);
		string selectedString = null;
		
		if (selectedIndex == 0)
		{
			movingLeft = true;
		}
		else
		{
			movingLeft = false;
		}
		// The choice is stored so that GetSpecialOrientationsList can leave out the sectors in the
		// direction of travel.
		_movingLeft = movingLeft;
		
		// Same table as GetCloseOrientation, except that an unknown orientation returns null here
		// instead of "N".
		if (theOrientation == "N")
		{
			if (movingLeft == true)
			{
				selectedString = "NW";
			}
			else
			{
				selectedString = "NE";
			}
		}
		else if (theOrientation == "NE")
		{
			if (movingLeft == true)
			{
				selectedString = "N";
			}
			else
			{
				selectedString = "E";
			}
		}
		else if (theOrientation == "E")
		{
			if (movingLeft == true)
			{
				selectedString = "NE";
			}
			else
			{
				selectedString = "SE";
			}
		}
		else if (theOrientation == "SE")
		{
			if (movingLeft == true)
			{
				selectedString = "E";
			}
			else
			{
				selectedString = "S";
			}
		}
		else if (theOrientation == "S")
		{
			if (movingLeft == true)
			{
				selectedString = "SE";
			}
			else
			{
				selectedString = "SW";
			}
		}
		else if (theOrientation == "SW")
		{
			if (movingLeft == true)
			{
				selectedString = "S";
			}
			else
			{
				selectedString = "W";
			}
		}
		else if (theOrientation == "W")
		{
			if (movingLeft == true)
			{
				selectedString = "SW";
			}
			else
			{
				selectedString = "NW";
			}
		}
		else if (theOrientation == "NW")
		{
			if (movingLeft == true)
			{
				selectedString = "W";
			}
			else
			{
				selectedString = "N";
			}
		}
		
		return selectedString;
	}
	
	/// <summary>
	/// Deterministic version of the same neighbour table. Unknown input returns null.
	/// </summary>
	public string NextOrientation(string theOrientation, bool isLeft)
	{
		string selectedOrientation = null;
		
		if (theOrientation == "N")
		{
			if (isLeft == true)
			{
				selectedOrientation = "NW";
			}
			else
			{
				selectedOrientation = "NE";
			}
		}
		else if (theOrientation == "NE")
		{
			if (isLeft == true)
			{
				selectedOrientation = "N";
			}
			else
			{
				selectedOrientation = "E";
			}
		}
		else if (theOrientation == "E")
		{
			if (isLeft == true)
			{
				selectedOrientation = "NE";
			}
			else
			{
				selectedOrientation = "SE";
			}
		}
		else if (theOrientation == "SE")
		{
			if (isLeft == true)
			{
				selectedOrientation = "E";
			}
			else
			{
				selectedOrientation = "S";
			}
		}
		else if (theOrientation == "S")
		{
			if (isLeft == true)
			{
				selectedOrientation = "SE";
			}
			else
			{
				selectedOrientation = "SW";
			}
		}
		else if (theOrientation == "SW")
		{
			if (isLeft == true)
			{
				selectedOrientation = "S";
			}
			else
			{
				selectedOrientation = "W";
			}
		}
		else if (theOrientation == "W")
		{
			if (isLeft == true)
			{
				selectedOrientation = "SW";
			}
			else
			{
				selectedOrientation = "NW";
			}
		}
		else if (theOrientation == "NW")
		{
			if (isLeft == true)
			{
				selectedOrientation = "W";
			}
			else
			{
				selectedOrientation = "N";
			}
		}
		
		return selectedOrientation;
	}
	
	public void DieAnimation()
	{
		if (_animationChanged == false)
		{
			_animationChanged = true;
		}
	}
	
	/// <summary>
	/// Works out the sector and ring from the nearest quadrant point and keeps the MonsterPosition
	/// registry in step while alive.
	/// </summary>
	public void UpdateQuadrant()
	{
		Vector3 theQuad = LevelQuadrants.getClosestQuadrant(transform.position);
		string theOrientation = LevelQuadrants.getOrientation(theQuad);
		int thePosition;
		thePosition = LevelQuadrants.getPosition(theQuad);
		
		// The sector is handled before the ring. After a sector change the registry entry sits
		// under the new sector and the old ring, which is exactly the key the ring block drops
		// next. Reversing the blocks would drop a key that does not exist.
		if (theOrientation != _orientation)
		{
			if (_isDead == false)
			{
				MonsterPosition.DropRawMonster(gameObject, _orientation, _position);
				_orientation = theOrientation;
				MonsterPosition.AddRawMonster(gameObject, _orientation, _position);
				// Clearing the latch lets the next turn call raise it again for the new sector.
				_animationChanged = false;
			}
			else
			{
				//this means it died
				_orientation = theOrientation;
			}
		}
		if (thePosition != _position)
		{
			if (_isDead == false)
			{
				MonsterPosition.DropRawMonster(gameObject, _orientation, _position);
				_position = thePosition;
				MonsterPosition.AddRawMonster(gameObject, _orientation, _position);
			}
			else
			{
				//this means it died
				_position = thePosition;
			}
		}
	}
	
	/// <summary>
	/// Applies a new health value, updates the head display and recomputes the phase. Example with
	/// HealthPoints 1000: 700 gives 0.7, so head frames 1 to 2 and phase 1; 500 gives phase 2; 300
	/// gives phase 3; 0 or less marks death.
	/// </summary>
	public void changeSizeBarHP(int newHP)
	{
		int oldHP = _hp;
		// This is the size of this hit, used below for the shake test.
		int hitPoints = _hp - newHP;
		
		_hp = newHP;
		
		float newHP_Float = _hp;
		
		if (newHP_Float < 0)
		{
			newHP_Float = 0;
			_hp = 0;
		}
		
		float maxHP_Float;
		maxHP_Float = default(float);
		
		maxHP_Float = HealthPoints;
		
		float finalHP = newHP_Float / maxHP_Float;
		
		// _bossState still holds the phase from before this hit here, so the hit that crosses into
		// phase 3 still updates the damage frames.
		if (_bossState < 3)
		{
			// The plain and hurt head sprites are hidden in favour of the damage-state sprite
			// whose frames show the remaining health.
			if (_animationController.BansheeDemon3Head.renderer.enabled == true)
			{
				_animationController.BansheeDemon3Head.renderer.enabled = false;
			}
			if (_animationController.BansheeDemon3HeadHurt.renderer.enabled == true)
			{
				_animationController.BansheeDemon3HeadHurt.renderer.enabled = false;
			}
			if (_animationController.BansheeDemon3HeadStates.renderer.enabled == false)
			{
				_animationController.BansheeDemon3HeadStates.renderer.enabled = true;
			}
			
			// The head shakes on hits larger than 300 and on the first hit taken at full health.
			if (hitPoints > 300 || oldHP == HealthPoints)
			{
				_animationController.SetShakeDemonHeadState(true);
			}
			
			if (_animationController.BansheeDemon3HeadStates.activeInHierarchy == false)
			{
				_animationController.BansheeDemon3HeadStates.SetActive(true);
			}
			
			// Frame thresholds (0.8, 0.6, 0.35) differ from the phase thresholds below, so the
			// picture can change while the phase stays the same.
			if (finalHP > 0.8f)
			{
				((animationControl)_animationController.BansheeDemon3HeadStates.GetComponent(typeof(animationControl))).walkAnimationStart = 0;
				((animationControl)_animationController.BansheeDemon3HeadStates.GetComponent(typeof(animationControl))).walkAnimationEnd = 1;
			}
			else if (finalHP > 0.6f)
			{
				((animationControl)_animationController.BansheeDemon3HeadStates.GetComponent(typeof(animationControl))).walkAnimationStart = 1;
				((animationControl)_animationController.BansheeDemon3HeadStates.GetComponent(typeof(animationControl))).walkAnimationEnd = 2;
			}
			else if (finalHP > 0.35f)
			{
				((animationControl)_animationController.BansheeDemon3HeadStates.GetComponent(typeof(animationControl))).walkAnimationStart = 2;
				((animationControl)_animationController.BansheeDemon3HeadStates.GetComponent(typeof(animationControl))).walkAnimationEnd = 3;
			}
			else
			{
				((animationControl)_animationController.BansheeDemon3HeadStates.GetComponent(typeof(animationControl))).walkAnimationStart = 3;
				((animationControl)_animationController.BansheeDemon3HeadStates.GetComponent(typeof(animationControl))).walkAnimationEnd = 4;
			}
		}
		else
		{
			_animationController.ChangePrincessHead(2);
		}
		
		// An exact fraction of 0.65 already counts as phase 2, and 0.35 as phase 3.
		if (finalHP > 0.65f)
		{
			_bossState = 1;
		}
		else if (finalHP > 0.35f)
		{
			_bossState = 2;
			// The latch makes this reset run once, on the first health update inside phase 2,
			// which sends Behaviour2 to its setup step.
			if (_justChangedState == false)
			{
				_justChangedState = true;
				_lastInnerState = 0;
				_innerState = 0;
				_theHeadController.CanBeAttacked(false);
			}
		}
		else if (newHP_Float > 0)
		{
			_bossState = 3;
			// The phase 3 teardown runs once: it hides the head, shows its destruction effect,
			// hides the hands and all arm parts, and resets the inner state so Behaviour3 starts
			// its transformation.
			if (_justChangedState == true)
			{
				_theHeadController.ChangeTheState(3);
				
				if (_theHeadShape.renderer.enabled)
				{
					_theHeadShape.renderer.enabled = false;
				}
				GameObject BansheeDemon3Head;
				BansheeDemon3Head = _animationController.BansheeDemon3Head;
				if (BansheeDemon3Head.renderer.enabled)
				{
					BansheeDemon3Head.renderer.enabled = false;
				}
				if (BansheeHeadDestructionEffects != null)
				{
					if (BansheeHeadDestructionEffects.activeInHierarchy == false)
					{
						BansheeHeadDestructionEffects.SetActive(true);
					}
				}
				
				_justChangedState = false;
				_lastInnerState = 0;
				_innerState = 0;
				
				if (_theLeftHand.activeInHierarchy)
				{
					_theLeftHand.SetActive(false);
				}
				if (_theRightHand.activeInHierarchy)
				{
					_theRightHand.SetActive(false);
				}
				GameObject BansheeDemon3EastForeArmBones;
				BansheeDemon3EastForeArmBones = _animationController.BansheeDemon3EastForeArmBones;
				if (BansheeDemon3EastForeArmBones.activeInHierarchy)
				{
					BansheeDemon3EastForeArmBones.SetActive(false);
				}
				BansheeDemon3EastForeArmBones = _animationController.BansheeDemon3WestForeArmBones;
				if (BansheeDemon3EastForeArmBones.activeInHierarchy)
				{
					BansheeDemon3EastForeArmBones.SetActive(false);
				}
				BansheeDemon3EastForeArmBones = _animationController.BansheeDemon3NorthEastArm;
				if (BansheeDemon3EastForeArmBones.activeInHierarchy)
				{
					BansheeDemon3EastForeArmBones.SetActive(false);
				}
				BansheeDemon3EastForeArmBones = _animationController.BansheeDemon3NorthWestArm;
				if (BansheeDemon3EastForeArmBones.activeInHierarchy)
				{
					BansheeDemon3EastForeArmBones.SetActive(false);
				}
			}
		}
		else
		{
			// The death sequence lives in Behaviour3's dead branch, so it runs only while
			// _bossState is 3. Resetting the inner state starts it at the dying step.
			_innerState = 0;
			_isDead = true;
		}
	}
	
	/// <summary>
	/// Targets the castle, using the castle point that faces the boss's current sector as the spot
	/// to attack.
	/// </summary>
	public void TargetTheCastle()
	{
		GameObject theCastle = ObjectsInLevel.GetCastle();
		
		SetTargetToAttack(theCastle);
		
		_attackedCollider = ObjectsInLevel.GetPositionFromObject(theCastle, _orientation);
	}
	
	/// <summary>
	/// Ignored when dead, when the target is null, or when the target carries a ThornsOfNature
	/// component.
	/// </summary>
	public void SetTargetToAttack(GameObject targetObject)
	{
		//targetObject references to the object to be attacked
		if (_isDead == false)
		{
			if (targetObject != null)
			{
				if (((ThornsOfNature)targetObject.GetComponent(typeof(ThornsOfNature))) == null)
				{
					_monsterTarget = targetObject;
					
					//Go to internal state: Attacking
					_innerState = 5;
				}
			}
		}
	}
	
	/// <summary>
	/// Only raises the level's end and win flags. The death fade in Behaviour3 sets its own flags
	/// separately.
	/// </summary>
	public void MonsterDying()
	{
		//Feed the game that the monster is dying
		ManageLevel.isGameEnded = true;
		ManageLevel.isGameWon = true;
	}
	
	/// <summary>
	/// Copies the array without the element at theIndex, so ["N","E","S"] with 1 gives ["N","S"].
	/// theIndex must lie inside the array; otherwise every element is copied into a result that is
	/// one slot shorter.
	/// </summary>
	public string[] TakeFromStringArray(string[] theArray, int theIndex)
	{
		string[] sendArray = new string[theArray.Length - 1];
		
		int count;
		count = default(int);
		for (int c = 0; c < theArray.Length; c++)
		{
			if (c != theIndex)
			{
				sendArray[count] = theArray[c];
				count++;
			}
		}
		
		return sendArray;
	}
	
	/// <summary>
	/// Creates a monster at a quadrant point, sets its ring and sector, gives it a 1-second fade
	/// and state 1, then registers it so other code can find it by sector and ring.
	/// </summary>
	public GameObject SpawnMonsterInLocation(GameObject monsterToSpawn, string theOrientation, int thePosition)
	{
		GameObject spawnedMonster = null;
		Vector3 newRotation;
		newRotation = LevelQuadrants.getFromQuadrant(theOrientation, thePosition);
		
		spawnedMonster = (GameObject)Instantiate(monsterToSpawn, newRotation, monsterToSpawn.transform.rotation);
		((monsterControl)spawnedMonster.GetComponent(typeof(monsterControl))).monsterData.setPosition(thePosition);
		((monsterControl)spawnedMonster.GetComponent(typeof(monsterControl))).monsterData.setOrigin(theOrientation);
		((monsterControl)spawnedMonster.GetComponent(typeof(monsterControl))).ForcePositionUpdate();
		((FadeColors)spawnedMonster.GetComponentInChildren(typeof(FadeColors))).ChangeTime(1);
		((monsterControl)spawnedMonster.GetComponent(typeof(monsterControl))).monsterData.monsterState = 1;
		
		MonsterPosition.AddRawMonster(spawnedMonster, theOrientation, thePosition);
		
		//Return the GameObject
		return spawnedMonster;
	}
	
	public void SetMissileSpawnValues()
	{
		// Inclusive range because of the +1 on the integer Random.Range.
		_setToSpawn = UnityEngine.Random.Range(MinMissiles, MaxMissiles + 1);
	}
	
	public void SetMissileSpawnTime()
	{
		_secondToSpawn = UnityEngine.Random.Range(MinMissilesSpawnTime, MaxMissilesSpawnTime);
	}
	
	/// <summary>
	/// Counts ticks without spawning anything. The timer is not reset between ticks, so the
	/// threshold grows by 2 seconds after each one. With _secondToSpawn 3 and _setToSpawn 2, ticks
	/// come after 3 s and 5 s, then everything is reset and re-rolled.
	/// </summary>
	public void AutomaticMissileSpawnControl()
	{
		//Spawn as many Missiles as needed, in the rate controled by the randomness.
		_monsterSpawnTimer += Time.deltaTime;
		
		if (_spawnCounter < _setToSpawn && _monsterSpawnTimer > _secondToSpawn)
		{
			_spawnCounter++;
			_secondToSpawn = _secondToSpawn + 2;
		}
		else if (_spawnCounter >= _setToSpawn)
		{
			_monsterSpawnTimer = 0;
			_spawnCounter = 0;
			//last action in loop
			SetMissileSpawnValues();
			SetMissileSpawnTime();
		}
	}
	
	/// <summary>
	/// Lists the five sectors left after removing the current one and the two beyond it in the
	/// travel direction. From N moving left the result is NE, E, SE, S, SW. From N moving right it
	/// is NW, W, SW, S, SE. _orientation must be one of the eight sectors, or more than five
	/// entries are written.
	/// </summary>
	public string[] GetSpecialOrientationsList()
	{
		//Provides the orientations depending on the direction the monster turns, this is very important
		string[] workArray1 = new string[5];
		int counter;
		counter = default(int);
		
		if (_movingLeft == true)
		{
			//North
			if (_orientation != "N" && _orientation != "NE" && _orientation != "E")
			{
				workArray1[counter] = "N";
				counter++;
			}
			//NorthEast
			if (_orientation != "NE" && _orientation != "E" && _orientation != "SE")
			{
				workArray1[counter] = "NE";
				counter++;
			}
			//East
			if (_orientation != "E" && _orientation != "SE" && _orientation != "S")
			{
				workArray1[counter] = "E";
				counter++;
			}
			//SouthEast
			if (_orientation != "SE" && _orientation != "S" && _orientation != "SW")
			{
				workArray1[counter] = "SE";
				counter++;
			}
			//South
			if (_orientation != "S" && _orientation != "SW" && _orientation != "W")
			{
				workArray1[counter] = "S";
				counter++;
			}
			//SouthWest
			if (_orientation != "SW" && _orientation != "W" && _orientation != "NW")
			{
				workArray1[counter] = "SW";
				counter++;
			}
			//West
			if (_orientation != "W" && _orientation != "NW" && _orientation != "N")
			{
				workArray1[counter] = "W";
				counter++;
			}
			//NorthWest
			if (_orientation != "NW" && _orientation != "N" && _orientation != "NE")
			{
				workArray1[counter] = "NW";
				counter++;
			}
		}
		else
		{
			//North
			if (_orientation != "N" && _orientation != "NW" && _orientation != "W")
			{
				workArray1[counter] = "N";
				counter++;
			}
			//NorthWest
			if (_orientation != "NW" && _orientation != "W" && _orientation != "SW")
			{
				workArray1[counter] = "NW";
				counter++;
			}
			//West
			if (_orientation != "W" && _orientation != "SW" && _orientation != "S")
			{
				workArray1[counter] = "W";
				counter++;
			}
			//SouthWest
			if (_orientation != "SW" && _orientation != "S" && _orientation != "SE")
			{
				workArray1[counter] = "SW";
				counter++;
			}
			//South
			if (_orientation != "S" && _orientation != "SE" && _orientation != "E")
			{
				workArray1[counter] = "S";
				counter++;
			}
			//SouthEast
			if (_orientation != "SE" && _orientation != "E" && _orientation != "NE")
			{
				workArray1[counter] = "SE";
				counter++;
			}
			//East
			if (_orientation != "E" && _orientation != "NE" && _orientation != "N")
			{
				workArray1[counter] = "E";
				counter++;
			}
			//NorthEast
			if (_orientation != "NE" && _orientation != "N" && _orientation != "NW")
			{
				workArray1[counter] = "NE";
				counter++;
			}
		}
		
		return workArray1;
	}
	
	/// <summary>
	/// Fires the first missile after setTime + 2 seconds. Resetting the timer to setTime makes each
	/// later missile come just over 2 seconds after the previous one. With setTime 1.5 the shots
	/// come at about 3.5 s, 5.5 s, and so on.
	/// </summary>
	public bool CastDarkMissiles(float setTime)
	{
		bool whatToSend = false;
		_darkMissileTimer += Time.deltaTime;
		
		if (_darkMissileCounter < _darkMissileToSpawn && _darkMissileTimer > (setTime + 2))
		{
			//Spawnear algo de entre todos los valores del array
			int arrayLength = DarkMissileOrientations.Length;
			int randomIndex = UnityEngine.Random.Range(0, arrayLength);
			// Each missile is registered at ring 3 of a randomly picked listed sector.
			SpawnMonsterInLocation(DarkMissileObject, DarkMissileOrientations[randomIndex], 3);
			_darkMissileCounter += 1;
			_darkMissileTimer = setTime;
		}
		else if (_darkMissileCounter >= _darkMissileToSpawn)
		{
			_darkMissileTimer = 0;
			_darkMissileCounter = 0;
			_darkMissileToSpawn = UnityEngine.Random.Range(MinMissiles, MaxMissiles + 1);
			whatToSend = true;
			SetMissileSpawnValues();
			SetMissileSpawnTime();
		}
		
		return whatToSend;
	}
	
	/// <summary>
	/// Lowers the screen's alpha by the frame time, so fading from alpha 1 takes about one second.
	/// It returns true only on a call that finds alpha already at 0, one frame after the fade
	/// finishes.
	/// </summary>
	public bool ManageScreen(GameObject theScreen)
	{
		bool whatToReturn = false;
		
		float newAlpha = theScreen.renderer.material.color.a;
		
		if (newAlpha > 0)
		{
			newAlpha -= Time.deltaTime;
			
			if (newAlpha < 0)
			{
				newAlpha = 0;
			}
			
			float it = newAlpha;
			
			theScreen.renderer.material.color = new Color(theScreen.renderer.material.color.r, theScreen.renderer.material.color.g, theScreen.renderer.material.color.b, it);
		}
		else
		{
			whatToReturn = true;
		}
		
		return whatToReturn;
	}
	
	/// <summary>
	/// Drops one meteor each time more than 2 seconds of its own timer have passed. The timer only
	/// advances while Behaviour1 calls this, which it does only while idling.
	/// </summary>
	public bool SpawnMeteorita()
	{
		bool whatToReturn = false;
		
		if (_meteoritaCounter < MeteoritaQuantity)
		{
			_meteoritaTimer += Time.deltaTime;
			
			if (_meteoritaTimer > 2)
			{
				_meteoritaTimer = 0;
				
				// The throwing animation starts with the first meteor only.
				if (_meteoritaCounter == 0)
				{
					_animationController.ChangeAnimation(2);
				}
				
				GameObject instance = null;
				if (_meteoritaCounter < MeteoritaQuantity - 1)
				{
					string[] orientations = {"N", "NE", "E", "SE", "S", "SW", "W", "NW"};
					
					//Select a random orientation
					int randomIndex = UnityEngine.Random.Range(0, orientations.Length);
					string randomOrientation = orientations[randomIndex];
					// The integer Random.Range excludes 3, so the target ring is 1 or 2.
					randomIndex = UnityEngine.Random.Range(1, 3);
					int randomPosition = randomIndex;
					instance = (GameObject)Instantiate(MeteoritaObject, new Vector3(-30, 30, -9), MeteoritaObject.transform.rotation);
					((MeteoritaControl)instance.GetComponent(typeof(MeteoritaControl))).Attack = MeteoritaDamage;
					((MeteoritaControl)instance.GetComponent(typeof(MeteoritaControl))).Orientation = randomOrientation;
					((MeteoritaControl)instance.GetComponent(typeof(MeteoritaControl))).Position = randomPosition;
					_meteoritaCounter++;
				}
				else
				{
					instance = (GameObject)Instantiate(MeteoritaObject, new Vector3(-30, 30, -9), MeteoritaObject.transform.rotation);
					((MeteoritaControl)instance.GetComponent(typeof(MeteoritaControl))).Attack = MeteoritaDamage;
					((MeteoritaControl)instance.GetComponent(typeof(MeteoritaControl))).Orientation = string.Empty;
					((MeteoritaControl)instance.GetComponent(typeof(MeteoritaControl))).Position = 0;
					whatToReturn = true;
					_meteoritaCounter++;
				}
			}
		}
		
		return whatToReturn;
	}
	
	/// <summary>
	/// Creates one hittable object per hand, with HandsHP, regeneration after HandsTimeToHeal, and
	/// west/east ring 2 positions that match the hand spell spawn points. Each is parented to its
	/// hand mesh so it follows the hand.
	/// </summary>
	public void CreateExtremities()
	{
		//Do the things for the left extremity
		
		Vector3 thePosition = _theLeftHand.transform.position;
		
		GameObject BansheeExtremities1 = (GameObject)Instantiate(BansheeExtremities, thePosition, transform.rotation);
		GameObject animationItem;
		
		animationItem = _animationController.BansheeDemon3WestHandAnimation;
		
		((BansheeState3Extremities)BansheeExtremities1.GetComponent(typeof(BansheeState3Extremities))).MaxHP = HandsHP;
		((BansheeState3Extremities)BansheeExtremities1.GetComponent(typeof(BansheeState3Extremities))).IsLeft = true;
		((BansheeState3Extremities)BansheeExtremities1.GetComponent(typeof(BansheeState3Extremities))).Regenerates = true;
		((BansheeState3Extremities)BansheeExtremities1.GetComponent(typeof(BansheeState3Extremities))).RegenTime = HandsTimeToHeal;
		((BansheeState3Extremities)BansheeExtremities1.GetComponent(typeof(BansheeState3Extremities))).Orientation = "W";
		((BansheeState3Extremities)BansheeExtremities1.GetComponent(typeof(BansheeState3Extremities))).Position = 2;
		
		((BansheeState3Extremities)BansheeExtremities1.GetComponent(typeof(BansheeState3Extremities))).SetMainBanshee(gameObject);
		((BansheeState3Extremities)BansheeExtremities1.GetComponent(typeof(BansheeState3Extremities))).SetConnectedMesh(_theLeftHand);
		((BansheeState3Extremities)BansheeExtremities1.GetComponent(typeof(BansheeState3Extremities))).SetExtraMesh(_animationController.BansheeDemon3WestForeArm);
		((BansheeState3Extremities)BansheeExtremities1.GetComponent(typeof(BansheeState3Extremities))).SetAnimationObject(animationItem);
		((BansheeState3Extremities)BansheeExtremities1.GetComponent(typeof(BansheeState3Extremities))).SetStartState(1);
		
		if (BansheeLeftHandDestructionEffects != null)
		{
			((BansheeState3Extremities)BansheeExtremities1.GetComponent(typeof(BansheeState3Extremities))).SetDestructionEffects(1, BansheeLeftHandDestructionEffects);
		}
		
		//Set parent later
		BansheeExtremities1.transform.parent = _theLeftHand.transform;
		
		thePosition = _theRightHand.transform.position;
		GameObject BansheeExtremities2 = (GameObject)Instantiate(BansheeExtremities, thePosition, transform.rotation);
		
		animationItem = _animationController.BansheeDemon3EastHandAnimation;
		
		((BansheeState3Extremities)BansheeExtremities2.GetComponent(typeof(BansheeState3Extremities))).MaxHP = HandsHP;
		((BansheeState3Extremities)BansheeExtremities2.GetComponent(typeof(BansheeState3Extremities))).IsLeft = false;
		((BansheeState3Extremities)BansheeExtremities2.GetComponent(typeof(BansheeState3Extremities))).Regenerates = true;
		((BansheeState3Extremities)BansheeExtremities2.GetComponent(typeof(BansheeState3Extremities))).RegenTime = HandsTimeToHeal;
		((BansheeState3Extremities)BansheeExtremities2.GetComponent(typeof(BansheeState3Extremities))).Orientation = "E";
		((BansheeState3Extremities)BansheeExtremities2.GetComponent(typeof(BansheeState3Extremities))).Position = 2;
		
		((BansheeState3Extremities)BansheeExtremities2.GetComponent(typeof(BansheeState3Extremities))).SetMainBanshee(gameObject);
		((BansheeState3Extremities)BansheeExtremities2.GetComponent(typeof(BansheeState3Extremities))).SetConnectedMesh(_theRightHand);
		((BansheeState3Extremities)BansheeExtremities2.GetComponent(typeof(BansheeState3Extremities))).SetExtraMesh(_animationController.BansheeDemon3EastForeArm);
		((BansheeState3Extremities)BansheeExtremities2.GetComponent(typeof(BansheeState3Extremities))).SetAnimationObject(animationItem);
		((BansheeState3Extremities)BansheeExtremities2.GetComponent(typeof(BansheeState3Extremities))).SetStartState(1);
		
		if (BansheeRightHandDestructionEffects != null)
		{
			((BansheeState3Extremities)BansheeExtremities2.GetComponent(typeof(BansheeState3Extremities))).SetDestructionEffects(1, BansheeRightHandDestructionEffects);
		}
		
		//Set parent later
		BansheeExtremities2.transform.parent = _theRightHand.transform;
		
	}
	
	/// <summary>
	/// Creates the head object at N ring 3 with the boss's full HealthPoints, tied to the
	/// damage-state head mesh. The three core destruction effects fill slots 1 to 3. The stored
	/// controller is later used to open or close the mask and to switch it to phase 3.
	/// </summary>
	public void CreateHead()
	{
		//Do the things for the Head
		
		_theHeadShape = _animationController.BansheeDemon3HeadStates;
		
		Vector3 thePosition = LevelQuadrants.getFromQuadrant("N", 3);
		
		GameObject BansheeHead1 = (GameObject)Instantiate(BansheeHead, thePosition, transform.rotation);
		_theHeadController = (BansheeState3Head)BansheeHead1.GetComponent(typeof(BansheeState3Head));
		
		_theHeadController.MaxHP = HealthPoints;
		_theHeadController.Orientation = "N";
		_theHeadController.Position = 3;
		
		_theHeadController.SetMainBanshee(gameObject);
		_theHeadController.SetConnectedMesh(_theHeadShape);
		
		if (BansheeCoreDestructionEffects1 != null)
		{
			((BansheeState3Head)_theHeadController.GetComponent(typeof(BansheeState3Head))).SetDestructionEffects(1, BansheeCoreDestructionEffects1);
		}
		if (BansheeCoreDestructionEffects2 != null)
		{
			((BansheeState3Head)_theHeadController.GetComponent(typeof(BansheeState3Head))).SetDestructionEffects(2, BansheeCoreDestructionEffects2);
		}
		
		if (BansheeCoreDestructionEffects3 != null)
		{
			((BansheeState3Head)_theHeadController.GetComponent(typeof(BansheeState3Head))).SetDestructionEffects(3, BansheeCoreDestructionEffects3);
		}
	}
	
	/// <summary>
	/// Creates non-regenerating wing objects with WingsHP at NW and NE ring 3. They are shifted 3
	/// units outward and up, the same offsets SpawnDarkBeam uses, so the beams leave from the
	/// wings. Behaviour2 must point _theLeftHand/_theRightHand at the wing meshes before calling
	/// this.
	/// </summary>
	public void CreateWings()
	{
		//Do the things for the left extremity
		
		Vector3 thePosition = LevelQuadrants.getFromQuadrant("NW", 3);
		thePosition.x = thePosition.x + 3;
		thePosition.y = thePosition.y + 3;
		
		GameObject BansheeExtremities1 = (GameObject)Instantiate(BansheeExtremities, thePosition, transform.rotation);
		GameObject animationItem;
		
		animationItem = _animationController.BansheeDemon3WestWingAnimation;
		
		((BansheeState3Extremities)BansheeExtremities1.GetComponent(typeof(BansheeState3Extremities))).MaxHP = WingsHP;
		((BansheeState3Extremities)BansheeExtremities1.GetComponent(typeof(BansheeState3Extremities))).IsLeft = true;
		((BansheeState3Extremities)BansheeExtremities1.GetComponent(typeof(BansheeState3Extremities))).Regenerates = false;
		((BansheeState3Extremities)BansheeExtremities1.GetComponent(typeof(BansheeState3Extremities))).Orientation = "NW";
		((BansheeState3Extremities)BansheeExtremities1.GetComponent(typeof(BansheeState3Extremities))).Position = 3;
		
		((BansheeState3Extremities)BansheeExtremities1.GetComponent(typeof(BansheeState3Extremities))).SetMainBanshee(gameObject);
		((BansheeState3Extremities)BansheeExtremities1.GetComponent(typeof(BansheeState3Extremities))).SetConnectedMesh(_theLeftHand);
		((BansheeState3Extremities)BansheeExtremities1.GetComponent(typeof(BansheeState3Extremities))).SetExtraMesh(_animationController.BansheeDemon3NorthWestArm);
		((BansheeState3Extremities)BansheeExtremities1.GetComponent(typeof(BansheeState3Extremities))).SetExtraMesh2(_animationController.BansheeDemon3WestForeArmBones);
		((BansheeState3Extremities)BansheeExtremities1.GetComponent(typeof(BansheeState3Extremities))).SetAnimationObject(animationItem);
		((BansheeState3Extremities)BansheeExtremities1.GetComponent(typeof(BansheeState3Extremities))).SetStartState(2);
		
		if (BansheeRightWingDestructionEffects != null)
		{
			((BansheeState3Extremities)BansheeExtremities1.GetComponent(typeof(BansheeState3Extremities))).SetDestructionEffects(1, BansheeRightWingDestructionEffects);
		}
		
		if (BansheeRightArmDestructionEffects != null)
		{
			((BansheeState3Extremities)BansheeExtremities1.GetComponent(typeof(BansheeState3Extremities))).SetDestructionEffects(2, BansheeRightArmDestructionEffects);
		}
		
		thePosition = LevelQuadrants.getFromQuadrant("NE", 3);
		thePosition.x = thePosition.x - 3;
		thePosition.y = thePosition.y + 3;
		GameObject BansheeExtremities2 = (GameObject)Instantiate(BansheeExtremities, thePosition, transform.rotation);
		
		animationItem = _animationController.BansheeDemon3EastWingAnimation;
		
		((BansheeState3Extremities)BansheeExtremities2.GetComponent(typeof(BansheeState3Extremities))).MaxHP = WingsHP;
		((BansheeState3Extremities)BansheeExtremities2.GetComponent(typeof(BansheeState3Extremities))).IsLeft = false;
		((BansheeState3Extremities)BansheeExtremities2.GetComponent(typeof(BansheeState3Extremities))).Regenerates = false;
		((BansheeState3Extremities)BansheeExtremities2.GetComponent(typeof(BansheeState3Extremities))).Orientation = "NE";
		((BansheeState3Extremities)BansheeExtremities2.GetComponent(typeof(BansheeState3Extremities))).Position = 3;
		
		((BansheeState3Extremities)BansheeExtremities2.GetComponent(typeof(BansheeState3Extremities))).SetMainBanshee(gameObject);
		((BansheeState3Extremities)BansheeExtremities2.GetComponent(typeof(BansheeState3Extremities))).SetConnectedMesh(_theRightHand);
		((BansheeState3Extremities)BansheeExtremities2.GetComponent(typeof(BansheeState3Extremities))).SetExtraMesh(_animationController.BansheeDemon3NorthEastArm);
		((BansheeState3Extremities)BansheeExtremities2.GetComponent(typeof(BansheeState3Extremities))).SetExtraMesh2(_animationController.BansheeDemon3EastForeArmBones);
		((BansheeState3Extremities)BansheeExtremities2.GetComponent(typeof(BansheeState3Extremities))).SetAnimationObject(animationItem);
		((BansheeState3Extremities)BansheeExtremities2.GetComponent(typeof(BansheeState3Extremities))).SetStartState(2);
		
		if (BansheeLeftWingDestructionEffects != null)
		{
			((BansheeState3Extremities)BansheeExtremities2.GetComponent(typeof(BansheeState3Extremities))).SetDestructionEffects(1, BansheeLeftWingDestructionEffects);
		}
		if (BansheeLeftArmDestructionEffects != null)
		{
			((BansheeState3Extremities)BansheeExtremities2.GetComponent(typeof(BansheeState3Extremities))).SetDestructionEffects(2, BansheeLeftArmDestructionEffects);
		}
		
	}
	
	/// <summary>
	/// Once every HandsAttackEverySeconds it picks which hand attacks, starts the matching
	/// animation (3 + choice) and switches to inner state 5, where the spell fires after the delay.
	/// Behaviour1 only calls it while at least one hand is active, so a choice is always made.
	/// </summary>
	public void ManageHandAttacks()
	{
		//Manage Hands attack timer
		_handAttackTimer += Time.deltaTime;
		
		if (_handAttackTimer > HandsAttackEverySeconds)
		{
			_handAttackTimer = 0;
			
			int chosenHand;
			chosenHand = default(int);
			
			if (_leftHandActive == true && _rightHandActive == true)
			{
				//If both are active, select randomly
				chosenHand = UnityEngine.Random.Range(0, 3);
				
				if (chosenHand == 0)
				{
					_handAttackDelay = 0.5f;
				}
				else if (chosenHand == 1)
				{
					_handAttackDelay = 0.51f;
				}
				else if (chosenHand == 2)
				{
					_handAttackDelay = 0.52f;
				}
			}
			else if (_leftHandActive == true)
			{
				//If left only is active
				chosenHand = 0;
				_handAttackDelay = 0.5f;
			}
			else if (_rightHandActive == true)
			{
				//If right only is active
				chosenHand = 1;
				_handAttackDelay = 0.51f;
			}
			
			int animationRequested = 3 + chosenHand;
			_animationController.ChangeAnimation(animationRequested);
			_innerState = 5;
			//stop idling
			_isIdling = false;
		}
	}
	
	/// <summary>
	/// Spells always start from W or E ring 2, where the hand objects sit.
	/// </summary>
	public void SpawnHandSpell(int theHand)
	{
		//0: left hand, 1: right hand, 2: both hands
		
		Vector3 spawnPoint;
		spawnPoint = default(Vector3);
		
		if (theHand == 0)
		{
			spawnPoint = LevelQuadrants.getFromQuadrant("W", 2);
			AttackTarget(spawnPoint, gameObject, "W");
			
		}
		else if (theHand == 1)
		{
			spawnPoint = LevelQuadrants.getFromQuadrant("E", 2);
			AttackTarget(spawnPoint, gameObject, "E");
		}
		else if (theHand == 2)
		{
			spawnPoint = LevelQuadrants.getFromQuadrant("W", 2);
			AttackTarget(spawnPoint, gameObject, "W");
			
			spawnPoint = LevelQuadrants.getFromQuadrant("E", 2);
			AttackTarget(spawnPoint, gameObject, "E");
		}
	}
	
	/// <summary>
	/// Three independent timers: one for each wing and one for the head. Each fires a beam when it
	/// passes its rolled threshold, then rolls a new one. The head beam fires whatever the state of
	/// the wings.
	/// </summary>
	public void ManageWingHeadAttacks()
	{
		//Manage wings and head attack timer
		_westWingTimer += Time.deltaTime;
		_eastWingTimer += Time.deltaTime;
		_headTimer += Time.deltaTime;
		_lastDarkBeamUsedTimer += Time.deltaTime;
		
		if (_westWingTimer > _nextWestWingBeam)
		{
			if (_lastDarkBeamUsedTimer > 3)
			{
				AudioSource.PlayClipAtPoint(DarkBeamGrunt, transform.position);
				_lastDarkBeamUsedTimer = 0;
			}
			
			// A wing timer resets even when that wing is inactive. Its threshold is not re-rolled,
			// so an inactive wing keeps reaching the old interval without firing.
			_westWingTimer = 0;
			
			if (_leftHandActive == true)
			{
				Debug.Log("Doing Left Beam");
				SpawnDarkBeam(0);
				_nextWestWingBeam = UnityEngine.Random.Range(MinWestWingTime, MaxWestWingTime);
			}
		}
		
		if (_eastWingTimer > _nextEastWingBeam)
		{
			if (_lastDarkBeamUsedTimer > 3)
			{
				AudioSource.PlayClipAtPoint(DarkBeamGrunt, transform.position);
				_lastDarkBeamUsedTimer = 0;
			}
			_eastWingTimer = 0;
			
			if (_rightHandActive == true)
			{
				Debug.Log("Doing Right Beam");
				SpawnDarkBeam(1);
				_nextEastWingBeam = UnityEngine.Random.Range(MinEastWingTime, MaxEastWingTime);
			}
		}
		
		if (_headTimer > _nextHeadBeam)
		{
			if (_lastDarkBeamUsedTimer > 3)
			{
				AudioSource.PlayClipAtPoint(DarkBeamGrunt, transform.position);
				_lastDarkBeamUsedTimer = 0;
			}
			_headTimer = 0;
			
			SpawnDarkBeam(2);
			_nextHeadBeam = UnityEngine.Random.Range(MinHeadTime, MaxHeadTime);
		}
	}
	
	/// <summary>
	/// Index 0 is the NW wing, 1 is the NE wing and 2 is the head at N ring 3. Any other index
	/// spawns nothing.
	/// </summary>
	public void SpawnDarkBeam(int theIndex)
	{
		GameObject spawnedItem = null;
		Vector3 spawnPoint;
		spawnPoint = default(Vector3);
		
		if (theIndex == 0)
		{
			spawnPoint = LevelQuadrants.getFromQuadrant("NW", 3);
			spawnPoint.x = spawnPoint.x + 3;
			spawnPoint.y = spawnPoint.y + 3;
			spawnedItem = (GameObject)Instantiate(DarkEnergyBeam, spawnPoint, DarkEnergyBeam.transform.rotation);
			((DarkBeamControl)spawnedItem.GetComponent(typeof(DarkBeamControl))).Damage = DarkEnergyBeamDamage;
			((DarkBeamControl)spawnedItem.GetComponent(typeof(DarkBeamControl))).Orientation = "NW";
			
		}
		else if (theIndex == 1)
		{
			spawnPoint = LevelQuadrants.getFromQuadrant("NE", 3);
			spawnPoint.x = spawnPoint.x - 3;
			spawnPoint.y = spawnPoint.y + 3;
			spawnedItem = (GameObject)Instantiate(DarkEnergyBeam, spawnPoint, DarkEnergyBeam.transform.rotation);
			((DarkBeamControl)spawnedItem.GetComponent(typeof(DarkBeamControl))).Damage = DarkEnergyBeamDamage;
			((DarkBeamControl)spawnedItem.GetComponent(typeof(DarkBeamControl))).Orientation = "NE";
		}
		else if (theIndex == 2)
		{
			spawnPoint = LevelQuadrants.getFromQuadrant("N", 3);
			spawnedItem = (GameObject)Instantiate(DarkEnergyBeam, spawnPoint, DarkEnergyBeam.transform.rotation);
			((DarkBeamControl)spawnedItem.GetComponent(typeof(DarkBeamControl))).Damage = DarkEnergyBeamDamage;
			((DarkBeamControl)spawnedItem.GetComponent(typeof(DarkBeamControl))).Orientation = "N";
		}
	}
	
	/// <summary>
	/// Every DarkInfernoEverySeconds it places one inferno monster at ring 3 for each listed
	/// sector, registered like any other monster. The grunt plays only on the first wave.
	/// </summary>
	public void SpawnDarkInfernos()
	{
		_darkInfernoTimer += Time.deltaTime;
		
		if (_darkInfernoTimer > DarkInfernoEverySeconds)
		{
			if (_doDarkInfernoNoise)
			{
				_doDarkInfernoNoise = false;
				AudioSource.PlayClipAtPoint(DarkInfernoGrunt, transform.position);
			}
			
			_darkInfernoTimer = 0;
			
			GameObject spawnedItem = null;
			string workingOrientation = null;
			Vector3 spawnPoint;
			spawnPoint = default(Vector3);
			
			//Loop to spawn orientations
			for (int c = 0; c < DarkInfernoOrientations.Length; c++)
			{
				workingOrientation = DarkInfernoOrientations[c];
				
				if (workingOrientation != null && workingOrientation != string.Empty)
				{
					spawnPoint = LevelQuadrants.getFromQuadrant(workingOrientation, 3);
					spawnedItem = (GameObject)Instantiate(DarkInfernoSpawn, spawnPoint, DarkInfernoSpawn.transform.rotation);
					((monsterControl)spawnedItem.GetComponent(typeof(monsterControl))).monsterData.setPosition(3);
					((monsterControl)spawnedItem.GetComponent(typeof(monsterControl))).monsterData.setOrigin(workingOrientation);
					((monsterControl)spawnedItem.GetComponent(typeof(monsterControl))).ForcePositionUpdate();
					((monsterControl)spawnedItem.GetComponent(typeof(monsterControl))).monsterData.monsterState = 1;
					((monsterControl)spawnedItem.GetComponent(typeof(monsterControl))).SetDarkInferno(true);
					
					((DarkInfernoEffectControl)spawnedItem.GetComponent(typeof(DarkInfernoEffectControl))).Orientation = workingOrientation;
					((DarkInfernoEffectControl)spawnedItem.GetComponent(typeof(DarkInfernoEffectControl))).Position = 3;
					
					MonsterPosition.AddRawMonster(spawnedItem, workingOrientation, 3);
				}
			}
			
		}
	}
	
#region Behaviours
	
	public void Behaviour1()
	{
		//Behaviour 1 means that this Boss first appears, announces itself, and he's more concerned on shooting meteors.
		//He has to protect his extremities, so this part of the battle is not deadly.
		if (_isDead == false)
		{
			// Intro: the other object is destroyed while the boss waits 3 seconds; then the scream
			// and intro animation start once and the white screen fades out.
			if (_innerState == 0)
			{
				_whiteScreenWaitTimer += Time.deltaTime;
				
				if (_theOtherBanshee != null)
				{
					UnityEngine.Object.Destroy(_theOtherBanshee);
				}
				
				if (_whiteScreenWaitTimer > 3)
				{
					if (_justSpawned == true)
					{
						//sets the animation
						_animationController.ChangeAnimation(0);
						//play the uncut scream
						_PreAudio.audio.Play();
						
						_firstReplayDone = false;
						_justSpawned = false;
					}
					//Turn on the ligth
					bool isLightDone;
					isLightDone = ManageScreen(_whiteScreen);
					
					// Once the fade ends it hides the screen and moves on to meteors.
					// _lastInnerState is kept in step so an attack interruption returns here.
					if (isLightDone)
					{
						_lastInnerState = 1;
						_innerState = 1;
						if (_whiteScreen.activeInHierarchy)
						{
							_whiteScreen.SetActive(false);
						}
						AudioSource.PlayClipAtPoint(MeteorGrunt, transform.position);
					}
				}
			}
			else if (_innerState == 1)
			{
				//Here, the Banshee Spawns the meteors as it moves
				bool isLast;
				if (_isIdling == true)
				{
					isLast = SpawnMeteorita();
					
					// The last meteor also creates the hands and the head, and later hand attacks
					// return to step 2.
					if (isLast)
					{
						_lastInnerState = 2;
						_innerState = 2;
						CreateExtremities();
						CreateHead();
					}
				}
			}
			else if (_innerState == 2)
			{
				//Here is where this style starts later: this for loops throwing things with his hands until Extremities are alive
				if (_isIdling == true)
				{
					if (_leftHandActive == true || _rightHandActive == true)
					{
						ManageHandAttacks();
					}
					else
					{
						//All hands are dead, go toward the next stage
						_innerState = 3;
						_maskVulnerableTimer = 0.1f;
						_theHeadController.CanBeAttacked(true);
					}
				}
			}
			else if (_innerState == 3)
			{
				//This is the part where the boss remains unable to attack to receive hits on the mask.
				//It can be attacked or not, though.
				_maskVulnerableTimer += Time.deltaTime;
				
				// When the window closes, both hand flags are set back directly and the mask
				// closes again, so the hand cycle restarts.
				if (_maskVulnerableTimer > MaskVulnerableDuration)
				{
					_maskVulnerableTimer = 0;
					_innerState = 2;
					_leftHandActive = true;
					_rightHandActive = true;
					_theHeadController.CanBeAttacked(false);
				}
			}
			else if (_innerState == 4)
			{
				//Idle, Boss cannot attack.
			}
			else if (_innerState == 5)
			{
				//Attacking, AttackSpell to be used is selected back in ManageHandAttacks()
				_handAttackDelayTimer += Time.deltaTime;
				
				// The stored delay decides the hand: 0.5 is left, 0.51 is right and 0.52 is both.
				// The exact comparison works because the field only ever receives these same
				// literals in ManageHandAttacks.
				if (_handAttackDelayTimer > _handAttackDelay)
				{
					_handAttackDelayTimer = 0;
					
					if (_handAttackDelay == 0.5f)
					{
						SpawnHandSpell(0);
					}
					else if (_handAttackDelay == 0.51f)
					{
						SpawnHandSpell(1);
					}
					else if (_handAttackDelay == 0.52f)
					{
						SpawnHandSpell(2);
					}
					
					//Get back to action
					_innerState = _lastInnerState;
				}
			}
		}
	}

	public void Behaviour2()
	{
		//In this boss behaviour, the Boss have turned white, and has his wings extended.
		//If wings are standing, it will shot dark light towards the castle, and cause damage.
		//The player has to destroy them.
		if (_isDead == false)
		{
			// Entry into phase 2: the hand references move to the wings before CreateWings,
			// because the wings connect to them. Both sides are marked active, the mask opens, and
			// the first beam intervals are rolled.
			if (_innerState == 0)
			{
				//This should be the resumed-camera behaviour for the boss in this part of the battle
				
				//Create wings
				//Hide hands
				_theLeftHand = _animationController.BansheeDemon3WestWing;
				_theRightHand = _animationController.BansheeDemon3EastWing;
				
				//Here create wings
				CreateWings();
				
				//Activate them
				_rightHandActive = true;
				_leftHandActive = true;
				
				_innerState = 1;
				//Make the mask attackable
				_theHeadController.CanBeAttacked(true);
				_nextWestWingBeam = UnityEngine.Random.Range(MinWestWingTime, MaxWestWingTime);
				_nextEastWingBeam = UnityEngine.Random.Range(MinEastWingTime, MaxEastWingTime);
				_nextHeadBeam = UnityEngine.Random.Range(MinHeadTime, MaxHeadTime);
				
			}
			else if (_innerState == 1)
			{
				//This is the state where the wings are alive, so it's going to throw Damage Beams
				ManageWingHeadAttacks();
			}
			else if (_innerState == 2)
			{
				//Idle: resume camera
			}
			else if (_innerState == 3)
			{
				//Vulnerable: it shouldn't be useful in modifying this state, but who knows
			}
			else if (_innerState == 4)
			{
				//Idle: resume camera
			}
			else if (_innerState == 5)
			{
				//Attacking: supposed to be a Head attack, somehow it can count this in this phase
			}
		}
	}
	
	public void Behaviour3()
	{
		//In this boss behaviour, the Boss has lost all his extremities and has transformed to his original self.
		//This is the final stage, where the Banshee pours out everything it has to kill the Player.
		//This and the inital behaviour are the most difficult ones.
		if (_isDead == false)
		{
			// Entry into phase 3: it hides the damage-state head, brings in the true form with
			// animation 7, and rolls the first missile batch before attacking.
			if (_innerState == 0)
			{
				//This is where the transformation starts to take place.
				//Hide the HeadShape thing.
				
				if (_theHeadShape.renderer.enabled)
				{
					_theHeadShape.renderer.enabled = false;
				}
				
				//activate its true form
				//animation ChangeForm
				_animationController.MakePrincessAppear();
				_animationController.ChangeAnimation(7);
				
				_lastInnerState = 1;
				_innerState = 1;
				
				SetMissileSpawnTime();
				SetMissileSpawnValues();
			}
			else if (_innerState == 1)
			{
				//Attack Mode where he triggers Missiles of sorts each 2+ seconds and throws the black fire on the ground.
				CastDarkMissiles(_secondToSpawn);
				
				SpawnDarkInfernos();
			}
			else if (_innerState == 2)
			{
				//Vulnerable state + Resume camera
			}
			else if (_innerState == 3)
			{
				//Idle stage 1 + Resume camera
			}
			else if (_innerState == 4)
			{
				//Idle stage 2 + Resume camera
			}
			else if (_innerState == 5)
			{
				//To be used, but never useful
			}
		}
		else
		{
			// The death sequence: 3 seconds of the dying step, then a fade to white, then 2 more
			// seconds before the level is handed to the ghost controller.
			if (_innerState == 0)
			{
				//Dying animation state
				_deadTimer += Time.deltaTime;
				
				if (_deathGruntUsed == false)
				{
					_deathGruntUsed = true;
					AudioSource.PlayClipAtPoint(DeathGrunt, transform.position);
				}
				
				if (_deadTimer > 3)
				{
					// The timer is reset so the final step can count its own 2 seconds from zero.
					_deadTimer = 0;
					
					//Go to white screen state
					_innerState = 1;
					_whiteScreenWaitTimer = 0;
				}
			}
			else if (_innerState == 1)
			{
				//Pausa aquí, collisions must go off
				_whiteScreenWaitTimer += (Time.deltaTime * 0.5f);
				
				// The step changes before the colour write, so alpha 1 is still applied on the
				// frame that finishes the fade.
				if (_whiteScreenWaitTimer > 1)
				{
					_whiteScreenWaitTimer = 1;
					_innerState = 2;
				}
				if (_whiteScreen.activeInHierarchy == false)
				{
					_whiteScreen.SetActive(true);
				}
				
				float it = _whiteScreenWaitTimer;
				
				_whiteScreen.renderer.material.color = new Color(_whiteScreen.renderer.material.color.r, _whiteScreen.renderer.material.color.g, _whiteScreen.renderer.material.color.b, it);
			}
			else if (_innerState == 2)
			{
				//Ya oscuro, debe sacar el mensaje final.
				_deadTimer += Time.deltaTime;
				
				// It hands the white screen to the ghost controller, activates it, sets the win
				// flags and removes the boss object.
				if (_deadTimer > 2)
				{
					GUIControl.currentState = 0;
					ManageLevel.isLastWave = true;
					ManageLevel.isGameWon = true;
					((GhostTalking)GhostEventContainer.GetComponent(typeof(GhostTalking))).TheWhiteScreen = _whiteScreen;
					((GhostTalking)GhostEventContainer.GetComponent(typeof(GhostTalking))).ChangeActiveState(true);
					Destroy(gameObject);
				}
			}
		}
	}
	
#endregion
	
	/// <summary>
	/// The health and animation components are fetched before SetStartValues, which uses them. The
	/// ghost controller found by name replaces any value set on GhostEventContainer. The castle's
	/// horn and boss audio are taken here, and the level music is stopped.
	/// </summary>
	public void Start()
	{
		_healthConnection = (BansheeHealthControl)GetComponent(typeof(BansheeHealthControl));
		_animationController = (BansheeState3Animation)GetComponent(typeof(BansheeState3Animation));
		SetStartValues();
		
		GhostEventContainer = GameObject.Find("_GhostController");
		GameObject theCastle = GameObject.Find("_Castle");
		_PreAudio = ((castleControl)theCastle.GetComponent(typeof(castleControl))).HornAudio;
		_LevelAudio = ((castleControl)theCastle.GetComponent(typeof(castleControl))).BossAudio;
		_LevelAudio.audio.Stop();
		AudioSource.PlayClipAtPoint(SpawnGrunt, transform.position);
	}
	
	/// <summary>
	/// While the boss is inactive, or while GUIControl.currentState is 2, the whole frame is
	/// skipped; every behaviour timer only advances inside the calls below.
	/// </summary>
	public void Update()
	{
		if (_bossActive == false)
		{
			return;
		}
		if (GUIControl.currentState == 2)
		{
			return;
		}
		
		//Start the boss music once the scream is over
		if (_firstReplayDone == false && _PreAudio.audio.isPlaying == false)
		{
			_LevelAudio.audio.Play();
			_firstReplayDone = true;
		}
		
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
