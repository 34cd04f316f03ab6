/*
 * Runs one placed barricade from placement to removal. Start claims a slot in UsedDefenses and
 * registers the object in ObjectsInLevel. Callers then feed hits through SetDamage, which picks a
 * perfect, damaged or broken look from the fraction of health left and plays the matching sound
 * and effects. Hit, state-change and death each start a timer that Update advances, and five
 * seconds after health reaches zero Update frees the slot and destroys the object. _orientation
 * has to be set through SetOrientation before Start runs, because Start and every later slot call
 * use it.
 */
using UnityEngine;

public class BarricadeControl : MonoBehaviour{
	
	public int Position = 0;
	
	public GameObject StartAnimation, PerfectBarricades, DamagedBarricades, BrokenBarricades, HitEffect, ChangeStateEffect, DefenseCollider, FireEffect;
	public bool IsCrystalCoffin = false;
	
	string _orientation;
	/// <summary>
	/// Counts up to _duration (1.7 s), after which Update destroys the start animation.
	/// </summary>
	float _timer = 0;
	float _duration = 1.7f;
	UsedDefenses _usedDefenses;
	bool _isSet = false;
	/// <summary>
	/// _hitTimer, _stateTimer and _deadTimer stay at zero while idle; any positive value makes
	/// Update keep adding frame time until its limit of 1, 3 or 5 seconds.
	/// </summary>
	float _hitTimer = 0;
	float _stateTimer = 0;
	bool _isDead = false;
	float _deadTimer = 0;
	float currentHP;
	float startHP;
	SoundControl _soundControl;
	/// <summary>
	/// True when no BrokenBarricades object is assigned; ChangeState then leaves the single image
	/// alone and counts transitions in _justChanged.
	/// </summary>
	bool _justOneImage = false;
	/// <summary>
	/// In single-image mode, 0 before any change effect, 1 after the damaged effect has played and
	/// 2 after the broken one.
	/// </summary>
	int _justChanged = 0;
	float _checkQuadrantTimer = 0;
	
	public virtual float GetHealth(){
		return (currentHP);
	}
	
	public virtual void SetStart(){
		
		if (HitEffect != null && HitEffect.activeInHierarchy) {
			HitEffect.SetActive(false);
		}
		ChangeStateEffect.SetActive(false);
		
		if (BrokenBarricades != null) {
			BrokenBarricades.SetActive(false);
		} else {
			_justOneImage = true;	
		}
		
		if (DamagedBarricades != null) {
			DamagedBarricades.SetActive (false);
		}
		
		if (FireEffect != null && FireEffect.activeInHierarchy) {
			FireEffect.SetActive(false);	
		}
		
		// SetDamage plays its sounds through this component, so SetStart must run before the first
		// hit.
		_soundControl = (SoundControl)transform.GetComponent(typeof(SoundControl));
	}
	
	public virtual void SetOrientation(string newOrientation){
		_orientation = newOrientation;
	}
	
	public virtual void DeactivateAnimations(){
		Destroy (StartAnimation);
	}
	
	public virtual void ActivateHit(){
		
		// A positive value starts the one-second countdown in Update that hides the effect again.
		_hitTimer += Time.deltaTime;
		
		// Switching the effect off first restarts it when it was already showing.
		if (HitEffect != null && HitEffect.activeInHierarchy) {
			HitEffect.SetActive(false);
		}
		
		if (HitEffect != null) {
			HitEffect.SetActive(true);
		}
	}
	
