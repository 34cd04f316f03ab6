/*
 * Tracks a monster's hit points: damage is zeroed by an active shield or scaled by a positive
 * light multiplier, healing is capped at the maximum, and both push the new value to a sibling
 * state component chosen by the connection kind. It also keeps one timed particle effect attached
 * to the object, which Update drops once its elapsed time passes the set limit. Compass helpers
 * pick random or stepped moves among eight orientations. MonsterDying flags the level as ended and
 * won through static ManageLevel fields.
 */
using UnityEngine;

[System.Serializable]
public class BansheeHealthControl : MonoBehaviour {

	/// <summary>
	/// Maximum hit points as returned by GetCurrentMaxHP; SetHealth overwrites it and refills the
	/// current value to match.
	/// </summary>
	public int HealthPoints;

	public GameObject BloodFloor;
	public GameObject BloodParticles;
	public Color BloodColor; 
	private float _spawnGruntTimer = 0.01f;
	private float _randomGruntTimer;
	private bool _deathGruntUsed = false;

	private GameObject _particleEffect;
	private float _effectTimer;
	private float _effectMaxTime;

	//GAMEPLAY	
	private int _hp;
	private float _currentTime;
	
	private bool _isDead;
	private float _deadTimer;

	private bool _justSpawned = false;
	private float _deadAnimationTimer;

	private bool _wasDead;

	private int _bossState;

	private bool _bossActive = true;

	/// <summary>
	/// Scales incoming damage only when above zero; zero or negative leaves damage unchanged.
	/// </summary>
	private float _lightMultiplier;

	/// <summary>
	/// Picks which component ShowHealthChangeToConnection updates, 1 to 5; any other value sends no
	/// update.
	/// </summary>
	private int _connectionKind;

	private float _specialSlowModifier;

	public virtual int GetCurrentMaxHP()
	{
		return HealthPoints;
	}

	/// <summary>
	/// Ignored once dead. Example: current 80, maximum 100, heal 30 gives 100 rather than 110.
	/// </summary>
	public virtual void HealMonster( int theValue )
	{
		if ( _isDead ) return;
		if ( _hp + theValue > GetCurrentMaxHP() ) _hp = GetCurrentMaxHP();
		else _hp += theValue;
		ShowHealthChangeToConnection();
	}

	public virtual void SetLightMultiplier( float newValue )
	{
		_lightMultiplier = newValue;
	}

	private bool _usingShield;
	/// <summary>
	/// The shield check runs before the multiplier, so a shield blocks all damage whatever the
	/// multiplier. The blood effect and death flag apply only if hit points were above zero before
	/// the hit. The result is truncated to int: 10 minus 3.7 gives 6.
	/// </summary>
	public virtual void SetDamage( float damage )
	{
		if ( _usingShield ) damage = 0;
		if ( _lightMultiplier > 0 ) damage *= _lightMultiplier;
		if ( _hp > 0 )
		{
			_hp = (int)(_hp - damage);
			MakeBloodEffect();
			if ( _hp <= 0 ) _isDead = true;
		}
		// Clamps overkill: 5 hit points taking 12 damage ends at 0, not -7.
		if ( _hp < 0 ) _hp = 0;

		ShowHealthChangeToConnection();
	}

	/// <summary>
	/// Restarts the countdown; Update drops the effect when the timer exceeds this, and zero
	/// disables the countdown.
	/// </summary>
	public virtual void SetMonsterEffectTime( float newTime )
	{
		_effectMaxTime = newTime;
		_effectTimer = 0;
	}

	/// <summary>
	/// Replaces any existing effect. The new instance is placed 0.2 units toward negative z from
	/// this object and parented to it, so it moves with the monster.
	/// </summary>
	public virtual void AddParticleEffect( GameObject newParticle )
	{
		if ( _particleEffect != null ) Destroy(_particleEffect);
		if ( newParticle != null)
		{
			Vector3 movedPos;
			_particleEffect = (GameObject)Instantiate(newParticle, this.transform.position, newParticle.transform.rotation);
			movedPos = _particleEffect.transform.position;
			movedPos.z = _particleEffect.transform.position.z - 0.2f;
			_particleEffect.transform.position = movedPos;
			_particleEffect.transform.parent = this.transform;
		}
	}

