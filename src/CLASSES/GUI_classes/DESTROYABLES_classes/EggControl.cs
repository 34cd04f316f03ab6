/*
 * Runs a breakable egg that holds a dragon. On Start, unless GUIControl says a dragon was already
 * found, the egg reads its HP, is placed at a quadrant position, registers with MonsterPosition
 * and spawns the dragon at that spot. SetDamage counts only type-1 hits and maps the remaining HP
 * fraction to a crack stage, which advances the EggMesh animation range and starts a swing that
 * Update animates. At zero HP, BreakEgg unregisters the egg and reveals the dragon. About one
 * second later, DeathFunction uncages the dragon, sets the GUIControl flags and destroys the egg.
 * Update does nothing outside the TowerLevel state.
 */
using UnityEngine;
using System;

[System.Serializable]
public class EggControl : MonoBehaviour
{
	public GameObject	DragonSummon;
	//position
	public string			Orientation;
	public int				Position;
	//
	public GameObject		EggMesh;
	//particles
	public GameObject		ChangeStateParticles;
	public GameObject		BreakParticles;
	//variables used by this
	private int				_maxHP;
	private int				_hp;
	private GameObject		_theDragon;
	//dead
	private bool			_isDead;
	private float			_deadTimer;
	//effect used
	private float			_effectMaxTime;
	private float			_effectTimer;
	private GameObject		_currentEffectParticles;
	//egg movement
	private float			_justAppearedTimer;
	private bool			_movingEgg;
	private bool			_moveStart;

	//constructor of the script
	public EggControl()
	{
		_justAppearedTimer = 0.01f;
	}

	//functions
	public void SetStartState()
	{
		//check if the user dont has the egg already
		if (GUIControl.DragonFound) Destroy(this.gameObject);
		else
		{
			//turn off particles
			if ((ChangeStateParticles != null) && (ChangeStateParticles.activeInHierarchy))
				ChangeStateParticles.SetActive(false);
			// Unlike ChangeStateParticles, BreakParticles has no null check here or in BreakEgg,
			// so it must be assigned.
			if (BreakParticles.activeInHierarchy) BreakParticles.SetActive(false);

			//get it's healthpoints
			_maxHP = (int)((healthControl)this.GetComponent(typeof(healthControl))).healthPoints;
			_hp = _maxHP;
			
			// MoveToPlace must run before SpawnDragon, because the dragon is instantiated at the
			// egg's transform position.
			MoveToPlace ();
			
			SpawnDragon();
		}
	}
	
	public void MoveToPlace()
	{
		Vector3 place = LevelQuadrants.getFromQuadrant(Orientation,Position);
		this.transform.position = place;
		
		MonsterPosition.AddRawMonster (this.gameObject, Orientation, Position);
	}
	
	public void SpawnDragon()
	{
		_theDragon = (GameObject)Instantiate(DragonSummon, this.transform.position, 
		                                     DragonSummon.transform.rotation);
	}

	//dagmoe function
	public void SetDamage(int theDamage, int theType)
	{
		if (!_isDead)
		{
			//only type 1 used (sword)
			int DamageUsed = theDamage;
			// Any other damage type becomes 0, which skips the stage block below and leaves HP
			// unchanged.
			if (theType != 1) DamageUsed = 0;
			
			//set the damage
			_hp -= DamageUsed;
			
			
			float fMaxHP = (float)_maxHP;
			float fNewHP = (float)_hp;
			// For example, with max 100 and hp 60 the fill is 0.6, giving stage 2. With hp 20 the
			// fill is 0.2, giving stage 4. With hp 0 the egg breaks.
			float newFill = fNewHP / fMaxHP;
			
			if (DamageUsed > 0)
			{
				if (newFill > 0.75f) MoveEgg(1);
				else if(newFill > 0.5f) MoveEgg(2);
				else if(newFill > 0.25f) MoveEgg(3);
				else if(_hp > 0) MoveEgg(4);
				else
				{
					// Set before BreakEgg so later hits are ignored, and so Update begins calling
					// DeathFunction.
					_isDead = true;
					BreakEgg();
				}
						
			}
		}
	}

	//change state
	public void MoveEgg(int theState)
	{
		// Stages 2 to 4 advance the animation only when walkAnimationStart equals the previous
		// stage's value. So a hit jumping from stage 1 to stage 3 sees start 0, not 1, and leaves
		// the animation unchanged.
		if (theState == 1)
		{
			((animationControl)EggMesh.GetComponent(typeof(animationControl))).walkAnimationStart = 0;
			((animationControl)EggMesh.GetComponent(typeof(animationControl))).walkAnimationEnd = 1;
		}
		else if (theState == 2)
		{
			//move
			if (((animationControl)EggMesh.GetComponent(typeof(animationControl))).walkAnimationStart == 0)
			{
				((animationControl)EggMesh.GetComponent(typeof(animationControl))).walkAnimationStart = 1;
				((animationControl)EggMesh.GetComponent(typeof(animationControl))).walkAnimationEnd = 2;
				//----PARTICLES
				if ((ChangeStateParticles != null) && (ChangeStateParticles.activeInHierarchy))
					ChangeStateParticles.SetActive(false);
				// Switching the object off and then on restarts its particles, even if they were
				// still playing.
				if (ChangeStateParticles != null) ChangeStateParticles.SetActive(true);
			}
		}
		else if (theState == 3)
		{
			//move
			if (((animationControl)EggMesh.GetComponent(typeof(animationControl))).walkAnimationStart == 1)
			{
				((animationControl)EggMesh.GetComponent(typeof(animationControl))).walkAnimationStart = 2;
				((animationControl)EggMesh.GetComponent(typeof(animationControl))).walkAnimationEnd = 3;
				//----PARTICLES
				if ((ChangeStateParticles != null) && (ChangeStateParticles.activeInHierarchy))
					ChangeStateParticles.SetActive(false);
				if (ChangeStateParticles != null) ChangeStateParticles.SetActive(true);
			}
		}
		else if (theState == 4)
		{
			if (((animationControl)EggMesh.GetComponent(typeof(animationControl))).walkAnimationStart == 2)
			{
				((animationControl)EggMesh.GetComponent(typeof(animationControl))).walkAnimationStart = 3;
				((animationControl)EggMesh.GetComponent(typeof(animationControl))).walkAnimationEnd = 4;
				//----PARTICLES
				if ((ChangeStateParticles != null) && (ChangeStateParticles.activeInHierarchy))
					ChangeStateParticles.SetActive(false);
				if (ChangeStateParticles != null) ChangeStateParticles.SetActive(true);
			}
		}
		//
		_movingEgg = true;
		_moveStart = true;
	}

	
	//particulas
	public void SetEffectTime(float theTime)
	{
		_effectMaxTime = theTime;
		// The timer starts at deltaTime rather than 0, because Update treats 0 as no timed effect
		// running.
		_effectTimer = Time.deltaTime;
	}
	
