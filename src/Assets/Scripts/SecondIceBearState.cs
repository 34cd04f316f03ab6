/*
 * A serializable holder of tunable values with no logic; it has no health field and keeps several
 * settings as min/max pairs.
 */
using UnityEngine;

[System.Serializable]
public class SecondIceBearState
{
	public GameObject FrostNovaObject;
	public float Speed;
	public float AttackRange;
	public int AttackValue;
	public float AttackDelay;
	/// <summary>
	/// Nothing here keeps each Min value at or below its Max.
	/// </summary>
	public int MinQuadrantsToAttack;
	public int MaxQuadrantsToAttack;

	public string[] HoleOrientations;

	public int[] HolePositions;

	public int[] HoleToUse;

	public float MinTimeBetweenWaves;
	public float MaxTimeBetweenWaves;

	public int MinMonsters;
	public int MaxMonsters;

	public int MinFrozenMistAndNovaEveryQuadrants;
	public int MaxFrozenMistAndNovaEveryQuadrants;
}
