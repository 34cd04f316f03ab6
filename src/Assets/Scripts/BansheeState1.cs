/*
 * Runs the first phase of a boss fight as a Unity component: Update applies the attack cooldown
 * and random grunts, then Behaviour1 advances an integer state machine kept in _innerState. While
 * alive, the boss walks in from the north and opens a set of holes. It then patrols one compass
 * sector at a time, sends monster waves out of those holes, and fires a projectile after a random
 * number of arrivals. changeSizeBarHP takes new HP values, redraws the health bar, and switches to
 * a hidden vanish when HP drops below 75, 50 and 25 percent, and to a dying walk at zero. A black
 * screen then fades in, the backgrounds swap, and two seconds later MonsterDying replaces this
 * object with the second-phase prefab. Start must run first, because SetStartValues caches the
 * three animationControl components that every animation helper writes to.
 */
using System;
using System.Linq;

using UnityEngine;

using Boo.Lang;

/// <summary>
/// Public fields are set on the prefab in the Unity inspector; the private fields hold the runtime
/// state that Behaviour1 and its helper methods share between frames.
/// </summary>
[Serializable()]
public class BansheeState1 : MonoBehaviour
{
	/// <summary>
	/// Must be positive: changeSizeBarHP divides by it to get the bar fraction, and SetStartValues
	/// derives the three vanish thresholds from it.
	/// </summary>
	public int HealthPoints;	//Our HP
    /// <summary>
    /// Units per second for MoveToNextPosition, scaled by _specialSlowModifier; changeSizeBarHP
    /// overwrites it with 3.5 when HP reaches zero.
    /// </summary>
    public float Speed;	//Our Movement speed
	
	/// <summary>
	/// Instantiated by AttackTarget, which expects a monsterProjectile component on it.
	/// </summary>
	public GameObject MagicMissile;	//Our bullet prefab
	/// <summary>
	/// Together with MaxLaunchEveryQuadrants, this gives the inclusive range for _movesToAttack,
	/// the number of state-1 arrivals between attacks.
	/// </summary>
	public int MinLaunchEveryQuadrants;
	public int MaxLaunchEveryQuadrants;
	/// <summary>
	/// Passed to each projectile as its travel distance, and used by FindObjectsToAttack as the
	/// maximum target distance.
	/// </summary>
	public float AttackRange;	//Our attack distance
	/// <summary>
	/// Copied into the projectile's attackPoints.
	/// </summary>
	public int AttackValue;
	/// <summary>
	/// _currentTime must rise above this before Update sets _canAttack again.
	/// </summary>
	public float AttackDelay;	//Length of time between attacks
	
	//Since boss can drop holes, assign the hole prefab...
	public GameObject HoleToSpawn;
	//...All locations where
	public String[] HoleOrientations;
	/// <summary>
	/// Read in step with HoleOrientations by index, so it needs at least as many entries: hole i
	/// goes to HoleOrientations[i] at HolePositions[i].
	/// </summary>
	public int[] HolePositions;
	//...How long to wait before next spawn
	public float MinTimeBetweenWaves;
	/// <summary>
	/// SetSpawnTime draws _secondToSpawn from the float range
	/// MinTimeBetweenWaves..MaxTimeBetweenWaves.
	/// </summary>
	public float MaxTimeBetweenWaves;
	//...How many monsters
	public int MinMonsters;
	/// <summary>
	/// SetSpawnValues adds 1 to this before calling the integer Random.Range, so MaxMonsters itself
	/// can be drawn.
	/// </summary>
	public int MaxMonsters;

	//What will be dropped at death
	public GameObject GoldObject;
	/// <summary>
	/// Written into the gold object's TextMesh at start, and added to MoneyControl once when HP
	/// reaches zero.
	/// </summary>
	public int GoldDrop;

	//Banshee's specific effects/variables
	public GameObject VanishEffects;
	/// <summary>
	/// Like VanishEffects, this is optional; state 2 turns it off and back on each time the boss
	/// reappears.
	/// </summary>
	public GameObject AppearEffects;
	/// <summary>
	/// With MaxTimeToReappear, this bounds _nextAppearTime, the hidden time of state 2.
	/// </summary>
	public float MinTimeToReappear;
	public float MaxTimeToReappear;
	/// <summary>
	/// Hidden and shown together with the three meshes in state 2.
	/// </summary>
	public GameObject ShadowObject;

	/// <summary>
	/// Filled by SpawnPermanentHoles and set to null by DropPermanentHoles;
	/// SpawnMonsterFromRandomHole picks from it, so it must hold at least one hole while waves run.
	/// </summary>
	GameObject[] _holeList;	//prefab list for our holes
	float _nextSpawnTime;	//Timer visual effect, only for debugging
	/// <summary>
	/// AutomaticSpawnControl and SpawnControl set it back to 0 once the wave size _setToSpawn is
	/// reached.
	/// </summary>
	int _spawnCounter;	//How many monsters the boss has spawned in the current wave
	/// <summary>
	/// HP thresholds at 75%, 50%, 25% and 0 of HealthPoints; falling below the current entry sends
	/// the boss into the vanish state 2.
	/// </summary>
	int[] _nextDissapear;
	/// <summary>
	/// Advances by one each time a threshold is crossed, so each threshold triggers a single
	/// vanish.
	/// </summary>
	int _nextDissapearIndex;
	/// <summary>
	/// Seconds that state 2 keeps the boss hidden; _fadeTimer is compared against it.
	/// </summary>
	float _nextAppearTime;

	/// <summary>
	/// Movement multiplier: SetStartValues sets it to 1, and SetSpecialSlow changes it; at 0
	/// MoveToNextPosition no longer advances.
	/// </summary>
	float _specialSlowModifier;

	/// <summary>
	/// The three sprite meshes share the eight directions between them; the direction methods
	/// enable one renderer and set animationLoop 1 or 3 on its animationControl. Mesh1's scale is
	/// also the size reference.
	/// </summary>
	public Transform BansheeMesh1;
	public Transform BansheeMesh2;
	public Transform BansheeMesh3;

	public GameObject RedBar;			//red portion of our health bar for foreground
	/// <summary>
	/// Its x scale is the bar length: 0.5 at full HP, down to 0 at no HP.
	/// </summary>
	public Transform GreenBar;			//green portion that will scale with our health
	
	public AudioClip SpawnGrunt;	//Voice of our boss at spawn
	/// <summary>
	/// Seconds after start before SpawnGrunt plays once.
	/// </summary>
	public float SpawnGruntDelay;
	public AudioClip RandomGrunt;	//Sound to play randomly while alive
	public float RandomGruntChance;	//This corresponds to the chance to play the sound, actually calculates if randomnumber is lower than this value!!!
	public float RandomGruntEach;	//Seconds between 2 attempts to play RandomGrunt
	/// <summary>
	/// Starts at 0.01 from the constructor so the spawn grunt countdown runs; a value of 0 means
	/// the grunt has already played.
	/// </summary>
	float _spawnGruntTimer;
	float _randomGruntTimer;
	/// <summary>
	/// Keeps DeathGrunt to a single play in the dead branch of Behaviour1.
	/// </summary>
	bool _deathGruntUsed;
	public AudioClip AttackGrunt;	//Sound to play when an attack is done by the boss
	public AudioClip SummonGrunt;	//Sound of our boss to play when he spawns new monsters
	public AudioClip DeathGrunt;	//Sound of our boss to play when we die
	

	/// <summary>
	/// Current HP; changeSizeBarHP clamps it at 0.
	/// </summary>
	int _hp;	//Temp variable to store our HP
	
	/// <summary>
	/// One of the eight compass strings "N", "NE", "E", "SE", "S", "SW", "W" or "NW";
	/// UpdateQuadrant rewrites it together with _position from the boss's actual location.
	/// </summary>
	string _orientation;	//Cardinal orientation
	int _position;	//Position in a single quadrant
	
	/// <summary>
	/// Target sector; UpdateMovement steps toward this sector and _destPosition one waypoint at a
	/// time.
	/// </summary>
	string _destOrientation;	//To keep track of where we walk
	int _destPosition;
	
	/// <summary>
	/// Cached by SetStartValues; every animation helper dereferences these, so none may run before
	/// Start.
	/// </summary>
	animationControl _animation1;
	animationControl _animation2;
	animationControl _animation3;
	/// <summary>
	/// While true, TurnToOrientation skips its work. It is cleared on each waypoint arrival and on
	/// quadrant changes, so the walk frames are set once per step rather than every frame.
	/// </summary>
	bool _animationChanged;

	Vector3 _startPosition;	//Starting position of our monster, useful for movement std functions
	/// <summary>
	/// The next single-step waypoint chosen by UpdateMovement.
	/// </summary>
	Vector3 _moveTo;	//Destination position
	/// <summary>
	/// The point the current state walks to; Behaviour1 compares transform.position with it to
	/// detect arrival.
	/// </summary>
	Vector3 _moveToFinal;	//Final destination position
	
	/// <summary>
	/// Seconds since the last shot; AttackTarget sets it back to 0.
	/// </summary>
	float _currentTime;	//Timer for attacks

	/// <summary>
	/// Set only at the end of state 4; from then on Behaviour1 runs its dead branch, and
	/// AttackTarget and SetTargetToAttack do nothing.
	/// </summary>
	bool _isDead;	//Checks if the monster has been rightfully killed (dieIsOut function)
	bool _isAttacking;	//Checks if the monster is already attacking anything
	bool _startAttacking;	//Checks if the attack animation has just started
	float _attackAnimationTimer;	//Timer to control the length of the animation
	/// <summary>
	/// Set by AttackTarget when a projectile is fired; state 5 leaves only when this is true.
	/// </summary>
	bool _attackFinished;	//Checks if attack is finished
	/// <summary>
	/// Records the direction of the latest attack pose set by AttackTowards.
	/// </summary>
	string _justAttackedTo;	//Memorize which attack animation to use, for memory windows

	/// <summary>
	/// When positive, Update keeps it counting, and after 0.3 s calls changeColor(1) on the first
	/// two meshes every frame.
	/// </summary>
	float _colorTimer;

	int _lastPosition;
	string _lastOrientation;

	float _updateTimer;	//We always update when we change position, this gives a delay

	float _deadTimer;	//The time that the monster rests inside a dead state, this is for garbaging reasons
	//IMPORTANT: the boss will never die, so no need for garbage manager
	bool _justSpawned;	//Useful for spawning time

	float _deadAnimationTimer;	//Time length of death animation, proportional to _deadTimer

	/// <summary>
	/// Mesh1's local scale captured in Start before SetStartValues runs; ReturnToNormalSize grows
	/// back to its x value.
	/// </summary>
	Vector3 _startSize;	//We use this when we barely spawn

	/// <summary>
	/// Makes the gold drop and hole release happen once, and stops changeSizeBarHP from re-entering
	/// state 3 after that.
	/// </summary>
	bool _wasDead;

