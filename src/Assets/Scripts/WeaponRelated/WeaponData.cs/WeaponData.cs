using UnityEngine;

[System.Serializable]
public class WeaponData  {
	//============================
	public bool 	CanAttackFlying 		= true;
	public bool 	isActive 						= 	false;
	public float 	damage 							= 	10;
	public Vector3 startingPoint;
	public float 	distance 						; // = Radius of the weapon attack
	public float 	time 								= 	3;
	public float 	speed 							= 	5;
	public string 	orientation 				; // = Determines from which direction the att will come. Up = Down; Right = Left... or more specific
	public int 		position 						; // A way of fixing certain problems in mage special attacks
	public float 	effectTime;
	
	public int attackQuantity										; // Quantity of attacks expected
	public bool usesMany 						= 	true;			// Determines if we draw or destroy the orbs we have in hands
	public bool HasCriticalChance 				;
	public float CriticalChance ;
	public float CriticalMultiplier 				=	1;
	public bool AttacksAllQuadrants 				;
	
	//=============================
	//Medusa HP Variables

	public float SecondQuadrantReduction ;
	public float ThirdQuadrantReduction ;

	//=============================
	//Ally Enemy Balancing Variables
	public bool AttacksCloseMonsters;
	public float MaxDistanceOfDamage;
	
	//============================
	//Upgrading Variables
	public bool ScalesWithDistance;
	public bool VariableWithEffect;
}
