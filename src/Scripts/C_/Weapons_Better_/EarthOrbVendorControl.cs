/*
 * Applies the current earth upgrade level to a weapon orb, then destroys this vendor object.
 * MaxEarthLevel minus one indexes each of the six per-level tables, so level 1 reads slot 0. Every
 * table has 10 entries, so the level must be between 1 and 10. The same lookup supplies the orb
 * cooldown without applying anything.
 */
using UnityEngine;
using System;

[Serializable]
public class EarthOrbControl : MonoBehaviour
{
	public GameObject EffectForOrb;
	public GameObject EffectForWeapon;
	public GameObject EffectForMonster;
	public Color StunColor;
	public int[] AttackAddition;
	public float[] DamageMultiplier;
	public float[] DamageMultiplierChance;
	public float[] StunDuration;
	public float[] OrbCooldown;
	public float[] OrbEffectDuration;
	public EarthOrbControl()
	{
		AttackAddition = new int[10];
		DamageMultiplier = new float[10];
		DamageMultiplierChance = new float[10];
		StunDuration = new float[10];
		OrbCooldown = new float[10];
		OrbEffectDuration = new float[10];
	}
	public virtual void AddEffectToOrb(GameObject theOrb)
	{
		var currentLevel = (GUIControl.MaxEarthLevel - 1);
		var theAddition = AttackAddition[currentLevel];
		var damageMultiplier = DamageMultiplier[currentLevel];
		var multiplierChance = DamageMultiplierChance[currentLevel];
		var stunDuration = StunDuration[currentLevel];
		var theCooldown = OrbCooldown[currentLevel];
		var effectDuration = OrbEffectDuration[currentLevel];
		var firstIndex = 4;
		((weaponOrb)(theOrb.GetComponent(typeof(weaponOrb)))).addEffectEarth(theAddition, damageMultiplier, multiplierChance, stunDuration, StunColor, firstIndex);
		((weaponOrb)(theOrb.GetComponent(typeof(weaponOrb)))).AddEffectParticles(EffectForOrb, EffectForWeapon, EffectForMonster, effectDuration);
		((weaponOrb)(theOrb.GetComponent(typeof(weaponOrb)))).weaponAttack.orbEffectTime = effectDuration;
		// The vendor is used once: it is removed right after applying its effect.
		UnityEngine.Object.Destroy(gameObject);
	}
	/// <summary>
	/// Reads the cooldown for the current level only; it changes no state and does not destroy the
	/// vendor.
	/// </summary>
	public virtual float GetCooldownFromOrb()
	{
		var currentLevel = (GUIControl.MaxEarthLevel - 1);
		return OrbCooldown[currentLevel];
	}
	public virtual void Start()
	{
	}
	public virtual void Update()
	{
	}
	public virtual void Main()
	{
	}
}