	/// <summary>
	/// Set by Update after the cooldown and cleared by AttackTarget, so at most one projectile is
	/// fired per AttackDelay window.
	/// </summary>
	bool _canAttack;

	GameObject _monsterTarget;
	Vector3 _attackedCollider;	//To avoid double damage to buildings, since we have a collider on each quadrant

	/// <summary>
	/// While alive: 0 is the entry walk and summon, 1 is patrol, 2 is vanished, 3 is the dying
	/// walk, 4 is the black-screen fade, and 5 is attacking. While dead: 0 waits and 1 hands over
	/// to the second phase.
	/// </summary>
	int _innerState;
	/// <summary>
	/// The state that state 5 returns to; state 0 writes 0 every frame, and state 0 writes 1 when
	/// it hands over to state 1.
	/// </summary>
	int _lastInnerState;

	/// <summary>
	/// Shared timer: SpawnPermanentHoles, SpawnControl and AutomaticSpawnControl all add to it and
	/// set it back to zero, each with its own meaning.
	/// </summary>
	float _monsterSpawnTimer;	//Counts the spawn time between each spawn

	/// <summary>
	/// Cleared by DontMove, after which Update returns at once.
	/// </summary>
	bool _bossActive;

	/// <summary>
	/// Seconds spent hidden in state 2; a value of 0 marks the first hidden frame.
	/// </summary>
	float _fadeTimer;

	/// <summary>
	/// Arrivals counted in state 1 since the last attack.
	/// </summary>
	int _moveCounter;
	/// <summary>
	/// Passed to NextOrientation as isLeft, so true means counter-clockwise patrol; each
	/// reappearance from state 2 flips it.
	/// </summary>
	bool _movingLeft;

	int _movesToAttack;

	/// <summary>
	/// Monsters in the current wave; _secondToSpawn is the timer value at which the next one
	/// appears.
	/// </summary>
	int _setToSpawn;
	float _secondToSpawn;

	float _spawnTimer;

	int _lastUsedIndex;

	int _damageCounter;

	float _lightMultiplier;

	/// <summary>
	/// The BansheeHealthControl on the same object, fetched in Start.
	/// </summary>
	BansheeHealthControl _healthConnection;

	/// <summary>
	/// Instantiated by MonsterDying, which expects a BansheeState2 component on it.
	/// </summary>
	public GameObject SecondBanshee;
	public GameObject BansheeTransitionEffects;
	/// <summary>
	/// At the end of state 4, Banshee1Background is destroyed and Banshee2Background is activated.
	/// </summary>
	public GameObject Banshee1Background;
	public GameObject Banshee2Background;
	/// <summary>
	/// Faded in by state 4 through its material alpha, then passed to the second-phase boss.
	/// </summary>
	public GameObject BlackScreen;
	/// <summary>
	/// Seconds spent in dead state 0; after more than 2 s the boss moves on to MonsterDying.
	/// </summary>
	float BlackScreenTimer;

	//////////////////////////////////////////////////////////////////////	FULL SCRIPT BEGIN
	
	public BansheeState1()
	{
		// Holds four thresholds; SetStartValues fills them.
		this._nextDissapear = new int[4];
		// A small positive value lets the spawn grunt countdown in state 0 start running.
		this._spawnGruntTimer = 0.01f;
		this._justAttackedTo = string.Empty;
		this._bossActive = true;
	}

	/// <summary>
	/// Stops all behaviour in Update and hides meshes 2 and 3; Mesh1's renderer is left as it is.
	/// </summary>
	public virtual void DontMove ()
	{
		this._bossActive = false;
		if (this.BansheeMesh2.renderer.enabled)
			this.BansheeMesh2.renderer.enabled = false;
		if (this.BansheeMesh3.renderer.enabled)
			this.BansheeMesh3.renderer.enabled = false;
	}

	/// <summary>
	/// Multiplies movement speed; for example, 0.5 halves each step of MoveToNextPosition.
	/// </summary>
	public virtual void SetSpecialSlow (float newSlowValue)
	{
		this._specialSlowModifier = newSlowValue;
	}
	
	/// <summary>
	/// Called every frame in state 5 but fires only when the cooldown has set _canAttack. It spawns
	/// one projectile at the boss, configures it with the launcher, orientation, origin, range and
	/// damage, switches to the attack pose and plays the attack sound.
	/// </summary>
	public virtual void AttackTarget ()
	{
		if (this._isDead)
			return;
		
		if (this._canAttack) {
			this._canAttack = false;
			// Starts the next cooldown; Update re-enables attacking once this passes AttackDelay.
			this._currentTime = 0;

			this._isAttacking = true;

			GameObject projectile = null;

			projectile = ((GameObject)GameObject.Instantiate(this.MagicMissile,base.transform.position,base.transform.rotation)) as GameObject;
			((monsterProjectile)projectile.GetComponent(typeof(monsterProjectile))).SetLauncher(this.gameObject);
			((monsterProjectile)projectile.GetComponent(typeof(monsterProjectile))).rotateToOrientation(this._orientation);
			((monsterProjectile)projectile.GetComponent(typeof(monsterProjectile))).originPosition = base.transform.position;
			((monsterProjectile)projectile.GetComponent(typeof(monsterProjectile))).distance = this.AttackRange;
			((monsterProjectile)projectile.GetComponent(typeof(monsterProjectile))).attackPoints = this.AttackValue;
			
			// Lets state 5 go back to _lastInnerState at its next one-second mark.
			this._attackFinished = true;
			
			this._startAttacking = false;

			this.AttackTowards(this._orientation);

			AudioSource.PlayClipAtPoint(this.AttackGrunt,base.transform.position);

			this._isAttacking = false;
		}
	}
	
	/// <summary>
	/// Only the field changes; unlike UpdateQuadrant, this does not move the boss's MonsterPosition
	/// entry.
	/// </summary>
	public virtual void SetPosition (int newPosition)
	{
		this._position = newPosition;
	}
	
	public virtual void SetOrientation (string newOrientation)
	{
		this._orientation = newOrientation;
	}
	
	/// <summary>
	/// Picks the next waypoint. The sector is fixed first: the two neighbouring sectors at the
	/// current position are compared, and the one whose point is nearer _moveToFinal wins. The slot
	/// then moves by one. _orientation and _position are the values UpdateQuadrant last read from
	/// the actual location.
	/// </summary>
	public virtual void UpdateMovement ()
	{
		if (this._orientation != this._destOrientation) {
			
			string closeLeft = this.GetCloseOrientation(this._orientation,true);
			string closeRight = this.GetCloseOrientation(this._orientation,false);

			Vector3 optionLeft = LevelQuadrants.getFromQuadrant(closeLeft,this._position);
			Vector3 optionRight = LevelQuadrants.getFromQuadrant(closeRight,this._position);

			double closeLeftDistance = Vector3.Distance(optionLeft,this._moveToFinal);
			double closeRightDistance = Vector3.Distance(optionRight,this._moveToFinal);

			// On a tie the counter-clockwise neighbour wins, e.g. at "N" with equal distances the
			// boss steps to "NW".
			if (closeLeftDistance <= closeRightDistance)
				this._moveTo = optionLeft;
			else
				this._moveTo = optionRight;
			
		} else if (this._position != this._destPosition) {
			
			// Slots change one at a time, e.g. going from slot 3 to slot 1 passes through slot 2.
			if (this._position > this._destPosition)
				this._moveTo = LevelQuadrants.getFromQuadrant(this._orientation,this._position - 1);
			else
				this._moveTo = LevelQuadrants.getFromQuadrant(this._orientation,this._position + 1);
			
		} else if (this._isDead)
			this._moveTo = this._moveToFinal;
	}

	/// <summary>
	/// Returns a fixed point for the current orientation, at distance 30 along an axis and 23 per
	/// axis on diagonals, with z at -2. Any other orientation string gives (0,0,0).
	/// </summary>
	public virtual Vector3 GoOutOfReachFromQuadrant ()
	{
		Vector3 outOfSight = new Vector3();
		
		if(this._orientation == "N")
			outOfSight = new Vector3(0,30,-2);
		else if(this._orientation == "NE")
			outOfSight = new Vector3(23,23,-2);
		else if(this._orientation == "E")
			outOfSight = new Vector3(30,0,-2);
		else if(this._orientation == "SE")
			outOfSight = new Vector3(23,-23,-2);
		else if(this._orientation == "S")
			outOfSight = new Vector3(0,-30,-2);
		else if(this._orientation == "SW")
			outOfSight = new Vector3(-23,-23,-2);
		else if(this._orientation == "W")
			outOfSight = new Vector3(-30,0,-2);
		else if(this._orientation == "NW")
			outOfSight = new Vector3(-23,30,-2);
		
		return outOfSight;
	}

	/// <summary>
	/// isLeft gives the counter-clockwise neighbour (N to NW) and otherwise the clockwise one (N to
	/// NE); an unknown orientation returns "N".
	/// </summary>
	public virtual string GetCloseOrientation (string theOrientation, bool isLeft)
	{
		return theOrientation == "N"?(!isLeft?"NE":"NW"):(theOrientation == "NE"?(!isLeft?"E":"N"):(theOrientation == "E"?(!isLeft?"SE":"NE"):(theOrientation == "SE"?(!isLeft?"S":"E"):(theOrientation == "S"?(!isLeft?"SW":"SE"):(theOrientation == "SW"?(!isLeft?"W":"S"):(theOrientation == "W"?(!isLeft?"NW":"SW"):(theOrientation == "NW"?(!isLeft?"N":"W"):"N")))))));
	}
	
