/*
 * Applies the fire element to a weapon orb. The current max fire level picks one row from each
 * per-level array, and on levels 41 to 50 the attack bonus and damage over time are scaled up. The
 * values go to the orb's weaponOrb component, then this object destroys itself, while the cooldown
 * getter reads the same row.
 */
using UnityEngine;

[System.Serializable]
public class FireOrbControl : MonoBehaviour {
	
	public GameObject EffectForOrb;
	public GameObject EffectForWeapon;
	public GameObject EffectForMonster;

	public int[] AttackAddition = new int[10];
	public int[] DamageOverTime = new int[10];
	public float[] EffectDuration = new float[10];
	public float[] OrbCooldown = new float[10];
	public float[] OrbEffectDuration = new float[10];

	public float Kingdom5Multiplier = 2.0f;

	public virtual void AddEffectToOrb(GameObject theOrb){
		
		// Levels are 1-based, so MaxFireLevel must be 1 to 10 to stay inside the ten-entry arrays;
		// level 3 reads index 2.
		int fireOrbLevel = GUIControl.MaxFireLevel - 1;
		
		int attackAddition = AttackAddition[fireOrbLevel];
		
		int fireLevel = 1;
		int DOT = DamageOverTime[fireOrbLevel];
		
		float effectDuration = EffectDuration[fireOrbLevel];
		float theOrbCooldown = OrbCooldown[fireOrbLevel];
		float orbEffectDuration = OrbEffectDuration[fireOrbLevel];
		
		int TimeToUnityPerSecond = 1;

		//Kingdom 5 handicap (ORBS TOO WEAK)
		if(GUIControl.levelToLoad > 40 && GUIControl.levelToLoad < 51){
			// The cast truncates: an addition of 7 with a multiplier of 2.0 gives 14, but 3 with
			// 1.5 gives 4.
			attackAddition = (int)(attackAddition*Kingdom5Multiplier);
			DOT = (int)(DOT*Kingdom5Multiplier);
		}
		
		((weaponOrb)theOrb.GetComponent(typeof(weaponOrb))).addEffectFire(attackAddition, fireLevel, DOT, effectDuration, TimeToUnityPerSecond);
		((weaponOrb)theOrb.GetComponent(typeof(weaponOrb))).AddEffectParticles(EffectForOrb,EffectForWeapon,EffectForMonster,orbEffectDuration);
		
		((weaponOrb)theOrb.GetComponent(typeof(weaponOrb))).weaponAttack.orbEffectTime = orbEffectDuration;
		
		Destroy(this.gameObject);
	}

	public virtual float GetCooldownFromOrb(){
		
		int fireOrbLevel = GUIControl.MaxFireLevel - 1;
		
		return OrbCooldown[fireOrbLevel];
	}

	public virtual void Start () {

	}
	
	public virtual void Update () {
	
	}
}
