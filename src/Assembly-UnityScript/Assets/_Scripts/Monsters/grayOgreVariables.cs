/*
 * Three serializable groups of gray ogre settings, one per state. None of them has any behavior.
 * Because they are marked [Serializable] with public fields, Unity can store and edit their values
 * when a component holds them.
 */
using Boo.Lang;
using UnityEngine;
using System;

[Serializable]
public class FirstGrayOgreState {
	public int HealthPoints;
	public float Speed;
	public float AttackRange;
	public int AttackValue;
	public float AttackDelay;
	public GameObject MonsterToSpawn1;
	public GameObject MonsterToSpawn2;
	public int MinMinions;
	public int MaxMinions;
	public float MinEverySeconds;
	public float MaxEverySeconds;
}

[Serializable]
public class SecondGrayOgreState {
    public int HealthPoints;
    public float Speed;
    public float AttackRange;
    public int AttackValue;
    public float AttackDelay;
    public GameObject MonsterToSpawn;
    public GameObject RottenParticles;
    public GameObject MonsterToSpawn1;
    public GameObject MonsterToSpawn2;
    public int MinMinions;
    public int MaxMinions;
    public float MinEverySeconds;
    public float MaxEverySeconds;
}

[Serializable]
public class ThirdGrayOgreState {
    public int HealthPoints;
    public float Speed;
    public float AttackRange;
    public int AttackValue;
    public float AttackDelay;
    public GameObject MonsterToSpawn;
    public int MinMinions;
    public int MaxMinions;
    /// <summary>
    /// This class uses EveryMinSeconds and EveryMaxSeconds, while the other two state classes use
    /// MinEverySeconds and MaxEverySeconds.
    /// </summary>
    public float EveryMinSeconds;
    public float EveryMaxSeconds;
    public float ShieldOffDuration;
    public GameObject HoleToSpawn;
    public int MinHoleMonsters;
    public int MaxHoleMonsters;
    public float MinHoleSeconds;
    public float MaxHoleSeconds;
}