	/// <summary>
	/// Sets the walk frames for an orientation and shows only the mesh that holds them. The
	/// west-side directions reuse the ranges of their eastern counterparts with -1 instead of 1 as
	/// changeMaterial's second argument. Because of _animationChanged, only the first call after
	/// each reset has any effect.
	/// </summary>
	public virtual void TurnToOrientation (string theOrientation)
	{
		if (!this._animationChanged) {

			int bansheePart = 0;

			//Set a new set of sprites for animation
			if (theOrientation == "N") {
				bansheePart = 1;
				this._animation1.walkAnimationStart = 0;
				this._animation1.walkAnimationEnd = 8;
				this._animation1.changeMaterial(this._animation1.atlas1,1);
			} else if (theOrientation == "NE") {
				bansheePart = 1;
				this._animation1.walkAnimationStart = 40;
				this._animation1.walkAnimationEnd = 48;
				this._animation1.changeMaterial(this._animation1.atlas1,1);
			} else if (theOrientation == "E") {
				bansheePart = 2;
				this._animation2.walkAnimationStart = 8;
				this._animation2.walkAnimationEnd = 16;
				this._animation2.changeMaterial(this._animation2.atlas2,1);
			} else if (theOrientation == "SE") {
				bansheePart = 2;
				this._animation2.walkAnimationStart = 40;
				this._animation2.walkAnimationEnd = 48;
				this._animation2.changeMaterial(this._animation2.atlas2,1);
			} else if (theOrientation == "S") {
				bansheePart = 3;
				this._animation3.walkAnimationStart = 8;
				this._animation3.walkAnimationEnd = 16;
				this._animation3.changeMaterial(this._animation3.atlas3,1);
			} else if (theOrientation == "SW") {
				bansheePart = 2;
				this._animation2.walkAnimationStart = 40;
				this._animation2.walkAnimationEnd = 48;
				this._animation2.changeMaterial(this._animation2.atlas2,-1);
			} else if (theOrientation == "W") {
				bansheePart = 2;
				this._animation2.walkAnimationStart = 8;
				this._animation2.walkAnimationEnd = 16;
				this._animation2.changeMaterial(this._animation2.atlas2,-1);
			} else if (theOrientation == "NW") {
				bansheePart = 1;
				this._animation1.walkAnimationStart = 40;
				this._animation1.walkAnimationEnd = 48;
				this._animation1.changeMaterial(this._animation1.atlas1,-1);
			}
			
			// Only the chosen mesh stays rendered and looping; the other two get animationLoop 0.
			if (bansheePart == 1) {
				if (!this.BansheeMesh1.renderer.enabled)
					this.BansheeMesh1.renderer.enabled = true;
				if (this.BansheeMesh2.renderer.enabled)
					this.BansheeMesh2.renderer.enabled = false;
				if (this.BansheeMesh3.renderer.enabled)
					this.BansheeMesh3.renderer.enabled = false;
				this._animation1.animationLoop = 1;
				this._animation2.animationLoop = 0;
				this._animation3.animationLoop = 0;
			} else if (bansheePart == 2) {
				if (this.BansheeMesh1.renderer.enabled)
					this.BansheeMesh1.renderer.enabled = false;
				if (!this.BansheeMesh2.renderer.enabled)
					this.BansheeMesh2.renderer.enabled = true;
				if (this.BansheeMesh3.renderer.enabled)
					this.BansheeMesh3.renderer.enabled = false;
				this._animation1.animationLoop = 0;
				this._animation2.animationLoop = 1;
				this._animation3.animationLoop = 0;
			} else if (bansheePart == 3) {
				if (this.BansheeMesh1.renderer.enabled)
					this.BansheeMesh1.renderer.enabled = false;
				if (this.BansheeMesh2.renderer.enabled)
					this.BansheeMesh2.renderer.enabled = false;
				if (!this.BansheeMesh3.renderer.enabled)
					this.BansheeMesh3.renderer.enabled = true;
				this._animation1.animationLoop = 0;
				this._animation2.animationLoop = 0;
				this._animation3.animationLoop = 1;
			}
			
			//Now this bastard can play it's own animations
			this._animationChanged = true;
		}
	}
	
	/// <summary>
	/// Chooses a one-frame idle pose (end is start plus one) from the direction's quadrant and the
	/// ratio of x to y. For example, (1,5) has x below 0.3·y, so it takes the first branch; (5,1)
	/// has 0.3·x above y, so it takes the second; (2,2) falls to the third.
	/// </summary>
	public virtual void IdleToDirection (Vector3 theDirection)
	{
		int bansheePart = 0;
		
		//Set a new set of sprites for animation
		if(theDirection.x >= 0 && theDirection.y >= 0) {
			// A zero vector falls into this first quadrant test and, since 0 ≥ 0 and 0 ≤ 0, ends
			// in the third branch.
			if (!(theDirection.x >= theDirection.y * 0.3f)) {
				bansheePart = 2;
				this._animation2.walkAnimationStart = 40;
				this._animation2.walkAnimationEnd = 41;
				this._animation2.changeMaterial(this._animation2.atlas2,1);
			} else if (!(theDirection.x * 0.3f <= theDirection.y)) {
				bansheePart = 1;
				this._animation1.walkAnimationStart = 56;
				this._animation1.walkAnimationEnd = 57;
				this._animation1.changeMaterial(this._animation1.atlas1,-1);
			} else {
				bansheePart = 2;
				this._animation2.walkAnimationStart = 16;
				this._animation2.walkAnimationEnd = 17;
				this._animation2.changeMaterial(this._animation2.atlas2,-1);
			}
		} else if(theDirection.x >= 0 && theDirection.y <= 0) {
			if (!(theDirection.x >= theDirection.y * -0.3f)) {
				bansheePart = 1;
				this._animation1.walkAnimationStart = 8;
				this._animation1.walkAnimationEnd = 9;
				this._animation1.changeMaterial(this._animation1.atlas1,1);
			} else if (!(theDirection.x * 0.3f <= theDirection.y * -1)) {
				bansheePart = 1;
				this._animation1.walkAnimationStart = 56;
				this._animation1.walkAnimationEnd = 57;
				this._animation1.changeMaterial(this._animation1.atlas1,-1);
			} else {
				bansheePart = 1;
				this._animation1.walkAnimationStart = 32;
				this._animation1.walkAnimationEnd = 33;
				this._animation1.changeMaterial(this._animation1.atlas1,-1);
			}
		} else if(theDirection.x <= 0 && theDirection.y <= 0) {
			if (!(theDirection.x * -1 >= theDirection.y * -0.3f)) {
				bansheePart = 1;
				this._animation1.walkAnimationStart = 8;
				this._animation1.walkAnimationEnd = 9;
				this._animation1.changeMaterial(this._animation1.atlas1,1);
			} else if (!(theDirection.x * -0.3f <= theDirection.y * -1)) {
				bansheePart = 1;
				this._animation1.walkAnimationStart = 56;
				this._animation1.walkAnimationEnd = 57;
				this._animation1.changeMaterial(this._animation1.atlas1,1);
			} else {
				bansheePart = 1;
				this._animation1.walkAnimationStart = 32;
				this._animation1.walkAnimationEnd = 33;
				this._animation1.changeMaterial(this._animation1.atlas1,1);
			}
		} else if(theDirection.x <= 0 && theDirection.y >= 0) {
			// This quadrant uses 0.25 instead of 0.3 in its first ratio test.
			if (!(theDirection.x * -1 >= theDirection.y * 0.25f)) {
				bansheePart = 2;
				this._animation2.walkAnimationStart = 40;
				this._animation2.walkAnimationEnd = 41;
				this._animation2.changeMaterial(this._animation2.atlas2,1);
			} else if (!(theDirection.x * -0.3f <= theDirection.y)) {
				bansheePart = 1;
				this._animation1.walkAnimationStart = 56;
				this._animation1.walkAnimationEnd = 57;
				this._animation1.changeMaterial(this._animation1.atlas1,1);
			} else {
				bansheePart = 2;
				this._animation2.walkAnimationStart = 16;
				this._animation2.walkAnimationEnd = 17;
				this._animation2.changeMaterial(this._animation2.atlas2,1);
			}
		}
		
		if (bansheePart == 1) {
			if (!this.BansheeMesh1.renderer.enabled)
				this.BansheeMesh1.renderer.enabled = true;
			if (this.BansheeMesh2.renderer.enabled)
				this.BansheeMesh2.renderer.enabled = false;
			if (this.BansheeMesh3.renderer.enabled)
				this.BansheeMesh3.renderer.enabled = false;
			this._animation1.animationLoop = 1;
			this._animation2.animationLoop = 0;
			this._animation3.animationLoop = 0;
		} else if (bansheePart == 2) {
			if (this.BansheeMesh1.renderer.enabled)
				this.BansheeMesh1.renderer.enabled = false;
			if (!this.BansheeMesh2.renderer.enabled)
				this.BansheeMesh2.renderer.enabled = true;
			if (this.BansheeMesh3.renderer.enabled)
				this.BansheeMesh3.renderer.enabled = false;
			this._animation1.animationLoop = 0;
			this._animation2.animationLoop = 1;
			this._animation3.animationLoop = 0;
		} else if (bansheePart == 3) {
			if (this.BansheeMesh1.renderer.enabled)
				this.BansheeMesh1.renderer.enabled = false;
			if (this.BansheeMesh2.renderer.enabled)
				this.BansheeMesh2.renderer.enabled = false;
			if (!this.BansheeMesh3.renderer.enabled)
				this.BansheeMesh3.renderer.enabled = true;
			this._animation1.animationLoop = 0;
			this._animation2.animationLoop = 0;
			this._animation3.animationLoop = 1;
		}
	}

	/// <summary>
	/// Uses the same mesh and side layout as TurnToOrientation, with every frame range moved 8
	/// frames later (N: walk 0–8, attack 8–16). It is not guarded by _animationChanged, so it
	/// replaces the walk frames at once.
	/// </summary>
	public virtual void AttackTowards (string theOrientation)
	{
		int bansheePart = 0;
		
		//Set a new set of sprites for animation
		if(theOrientation == "N") {
			bansheePart = 1;
			this._justAttackedTo = "N";
			this._animation1.walkAnimationStart = 8;
			this._animation1.walkAnimationEnd = 16;
			this._animation1.changeMaterial(this._animation1.atlas1,1);
		} else if(theOrientation == "NE") {
			bansheePart = 1;
			this._justAttackedTo = "NE";
			this._animation1.walkAnimationStart = 48;
			this._animation1.walkAnimationEnd = 56;
			this._animation1.changeMaterial(this._animation1.atlas1,1);
		} else if(theOrientation == "E") {
			bansheePart = 2;
			this._justAttackedTo = "E";
			this._animation2.walkAnimationStart = 16;
			this._animation2.walkAnimationEnd = 24;
			this._animation2.changeMaterial(this._animation2.atlas2,1);
		} else if(theOrientation == "SE") {
			bansheePart = 2;
			this._justAttackedTo = "SE";
			this._animation2.walkAnimationStart = 48;
			this._animation2.walkAnimationEnd = 56;
			this._animation2.changeMaterial(this._animation2.atlas2,1);
		} else if(theOrientation == "S") {
			bansheePart = 3;
			this._justAttackedTo = "S";
			this._animation3.walkAnimationStart = 16;
			this._animation3.walkAnimationEnd = 24;
			this._animation3.changeMaterial(this._animation3.atlas3,1);
		} else if(theOrientation == "SW") {
			bansheePart = 2;
			this._justAttackedTo = "SW";
			this._animation2.walkAnimationStart = 48;
			this._animation2.walkAnimationEnd = 56;
			this._animation2.changeMaterial(this._animation2.atlas2,-1);
		} else if(theOrientation == "W") {
			bansheePart = 2;
			this._justAttackedTo = "W";
			this._animation2.walkAnimationStart = 16;
			this._animation2.walkAnimationEnd = 24;
			this._animation2.changeMaterial(this._animation2.atlas2,-1);
		} else if(theOrientation == "NW") {
			bansheePart = 1;
			this._justAttackedTo = "NW";
			this._animation1.walkAnimationStart = 48;
			this._animation1.walkAnimationEnd = 56;
			this._animation1.changeMaterial(this._animation1.atlas1,-1);
		}
		
		if (bansheePart == 1) {
			if (!this.BansheeMesh1.renderer.enabled)
				this.BansheeMesh1.renderer.enabled = true;
			if (this.BansheeMesh2.renderer.enabled)
				this.BansheeMesh2.renderer.enabled = false;
			if (this.BansheeMesh3.renderer.enabled)
				this.BansheeMesh3.renderer.enabled = false;
			this._animation1.animationLoop = 1;
			this._animation2.animationLoop = 0;
			this._animation3.animationLoop = 0;
		} else if (bansheePart == 2) {
			if (this.BansheeMesh1.renderer.enabled)
				this.BansheeMesh1.renderer.enabled = false;
			if (!this.BansheeMesh2.renderer.enabled)
				this.BansheeMesh2.renderer.enabled = true;
			if (this.BansheeMesh3.renderer.enabled)
				this.BansheeMesh3.renderer.enabled = false;
			this._animation1.animationLoop = 0;
			this._animation2.animationLoop = 1;
			this._animation3.animationLoop = 0;
		} else if (bansheePart == 3) {
			if (this.BansheeMesh1.renderer.enabled)
				this.BansheeMesh1.renderer.enabled = false;
			if (this.BansheeMesh2.renderer.enabled)
				this.BansheeMesh2.renderer.enabled = false;
			if (!this.BansheeMesh3.renderer.enabled)
				this.BansheeMesh3.renderer.enabled = true;
			this._animation1.animationLoop = 0;
			this._animation2.animationLoop = 0;
			this._animation3.animationLoop = 1;
		}
	}
	
