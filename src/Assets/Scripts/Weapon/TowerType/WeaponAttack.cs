using UnityEngine;

[System.Serializable]
public class WeaponAttack {
	public bool CanAttackFlying = true;
	public string orientation;
	public int attackingPosition;

	public float weaponDelay = 3.0f; // Max time to attack
	public float sinceLastAttack;		// Current time since attack
	public int MinRange = 1;
	public int range;			// Blocks to span
	public int damageAddition;
	public float damageMultiplier;
	public float damageTimeEffect;
	public float slowPercentage;	// % slow effect on monster
	public float speedMultiplier;
	public float effectTime;		// slow time effect on monster
	public float orbEffectTime;
	
	// CHARGABLE :: Beam Attack - Laser multiple
	public bool chargeable;
	public float maxChargeDelay = 5;
	// MULTIPLE :: Multishot - Machine Gun	
	public bool multiple;
	public int maxAttackCount = 3;
	
	public bool multiRange;
	public bool AttacksAllQuadrants;
	
	public EffectType effectKind;
	
	public enum EffectType { None = 0, Fire = 1, Ice = 2, Earth = 4 }
	
	
	private float damageEffectMultiplier;
	private float damageEffectChance;
	
	
	public virtual void SetDamageMultiplier(float theValue) { damageEffectMultiplier = theValue; }
	public virtual void SetDamageMultiplierChance(float theValue) { damageEffectChance = theValue; }
	
	public virtual float GetDamageMultiplier() { return damageEffectMultiplier; }
	public virtual float GetDamageMultiplierChance() { return damageEffectChance; }
}
