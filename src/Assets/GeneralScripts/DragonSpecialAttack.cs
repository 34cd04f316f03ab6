using UnityEngine;

[System.Serializable]
public class DragonSpecialAttack
{
	//First special attack variables
	//Fire comet
	public GameObject FireComet;
	public int FireCometAttack; //Fire Comet's Damage
	public float FireCometDelay; //Delay after the fire meteor is summoned
	public float FireCometRange;//How close the dragon must be in order to use its Fire Comet special attack. Should be dependent on the tile unit's range. For example: 5 units.
	public GameObject FlamePath; //The actual attack
	public int MaxFlamePaths; //How many flame paths will appear at random
}