	/// <summary>
	/// Per-frame walking: refresh the walk frames if needed, then move at most Speed·slow·deltaTime
	/// toward _moveTo. For example, with Speed 2, slow 1 and deltaTime 0.02, the boss moves 0.04
	/// units. Vector3.MoveTowards lands exactly on the target when closer than one step, so the
	/// arrival check below fires.
	/// </summary>
	public virtual void MoveToNextPosition ()
	{
		this.TurnToOrientation(this._orientation);
		
		//Then continue the actual movement
		this.transform.position = Vector3.MoveTowards(this.transform.position,this._moveTo,Time.deltaTime * this.Speed * this._specialSlowModifier);
		
		// On arrival, the next waypoint is chosen and the walk frames may be refreshed for the new
		// step.
		if (this.transform.position == this._moveTo) {
			this._startPosition = this._moveTo;
			this.UpdateMovement();
			this._animationChanged = false;
		}
	}

	/// <summary>
	/// Resets the boss for its entry. It must run after Start has cached _healthConnection and
	/// _startSize, and it caches the animation components every other helper uses. The boss starts
	/// at "N" slot 1 and heads for "N" slot 2.
	/// </summary>
	public virtual void SetStartValues ()
	{
		this._specialSlowModifier = 1;
		
		//We go forward by default at start, useful for entry animation
		this._orientation = "N";
		this._position = 1;

		this._startPosition = this.transform.position;

		//Setup destination coords and status
		this._moveToFinal = LevelQuadrants.getFromQuadrant("N",2);
		//...And tell also where to go, starts always from position N1
		this._moveTo = LevelQuadrants.getFromQuadrant("N",2);
		this._destPosition = 2;
		this._destOrientation = "N";
		
		//Set to spawn life
		this._hp = this.HealthPoints;

		// The health control starts at full HealthPoints.
		this._healthConnection.SetHealth(this.HealthPoints);
		this._healthConnection.SetBackConnection(1);

		this._innerState = 0;

		// The integer casts truncate: HealthPoints 1000 gives 750, 500 and 250; HealthPoints 10
		// gives 7, 5 and 2.
		float piece = this.HealthPoints * 0.75f;
		this._nextDissapear[0] = (int)piece;
		piece = this.HealthPoints * 0.5f;
		this._nextDissapear[1] = (int)piece;
		piece = this.HealthPoints * 0.25f;
		this._nextDissapear[2] = (int)piece;
		this._nextDissapear[3] = 0;

		if (this.VanishEffects != null)
		{
			if (this.VanishEffects.activeInHierarchy)
				this.VanishEffects.SetActive(false);
		}

		if (this.AppearEffects != null)
		{
			if (this.AppearEffects.activeInHierarchy)
				this.AppearEffects.SetActive(false);
		}
		
		this._isDead = false;
		
		// The animation components must be cached before any sprite method below dereferences
		// them.
		this._animation1 = ((animationControl)this.BansheeMesh1.GetComponent(typeof(animationControl)));
		this._animation2 = ((animationControl)this.BansheeMesh2.GetComponent(typeof(animationControl)));
		this._animation3 = ((animationControl)this.BansheeMesh3.GetComponent(typeof(animationControl)));
		
		this._animation1.SetStartSize(this._startSize.x);
		this._animation2.SetStartSize(this._startSize.x);
		this._animation3.SetStartSize(this._startSize.x);
		
		// All three meshes start visible, each looping its own frame range.
		this._animation1.walkAnimationStart = 24;
		this._animation1.walkAnimationEnd = 32;
		this._animation2.walkAnimationStart = 0;
		this._animation2.walkAnimationEnd = 8;
		this._animation3.walkAnimationStart = 0;
		this._animation3.walkAnimationEnd = 8;
		this._animation1.changeMaterial(this._animation1.atlas1,1);
		this._animation2.changeMaterial(this._animation2.atlas2,1);
		this._animation3.changeMaterial(this._animation3.atlas3,1);
		
		this._animation1.animationLoop = 1;
		this._animation2.animationLoop = 1;
		this._animation3.animationLoop = 1;
		

		if (!this.BansheeMesh1.renderer.enabled)
			this.BansheeMesh1.renderer.enabled = true;
		if (!this.BansheeMesh2.renderer.enabled)
			this.BansheeMesh2.renderer.enabled = true;
		if (!this.BansheeMesh3.renderer.enabled)
			this.BansheeMesh3.renderer.enabled = true;

		// Puts the red bar at half of Mesh1's height and x = -1.8, then lays the green bar on it
		// with z lowered by 0.2.
		float offsetSpawnPoint = this.BansheeMesh1.transform.localScale.y / 2;
		this.RedBar.transform.localPosition = new Vector3(this.RedBar.transform.localPosition.x,offsetSpawnPoint,this.RedBar.transform.localPosition.z);
		float newPosition = -1.8f;
		this.RedBar.transform.localPosition = new Vector3(newPosition,this.RedBar.transform.localPosition.y,this.RedBar.transform.localPosition.z);
		this.GreenBar.position = this.RedBar.transform.position;
		float greenOffSet = this.GreenBar.position.z - 0.2f;
		this.GreenBar.position = new Vector3(this.GreenBar.position.x,this.GreenBar.position.y,greenOffSet);

		// Both bars stay hidden until changeSizeBarHP sees HP below full.
		if (this.RedBar.activeInHierarchy)
			this.RedBar.SetActive(false);
		if (this.GreenBar.gameObject.activeInHierarchy)
			this.GreenBar.gameObject.SetActive(false);

		this._justSpawned = true;
		this._wasDead = false;

		((TextMesh)this.GoldObject.transform.GetComponentInChildren(typeof(TextMesh))).text = this.GoldDrop.ToString();

		if (this.GoldObject.activeInHierarchy)
			this.GoldObject.SetActive(false);



		// Draws the hidden time that state 2 compares _fadeTimer against.
		this.SetNextAppearTime();
	}

	/// <summary>
	/// Rolls 0–7 (the integer Random.Range excludes 8). If the roll equals the current orientation,
	/// it is bumped one step clockwise, so the current orientation is never returned. The clockwise
	/// neighbour has a 2 in 8 chance: at "N", rolls 0 and 1 both give "NE".
	/// </summary>
	public virtual string RandomNewOrientation ()
	{
		int selectedOrientation = UnityEngine.Random.Range(0,8);
		string orientation = "N";
		if (selectedOrientation == 0) {
			orientation = "N";
			if (this._orientation == "N")
				orientation = "NE";
		} else if (selectedOrientation == 1) {
			orientation = "NE";
			if (this._orientation == "NE")
				orientation = "E";
		} else if (selectedOrientation == 2) {
			orientation = "E";
			if (this._orientation == "E")
				orientation = "SE";
		} else if (selectedOrientation == 3) {
			orientation = "SE";
			if (this._orientation == "SE")
				orientation = "S";
		} else if (selectedOrientation == 4) {
			orientation = "S";
			if (this._orientation == "S")
				orientation = "SW";
		} else if (selectedOrientation == 5) {
			orientation = "SW";
			if (this._orientation == "SW")
				orientation = "W";
		} else if (selectedOrientation == 6) {
			orientation = "W";
			if (this._orientation == "W")
				orientation = "NW";
		} else if (selectedOrientation == 7) {
			orientation = "NW";
			if (this._orientation == "NW")
				orientation = "N";
		}
		
		return orientation;
	}
	
	/// <summary>
	/// Works only on the four cardinal points; a diagonal or unknown orientation returns null.
	/// </summary>
	public virtual string ClockWiseNextCardinalPoint ()
	{
		string orientation = null;
		if (this._orientation == "N")
			orientation = "E";
		else if (this._orientation == "E")
			orientation = "S";
		else if (this._orientation == "S")
			orientation = "W";
		else if (this._orientation == "W")
			orientation = "N";
		
		return orientation;
	}

	/// <summary>
	/// Flips a coin (Range(0,2) gives 0 or 1) and then applies the NextOrientation mapping, where
	/// left is counter-clockwise; an unknown orientation returns null.
	/// </summary>
	public virtual string RandomNextOrientation (string theOrientation)
	{
		int selectedOrientation = UnityEngine.Random.Range(0,2);
		bool isLeft = default(bool);
		string orientation = null;
		if (selectedOrientation == 0)
			isLeft = true;
		else
			isLeft = false;

		if (theOrientation == "N") {
			if (isLeft)
				orientation = "NW";
			else
				orientation = "NE";
		} else if (theOrientation == "NE") {
			if (isLeft)
				orientation = "N";
			else
				orientation = "E";
		} else if (theOrientation == "E") {
			if (isLeft)
				orientation = "NE";
			else
				orientation = "SE";
		} else if (theOrientation == "SE") {
			if (isLeft)
				orientation = "E";
			else
				orientation = "S";
		} else if (theOrientation == "S") {
			if (isLeft)
				orientation = "SE";
			else
				orientation = "SW";
		} else if (theOrientation == "SW") {
			if (isLeft)
				orientation = "S";
			else
				orientation = "W";
		} else if (theOrientation == "W") {
			if (isLeft)
				orientation = "SW";
			else
				orientation = "NW";
		} else if (theOrientation == "NW") {
			if (isLeft)
				orientation = "W";
			else
				orientation = "N";
		}

		return orientation;
	}

