/*
 * Carries a temporary light damage multiplier on a monster. LightOrbModifier adds or refreshes it
 * on each hit, setting the multiplier, lifetime and visual, and each multiplier change is pushed
 * to the monster's control. While the game is running the lifetime counts down. On expiry the
 * multiplier is pushed back as 0, the visual is destroyed and the component removes itself.
 */
using UnityEngine;

[System.Serializable]
public class LightMonsterModifier : MonoBehaviour {
	
	private GameObject _monsterEffect;
	private GameObject _currentEffect;
	
	private float _damageMultiplier;
	
	private float _timeToDissapear;
	private float _timeCounter;

	public virtual void SetDamageMultiplier(float newValue){
		_damageMultiplier = newValue;
		SetValueToMonster();
	}
	
	//must reset counter as well
	public virtual void SetTimeToDissapear(float newValue){
		// Resetting here means a repeat hit on an already tagged monster restarts the full
		// duration instead of adding to what is left.
		_timeCounter = 0;
		_timeToDissapear = newValue;
	}
	
	public virtual void SetMonsterEffect(GameObject theEffect){
		_monsterEffect = theEffect;
	}

	public virtual void SetValueToMonster(){
		
		// Checks run in a fixed order and only the first control type found receives the value.
		if(GetComponent(typeof(monsterControl)) as monsterControl)
			((monsterControl)GetComponent(typeof(monsterControl))).SetLightMultiplier(_damageMultiplier);
		else if(GetComponent(typeof(PumpkingControl)) as PumpkingControl)
			((PumpkingControl)GetComponent (typeof(PumpkingControl))).SetLightMultiplier (_damageMultiplier);
		else if(GetComponent(typeof(GrayOgreControl)) as GrayOgreControl)
			((GrayOgreControl)GetComponent (typeof(GrayOgreControl))).SetLightMultiplier (_damageMultiplier);
		else if(GetComponent(typeof(HornedTurtleControl)) as HornedTurtleControl)
			((HornedTurtleControl)GetComponent (typeof(HornedTurtleControl))).SetLightMultiplier (_damageMultiplier);
		else if(GetComponent(typeof(SandGolemControl)) as SandGolemControl)
			((SandGolemControl)GetComponent (typeof(SandGolemControl))).SetLightMultiplier (_damageMultiplier);
		else if(GetComponent(typeof(IceBearControl)) as IceBearControl)
			((IceBearControl)GetComponent (typeof(IceBearControl))).SetLightMultiplier (_damageMultiplier);
		else if(GetComponent(typeof(BansheeHealthControl)) as BansheeHealthControl)
			((BansheeHealthControl)GetComponent (typeof(BansheeHealthControl))).SetLightMultiplier (_damageMultiplier);
	}
	
	public virtual void Start () {
		
		// Start runs after the setters called in the same frame as AddComponent, so the visual
		// spawns once per component; a later refreshing hit does not spawn another.
		if(_monsterEffect != null){
			_currentEffect = (GameObject)Instantiate(_monsterEffect,transform.position,_monsterEffect.transform.rotation);
			_currentEffect.transform.parent = transform;
		}
	}
	
	public virtual void Update () {
	
		if(GUIControl.currentState != GUIControl.States.Running)
			return;
		
		_timeCounter += Time.deltaTime;
		if(_timeCounter > _timeToDissapear){
			_damageMultiplier = 0;
			SetValueToMonster();
			if(_currentEffect != null)
				Destroy(_currentEffect);
			Destroy (this);
		}
	}
}
