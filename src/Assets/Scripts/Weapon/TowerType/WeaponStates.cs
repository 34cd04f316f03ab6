/*
 * Holds four serializable activity flags, all false by default, with no logic linking them.
 */
using UnityEngine;

[System.Serializable]
public class WeaponStates {
	public bool isAttacking;
	public bool isMoving;
	public bool isDragging;
	public bool isActivated;
	
	public WeaponStates(){}
}
