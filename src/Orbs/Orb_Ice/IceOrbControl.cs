/*
 * Applies the ice element to a weapon orb the same way the fire control does. The current max ice
 * level selects one row of attack bonus, slow percentage and durations, and the values go to the
 * orb's weaponOrb before this object is destroyed.
 */
using UnityEngine;

[System.Serializable]
public class IceOrbControl : MonoBehaviour {
	
	public GameObject EffectForOrb;
	public GameObject EffectForWeapon;
	public GameObject EffectForMonster;
	
	public int[] AttackAddition = new int[10];
	public float[] SlowToPercentage = new float[10];
	public float[] EffectDuration = new float[10];
	public float[] OrbCooldown = new float[10];
	public float[] OrbEffectDuration = new float[10];

	public virtual void AddEffectToOrb(GameObject theOrb){
		
		// MaxIceLevel must be 1 to 10; the index is the level minus one.
		int iceOrbLevel = GUIControl.MaxIceLevel - 1;
		
		int attackAddition = AttackAddition[iceOrbLevel];
		
		int iceLevel = 1;
		float slowToPercentage = SlowToPercentage[iceOrbLevel];
		
		float effectDuration = EffectDuration[iceOrbLevel];
		float theOrbCooldown = OrbCooldown[iceOrbLevel];
		float orbEffectDuration = OrbEffectDuration[iceOrbLevel];
		
		int TimeToUnityPerSecond = 2;
		
		((weaponOrb)theOrb.GetComponent(typeof(weaponOrb))).addEffectIce(attackAddition, iceLevel, slowToPercentage, effectDuration, TimeToUnityPerSecond);
		((weaponOrb)theOrb.GetComponent(typeof(weaponOrb))).AddEffectParticles(EffectForOrb,EffectForWeapon,EffectForMonster,orbEffectDuration);
		
		((weaponOrb)theOrb.GetComponent(typeof(weaponOrb))).weaponAttack.orbEffectTime = orbEffectDuration;
		
		// Destroying the whole GameObject makes each control a one-shot applier.
		Destroy(this.gameObject);
	}
	
	public virtual float GetCooldownFromOrb(){
		
		int iceOrbLevel = GUIControl.MaxIceLevel - 1;
		
		return OrbCooldown[iceOrbLevel];
	}
}