	/// <summary>
	/// Returns one sector counter-clockwise when isLeft is true and clockwise otherwise; an unknown
	/// orientation returns null. States 0, 1 and 2 use this to set the next patrol sector.
	/// </summary>
	public virtual string NextOrientation (string theOrientation, bool isLeft)
	{	
		string orientation = null;
		if (theOrientation == "N") {
			if (isLeft)
				orientation = "NW";
			else
				orientation = "NE";
		} else if (theOrientation == "NE") {
			if (isLeft)
				orientation = "N";
			else
				orientation = "E";
		} else if (theOrientation == "E") {
			if (isLeft)
				orientation = "NE";
			else
				orientation = "SE";
		} else if (theOrientation == "SE") {
			if (isLeft)
				orientation = "E";
			else
				orientation = "S";
		} else if (theOrientation == "S") {
			if (isLeft)
				orientation = "SE";
			else
				orientation = "SW";
		} else if (theOrientation == "SW") {
			if (isLeft)
				orientation = "S";
			else
				orientation = "W";
		} else if (theOrientation == "W") {
			if (isLeft)
				orientation = "SW";
			else
				orientation = "NW";
		} else if (theOrientation == "NW") {
			if (isLeft)
				orientation = "W";
			else
				orientation = "N";
		}
		
		return orientation;
	}

	//Our death animation
	public virtual void DieAnimation ()
	{
		int bansheePart = default(int);
		
		//Set a new set of sprites for animation
		if(this._orientation == "N") {
			bansheePart = 1;
			this._animation1.dieAnimationStart = 16;
			this._animation1.dieAnimationEnd = 24;
			this._animation1.changeMaterial(this._animation1.atlas1,1);
		} else if(this._orientation == "NE") {
			bansheePart = 1;
			this._animation1.dieAnimationStart = 40;
			this._animation1.dieAnimationEnd = 48;
			this._animation1.changeMaterial(this._animation1.atlas1,1);
		} else if(this._orientation == "E") {
			bansheePart = 2;
			this._animation2.dieAnimationStart = 0;
			this._animation2.dieAnimationEnd = 8;
			this._animation2.changeMaterial(this._animation2.atlas2,1);
		} else if(this._orientation == "SE") {
			bansheePart = 2;
			this._animation2.dieAnimationStart = 24;
			this._animation2.dieAnimationEnd = 32;
			this._animation2.changeMaterial(this._animation2.atlas2,1);
		} else if(this._orientation == "S") {
			bansheePart = 2;
			this._animation2.dieAnimationStart = 48;
			this._animation2.dieAnimationEnd = 56;
			this._animation2.changeMaterial(this._animation2.atlas2,1);
		} else if(this._orientation == "SW") {
			bansheePart = 2;
			this._animation2.dieAnimationStart = 24;
			this._animation2.dieAnimationEnd = 32;
			this._animation2.changeMaterial(this._animation2.atlas2,-1);
		} else if(this._orientation == "W") {
			bansheePart = 2;
			this._animation2.dieAnimationStart = 0;
			this._animation2.dieAnimationEnd = 8;
			this._animation2.changeMaterial(this._animation2.atlas2,-1);
		} else if(this._orientation == "NW") {
			bansheePart = 1;
			this._animation1.dieAnimationStart = 40;
			this._animation1.dieAnimationEnd = 48;
			this._animation1.changeMaterial(this._animation1.atlas1,-1);
		}
		
		if (bansheePart == 1) {
			if (!this.BansheeMesh1.renderer.enabled)
				this.BansheeMesh1.renderer.enabled = true;
			if (this.BansheeMesh2.renderer.enabled)
				this.BansheeMesh2.renderer.enabled = false;
			if (this.BansheeMesh3.renderer.enabled)
				this.BansheeMesh3.renderer.enabled = false;
			this._animation1.animationLoop = 3;
			this._animation2.animationLoop = 0;
			this._animation3.animationLoop = 0;
		} else if (bansheePart == 2) {
			if (this.BansheeMesh1.renderer.enabled)
				this.BansheeMesh1.renderer.enabled = false;
			if (!this.BansheeMesh2.renderer.enabled)
				this.BansheeMesh2.renderer.enabled = true;
			if (this.BansheeMesh3.renderer.enabled)
				this.BansheeMesh3.renderer.enabled = false;
			this._animation1.animationLoop = 0;
			this._animation2.animationLoop = 3;
			this._animation3.animationLoop = 0;
		} else if (bansheePart == 3) {
			if (this.BansheeMesh1.renderer.enabled)
				this.BansheeMesh1.renderer.enabled = false;
			if (this.BansheeMesh2.renderer.enabled)
				this.BansheeMesh2.renderer.enabled = false;
			if (!this.BansheeMesh3.renderer.enabled)
				this.BansheeMesh3.renderer.enabled = true;
			this._animation1.animationLoop = 0;
			this._animation2.animationLoop = 0;
			this._animation3.animationLoop = 3;
		}
	}
	