	public virtual void ChangeState(int newState){
		_stateTimer += Time.deltaTime; 
		
		// Stays true only when the requested look was not already shown, so repeated hits in one
		// band play the change effect once; a second hit above half health finds PerfectBarricades
		// active and skips it.
		bool changeState = true;
		
		if (newState == 1) {
			
			if (!PerfectBarricades.activeInHierarchy) {
				PerfectBarricades.SetActive(true);
			} else {
				changeState = false;	
			}
					
			if (FireEffect != null && FireEffect.activeInHierarchy) {
				FireEffect.SetActive (false);
			}
			
			if (!_justOneImage) {
				if (DamagedBarricades.activeInHierarchy) {
					DamagedBarricades.SetActive(false);
				}
				
				if (BrokenBarricades.activeInHierarchy) {
					BrokenBarricades.SetActive(false);
				}
			}
						
		} 
		
		if (newState == 2) {
			
			if (!_justOneImage) {
				if (PerfectBarricades.activeInHierarchy) {
					PerfectBarricades.SetActive(false);
				}
			}
			
			if (FireEffect != null && !FireEffect.activeInHierarchy) {
				FireEffect.SetActive (true);
			}
			
			if (_justOneImage) {
				if (_justChanged == 0) {
					_justChanged = 1;	
				} else {
					changeState = false;					
				}
			}
			
			if (!_justOneImage) {
				if (!DamagedBarricades.activeInHierarchy) {
					DamagedBarricades.SetActive(true);
				} else {
					changeState = false;					
				}
				
				if (BrokenBarricades.activeInHierarchy) {
					BrokenBarricades.SetActive(false);
				}
			}
			
		} 
		
		if (newState == 3) {
			
			// A crystal coffin keeps its perfect image visible when broken.
			if (!IsCrystalCoffin)
			if (PerfectBarricades.activeInHierarchy) {
				PerfectBarricades.SetActive(false);
			}
			
			if (FireEffect != null && !FireEffect.activeInHierarchy) {
				FireEffect.SetActive (true);	
			}
			
			// The broken effect needs the damaged one first: a single-image barricade dropping
			// straight from above half health to zero still has _justChanged at 0 and plays no
			// effect.
			if (_justOneImage) {
				if (_justChanged == 1) {
					_justChanged = 2;	
				} else {
					changeState = false;					
				}
			}
			
			if (!_justOneImage) {
				if (DamagedBarricades.activeInHierarchy) {
					DamagedBarricades.SetActive(false);
				}
				
				if (!BrokenBarricades.activeInHierarchy) {
					BrokenBarricades.SetActive(true);
				} else {
					changeState = false;					
				}
			}
		}  
		
		if (changeState) {
			
			// Turning the effect off and on again restarts it.
			if (ChangeStateEffect.activeInHierarchy) {
				ChangeStateEffect.SetActive (false);
			}
			if (!ChangeStateEffect.activeInHierarchy) {
				ChangeStateEffect.SetActive (true);	
			}
		}
				
	}
	
	public virtual void ManageIceCrystal(int definedHP, float percentageHP){
		((IceTombControl)GetComponent (typeof(IceTombControl))).ChangeHealthValue ((int)currentHP);
		
		// These thresholds differ from SetDamage: a fraction of 0.55 gives image 2 here but state
		// 1 there.
		if (percentageHP > 0.6f) {
			((IceTombControl)GetComponent (typeof(IceTombControl))).ChangeImageState(1);
		} else if (percentageHP > 0.3f) {
			((IceTombControl)GetComponent (typeof(IceTombControl))).ChangeImageState(2);
		} else if (percentageHP > 0) {
			((IceTombControl)GetComponent (typeof(IceTombControl))).ChangeImageState(3);
		} else {
			((IceTombControl)GetComponent (typeof(IceTombControl))).ChangeImageState(4);	
		}
		
	}
	
