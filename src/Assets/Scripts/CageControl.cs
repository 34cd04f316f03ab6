using UnityEngine;

public class CageControl : MonoBehaviour
{
	public GameObject TigerSummon;
	public string Orientation;
	public int Position;
	public float FireWeaknessMultiplier;
	public GameObject HealthyLogs;
	public GameObject[] HealthyListOfAnimatedParts;
	public GameObject DamagedLogs;
	public GameObject[] DamagedListOfAnimatedParts;
	public GameObject ChangeStateParticles;
	public GameObject BurningParticles;
	private int _maxHP;
	private int _hp;
	private GameObject _theTiger;
	private bool _isDead;
	private float _deadTimer;
	private float _effectMaxTime;
	private float _effectTimer;
	private GameObject _currentEffectParticles;
	private float _justAppearedTimer = 0.01f;
	
	public virtual void SetStartState ()
	{
		//If the tiger is found, destroy this
		if (GUIControl.TigerFound)
			Destroy(gameObject);
		else
		{
			//First, initialize all parts
			if (!HealthyLogs.activeInHierarchy)
				HealthyLogs.SetActive(true);
			if (DamagedLogs.activeInHierarchy)
				DamagedLogs.SetActive(false);
			if (ChangeStateParticles.activeInHierarchy)
				ChangeStateParticles.SetActive(false);
			if (BurningParticles.activeInHierarchy)
				BurningParticles.SetActive(false);
			
			//Then the health
			_maxHP = (int)((healthControl)GetComponent(typeof(healthControl))).healthPoints;
			_hp = _maxHP;
			
			//Let the spreadmap have a reference to this raw monster, and at the same time, move it to place
			MoveToPlace();
			
			//Lastly, spawn the tiger
			SpawnTiger();
		}
	}
	
	public virtual void MoveToPlace ()
	{
		//Get the orientation and grid values from the data file
		Vector3 aThePosition = LevelQuadrants.getFromQuadrant(Orientation, Position);
		transform.position = aThePosition;
		
		//Set the height, otherwise we could get positioning errors through the different levels
		Vector3 theRaisedPosition = transform.position;
		theRaisedPosition.y = theRaisedPosition.y + 2;
		transform.position = theRaisedPosition;
		
		//Once moved to place, add the reference
		MonsterPosition.AddRawMonster(gameObject, Orientation, Position);
	}
	
	public virtual void SpawnTiger ()
	{
		_theTiger = (GameObject)Instantiate(
			TigerSummon, transform.position, TigerSummon.transform.rotation);
		Vector3 theTigerPosition = _theTiger.transform.position;
		theTigerPosition.y = theTigerPosition.y - 2f;
		_theTiger.transform.position = theTigerPosition;
	}
	
	public virtual void SetDamage (int theDamage, int theType)
	{
		if (!_isDead)
		{
			//Check the resistance by type
			int theFinalDamage = theDamage;
			if (theType == 1) //Fire weakness
				theFinalDamage = (int)(theDamage * FireWeaknessMultiplier);
			
			//Deal damage
			_hp -= theFinalDamage;
			
			//Activate the logs according with the damage
			float maxHp = _maxHP;
			float currentHp = _hp;
			float thePercentage = currentHp / maxHp;
			
			//Check if the cage is healthy or not
			if (thePercentage > 0.5f) //Higher than 50% health
				ActivateLogs(1); //Healthy state
			else if (_hp > 0) //Under 50% health
				ActivateLogs(2); //Damaged state
			else
			{
				//Make it die
				_isDead = true;
				KillCage();
			}
		}
	}
	
	public virtual void ActivateLogs (int theState)
	{
		int i;
		
		//HEALTHY STATE
		if (theState == 1) //Healhty
		{
			//Give the healthy logs activation if it wasn't already
			if (!HealthyLogs.activeInHierarchy)
				HealthyLogs.SetActive(true);
			//Remove the damaged parts
			if (DamagedLogs.activeInHierarchy)
				DamagedLogs.SetActive(false);
			if (BurningParticles.activeInHierarchy)
				BurningParticles.SetActive(false);
			
			//Play the animations
			for (i = 0; i < HealthyListOfAnimatedParts.Length; i++)
				HealthyListOfAnimatedParts[i].animation.Play();
		}
		//DAMAGED STATE
		else if (theState == 2) //Damaged
		{
			//Remove the healthy logs
			if (HealthyLogs.activeInHierarchy)
			{
				HealthyLogs.SetActive(false);
				//Play some particles
				ChangeStateParticles.SetActive(true);
			}
			//Activate the damaged logs
			if (!DamagedLogs.activeInHierarchy)
				DamagedLogs.SetActive(true);
			//Activate the smoke thing, too
			if (!BurningParticles.activeInHierarchy)
				BurningParticles.SetActive(true);
			
			//Play the animations
			for (i = 0; i < DamagedListOfAnimatedParts.Length; i++)
				DamagedListOfAnimatedParts[i].animation.Play();
		}
	}
	
	public virtual void SetEffectTime (float theTime)
	{
		//When the particle effect is not permanent, this calculates the limit time to make it stop
		_effectMaxTime = theTime;
		//Start the clock
		_effectTimer = Time.deltaTime;
	}
	
	public virtual void AddParticleEffect (GameObject theEffect)
	{
		//Destroy the current visual effect, if you have one
		if (_currentEffectParticles != null)
			Destroy(_currentEffectParticles);
		
		//Spawn the current visual effect to "stick" to the target
		if (theEffect != null)
		{
			_currentEffectParticles = (GameObject)Instantiate(
				theEffect, transform.position, theEffect.transform.rotation);
			Vector3 theEffectPosition = _currentEffectParticles.transform.position;
			theEffectPosition.z = theEffectPosition.z - 0.2f;
			_currentEffectParticles.transform.position = theEffectPosition;
			_currentEffectParticles.transform.parent = transform;
		}
	}
	
	public virtual void DropParticlesEffect ()
	{
		//Remove the visual effect
		if (_currentEffectParticles != null)
			Destroy(_currentEffectParticles);
	}
	
	public virtual void KillCage ()
	{
		//Delete this object on the position system, so this space can be used now, and animate the dissapearance
		MonsterPosition.DropRawMonster(gameObject, Orientation, Position);
		
		//Get rid of everything
		if (DamagedLogs.activeInHierarchy)
			DamagedLogs.SetActive(false);
		if (ChangeStateParticles.activeInHierarchy)
			ChangeStateParticles.SetActive(false);
		ChangeStateParticles.SetActive(true);
	}
	
	public virtual void DeathFunction ()
	{
		//Manage a delay
		_deadTimer += Time.deltaTime;
		
		//When it ends, destroy it
		if (_deadTimer > 1f)
		{
			//Tell the tiger the cage is open
			((SummonMonster)_theTiger.GetComponent(typeof(SummonMonster))).ToogleCagedStateTo(false);
			//Tell the game that the tiger was found
			GUIControl.TigerFound = true;
			GUIControl.MaxTigerLevel = 1;
			Destroy(gameObject);
		}
	}
	
	//Initialization
	public virtual void Start ()
	{
		SetStartState();
	}
	
	public virtual void Update ()
	{
		//Only update on the battle state, and check for death
		if (GUIControl.currentState != 1)
			return;
		
		//Check if we must expire the effect
		if (_effectTimer > 0f)
		{
			_effectTimer += Time.deltaTime;
			if (_effectTimer > _effectMaxTime)
			{
				_effectTimer = 0f;
				DropParticlesEffect();
			}
		}
		
		if (_isDead)
			DeathFunction();
	}
}