	/// <summary>
	/// Finds the quadrant point nearest the boss and reads its orientation and slot. While alive,
	/// the MonsterPosition entry is moved by dropping the old slot and adding the new one; while
	/// dead, only the fields change.
	/// </summary>
	public virtual void UpdateQuadrant ()
	{
		Vector3 bestQuadrant = LevelQuadrants.getClosestQuadrant(this.transform.position);
		string newOrientation = LevelQuadrants.getOrientation(bestQuadrant);
		int newPosition = LevelQuadrants.getPosition(bestQuadrant);
		
		if (newOrientation != this._orientation) {
			if (!this._isDead) {
				MonsterPosition.DropRawMonster(this.gameObject,this._orientation,this._position);
				this._orientation = newOrientation;
				MonsterPosition.AddRawMonster(this.gameObject,this._orientation,this._position);

				// A sector change needs new walk frames, so TurnToOrientation is allowed to run
				// again.
				this._animationChanged = false;
			} else {
				this._orientation = newOrientation;
			}
		} 
		
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(newPosition, this.transform.position)) {

			// As above, a living boss is dropped from its old slot and added back under the new
			// position.
			if (!this._isDead) {
				MonsterPosition.DropRawMonster(this.gameObject,this._orientation,this._position);

				this._position = newPosition;
				
				MonsterPosition.AddRawMonster(this.gameObject,this._orientation,this._position);
			} else {
				this._position = newPosition;
			}
		}
	}

	/// <summary>
	/// Takes a new HP value and redraws the bar. For example, with HealthPoints 1000 and newHP 600,
	/// the fraction is 0.6 and the green x scale is 0.3. Negative HP is clamped to 0 first.
	/// </summary>
	public virtual void changeSizeBarHP (int newHP)
	{
		float newScale = 0;
		
		this._hp = newHP;
		
		float clampedHp = this._hp;
		if (clampedHp < 0) {
			clampedHp = 0;
			this._hp = 0;
		}
		float maxHp = this.HealthPoints;
		float healthFraction = clampedHp / maxHp;
		newScale = healthFraction * 0.5f;

		// Only one threshold is checked per call: a drop from 800 to 400 advances past 750 only,
		// and the next call tests 500. Reaching exactly 0 skips this and is handled below.
		if (this._hp > 0 && this._hp < this._nextDissapear[this._nextDissapearIndex]) {
			UnityEngine.Debug.Log("just changed because health is: " + this._hp + ", and theSaveControl change occurs at: " + this._nextDissapear[this._nextDissapearIndex]);
			this._nextDissapearIndex++;
			this._innerState = 2;
		}



		// The bars appear once HP is below full and hide again only at exactly full scale.
		if (this.RedBar != null && !this.RedBar.activeInHierarchy && newScale < 0.5f) {
			this.RedBar.SetActive(true);
			this.GreenBar.gameObject.SetActive(true);
		} else if (this.RedBar != null && this.RedBar.activeInHierarchy && newScale == 0.5f) {
			this.RedBar.SetActive(false);
			this.GreenBar.gameObject.SetActive(false);
		}
		
		this.GreenBar.localScale = new Vector3(newScale,1,0.5f);
		
		// The first time HP reaches zero, the boss starts the dying walk (state 3) back to "N"
		// slot 2 at a fixed speed of 3.5.
		if (this._hp == 0 && !this._wasDead) {
			this._innerState = 3;

			this._destOrientation = "N";
			this._destPosition = 2;
			this._moveToFinal = LevelQuadrants.getFromQuadrant(this._destOrientation,this._destPosition);
			this.Speed = 3.5f;
		}
	}

	/// <summary>
	/// Targets the nearest object in the current orientation only if it lies within AttackRange,
	/// and keeps the collider position in _attackedCollider.
	/// </summary>
	public virtual void FindObjectsToAttack ()
	{
		GameObject outObject = ObjectsInLevel.GetRawClosestObjectFrom(this.transform.position,this._orientation);
		float stdDistance = ObjectsInLevel.GetDistanceFromObject(this.transform.position,outObject,this._orientation);
		
		if (stdDistance <= this.AttackRange) {
			this.SetTargetToAttack(outObject);
			this._attackedCollider = ObjectsInLevel.GetPositionFromObject(outObject,this._orientation);
		}
	}

	/// <summary>
	/// Targets the castle whatever its distance.
	/// </summary>
	public virtual void TargetTheCastle ()
	{
		GameObject outObject = ObjectsInLevel.GetCastle();
		
		this.SetTargetToAttack(outObject);
		
		this._attackedCollider = ObjectsInLevel.GetPositionFromObject(outObject,this._orientation);
	}
	
	/// <summary>
	/// Ignored when the boss is dead, when the target is null, or when the target carries
	/// ThornsOfNature; otherwise the boss switches to state 5. _lastInnerState is not changed here.
	/// </summary>
	public virtual void SetTargetToAttack (GameObject targetObject)
	{
		if (!this._isDead && targetObject != null && ((ThornsOfNature)targetObject.GetComponent(typeof(ThornsOfNature))) == null) {
			this._monsterTarget = targetObject;
			this._innerState = 5;
		}
	}
	
	/// <summary>
	/// Spawns the optional transition effect moved 0.3 toward negative z, then the second-phase
	/// boss at the same position, passes it the black screen, and destroys this object. Destroy
	/// takes effect at the end of the frame, so Update does not call this again.
	/// </summary>
	public virtual void MonsterDying ()
	{
		if (this.BansheeTransitionEffects != null) {
			GameObject transitionEffect = (GameObject)GameObject.Instantiate(this.BansheeTransitionEffects,this.transform.position,this.BansheeTransitionEffects.transform.rotation);
			//Lift a little bit our effects to make them visible

			float liftSpawn = transitionEffect.transform.position.z - 0.3f;
			transitionEffect.transform.position = new Vector3(transitionEffect.transform.position.x,transitionEffect.transform.position.y,liftSpawn);
		}

		GameObject newSpawn = (GameObject)GameObject.Instantiate(this.SecondBanshee,this.transform.position,this.SecondBanshee.transform.rotation);
		
		((BansheeState2)((GameObject)newSpawn).GetComponent(typeof(BansheeState2))).SetBlackScreen(this.BlackScreen);
		
		UnityEngine.Object.Destroy(this.gameObject);
	}

	/// <summary>
	/// Calls SetDuration(1) on every hole that was created with SetDuration(0), then drops the
	/// list, so no more monsters can be drawn from it.
	/// </summary>
	public virtual void DropPermanentHoles ()
	{
		if (!object.ReferenceEquals(this._holeList, null) && ((Array)this._holeList).Length > 0) {
			for (int i = (int)0; i < ((GameObject[])this._holeList).Length; i++)
				((HoleControl)((GameObject)this._holeList[i]).GetComponent(typeof(HoleControl))).SetDuration((float)1);
		}

		this._holeList = null;
	}
	
	/// <summary>
	/// Copies the array without the element at theIndex, e.g. ["N","E","S"] with index 1 gives
	/// ["N","S"]. An index outside the array throws IndexOutOfRangeException, and an empty array
	/// makes the length -1, which throws.
	/// </summary>
	public virtual string[] TakeFromStringArray (string[] theArray, int theIndex)
	{
		string[] outPutArray = null;
		int realIndex = default(int);
		outPutArray = ((string[])new string[((Array)theArray).Length - 1]);
		realIndex = 0;
		
		for (int i = (int)0; i < ((Array)theArray).Length; i++) {
			if (i != theIndex) {
				outPutArray[realIndex] = theArray[i];
				realIndex++;
			}
		}
		
		return outPutArray;
	}

	/// <summary>
	/// Adding 1 makes the upper bound inclusive: with MinMonsters 2 and MaxMonsters 4, the wave
	/// size is 2, 3 or 4.
	/// </summary>
	public virtual void SetSpawnValues ()
	{
		this._setToSpawn = UnityEngine.Random.Range(this.MinMonsters,this.MaxMonsters + 1);
	}
	
	public virtual void SetSpawnTime ()
	{
		this._secondToSpawn = UnityEngine.Random.Range(this.MinTimeBetweenWaves,this.MaxTimeBetweenWaves);
	}
	
	/// <summary>
	/// Spawns one monster each time the timer passes 2 s, and resets the timer after each spawn.
	/// When the wave count is reached, it rolls a new wave size and time and returns true for that
	/// one frame. With _setToSpawn 0, it returns true at once.
	/// </summary>
	public virtual bool SpawnControl ()
	{
		bool output = false;
		this._monsterSpawnTimer += Time.deltaTime;
		if (this._spawnCounter < this._setToSpawn && !(this._monsterSpawnTimer <= 2)) {
			this._spawnCounter++;
			//First setup new spawn time and reset
			this._monsterSpawnTimer = 0;
			
			this.SpawnMonsterFromRandomHole();
			
		} else if (this._spawnCounter == this._setToSpawn) {
			
			this._monsterSpawnTimer = 0;
			this._spawnCounter = 0;
			//We need a new pollset for a new time
			this.SetSpawnValues();
			this.SetSpawnTime();
			
			output = true;
		}

		return output;
	}

	/// <summary>
	/// Used in states 1 and 2. The timer is not reset between monsters; instead the threshold grows
	/// by 2. With _secondToSpawn 5 and _setToSpawn 3, monsters come after 5, 7 and 9 s, and on the
	/// next frame a new wave is rolled with the timer at zero.
	/// </summary>
	public virtual void AutomaticSpawnControl ()
	{
		this._monsterSpawnTimer += Time.deltaTime;
		
		//We need to check if spawn is over
		if (this._spawnCounter < this._setToSpawn && !(this._monsterSpawnTimer <= this._secondToSpawn)) {
			
			this._spawnCounter++;
			this._secondToSpawn += 2;
			
			this.SpawnMonsterFromRandomHole();
			
		} else if (this._spawnCounter >= this._setToSpawn) {
			
			this._monsterSpawnTimer = 0;
			this._spawnCounter = 0;
			//We need a new pollset for a new time
			this.SetSpawnValues();
			this.SetSpawnTime();
		}
	}

	/// <summary>
	/// Fills five slots with the orientations that remain after removing the current one and the
	/// two next in the patrol direction. Moving left at "N" removes N, NW and W, giving NE, E, SE,
	/// S, SW; otherwise it removes N, NE and E, giving NW, W, SW, S, SE. An orientation outside the
	/// eight would let all eight through and overflow the array.
	/// </summary>
	public virtual string[] GetSpecialOrientationsList ()
	{
		string[] orientations = new string[5];
		int actualIndex = default(int);;
		
		if (this._movingLeft) {
			if (this._orientation != "N" && this._orientation != "NE" && this._orientation != "E") {
				orientations[actualIndex] = "N";
				actualIndex++;
			}
			if (this._orientation != "NE" && this._orientation != "E" && this._orientation != "SE") {
				orientations[actualIndex] = "NE";
				actualIndex++;
			}
			if (this._orientation != "E" && this._orientation != "SE" && this._orientation != "S") {
				orientations[actualIndex] = "E";
				actualIndex++;
			}
			if (this._orientation != "SE" && this._orientation != "S" && this._orientation != "SW") {
				orientations[actualIndex] = "SE";
				actualIndex++;
			}
			if (this._orientation != "S" && this._orientation != "SW" && this._orientation != "W") {
				orientations[actualIndex] = "S";
				actualIndex++;
			}
			if (this._orientation != "SW" && this._orientation != "W" && this._orientation != "NW") {
				orientations[actualIndex] = "SW";
				actualIndex++;
			}
			if (this._orientation != "W" && this._orientation != "NW" && this._orientation != "N") {
				orientations[actualIndex] = "W";
				actualIndex++;
			}
			if (this._orientation != "NW" && this._orientation != "N" && this._orientation != "NE") {
				orientations[actualIndex] = "NW";
				actualIndex++;
			}
		} else {
			if (this._orientation != "N" && this._orientation != "NW" && this._orientation != "W") {
				orientations[actualIndex] = "N";
				actualIndex++;
			}
			if (this._orientation != "NW" && this._orientation != "W" && this._orientation != "SW") {
				orientations[actualIndex] = "NW";
				actualIndex++;
			}
			if (this._orientation != "W" && this._orientation != "SW" && this._orientation != "S") {
				orientations[actualIndex] = "W";
				actualIndex++;
			}
			if (this._orientation != "SW" && this._orientation != "S" && this._orientation != "SE") {
				orientations[actualIndex] = "SW";
				actualIndex++;
			}
			if (this._orientation != "S" && this._orientation != "SE" && this._orientation != "E") {
				orientations[actualIndex] = "S";
				actualIndex++;
			}
			if (this._orientation != "SE" && this._orientation != "E" && this._orientation != "NE") {
				orientations[actualIndex] = "SE";
				actualIndex++;
			}
			if (this._orientation != "E" && this._orientation != "NE" && this._orientation != "N") {
				orientations[actualIndex] = "E";
				actualIndex++;
			}
			if (this._orientation != "NE" && this._orientation != "N" && this._orientation != "NW") {
				orientations[actualIndex] = "NE";
				actualIndex++;
			}
		}
		
		return orientations;
	}

	/// <summary>
	/// Called every frame in state 0 once the boss stands on its destination. On a frame where
	/// _monsterSpawnTimer is exactly 0, it creates one hole per HoleOrientations entry, replacing
	/// _holeList, and plays the summon sound. It returns true once more than a second has passed.
	/// </summary>
	public virtual bool SpawnPermanentHoles ()
	{
		bool output = false;

		if (this._monsterSpawnTimer == 0) {

			int i;
			int holeCount;
			string[] orientation = null;
			int[] positions = null;
			holeCount = ((String[])this.HoleOrientations).Length;
			orientation = ((string[])this.HoleOrientations);
			positions = ((int[])this.HolePositions);
			this._holeList = new GameObject[holeCount];
			string stdOrientation = null;
			int stdPosition = default(int);
			GameObject hole = this.HoleToSpawn;
			Vector3 holeLocation = default(Vector3);;

			i = 0;
			for(; i < holeCount; i++) {

				stdOrientation = orientation[i];
				stdPosition = positions[i];

				holeLocation = LevelQuadrants.getFromQuadrant(stdOrientation,stdPosition);

				// Each hole is created at its quadrant point with the prefab's rotation and is
				// given its location, a duration of 0, and its orientation and slot.
				this._holeList[i] = ((GameObject)GameObject.Instantiate(hole,holeLocation,hole.transform.rotation));
				((HoleControl)((GameObject)this._holeList[i]).GetComponent(typeof(HoleControl))).SetLocation(holeLocation);
				((HoleControl)((GameObject)this._holeList[i]).GetComponent(typeof(HoleControl))).SetDuration((float)0);
				((HoleControl)((GameObject)this._holeList[i]).GetComponent(typeof(HoleControl))).SetOrientation(stdOrientation);
				((HoleControl)((GameObject)this._holeList[i]).GetComponent(typeof(HoleControl))).SetPosition(stdPosition);
			}

			AudioSource.PlayClipAtPoint(this.SummonGrunt,this.transform.position);

			this.SpawnAnimation();
		}

		// Setting the timer to zero here means AutomaticSpawnControl's first wave in state 1
		// counts from zero.
		if (this._monsterSpawnTimer > 1) {

			this._monsterSpawnTimer = 0;
			output = true;
		} else {

			this._monsterSpawnTimer += Time.deltaTime;
			output = false;
		}

		return output;
	}

	/// <summary>
	/// The integer Random.Range excludes the upper bound, so any index of _holeList can be drawn.
	/// Each hole needs a bossHoleSpawner, and the list must be non-empty.
	/// </summary>
	public virtual void SpawnMonsterFromRandomHole ()
	{
		int randomHole = UnityEngine.Random.Range(0,((GameObject[])this._holeList).Length);

		((bossHoleSpawner)((GameObject)this._holeList[randomHole]).GetComponent(typeof(bossHoleSpawner))).ForceSpawnMonster();
	}

	/// <summary>
	/// Shows only Mesh1 looping frames 32–40. During the entry walk, state 0 calls this right after
	/// MoveToNextPosition, so these frames replace the walk frames every frame.
	/// </summary>
	public virtual void SpawnAnimation ()
	{
		this._animation1.walkAnimationStart = 32;
		this._animation1.walkAnimationEnd = 40;
		this._animation1.changeMaterial(this._animation1.atlas1,1);
		if (!this.BansheeMesh1.renderer.enabled)
			this.BansheeMesh1.renderer.enabled = true;
		if (this.BansheeMesh2.renderer.enabled)
			this.BansheeMesh2.renderer.enabled = false;
		if (this.BansheeMesh3.renderer.enabled)
			this.BansheeMesh3.renderer.enabled = false;
		this._animation1.animationLoop = 1;
		this._animation2.animationLoop = 0;
		this._animation3.animationLoop = 0;
	}

	/// <summary>
	/// Sets the summon pose for an orientation; unlike the walk layout, "SE", "S" and "SW" use
	/// Mesh3, and "NE" and "NW" use Mesh2.
	/// </summary>
	public virtual void SummonAnimation (string theOrientation)
	{
		int bansheePart = 0;
		
		//Set a new set of sprites for animation
		if(theOrientation == "N") {
			bansheePart = 1;
			this._animation1.walkAnimationStart = 24;
			this._animation1.walkAnimationEnd = 32;
			this._animation1.changeMaterial(this._animation1.atlas1,1);
		} else if(theOrientation == "NE") {
			bansheePart = 2;
			this._animation2.walkAnimationStart = 0;
			this._animation2.walkAnimationEnd = 8;
			this._animation2.changeMaterial(this._animation2.atlas2,1);
		} else if(theOrientation == "E") {
			bansheePart = 2;
			this._animation2.walkAnimationStart = 32;
			this._animation2.walkAnimationEnd = 40;
			this._animation2.changeMaterial(this._animation2.atlas2,1);
		} else if(theOrientation == "SE") {
			bansheePart = 3;
			this._animation3.walkAnimationStart = 0;
			this._animation3.walkAnimationEnd = 8;
			this._animation3.changeMaterial(this._animation3.atlas3,1);
		} else if(theOrientation == "S") {
			bansheePart = 3;
			this._animation3.walkAnimationStart = 32;
			this._animation3.walkAnimationEnd = 40;
			this._animation3.changeMaterial(this._animation3.atlas3,1);
		} else if(theOrientation == "SW") {
			bansheePart = 3;
			this._animation3.walkAnimationStart = 0;
			this._animation3.walkAnimationEnd = 8;
			this._animation3.changeMaterial(this._animation3.atlas3,-1);
		} else if(theOrientation == "W") {
			bansheePart = 2;
			this._animation2.walkAnimationStart = 32;
			this._animation2.walkAnimationEnd = 40;
			this._animation2.changeMaterial(this._animation2.atlas2,-1);
		} else if(theOrientation == "NW") {
			bansheePart = 2;
			this._animation2.walkAnimationStart = 0;
			this._animation2.walkAnimationEnd = 8;
			this._animation2.changeMaterial(this._animation2.atlas2,-1);
		}
		
		if (bansheePart == 1) {
			if (!this.BansheeMesh1.renderer.enabled)
				this.BansheeMesh1.renderer.enabled = true;
			if (this.BansheeMesh2.renderer.enabled)
				this.BansheeMesh2.renderer.enabled = false;
			if (this.BansheeMesh3.renderer.enabled)
				this.BansheeMesh3.renderer.enabled = false;
			this._animation1.animationLoop = 1;
			this._animation2.animationLoop = 0;
			this._animation3.animationLoop = 0;
		} else if (bansheePart == 2) {
			if (this.BansheeMesh1.renderer.enabled)
				this.BansheeMesh1.renderer.enabled = false;
			if (!this.BansheeMesh2.renderer.enabled)
				this.BansheeMesh2.renderer.enabled = true;
			if (this.BansheeMesh3.renderer.enabled)
				this.BansheeMesh3.renderer.enabled = false;
			this._animation1.animationLoop = 0;
			this._animation2.animationLoop = 1;
			this._animation3.animationLoop = 0;
		} else if (bansheePart == 3) {
			if (this.BansheeMesh1.renderer.enabled)
				this.BansheeMesh1.renderer.enabled = false;
			if (this.BansheeMesh2.renderer.enabled)
				this.BansheeMesh2.renderer.enabled = false;
			if (!this.BansheeMesh3.renderer.enabled)
				this.BansheeMesh3.renderer.enabled = true;
			this._animation1.animationLoop = 0;
			this._animation2.animationLoop = 0;
			this._animation3.animationLoop = 1;
		}
	}

	/// <summary>
	/// Adding 1 makes MaxLaunchEveryQuadrants inclusive in the integer Random.Range.
	/// </summary>
	public virtual void SetQuadrantsToAttack ()
	{
		this._movesToAttack = UnityEngine.Random.Range(this.MinLaunchEveryQuadrants,(this.MaxLaunchEveryQuadrants + 1));
	}

	/// <summary>
	/// Grows Mesh1 by 2 units per second, capped at the start width, and sets its height equal to
	/// the new width. For example, from width 3 with a start width of 4 and deltaTime 0.1, the next
	/// width is 3.2. It returns true once the width is back to the start size.
	/// </summary>
	public virtual bool ReturnToNormalSize ()
	{
		bool output = false;
		
		if (this.BansheeMesh1.transform.localScale.x < this._startSize.x) {
			
			float plus = Time.deltaTime * 2;
			float newValue = this.BansheeMesh1.transform.localScale.x + plus;
			
			if (newValue > this._startSize.x)
				newValue = this._startSize.x;
			
			this.BansheeMesh1.transform.localScale = new Vector3(newValue,this.BansheeMesh1.transform.localScale.y,this.BansheeMesh1.transform.localScale.z);

			float newValueF = newValue;
			this.BansheeMesh1.transform.localScale = new Vector3(this.BansheeMesh1.transform.localScale.x,newValueF,this.BansheeMesh1.transform.localScale.z);
			
		} else {
			output = true;
		}
		
		return output;
	}

	public virtual void SetNextAppearTime ()
	{
		this._nextAppearTime = UnityEngine.Random.Range(this.MinTimeToReappear,this.MaxTimeToReappear);
	}

	//Our makeDyingAnimation animation is a modified version of walkAnimation
	public virtual void MakeDyingAnimation (string theOrientation)
	{
		int bansheePart = 0;
		
		//Set a new set of sprites for animation
		if(theOrientation == "N") {
			bansheePart = 1;
			this._animation1.walkAnimationStart = 16;
			this._animation1.walkAnimationEnd = 24;
			this._animation1.changeMaterial(this._animation1.atlas1,1);
		} else if(theOrientation == "NE") {
			bansheePart = 1;
			this._animation1.walkAnimationStart = 56;
			this._animation1.walkAnimationEnd = 64;
			this._animation1.changeMaterial(this._animation1.atlas1,1);
		} else if(theOrientation == "E") {
			bansheePart = 2;
			this._animation2.walkAnimationStart = 24;
			this._animation2.walkAnimationEnd = 32;
			this._animation2.changeMaterial(this._animation2.atlas2,1);
		} else if(theOrientation == "SE") {
			bansheePart = 2;
			this._animation2.walkAnimationStart = 56;
			this._animation2.walkAnimationEnd = 64;
			this._animation2.changeMaterial(this._animation2.atlas2,1);
		} else if(theOrientation == "S") {
			bansheePart = 3;
			this._animation3.walkAnimationStart = 24;
			this._animation3.walkAnimationEnd = 32;
			this._animation3.changeMaterial(this._animation3.atlas3,1);
		} else if(theOrientation == "SW") {
			bansheePart = 2;
			this._animation2.walkAnimationStart = 56;
			this._animation2.walkAnimationEnd = 64;
			this._animation2.changeMaterial(this._animation2.atlas2,-1);
		} else if(theOrientation == "W") {
			bansheePart = 2;
			this._animation2.walkAnimationStart = 24;
			this._animation2.walkAnimationEnd = 32;
			this._animation2.changeMaterial(this._animation2.atlas2,-1);
		} else if(theOrientation == "NW") {
			bansheePart = 1;
			this._animation1.walkAnimationStart = 56;
			this._animation1.walkAnimationEnd = 64;
			this._animation1.changeMaterial(this._animation1.atlas1,-1);
		}
		
		if (bansheePart == 1) {
			if (!this.BansheeMesh1.renderer.enabled)
				this.BansheeMesh1.renderer.enabled = true;
			if (this.BansheeMesh2.renderer.enabled)
				this.BansheeMesh2.renderer.enabled = false;
			if (this.BansheeMesh3.renderer.enabled)
				this.BansheeMesh3.renderer.enabled = false;
			this._animation1.animationLoop = 1;
			this._animation2.animationLoop = 0;
			this._animation3.animationLoop = 0;
		} else if (bansheePart == 2) {
			if (this.BansheeMesh1.renderer.enabled)
				this.BansheeMesh1.renderer.enabled = false;
			if (!this.BansheeMesh2.renderer.enabled)
				this.BansheeMesh2.renderer.enabled = true;
			if (this.BansheeMesh3.renderer.enabled)
				this.BansheeMesh3.renderer.enabled = false;
			this._animation1.animationLoop = 0;
			this._animation2.animationLoop = 1;
			this._animation3.animationLoop = 0;
		} else if (bansheePart == 3) {
			if (this.BansheeMesh1.renderer.enabled)
				this.BansheeMesh1.renderer.enabled = false;
			if (this.BansheeMesh2.renderer.enabled)
				this.BansheeMesh2.renderer.enabled = false;
			if (!this.BansheeMesh3.renderer.enabled)
				this.BansheeMesh3.renderer.enabled = true;
			this._animation1.animationLoop = 0;
			this._animation2.animationLoop = 0;
			this._animation3.animationLoop = 1;
		}
	}

	/// <summary>
	/// Runs one frame of the state machine. State 0 runs even outside gameplay, while everything
	/// after the GUIControl check needs currentState 1. In gameplay, state-0 frames also pass
	/// through the shared quadrant update below, so _updateTimer advances twice in those frames.
	/// </summary>
	public virtual void Behaviour1 ()
	{
		//When Banshee is alive

		if (!this._isDead) {
			if (this._innerState == 0) {
				
				//-> Updating quadrant
				
				this._updateTimer += Time.deltaTime;
				if (this._updateTimer > 0.5f) {
					this._updateTimer = 0;
					this.UpdateQuadrant();
				}

				//play entry grunt

				if (this._spawnGruntTimer > 0) {
					// Counts up from 0.01. For example, with a delay of 1.5, the grunt plays on
					// the first frame past 1.5 s, and setting the timer to 0 stops further plays.
					this._spawnGruntTimer += Time.deltaTime;

					if (this._spawnGruntTimer > this.SpawnGruntDelay) {
						AudioSource.PlayClipAtPoint(this.SpawnGrunt,this.transform.position);
						this._spawnGruntTimer = 0;
					}
				}
					
				
				//-> The movement is here

				this._lastInnerState = 0;
					
				// While walking, the spawn pose replaces the walk frames. On arrival, the boss
				// holds the summon pose until SpawnPermanentHoles reports done, then picks the
				// next sector at slot 2, switches to patrol, and rolls the wave and attack counts.
				if (!(this.transform.position == this._moveToFinal)) {
						this.MoveToNextPosition();
						this.SpawnAnimation();
					} else {
						this.SummonAnimation(this._orientation);
						if (this.SpawnPermanentHoles()) {
						//We got to our first quadrant
						//Set a new quadrant to go to
						this._destOrientation = this.NextOrientation(this._orientation,this._movingLeft);
						this._destPosition = 2;
						this._innerState = 1;
						this._lastInnerState = 1;
						this._animationChanged = false;
						this._moveToFinal = LevelQuadrants.getFromQuadrant(this._destOrientation,this._destPosition);
						this.SetSpawnValues();
						this.SetSpawnTime();

						this.SetQuadrantsToAttack();
						}
					}




			}

			//Following only applies during the game
			
			if (GUIControl.currentState != 1)
				return;
			
			//-> Updating quadrant
			
			this._updateTimer += Time.deltaTime;
			// Every half second the quadrant fields are re-read from the actual position; the
			// GUIControl gate above stops this and every state below outside gameplay.
			if (this._updateTimer > 0.5f) {
				this._updateTimer = 0;
				this.UpdateQuadrant();
			}
			
			//-> The movement is here

			if (this._innerState == 1) {

				// Monster waves keep running while the boss patrols.
				this.AutomaticSpawnControl();

				if (!(this.transform.position == this._moveToFinal))
					this.MoveToNextPosition();
				else {

					// Each arrival counts. For example, with _movesToAttack 3, arrivals 1 and 2
					// pick new sectors and arrival 3 starts an attack. After the attack the boss
					// still stands on _moveToFinal, so the next state-1 frame counts arrival 1 and
					// picks a new sector.
					this._moveCounter++;

					if (this._moveCounter >= this._movesToAttack) {
						this._moveCounter = 0;
						this._innerState = 5;
					} else {
						this._destOrientation = this.NextOrientation(this._orientation,this._movingLeft);
						this._moveToFinal = LevelQuadrants.getFromQuadrant(this._destOrientation,this._destPosition);
					}
				}
			} else if (this._innerState == 2) {

				//First we make her vanish behind the curtain
				this.AutomaticSpawnControl();

				// On the first hidden frame, the vanish effect is restarted and the meshes, shadow
				// and health bars are deactivated.
				if (this._fadeTimer == 0) {

					if (this.VanishEffects != null) {
						if (this.VanishEffects.activeInHierarchy)
							this.VanishEffects.SetActive(false);
					}

					//First show a cloud

					if (this.VanishEffects != null)
						this.VanishEffects.SetActive(true);

					if (this.BansheeMesh1.gameObject.activeInHierarchy)
						this.BansheeMesh1.gameObject.SetActive(false);
					if (this.BansheeMesh2.gameObject.activeInHierarchy)
						this.BansheeMesh2.gameObject.SetActive(false);
					if (this.BansheeMesh3.gameObject.activeInHierarchy)
						this.BansheeMesh3.gameObject.SetActive(false);

					if (this.ShadowObject.activeInHierarchy)
						this.ShadowObject.SetActive(false);
					if (this.RedBar.activeInHierarchy)
						this.RedBar.SetActive(false);
					if (this.GreenBar.gameObject.activeInHierarchy)
						this.GreenBar.gameObject.SetActive(false);
				}

				this._fadeTimer += Time.deltaTime;

				// While hidden, the boss keeps patrolling one sector at a time. When the hidden
				// time runs out, it reappears with its effect and switches to state 0. State 0
				// walks it to the current destination and summons holes again, this time
				// patrolling in the other direction.
				if (this._fadeTimer < this._nextAppearTime) {

					//Then move to next position
					//Just move back to original spot and try to decide if re-appear immediately
					//Else keep looping till we are ready to re-appear, and then switch sides
					//Next time we only move towards opposite side to return to invasion

					if (!(this.transform.position == this._moveToFinal))
						this.MoveToNextPosition();
					else {
						//Since this loop is happening only for 1 position, just make endless offsets
						this._destOrientation = this.NextOrientation(this._orientation,this._movingLeft);
						this._moveToFinal = LevelQuadrants.getFromQuadrant(this._destOrientation,this._destPosition);
					}

				} else {

					//Exactly when this can not move another second, we activate teleport animation
					//and change back the orientation
					this._fadeTimer = 0;

					//We just show clouds behind the curtain and move on
					//Then we show back the monster in the back screen

					if (this.AppearEffects != null) {
						if (this.AppearEffects.activeInHierarchy)
							this.AppearEffects.SetActive(false);
					}
					
					if (this.AppearEffects != null)
						this.AppearEffects.SetActive(true);

					if (!this.BansheeMesh1.gameObject.activeInHierarchy)
						this.BansheeMesh1.gameObject.SetActive(true);
					if (!this.BansheeMesh2.gameObject.activeInHierarchy)
						this.BansheeMesh2.gameObject.SetActive(true);
					if (!this.BansheeMesh3.gameObject.activeInHierarchy)
						this.BansheeMesh3.gameObject.SetActive(true);

					if (!this.ShadowObject.activeInHierarchy)
						this.ShadowObject.SetActive(true);
					if (!this.RedBar.activeInHierarchy)
						this.RedBar.SetActive(true);
					if (!this.GreenBar.gameObject.activeInHierarchy)
						this.GreenBar.gameObject.SetActive(true);

					this._innerState = 0;

					//Also switch sides for where he will go to


					this._movingLeft = !this._movingLeft;
				}

				// Drops the boss's MonsterPosition entry on every hidden frame; UpdateQuadrant
				// adds it back whenever the quadrant changes.
				MonsterPosition.DropRawMonster(this.gameObject,this._orientation,this._position);

			} else if (this._innerState == 3) {

				// One-time death rewards: show the gold, add the money and release the holes. If
				// GoldObject is null, this whole block, including setting _wasDead, is skipped.
				if (this.GoldObject != null && !this._wasDead) {
					this._wasDead = true;

					if (!this.GoldObject.activeInHierarchy)
						this.GoldObject.SetActive(true);

					MoneyControl.addMoney(this.GoldDrop);

					this.DropPermanentHoles();
				}

				// The dying walk reuses the normal stepping toward "N" slot 2 and overrides the
				// frames with the dying animation every frame.
				if (!(this.transform.position == this._moveToFinal)) {
					this.MoveToNextPosition();
					this.MakeDyingAnimation(this._orientation);

				} else {

					this._innerState = 4;
				}



				MonsterPosition.DropRawMonster(this.gameObject,this._orientation,this._position);



			} else if (this._innerState == 4) {

				//Start fading in black screen

				if (!this.BlackScreen.activeInHierarchy) {
					// On the first frame, the black screen is activated with alpha 0. Its alpha
					// then serves as the timer, rising by deltaTime each frame, so it reaches
					// opaque after about one second, e.g. 50 frames at 0.02 s.
					this.BlackScreen.SetActive(true);
					int atLeast = 0;
					Color fadeAlpha = this.BlackScreen.renderer.material.color;
					fadeAlpha.a = atLeast;
					this.BlackScreen.renderer.material.color = fadeAlpha;
				}

				float fadeTimer = this.BlackScreen.renderer.material.color.a;

				fadeTimer += Time.deltaTime;

				if (fadeTimer < 1) {
					float stdAlpha = fadeTimer;
					Color fadeAlpha = this.BlackScreen.renderer.material.color;
					fadeAlpha.a = stdAlpha;
					this.BlackScreen.renderer.material.color = fadeAlpha;
				} else {
					int atMost = 1;
					Color fadeAlpha = this.BlackScreen.renderer.material.color;
					fadeAlpha.a = atMost;
					this.BlackScreen.renderer.material.color = fadeAlpha;

					// Switching to state 0 with _isDead set moves Behaviour1 into its dead branch.
					this._innerState = 0;

					this._isDead = true;

					UnityEngine.Object.Destroy(this.Banshee1Background);

					this.Banshee2Background.SetActive(true);
				}

			} else if (this._innerState == 5) {
				// AttackTarget fires only when the cooldown allows. At each full second in this
				// state, the boss goes back to _lastInnerState if a shot has been fired; otherwise
				// it waits another second.
				this._attackAnimationTimer += Time.deltaTime;
				
				this.AttackTarget();
				
				if (this._attackAnimationTimer > 1) {
					
					if (this._attackFinished) {
						this._innerState = this._lastInnerState;
						this._attackFinished = false;
					}
					
					this._attackAnimationTimer = 0;
				}
			}


		} else {
			
			//When Banshee is dead
			
			if (this._innerState == 0) {
				
				//First do a dieIs and then die Out

				MonsterPosition.DropRawMonster(this.gameObject,this._orientation,this._position);


				// Plays DeathGrunt once.
				if (!this._deathGruntUsed) {


					AudioSource.PlayClipAtPoint(this.DeathGrunt,this.transform.position);
					this._deathGruntUsed = true;
				}



				// After more than 2 s in this state, the next state calls MonsterDying.
				this.BlackScreenTimer += Time.deltaTime;

				if (this.BlackScreenTimer > 2)
					this._innerState = 1;

			} else if (this._innerState == 1) {
				// Replaces this object with the second-phase boss.
				this.MonsterDying();
			}
		}
	}

	/// <summary>
	/// Every RandomGruntEach seconds, rolls once against RandomGruntChance.
	/// </summary>
	public virtual void DoRandomGrunt ()
	{
		this._randomGruntTimer += Time.deltaTime;

		if (this._randomGruntTimer > this.RandomGruntEach) {
			this._randomGruntTimer = 0;

			// The integer Random.Range(0,100) gives 0–99, so after dividing by 100 the value is
			// 0.00–0.99. For example, a chance of 0.25 plays on 25 of the 100 values, and a chance
			// of 1 or more always plays.
			float randomSound = UnityEngine.Random.Range(0,100);

			randomSound /= 100;

			if (randomSound < this.RandomGruntChance) {
				AudioSource.PlayClipAtPoint(this.RandomGrunt,this.transform.position);
			}
		}
	}

	/// <summary>
	/// Order matters: the health control and the starting scale must be cached before
	/// SetStartValues uses them.
	/// </summary>
	public virtual void Start ()
	{
		this._healthConnection = ((BansheeHealthControl)this.GetComponent(typeof(BansheeHealthControl)));
		
		this._startSize = this.BansheeMesh1.transform.localScale;
		this.SetStartValues();
	}

	/// <summary>
	/// Each frame: stop if the boss is inactive or GUIControl.currentState is 2, run the colour
	/// timer, update the attack cooldown, try a random grunt, then run the state machine.
	/// </summary>
	public virtual void Update ()
	{
		if (!this._bossActive)
			return;

		//If we are still selecting level or At boss do not attack or undergo any behaviour
		//...but we can tweak a little bit with behaviour behind  forest
		if (GUIControl.currentState == 2)
			return;

		if (this._colorTimer > 0) {
			this._colorTimer += Time.deltaTime;

			if (this._colorTimer > 0.3f) {
				this._animation1.changeColor(1);
				this._animation2.changeColor(1);
			}
		}
		
		//-> Other relevant state machines
		
		//Updates frequently controls mainly the attack cycle
		this._currentTime += Time.deltaTime;
		
		// Once ready, _canAttack stays true until AttackTarget fires. For example, with
		// AttackDelay 2, the next shot is possible just over 2 s after the last one.
		if (this._currentTime > this.AttackDelay)
			this._canAttack = true;

		this.DoRandomGrunt();
		
		this.Behaviour1();
	}
	//////////////////////////////////////////////////////////FULL SCRIPT ENDS
}