	public virtual void DropParticleEffect()
	{
		if ( _particleEffect != null ) {
			Destroy(_particleEffect);
			_particleEffect = null;
		}
		_effectMaxTime = 0;
	}

	public virtual void SetBackConnection( int theKind )
	{
		_connectionKind = theKind;
	}

	public virtual void SetSpecialSlow( float newSlowValue )
	{
		_specialSlowModifier = newSlowValue;
	}

	public virtual void SetHealth( int newHealth )
	{
		HealthPoints = newHealth;
		_hp = HealthPoints;
	}

	/// <summary>
	/// Sets hit points directly with no cap at the maximum and no update sent to the connected
	/// component; a positive value revives a dead monster.
	/// </summary>
	public virtual void ChangeHealth( int theHealth )
	{
		_hp = theHealth;
		if ( theHealth > 0 && _isDead ) _isDead = false;
	}

	public virtual void SetUsingShield( bool newValue )
	{
		_usingShield = newValue;
	}

	public virtual void ShowHealthChangeToConnection()
	{
		if ( _connectionKind == 1) 
		{
			GetComponent<BansheeState1>().changeSizeBarHP(_hp);
		}
		else if ( _connectionKind == 2)
		{
			GetComponent<BansheeState2>().changeSizeBarHP(_hp);
		}
		else if ( _connectionKind == 3)
		{
			GetComponent<BansheeState3>().changeSizeBarHP(_hp);
		}
		else if ( _connectionKind == 4 ) GetComponent<BansheeState3Extremities>().SetNewHealth(_hp);
		else if ( _connectionKind == 5 ) GetComponent<BansheeState3Head>().SetNewHealth(_hp);
	}

	/// <summary>
	/// Activates the particles if needed, retints their material and restarts playback on each hit.
	/// </summary>
	public virtual void MakeBloodEffect()
	{
		if ( ! BloodParticles.activeInHierarchy ) BloodParticles.SetActive(true);
		BloodParticles.renderer.material.SetColor ("_Color", Color.grey);
     	BloodParticles.renderer.material.SetColor ("_Emission", BloodColor);
     	BloodParticles.renderer.material.SetColor ("_SpecColor", Color.grey);
     	BloodParticles.particleSystem.Play();
	}

	/// <summary>
	/// Picks one of eight directions with equal chance; if it matches the start, it steps one
	/// further clockwise. Example: roll 2 with start "E" returns "SE", so a start among the eight
	/// is never returned.
	/// </summary>
	public virtual string RandomNewOrientation( string startOrientation )
	{
		int rndValue = Random.Range(0,8);
		string setOrientation = "N";

		if ( rndValue == 0 ) {
			setOrientation = "N";
			if ( startOrientation == "N") setOrientation = "NE";
		}
		else if ( rndValue == 1) {
			setOrientation = "NE";
			if ( startOrientation == "NE") setOrientation = "E";
		}
		else if ( rndValue == 2 ) {
			setOrientation = "E";
			if ( startOrientation == "E") setOrientation = "SE";
		}
		else if ( rndValue == 3 ) {
			setOrientation = "SE";
			if ( startOrientation == "SE") setOrientation = "S";
		}
		else if ( rndValue == 4 ) {
			setOrientation = "S";
			if ( startOrientation == "S") setOrientation = "SW";
		}
		else if ( rndValue == 5 ) {
			setOrientation = "SW";
			if ( startOrientation == "SW") setOrientation = "W";
		}
		else if ( rndValue == 6 ) {
			setOrientation = "W";
			if ( startOrientation == "W") setOrientation = "NW";
		}
		else if ( rndValue == 7 ) {
			setOrientation = "NW";
			if ( startOrientation == "NW") setOrientation = "N";
		}

		return setOrientation;
	}

