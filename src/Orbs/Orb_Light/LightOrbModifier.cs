/*
 * Attacks every monster in the lane its weapon orb faces, spending one charge per attack, and once
 * the charges are spent it destroys itself and the effects it spawned. The setters configure
 * charges, duration, damage and effects before Start runs. Start sizes the attacked-lane history
 * from the charge count and spawns the effect copies. Update acts about every half second: it
 * counts down the wait between charges, reads the orb's orientation, and skips a lane already in
 * the history while under half the effect duration has passed since the last lane attack. Each
 * lane attack tags monsters with a LightMonsterModifier, damages them and replays the thrown
 * effect.
 */
using UnityEngine;

[System.Serializable]
public class LightOrbModifier : MonoBehaviour {
	
	public GameObject ThrownEffect;
	/// <summary>
	/// Seconds to wait before the first attack and after each lane attack; since Update only acts
	/// on half-second steps, the real gap rounds up to the next step.
	/// </summary>
	public float TimeBetweenCharges;

	private GameObject _theOrbEffect;

	private GameObject _theMonsterEffect;
	
	private int _charges;
	private float _effectDuration;
	private float _damageMultiplier;
	
	private string _orientation;
	
	/// <summary>
	/// Collects frame time and is acted on only once it reaches 0.5 seconds.
	/// </summary>
	private float _checkCounter;
	private float _timeCounter = 0; //start on 0, so it doesnt wait for monster to get attacked
	/// <summary>
	/// Remaining wait, reduced by each half-second step in Update.
	/// </summary>
	private float _timeToWait;
	
	private int _lastAttackedIndex;
	/// <summary>
	/// Sized to the charge count in Start and filled one slot per DoLaneAttack, alongside the
	/// charge decrement.
	/// </summary>
	private string[] _listOfAttackedOrientation;
	
	/// <summary>
	/// Set only once Start has spawned the copy of ThrownEffect, so SetOrientation never rotates
	/// the prefab itself.
	/// </summary>
	private bool _thrownEffectSet;

	private int _damageValue;

	public virtual void SetOrbEffect(GameObject theEffect){
		_theOrbEffect = theEffect;
	}
	public virtual void SetMonsterEffect(GameObject theEffect){
		_theMonsterEffect = theEffect;
	}
	public virtual void SetCharges(int theCharges){
		_charges = theCharges;
	}
	public virtual void SetDuration(float theDuration){
		_effectDuration = theDuration;
	}
	public virtual void SetDamageMultiplier(float theMultiplier){
		_damageMultiplier = theMultiplier;
	}
	public virtual void SetDamage(int newValue){
		_damageValue = newValue;
	}
	
	public virtual bool OrbIsFree(){
		return ((weaponOrb)GetComponent(typeof(weaponOrb))).IsFreeToUse();
	}
	
	public virtual void SetOrientation(){
		// CanAttackOrientation and DoLaneAttack both read _orientation, so this must run before
		// them.
		_orientation = ((weaponOrb)GetComponent(typeof(weaponOrb))).weaponAttack.orientation;
		
		if(_thrownEffectSet){
			// Turns the lane effect about z to face the lane, e.g. "NE" gives 45 degrees.
			float theAngle = GetTheEffectAngleForOrientation(_orientation);
			Vector3 newRotation = ThrownEffect.transform.eulerAngles;
			newRotation.z = theAngle;
			ThrownEffect.transform.eulerAngles = newRotation;
		}
	}
	
	public virtual bool CanAttackOrientation(){
		bool returnValue = true;

		// _timeCounter is shared by all lanes: with a duration of 4, any lane in the history is
		// blocked until 2 seconds after the latest attack on any lane; lanes not in the history
		// always pass.
		for(int i = 0; i < _listOfAttackedOrientation.Length;i++)
			if(_listOfAttackedOrientation[i] == _orientation && _timeCounter < _effectDuration/2){
				returnValue = false;
				break;
			}
		return returnValue;
	}
	
