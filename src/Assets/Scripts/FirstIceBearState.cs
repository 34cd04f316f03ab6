/*
 * Holds tunable values only, with no logic; being serializable, Unity saves and edits its public
 * fields wherever another script embeds it.
 */
using UnityEngine;

[System.Serializable]
public class FirstIceBearState
{
	public int HealthPoints;
	public float Speed;
	public float AttackRange;
	public int AttackValue;
	public float AttackDelay;

	public string[] HoleOrientations;

	public int[] HolePositions;

	public int[] HoleToUse;

	public float MinTimeBetweenWaves;
	public float MaxTimeBetweenWaves;

	public int MinMonsters;
	public int MaxMonsters;

	public GameObject TundraAuraObject;
	public int FrozenMistEveryQuadrants;
}
