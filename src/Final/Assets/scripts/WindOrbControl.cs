/*
 * Holds per-level wind tables and applies a wind effect to a weapon orb. AddEffectToOrb and
 * GetCooldownFromOrb both index the tables with GUIControl.MaxWindLevel minus one, so a max level
 * of 1 reads entry 0. AddEffectToOrb then destroys this component's game object.
 */
using UnityEngine;

[System.Serializable]
public class WindOrbControl : MonoBehaviour
{
	public WindOrbControl()
	{
		// As constructed, each table has ten entries, so max levels 1 through 10 map to indices 0
		// through 9.
		OrbDelayReduction = new float[10];
		OrbCooldown = new float[10];
		OrbEffectDuration = new float[10];
	}
	
	public virtual void AddEffectToOrb(GameObject theOrb)
	{
		int orbLVL = GUIControl.MaxWindLevel - 1;
		
		// fetch the current wind level on the hud - some info from it
		int OrbType = 0;
		// The effect level comes from the current wind level, while the table values come from the
		// max level.
		int Level = (int) GUIControl.WindLevel;
		
		float DelayReduction = OrbDelayReduction[orbLVL];
		float Cooldown = OrbCooldown[orbLVL];
		float EffectDuration = OrbEffectDuration[orbLVL];
		
		// Damage is fixed at 3 whatever the level.
		int Damage = 3;
		
		// add the status effects
		((weaponOrb) theOrb.GetComponent(typeof(weaponOrb))).addEffectWind(OrbType, Level, DelayReduction, Damage);
		
		// add the orb effects
		((weaponOrb) theOrb.GetComponent(typeof(weaponOrb))).AddEffectParticles(EffectForOrb, EffectForWeapon, null, EffectDuration);
		((weaponOrb) theOrb.GetComponent(typeof(weaponOrb))).weaponAttack.orbEffectTime = EffectDuration;

 		
 		Object.Destroy(this.gameObject);
	}
	
	public virtual float GetCooldownFromOrb()
	{
		int orbLVL = GUIControl.MaxWindLevel - 1;
		return OrbCooldown[orbLVL];
	}
	
	public GameObject EffectForOrb;
	public GameObject EffectForWeapon;
	
	
	public float[] OrbDelayReduction;
	public float[] OrbCooldown;
	public float[] OrbEffectDuration;
}
