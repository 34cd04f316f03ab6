/*
 * Serializable data holder that Unity can show and save: health, attack delay and range, per-state
 * arrays, and torpedo and monster object references.
 */
using UnityEngine;

[System.Serializable]
public class HornedTurtleState {
	public int HealthPoints;
	public float[] StateDamagePercentages;
	public float[] StateSpeeds;
	public int[] StateTorpedoesQuatities;
	public int[] StateMonstersQuantities;
	public int[] StateAttacks;
	public float AttackDelay;
	public float AttackRange;
	public GameObject Torpedoes;
	public GameObject[] Monsters;
	/// <summary>
	/// Each per-state array gets four slots and Monsters gets two, so indexes past these sizes fail
	/// unless serialized data replaces the arrays.
	/// </summary>
	public HornedTurtleState() {
		StateDamagePercentages = new float[4];
		StateSpeeds = new float[4];
		StateTorpedoesQuatities = new int[4];
		StateMonstersQuantities = new int[4];
		StateAttacks = new int[4];
		Monsters = new GameObject[2];
	}
}
