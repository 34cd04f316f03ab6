/*
 * Steps a set of particle objects through an effect's life by elapsed time: strong, then middle,
 * then weak, then deactivation. Each new stage overlaps the previous one for half a second.
 * ActivationEffects is switched on at start and left on.
 */
using UnityEngine;

[System.Serializable]
public class OrbEffectControl : MonoBehaviour {
	
	public GameObject ActivationEffects;
	public GameObject StrongEffects;
	public GameObject MiddleEffects;
	public GameObject WeakEffects;
	public GameObject DeactivationEffects;
	public float EffectsDuration;
	
	private float _effectTimer;
	private float _switchTimer;
	
	public virtual void SetStartEffects(){
		if(!(ActivationEffects.activeInHierarchy))
			ActivationEffects.SetActive(true);
		if(!(StrongEffects.activeInHierarchy))
			StrongEffects.SetActive(true);
		if(MiddleEffects.activeInHierarchy)
			MiddleEffects.SetActive(false);
		if(WeakEffects.activeInHierarchy)
			WeakEffects.SetActive(false);
		if(DeactivationEffects.activeInHierarchy)
			DeactivationEffects.SetActive(false);
	}
	
	public virtual void ManagePercentageEffects (){
		// EffectsDuration must be positive. With a duration of 10: strong alone to 3 s, strong
		// plus middle to 3.5 s, middle alone to 6 s, middle plus weak to 6.5 s, weak alone to 9 s,
		// then deactivation for the last second.
		float effectPercentage = _effectTimer / EffectsDuration;
		
		//Strong effects active, turn active
		if(effectPercentage < .3f){ //0.0-0.29
			if(!(StrongEffects.activeInHierarchy))
				StrongEffects.SetActive(true);
			if(MiddleEffects.activeInHierarchy)
				MiddleEffects.SetActive(false);	
			if(WeakEffects.activeInHierarchy)
				WeakEffects.SetActive(false);
		}
		else //0.30-1.00
		{
			if(_switchTimer < .5f){ //transition of .5 seconds
				_switchTimer += Time.deltaTime;
				if(!(MiddleEffects.activeInHierarchy))
					MiddleEffects.SetActive(true);
			}
			else if(effectPercentage < .6f){
				// Resetting the switch timer on every middle-stage frame arms the half-second
				// overlap for the weak stage; if the middle stage is too short for this branch to
				// run, that overlap is skipped.
				_switchTimer = 0;
				
				if(StrongEffects.activeInHierarchy)
					StrongEffects.SetActive(false);
				if(!(MiddleEffects.activeInHierarchy))
					MiddleEffects.SetActive(true);
				if(WeakEffects.activeInHierarchy)
					WeakEffects.SetActive(false);
			}
			else if(_switchTimer < .5f){
				_switchTimer += Time.deltaTime;
				if(!(WeakEffects.activeInHierarchy))
					WeakEffects.SetActive(true);
			}
			else if(EffectsDuration - _effectTimer > 1){//0.6-0.99
				if(StrongEffects.activeInHierarchy)
					StrongEffects.SetActive(false);
				if(MiddleEffects.activeInHierarchy)
					MiddleEffects.SetActive(false);
				if(!(WeakEffects.activeInHierarchy))
					WeakEffects.SetActive(true);
			}
			else{
				if(WeakEffects.activeInHierarchy)
					WeakEffects.SetActive(false);
				if(!(DeactivationEffects.activeInHierarchy))
					DeactivationEffects.SetActive(true);
			}
		}
	}

	public virtual void Start () {
		SetStartEffects();
	}
	
	public virtual void Update () {
		
		_effectTimer += Time.deltaTime;
		ManagePercentageEffects();
	}
}