	public virtual void DoLaneAttack(){
		
		// Reset before the empty-lane return, so attacking an empty lane still restarts the block
		// window but spends no charge and records nothing.
		_timeCounter = 0;
		
		UnityScript.Lang.Array monstersAffected = MonsterPosition.GetAllMonstersFromOrientation(_orientation);

		if(monstersAffected == null || monstersAffected.length == 0)
			return;
		
		GameObject theMonster = null;
		bool attacked = false;
		for(var i=0;i<monstersAffected.length;i++){
			theMonster = monstersAffected[i] as GameObject;
			if(theMonster == null){
				continue;
			}
			// Added if missing and reconfigured on each hit, so repeated hits refresh the
			// multiplier, duration and effect.
			if(!(theMonster.GetComponent(typeof(LightMonsterModifier))as LightMonsterModifier))
				theMonster.AddComponent(typeof(LightMonsterModifier));

			((LightMonsterModifier)theMonster.GetComponent(typeof(LightMonsterModifier))).SetDamageMultiplier(_damageMultiplier);
			((LightMonsterModifier)theMonster.GetComponent(typeof(LightMonsterModifier))).SetTimeToDissapear(_effectDuration);
			((LightMonsterModifier)theMonster.GetComponent(typeof(LightMonsterModifier))).SetMonsterEffect(_theMonsterEffect);
			
			//inferno check
			if(theMonster.GetComponent(typeof(DarkInfernoEffectControl))as DarkInfernoEffectControl){
				((DarkInfernoEffectControl)theMonster.GetComponent(typeof(DarkInfernoEffectControl))).SetDamage(9999,5);
				// Inferno-effect monsters get this fixed call in addition to any control-type
				// damage below.
				attacked = true;
			}

			//different monster set damage method call here
			
			if(theMonster.GetComponent(typeof(monsterControl))as monsterControl){
				((monsterControl)theMonster.GetComponent(typeof(monsterControl))).setDamage(_damageValue);
				// Only the first control type found in this else-if chain receives _damageValue.
				attacked = true;
			}
			else if(theMonster.GetComponent(typeof(PumpkingControl))as PumpkingControl){
				((PumpkingControl)theMonster.GetComponent(typeof(PumpkingControl))).SetDamage(_damageValue);
				attacked = true;
			}
			else if(theMonster.GetComponent(typeof(GrayOgreControl))as GrayOgreControl){
				((GrayOgreControl)theMonster.GetComponent(typeof(GrayOgreControl))).SetDamage(_damageValue);
				attacked = true;
			}
			else if(theMonster.GetComponent(typeof(HornedTurtleControl))as HornedTurtleControl){
				((HornedTurtleControl)theMonster.GetComponent(typeof(HornedTurtleControl))).SetDamage(_damageValue);
				attacked = true;
			}
			else if(theMonster.GetComponent(typeof(SandGolemControl))as SandGolemControl){
				((SandGolemControl)theMonster.GetComponent(typeof(SandGolemControl))).SetDamage(_damageValue);
				attacked = true;
			}
			else if(theMonster.GetComponent(typeof(IceBearControl))as IceBearControl){
				((IceBearControl)theMonster.GetComponent(typeof(IceBearControl))).SetDamage(_damageValue);
				attacked = true;
			}
			else if(theMonster.GetComponent(typeof(BansheeHealthControl))as BansheeHealthControl){
				((BansheeHealthControl)theMonster.GetComponent(typeof(BansheeHealthControl))).SetDamage(_damageValue);
				attacked = true;
			}
		}

		if(ThrownEffect != null){
			// Replays only if some monster was damaged; switching it off first restarts it when it
			// is still active.
			if(attacked){
				if(ThrownEffect.activeInHierarchy)
					ThrownEffect.SetActive (false);
				ThrownEffect.SetActive (true);
			}
		}

		// The lane is recorded and a charge spent even when no monster matched a damage type.
		_listOfAttackedOrientation[_lastAttackedIndex] = _orientation;
		_lastAttackedIndex++;
		
		_timeToWait = TimeBetweenCharges;//wait between charges
		
		_charges--;
	}
	
