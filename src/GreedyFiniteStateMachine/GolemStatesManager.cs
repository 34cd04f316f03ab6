/*
 * Defines two serializable groups of public tuning values, one for each state, with no behaviour
 * of their own. Because the classes are marked System.Serializable, Unity can serialize their
 * public fields when a serialized component field holds one.
 */
using UnityEngine;

[System.Serializable]
public class FirstSandGolemState
{
    public int HealthPoints;
    public float Speed;
    public float AttackRange;
    public int AttackValue;
    public float AttackDelay;
    /// <summary>
    /// Each Min field pairs with the Max field after it, and these classes don't check the order
    /// between them.
    /// </summary>
    public int MinHolesToSpawn;
    public int MaxHolesToSpawn;
    public float MinTimeBetweenWaves;
    public float MaxTimeBetweenWaves;
    public int MinMonsters;
    public int MaxMonsters;
    public int MinWallsToSpawn;
    public int MaxWallsToSpawn;
    public float MinTimeBetweenWalls;
    public float MaxTimeBetweenWalls;
    
    /// <summary>
    /// This empty constructor leaves every field at zero until serialized values are applied.
    /// </summary>
    public FirstSandGolemState() : base() {
    }
}

[System.Serializable]
public class SecondSandGolemState
{
    public int HealthPoints;
    public float Speed;
    public float AttackRange;
    public int AttackValue;
    public float AttackDelay;
    public float MinTimeBetweenWaves;
    public float MaxTimeBetweenWaves;
    public int MinMonsters;
    public int MaxMonsters;
    public int MinWallsToSpawn;
    public int MaxWallsToSpawn;
    public float MinTimeBetweenWalls;
    public float MaxTimeBetweenWalls;
    /// <summary>
    /// Compared with the first state, this one has no hole-spawn range and adds a range of
    /// quadrants to attack.
    /// </summary>
    public int MinQuadrantsToAttack;
    public int MaxQuadrantsToAttack;
    
    public SecondSandGolemState() : base() {
    }
}
