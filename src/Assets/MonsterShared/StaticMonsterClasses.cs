using UnityEngine;

// This script block holds all State of the monsters, that need PublicState monitoring in the Inspector

[System.Serializable]
public class FirstPumpkinKingState
{
    public int HealthPoints;
    public float Speed;
    public float AttackRange;
    public int AttackValue;
    public float AttackDelay;
    public GameObject HolesToSpawn;
}

[System.Serializable]
public class SecondPumpkinKingState
{
    public int HealthPoints;
    public float Speed;
    public float AttackRange;
    public int AttackValue;
    public float AttackDelay;
    public GameObject HolesToSpawn;
}

[System.Serializable]
public class ThirdPumpkinKingState
{
    public int HealthPoints;
    public float Speed;
    public float AttackRange;
    public int AttackValue;
    public float AttackDelay;
    public GameObject HolesToSpawn;
}