	public virtual void ManageDestroy(){
		
		// Removes the spawned copies and then only this component, not its GameObject.
		if(ThrownEffect != null)
			Destroy(ThrownEffect);
		
		if(_theOrbEffect != null)
			Destroy (_theOrbEffect);
		
		Destroy(this);
	}
	
	public virtual float GetTheEffectAngleForOrientation(string theOrientation){
		
		// Unknown orientation strings fall through to 0, the same angle as "E".
		float returnValue = 0;
		
		if(theOrientation == "N")
			returnValue = 90;
		else if(theOrientation == "NE")
			returnValue = 45;
		else if(theOrientation == "E")
			returnValue = 0;
		else if(theOrientation == "SE")
			returnValue = 315;
		else if(theOrientation == "S")
			returnValue = 270;
		else if(theOrientation == "SW")
			returnValue = 225;
		else if(theOrientation == "W")
			returnValue = 180;
		else if(theOrientation == "NW")
			returnValue = 135;
		
		return returnValue;
	}
	
	public virtual void Start () {
		
		// _charges must be set before Start, since it sizes the history.
		_listOfAttackedOrientation = new string[_charges];
		_timeToWait = TimeBetweenCharges; //wait some time at the start
		
		if(ThrownEffect != null){//spawn effect that moves throught lane
			// Replaces the prefab reference with a child copy, so later SetActive and Destroy
			// calls act on the copy.
			ThrownEffect = (GameObject)(Instantiate(ThrownEffect,transform.position,ThrownEffect.transform.rotation));
			ThrownEffect.transform.parent = transform;
			if(ThrownEffect.activeInHierarchy)//prevents off particles from working on spawning, will clear when activated
				ThrownEffect.SetActive(false);
			_thrownEffectSet = true;
		}
		
		if(_theOrbEffect != null){
			
			_theOrbEffect = (GameObject)(Instantiate(_theOrbEffect,transform.position,_theOrbEffect.transform.rotation));
			float orbZRotationForParticleRotation = transform.eulerAngles.z;
			Vector3 newVectorForOrbEffectRotation = _theOrbEffect.transform.eulerAngles;
			newVectorForOrbEffectRotation.z = orbZRotationForParticleRotation;
			_theOrbEffect.transform.eulerAngles = newVectorForOrbEffectRotation;
			// Moves the orb effect 0.2 units along negative z before parenting it.
			float newZAxisForOrbEffect = _theOrbEffect.transform.position.z - 0.2f;
			Vector3 newPositionForOrbEffect = _theOrbEffect.transform.position;
			newPositionForOrbEffect.z = newZAxisForOrbEffect;
			_theOrbEffect.transform.position = newPositionForOrbEffect;
			_theOrbEffect.transform.parent = transform;
			}
	}	
	
	public virtual void Update () {
	
		// Outside the Running state no frame time is collected, so every timer freezes.
		if(GUIControl.currentState != GUIControl.States.Running)
			return;
		
		_checkCounter += Time.deltaTime;
		
		if(_checkCounter >= 0.5f){
			
			_timeCounter += _checkCounter;
			
			// With TimeBetweenCharges 1.2: the first step leaves 0.7, the second leaves 0.2, and
			// the third passes, so the attack comes at about 1.5 seconds.
			if(_checkCounter >= _timeToWait){ //past wait
				_timeToWait = 0;
				_checkCounter = 0;
			}
			else{ //keep waiting
				_timeToWait -= _checkCounter;
				_checkCounter = 0;
				return;
			}
			
			// Charges are checked only after the wait, so destruction comes one wait after the
			// final attack.
			if(_charges <= 0){
				ManageDestroy();
			}
			else if(OrbIsFree()){
				SetOrientation();
				if(CanAttackOrientation())
					DoLaneAttack();
			}
		}
	}
}
