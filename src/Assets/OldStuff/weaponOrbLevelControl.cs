/*
 * Applies one of five preset levels to a sibling weaponOrb at startup. Start reads the current
 * level for the chosen orb type from GUIControl's static maxima. A level above zero selects the
 * matching LevelDefinerWeaponOrb, and its values are copied onto the weaponOrb and its
 * weaponAttack. The component then removes itself, so the copy happens once per instance.
 */
using UnityEngine;

/// <summary>
/// One level's settings, set in the Inspector; each field is copied onto the matching member of
/// weaponOrb or its weaponAttack.
/// </summary>
[System.Serializable]
public class LevelDefinerWeaponOrb {
	public GameObject ActiveWeapon;
	public GameObject ChargedWeapon;
	public float Speed;
	public GameObject LaunchParticles;
	
	public GameObject ChargeParticles1;
	public GameObject ChargeParticles2;
	public GameObject ChargeParticles3;
	
	public bool CanAttackFlying;
	public float WeaponDelay;
	public int MinRange;
	public int Range;
	public bool Chargeable;
	public float MaxChargeDelay;
	public bool Multiple;
	public int MaxAttackCount;
	public bool MultiRange;
	public bool AttacksAllQuadrants;
}

[System.Serializable]
public class WeaponOrbLevelControl : MonoBehaviour {
	public WeaponsEnumeration TheWeaponOrb;

	public LevelDefinerWeaponOrb Level1;
	public LevelDefinerWeaponOrb Level2;
	public LevelDefinerWeaponOrb Level3;
	public LevelDefinerWeaponOrb Level4;
	public LevelDefinerWeaponOrb Level5;
	
	private int _theLevel;
	
	/// <summary>
	/// Orb types not listed here return 0, which makes Start skip the copy.
	/// </summary>
	public int GetTheLevelAccordingToWeapon () {
		int TheLevel = 0;
		 
		 if (TheWeaponOrb == WeaponsEnumeration.ArrowOrb)
		 	TheLevel = GUIControl.MaxArrowOrbLevel;
		else if (TheWeaponOrb == WeaponsEnumeration.MageOrb)
			TheLevel = GUIControl.MaxMageOrbLevel;
		else if (TheWeaponOrb == WeaponsEnumeration.SpearOrb)
			TheLevel = GUIControl.MaxSpearOrbLevel;
		else if (TheWeaponOrb == WeaponsEnumeration.AxeOrb)
			TheLevel = GUIControl.MaxAxeOrbLevel;
		else if (TheWeaponOrb == WeaponsEnumeration.BallistaOrb)
			TheLevel = GUIControl.MaxBallistaOrbLevel;
		else if (TheWeaponOrb == WeaponsEnumeration.CatapultOrb)
			TheLevel = GUIControl.MaxCatapultOrbLevel;
			
		return TheLevel;
	}
	
	public void SetTheWeaponWithLevelValues () {
		weaponOrb Weapon = GetComponent<weaponOrb>();
		LevelDefinerWeaponOrb TheWeaponToSet = null;
		
		// The level must be 1 to 5; any other value leaves TheWeaponToSet null, and the reads
		// below then throw NullReferenceException.
		if (_theLevel == 1)
			TheWeaponToSet = Level1;
		else if (_theLevel == 2)
			TheWeaponToSet = Level2;
		else if (_theLevel == 3)
			TheWeaponToSet = Level3;
		else if (_theLevel == 4)
			TheWeaponToSet = Level4;
		else if (_theLevel == 5)
			TheWeaponToSet = Level5;
		
		Weapon.activeWeapon = TheWeaponToSet.ActiveWeapon;
		Weapon.ChargedWeapon = TheWeaponToSet.ChargedWeapon;
		Weapon.speed = TheWeaponToSet.Speed;
		Weapon.LaunchParticles = TheWeaponToSet.LaunchParticles;
		Weapon.ChargeParticles1 = TheWeaponToSet.ChargeParticles1;
		Weapon.ChargeParticles2 = TheWeaponToSet.ChargeParticles2;
		Weapon.ChargeParticles3 = TheWeaponToSet.ChargeParticles3;
		
		// These settings go onto the weaponOrb's weaponAttack, so that reference must already be
		// assigned when Start runs.
		Weapon.weaponAttack.CanAttackFlying = TheWeaponToSet.CanAttackFlying;
		Weapon.weaponAttack.weaponDelay = TheWeaponToSet.WeaponDelay;
		Weapon.weaponAttack.MinRange = TheWeaponToSet.MinRange;
		Weapon.weaponAttack.range = TheWeaponToSet.Range;
		Weapon.weaponAttack.chargeable = TheWeaponToSet.Chargeable;
		Weapon.weaponAttack.maxChargeDelay = TheWeaponToSet.MaxChargeDelay;
		Weapon.weaponAttack.multiple = TheWeaponToSet.Multiple;
		Weapon.weaponAttack.maxAttackCount = TheWeaponToSet.MaxAttackCount;
		Weapon.weaponAttack.multiRange = TheWeaponToSet.MultiRange;
		Weapon.weaponAttack.AttacksAllQuadrants = TheWeaponToSet.AttacksAllQuadrants;
	}
	public void Start () {
		_theLevel = GetTheLevelAccordingToWeapon();
		
		if (_theLevel > 0)
			SetTheWeaponWithLevelValues();
		
		// Destroy(this) removes only this component, not the GameObject.
		Destroy(this);
	}
}