	/// <summary>
	/// Moves one step counter-clockwise (left) or clockwise (right) with equal chance; an unknown
	/// orientation returns null.
	/// </summary>
	public virtual string RandomNextOrientation( string theOrientation )
	{
		int rndValue = Random.Range(0,2);
		bool isLeft;
		if ( rndValue == 0 ) isLeft = true; else isLeft = false;

		string newOrientation = null;
		if ( theOrientation == "N" ) if ( isLeft ) newOrientation = "NW"; else newOrientation = "NE";
		else if ( theOrientation == "NE" ) if ( isLeft ) newOrientation = "N"; else newOrientation = "E";
		else if ( theOrientation == "E" ) if ( isLeft ) newOrientation = "NE"; else newOrientation = "SE";
		else if ( theOrientation == "SE" ) if ( isLeft ) newOrientation = "E"; else newOrientation = "S";
		else if ( theOrientation == "S" ) if ( isLeft ) newOrientation = "SE"; else newOrientation = "SW";
		else if ( theOrientation == "SW" ) if ( isLeft ) newOrientation = "S"; else newOrientation = "W";
		else if ( theOrientation == "W" ) if ( isLeft ) newOrientation = "SW"; else newOrientation = "NW";
		else if ( theOrientation == "NW" ) if ( isLeft ) newOrientation = "W"; else newOrientation = "N";

		return newOrientation;		
	}

	/// <summary>
	/// Deterministic form of the step above: "SE" with isLeft true gives "E", with false gives "S".
	/// </summary>
	public virtual string NextOrientation( string theOrientation, bool isLeft )
	{
		string newOrientation = null;

		if ( theOrientation == "N" ) if ( isLeft ) newOrientation = "NW"; else newOrientation = "NE";
		else if ( theOrientation == "NE" ) if ( isLeft ) newOrientation = "N"; else newOrientation = "E";
		else if ( theOrientation == "E" ) if ( isLeft ) newOrientation = "NE"; else newOrientation = "SE";
		else if ( theOrientation == "SE" ) if ( isLeft ) newOrientation = "E"; else newOrientation = "S";
		else if ( theOrientation == "S" ) if ( isLeft ) newOrientation = "SE"; else newOrientation = "SW";
		else if ( theOrientation == "SW" ) if ( isLeft ) newOrientation = "S"; else newOrientation = "W";
		else if ( theOrientation == "W" ) if ( isLeft ) newOrientation = "SW"; else newOrientation = "NW";
		else if ( theOrientation == "NW" ) if ( isLeft ) newOrientation = "W"; else newOrientation = "N";

		return newOrientation;		
	}

	public virtual void MonsterDying() 
	{
		ManageLevel.isGameEnded = true;
		ManageLevel.isGameWon = true;
	}

	/// <summary>
	/// Copies every element except the given index into an array one shorter. Example:
	/// ["A","B","C"] with index 1 gives ["A","C"]. The array must be non-empty and the index must
	/// lie inside it.
	/// </summary>
	public virtual string[] TakeFromStringArray( string[] theArray, int theIndex )
	{
		string[] newArray = new string[theArray.Length-1];
		int x;
		int y = 0;
		for(x=0; x < theArray.Length; x++)
		{
			if ( x != theIndex ) {
				newArray[y] = theArray[x];
				y++;
			}
		}
	
		return newArray;
	}

    public virtual void Start () 
	{
	}
	
	/// <summary>
	/// Does nothing while the boss is inactive or GUIControl.currentState is 2; otherwise only
	/// advances the effect countdown.
	/// </summary>
	public virtual void Update () 
	{
		//Active mode checker
		if ( ! _bossActive ) return;

		if ( GUIControl.currentState == 2) return;

		if ( _effectMaxTime != 0 )
		{
			_effectTimer += Time.deltaTime;
			if ( _effectTimer > _effectMaxTime ) DropParticleEffect();
		}
	}

	public virtual void Main () {}
}