	public void AddParticleEffect(GameObject theEffect)
	{
		// Only one effect is kept at a time, so the previous one is destroyed first.
		if (_currentEffectParticles != null) Destroy(_currentEffectParticles);
		
		if (theEffect != null)
		{
			_currentEffectParticles = (GameObject)Instantiate(theEffect, this.transform.position, 
			                                                  theEffect.transform.rotation);
			Vector3 effectPosition = _currentEffectParticles.transform.position;
			effectPosition.z = _currentEffectParticles.transform.position.z - 0.2f;
			_currentEffectParticles.transform.position = effectPosition;
			//parent to now
			_currentEffectParticles.transform.parent = this.transform;
		}
	}
	
	public void DropParticlesEffect()
	{
		if (_currentEffectParticles != null) Destroy(_currentEffectParticles);
	}

	//break function
	public void BreakEgg()
	{
		// Undoes the AddRawMonster registration made in MoveToPlace.
		MonsterPosition.DropRawMonster (this.gameObject, Orientation, Position);
		
		//set dragon ON the egg
		Vector3 dragonPosition = _theDragon.transform.position;
		dragonPosition.z = this.transform.position.z;
		_theDragon.transform.position = dragonPosition;
		if (EggMesh.activeInHierarchy) EggMesh.SetActive(false);
		BreakParticles.SetActive(true); 
	}

	public void DeathFunction()
	{
		// Called every frame once the egg is dead, so the dragon is released after just over one
		// second.
		_deadTimer += Time.deltaTime;
		
		if (_deadTimer > 1)
		{
			((DragonSummonControl)_theDragon.GetComponent(typeof(DragonSummonControl))).ToogleCagedStateTo(false);
			// With this flag set, a later SetStartState destroys any egg at once.
			GUIControl.DragonFound = true;
			GUIControl.MaxDragonLevel = 1;
			
			//destruye
			Destroy(this.gameObject);
		}
	}

	//movimiento del huevo
	public void ManageEggRotation()
	{
		//SWING
		if (_moveStart)
		{
			// The swing rises at 120 degrees per second up to 15 degrees, then falls back.
			// localEulerAngles is kept in 0–360, so stepping below 0 reads as about 359. That
			// value fails the under-30 test and takes the snap-to-zero branch.
			if (EggMesh.transform.localEulerAngles.z < 15)
			{
				//
				float newZAngle = EggMesh.transform.localEulerAngles.z + Time.deltaTime * 120;
				Vector3 eggAngles = EggMesh.transform.localEulerAngles;
				eggAngles.z = newZAngle;
				EggMesh.transform.localEulerAngles = eggAngles;
			}
			else _moveStart = false;
		}
		else 
		{
			//set to 0
			if ((EggMesh.transform.localEulerAngles.z > 0) && (EggMesh.transform.localEulerAngles.z < 30))
			{
				//
				float newZAngle = EggMesh.transform.localEulerAngles.z - Time.deltaTime * 120;
				Vector3 eggAngles = EggMesh.transform.localEulerAngles;
				eggAngles.z = newZAngle;
				EggMesh.transform.localEulerAngles = eggAngles;
			}
			else
			{
				// The swing is finished, so Update stops calling this method until MoveEgg runs
				// again.
				_movingEgg = false;
				
				int newZAngle = 0;
				Vector3 eggAngles = EggMesh.transform.localEulerAngles;
				eggAngles.z = newZAngle;
				EggMesh.transform.localEulerAngles = eggAngles;
			}
		}
	}

	//funcionees normales script
	public void Start()
	{
		SetStartState();
	}
	
	public void Update()
	{
		//Stop the level.
		if (GUIControl.currentState != StateControl.TowerLevel) return;

		//keep dragon put Z to 1
		if (_theDragon.transform.position.z < 1)
		{
			// Each frame, a dragon depth below 1 is raised back to 1.
			int newPositionZ = 1;
			Vector3 dragonPosition = _theDragon.transform.position;
			dragonPosition.z = newPositionZ;
			_theDragon.transform.position = dragonPosition;
		}
		
		//set particles
		if (_effectTimer > 0)
		{
			// The timer keeps counting while it is nonzero; the effect is removed once it passes
			// _effectMaxTime.
			_effectTimer += Time.deltaTime;
			if (_effectTimer > _effectMaxTime)
			{
				_effectTimer = 0;

				DropParticlesEffect();
			}
		}

		//roataciom
		if (_movingEgg) ManageEggRotation();
		
		//dead
		if (_isDead) DeathFunction();
		
	}

}
