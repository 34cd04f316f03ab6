/*
 * Holds references to the parts of an elemental button (button mesh, cooldown mesh, cooldown
 * indicator and particles) and hands out their transforms, or the particle object itself, through
 * overridable getters.
 */
using UnityEngine;

[System.Serializable]
public class ElementalButtonControl : MonoBehaviour {

	public GameObject ButtonMesh;
	public GameObject CooldownMesh;
	public GameObject CooldownIndicator;
	public GameObject EffectParticles;

	public virtual Transform GetButtonMesh(){
		return ButtonMesh.transform;
	}

	public virtual Transform GetCooldownIndicator(){
		return CooldownIndicator.transform;
	}

	public virtual Transform GetCooldownMesh(){
		return CooldownMesh.transform;
	}

	public virtual GameObject GetEffectParticles(){
		return EffectParticles;
	}

	public virtual void Start () {
	}
	
	public virtual void Update () {
	}
}
