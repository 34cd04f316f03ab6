/*
 * Turns a chosen weapon orb into the source of a temporary shadow copy. TheAttackOrb is changed in
 * place: it takes the source orb's weapon and particle references, attack settings and sound clip,
 * and its lifetime comes from the current shadow level. Its shape child gets a shadow material
 * matched to the source orb's name. The copy is then registered as the fourth orb, facing the lane
 * nearest the source, and this object destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class ShadowOrbControl : MonoBehaviour {
	
	public GameObject EffectForOrb;
	public GameObject EffectForWeapon;
	public GameObject TheAttackOrb;

	public Material ShadowArrowOrbMaterial;
	public Material ShadowMageOrbMaterial;
	public Material ShadowSpearOrbMaterial;
	public Material ShadowAxeOrbMaterial;	
	public Material ShadowBallistaOrbMaterial;	
	public Material ShadowCatapultOrbMaterial;

	public float[] OrbCopyDuration = new float[10];
	public float[] OrbDamageMultiplier = new float[10];
	public float[] OrbCooldown = new float[10];

	public virtual void AddEffectToOrb(GameObject theOrb){
		
		// MaxShadowLevel must be 1 to 10; the row gives the copy's damage multiplier and lifetime.
		int shadowOrbLevel = GUIControl.MaxShadowLevel - 1;
		
		float orbDamageMultiplier = OrbDamageMultiplier[shadowOrbLevel];
		float theOrbCooldown = OrbCooldown[shadowOrbLevel];
		float orbCopyDuration = OrbCopyDuration[shadowOrbLevel]; //fourth orb
		
		// Needs a scene object named _GameControl with an orbsControl component; the copy is
		// registered on it below.
		orbsControl orbControl = (orbsControl)GameObject.Find("_GameControl").GetComponent(typeof(orbsControl));
		
		// The object fields copied below are references, so the copy shares the source orb's
		// weapon and particle objects rather than owning its own.
		GameObject theDuplicate = TheAttackOrb;//fourth orb
		
		//copies all needed gameobject information to fourth orb, can be changed to copy component values
		((weaponOrb)theDuplicate.GetComponent(typeof(weaponOrb))).activeWeapon = ((weaponOrb)theOrb.GetComponent(typeof(weaponOrb))).activeWeapon;
		((weaponOrb)theDuplicate.GetComponent(typeof(weaponOrb))).ChargedWeapon = ((weaponOrb)theOrb.GetComponent(typeof(weaponOrb))).ChargedWeapon;
		
		((weaponOrb)theDuplicate.GetComponent(typeof(weaponOrb))).LaunchParticles = ((weaponOrb)theOrb.GetComponent(typeof(weaponOrb))).LaunchParticles;
		((weaponOrb)theDuplicate.GetComponent(typeof(weaponOrb))).ChargeParticles1 = ((weaponOrb)theOrb.GetComponent(typeof(weaponOrb))).ChargeParticles1;
		((weaponOrb)theDuplicate.GetComponent(typeof(weaponOrb))).ChargeParticles2 = ((weaponOrb)theOrb.GetComponent(typeof(weaponOrb))).ChargeParticles2;
		((weaponOrb)theDuplicate.GetComponent(typeof(weaponOrb))).ChargeParticles3 = ((weaponOrb)theOrb.GetComponent(typeof(weaponOrb))).ChargeParticles3;
		
		//copies all weapon attack information to new orb
		((weaponOrb)theDuplicate.GetComponent(typeof(weaponOrb))).weaponAttack.CanAttackFlying = ((weaponOrb)theOrb.GetComponent(typeof(weaponOrb))).weaponAttack.CanAttackFlying;
		((weaponOrb)theDuplicate.GetComponent(typeof(weaponOrb))).weaponAttack.weaponDelay = ((weaponOrb)theOrb.GetComponent(typeof(weaponOrb))).weaponAttack.weaponDelay;
		((weaponOrb)theDuplicate.GetComponent(typeof(weaponOrb))).weaponAttack.MinRange = ((weaponOrb)theOrb.GetComponent(typeof(weaponOrb))).weaponAttack.MinRange;
		((weaponOrb)theDuplicate.GetComponent(typeof(weaponOrb))).weaponAttack.range = ((weaponOrb)theOrb.GetComponent(typeof(weaponOrb))).weaponAttack.range;
		((weaponOrb)theDuplicate.GetComponent(typeof(weaponOrb))).weaponAttack.chargeable = ((weaponOrb)theOrb.GetComponent(typeof(weaponOrb))).weaponAttack.chargeable;
		((weaponOrb)theDuplicate.GetComponent(typeof(weaponOrb))).weaponAttack.maxChargeDelay = ((weaponOrb)theOrb.GetComponent(typeof(weaponOrb))).weaponAttack.maxChargeDelay;
		((weaponOrb)theDuplicate.GetComponent(typeof(weaponOrb))).weaponAttack.multiple = ((weaponOrb)theOrb.GetComponent(typeof(weaponOrb))).weaponAttack.multiple;
		((weaponOrb)theDuplicate.GetComponent(typeof(weaponOrb))).weaponAttack.maxAttackCount = ((weaponOrb)theOrb.GetComponent(typeof(weaponOrb))).weaponAttack.maxAttackCount;
		((weaponOrb)theDuplicate.GetComponent(typeof(weaponOrb))).weaponAttack.multiRange = ((weaponOrb)theOrb.GetComponent(typeof(weaponOrb))).weaponAttack.multiRange;
		((weaponOrb)theDuplicate.GetComponent(typeof(weaponOrb))).weaponAttack.AttacksAllQuadrants = ((weaponOrb)theOrb.GetComponent(typeof(weaponOrb))).weaponAttack.AttacksAllQuadrants;
		
		// Both orbs need an AudioSource for this line; the copy plays the same clip.
		theDuplicate.audio.clip = theOrb.audio.clip;
		
		//set duplicate shadow in component attached to attack_orb_shadow_shot prefab
		((ShadowOrbModifier)theDuplicate.GetComponent(typeof(ShadowOrbModifier))).TimeToDestroy = orbCopyDuration;
		
		GameObject _content = null;
		
		// Takes the first direct child whose name contains Shape; such a child must exist for the
		// material lines below.
		foreach(Transform childTransform in theDuplicate.transform){
			if(childTransform.name.Contains("Shape")){
				_content = childTransform.gameObject;
				break;
			}
		}
		
		// Names are tested in order and the first match wins; a name matching none keeps the
		// copy's current material.
		if(theOrb.name.Contains("Arrow"))
			_content.renderer.material = ShadowArrowOrbMaterial;
		else if(theOrb.name.Contains("Mage"))
			_content.renderer.material = ShadowMageOrbMaterial;
		else if(theOrb.name.Contains("Spear"))
			_content.renderer.material = ShadowSpearOrbMaterial;
		else if(theOrb.name.Contains("Axe"))
			_content.renderer.material = ShadowAxeOrbMaterial;	
		else if(theOrb.name.Contains("Ballista"))
			_content.renderer.material = ShadowBallistaOrbMaterial;	
		else if(theOrb.name.Contains("Catapult"))
			_content.renderer.material = ShadowCatapultOrbMaterial;	
		
		orbControl.orbCount.orb4 = theDuplicate;
		
		// The copy's lane comes from the level quadrant nearest the source orb, not from the
		// copy's own position.
		Vector3 quadrantZero = LevelQuadrants.getClosestQuadrant(theOrb.transform.position);
		string orientation = LevelQuadrants.getOrientation(quadrantZero);
		orbControl.AddFourthOrb(orientation,orbDamageMultiplier);		
		
		Destroy(this.gameObject);
	}
	
	public virtual float GetCooldownFromOrb(){
		
		// Reads the same level row as AddEffectToOrb without applying anything.
		int lightOrbLevel = GUIControl.MaxShadowLevel - 1;
		
		return OrbCooldown[lightOrbLevel];
	}
}
