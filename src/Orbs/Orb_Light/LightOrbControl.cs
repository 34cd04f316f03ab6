/*
 * Sets up the light element on a weapon orb. The current max light level picks one row from the
 * five-entry arrays, and a LightOrbModifier is added to the orb unless one is present. It then
 * receives the row's charges, timing, multiplier, damage and effect prefabs. The cooldown getter
 * reads the same row.
 */
using UnityEngine;

[System.Serializable]
public class LightOrbControl : MonoBehaviour {
	
	public GameObject EffectForOrb;
	public GameObject EffectForWeapon;
	public GameObject EffectForMonster;
	public GameObject EffectOfAttack;
	
	public int[] OrbCharges = new int[5];
	public float[] MonsterEffectDuration = new float[5];
	public int[] LightDamage = new int[5];
	public float[] OrbDamageMultiplier = new float[5];
	public float[] OrbCooldown = new float[5];
	public float[] OrbTimeBetweenCharges = new float[5];

	public virtual void AddEffectToOrb(GameObject theOrb){
		
		// MaxLightLevel must be 1 to 5 here, since these arrays hold five entries.
		int lightOrbLevel = GUIControl.MaxLightLevel - 1;
		
		int orbCharges = OrbCharges[lightOrbLevel];
		
		float monsterEffectDuration = MonsterEffectDuration[lightOrbLevel];
		float orbDamageMultiplier = OrbDamageMultiplier[lightOrbLevel];
		float theOrbCooldown = OrbCooldown[lightOrbLevel];
		float orbTimeBetweenCharges = OrbTimeBetweenCharges[lightOrbLevel];
		int lightDamage = LightDamage[lightOrbLevel];

		// All values below are set in the same frame the component is added, before its Start
		// runs; Start sizes its lane history from the charge count and instantiates the effect
		// prefabs given here.
		if(!(theOrb.GetComponent(typeof(LightOrbModifier))as LightOrbModifier))
			theOrb.AddComponent(typeof(LightOrbModifier));

		((LightOrbModifier)theOrb.GetComponent(typeof(LightOrbModifier))).ThrownEffect = EffectOfAttack;
		((LightOrbModifier)theOrb.GetComponent(typeof(LightOrbModifier))).TimeBetweenCharges = orbTimeBetweenCharges;

		((LightOrbModifier)theOrb.GetComponent(typeof(LightOrbModifier))).SetOrbEffect(EffectForOrb);
		((LightOrbModifier)theOrb.GetComponent(typeof(LightOrbModifier))).SetMonsterEffect(EffectForMonster);
		((LightOrbModifier)theOrb.GetComponent(typeof(LightOrbModifier))).SetCharges(orbCharges);
		((LightOrbModifier)theOrb.GetComponent(typeof(LightOrbModifier))).SetDuration(monsterEffectDuration);
		((LightOrbModifier)theOrb.GetComponent(typeof(LightOrbModifier))).SetDamageMultiplier(orbDamageMultiplier);
		((LightOrbModifier)theOrb.GetComponent(typeof(LightOrbModifier))).SetDamage(lightDamage);
	}

	public virtual float GetCooldownFromOrb(){
		
		int lightOrbLevel = GUIControl.MaxLightLevel - 1;		
		
		return OrbCooldown[lightOrbLevel];
	}
}