	public virtual bool SetDamage(float theDamage){
		//This sets a damage to the barricade.
		
		currentHP -= theDamage;
		
		
		
		// Fraction of starting health. With startHP 100, two hits of 30 leave 40, giving 0.4 and
		// state 2; at zero or below the barricade counts as destroyed.
		float percentageCurrentHP = currentHP / startHP;
		
		if (IsCrystalCoffin) {
			ManageIceCrystal((int)currentHP, percentageCurrentHP);
		}
		
		
		if (percentageCurrentHP > 0.5f) {
			ActivateHit();
			ChangeState (1);
			_soundControl.PlaySound (1);
		} else if (percentageCurrentHP > 0) {
			ActivateHit();
			ChangeState (2);
			_soundControl.PlaySound (2);
		}else {
			ActivateHit();
			ChangeState (3);	
			_soundControl.PlaySound (3);
			// Starts the five-second countdown after which Update frees the slot and destroys the
			// object; returning false tells the caller the barricade fell.
			_deadTimer += Time.deltaTime;
			ObjectsInLevel.DropObject (gameObject, _orientation, Position);
			if (DefenseCollider != null) {
				Destroy(DefenseCollider);
			}
			return false;
		}
		return true;
	}
	
	public virtual void UpdateQuadrantState(){
		_checkQuadrantTimer += Time.deltaTime;
		// Reads the slot at most once every half second.
		if (_checkQuadrantTimer > 0.5) {
			_checkQuadrantTimer = 0;
			// Slots are indexed by Position - 1 in every UsedDefenses call, while ObjectsInLevel
			// receives Position unchanged.
			int stateReturn = UsedDefenses.GetFromQuadrant (_orientation, Position - 1);
			if (stateReturn == 0) {
				stateReturn = 1;
			} else if (stateReturn == 2) {
				stateReturn = 3;	
			}
		}
	}
	
	public virtual void Start(){
		if (!IsCrystalCoffin) {
			// An ordinary barricade claims its slot with 1 and removes itself if the claim fails;
			// a crystal coffin claims with 2 and stays whatever the result.
			if (!UsedDefenses.UseQuadrant (_orientation, Position - 1, 1)) {
				Destroy (gameObject);	
				return;
			}
		} else {
			UsedDefenses.UseQuadrant (_orientation, Position - 1, 2);
		}
		SetStart ();
		
		// Health comes from the healthControl on the same object and is kept as startHP, the base
		// for the fractions in SetDamage.
		currentHP =  ((healthControl)(gameObject.GetComponent(typeof(healthControl)))).healthPoints;
		startHP = currentHP;
		
		ObjectsInLevel.AddObject (gameObject, _orientation, Position);
	}
	
	
	public virtual void Update(){
		
		if (!_isSet) {
			_timer += Time.deltaTime;
			if (_timer > _duration) {
				
				if (StartAnimation != null) {
					DeactivateAnimations ();
					_isSet = true;
				}
			}
		}
		
		if (_hitTimer > 0) {
			_hitTimer += Time.deltaTime;
			if (_hitTimer > 1) {
				_hitTimer = 0;
				if (HitEffect != null && HitEffect.activeInHierarchy) {
					HitEffect.SetActive(false);
				}
			}
		}
		
		if (_stateTimer > 0) {
			_stateTimer += Time.deltaTime;
			if (_stateTimer > 3) {
				_stateTimer = 0;
				ChangeStateEffect.SetActive(false);
			}
		}
		
		UpdateQuadrantState();
		
		if (_deadTimer > 0) {
			
			_deadTimer += Time.deltaTime;
			
			if (_deadTimer > 5) {
				// A coffin frees 2 if its slot holds at least 2, 1 if it holds exactly 1, and
				// nothing otherwise; an ordinary barricade always frees 1.
				if (IsCrystalCoffin) {
					if (UsedDefenses.GetFromQuadrant (_orientation, Position - 1) >= 2) {
						UsedDefenses.KillFromQuadrant (_orientation, Position - 1, 2);
					} else if (UsedDefenses.GetFromQuadrant (_orientation, Position - 1) == 1) {
						UsedDefenses.KillFromQuadrant (_orientation, Position - 1, 1);	
					}
				} else {
					UsedDefenses.KillFromQuadrant (_orientation, Position - 1, 1);
				}
				Destroy (gameObject);
			}
			
		}
	}
}
