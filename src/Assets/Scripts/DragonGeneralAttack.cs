using UnityEngine;

[System.Serializable]
public class DragonGeneralAttack
{
	public GameObject FireBall; //The graphical fireball
	public int Attack; //Damage
	public float AttackDelay; //How long till it attacks again
	public float AttackDistance; //How close it needs to be, after the battle state, to use this attack
}
