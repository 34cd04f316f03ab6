/*
 * Serializable holder for a monster's spawn, grunt, attack and death clips, with defaults: spawn
 * chance 1, grunt chance 0.5 and a grunt range from 8 to 16.
 */
using System;

[System.Serializable]
class MonsterSounds
{
    public UnityEngine.AudioClip SpawnSound;
    public float SpawnSoundChance;
    public UnityEngine.AudioClip RandomGrunt;
    public float RandomGruntChance;
    public float RandomGruntPossibleMin;
    public float RandomGruntPossibleMax;
    public UnityEngine.AudioClip AttackNoise;
    public UnityEngine.AudioClip DeathNoise;


    public MonsterSounds()
    {
        SpawnSoundChance = 1;
        RandomGruntChance = 0.5f;
        RandomGruntPossibleMin = 8;
        RandomGruntPossibleMax = 16;
    }
}
