/*
 * Serializable status-effect settings: fire damage and damage delay are fixed by the constructor
 * and read through getters, while effectTime is set and read through setTime and getTime.
 */
using System;

[System.Serializable]
public class MonsterEffect
{
    private float fireDamage;
    private float damageDelay;
    /// <summary>
    /// Stays 0 until setTime is called.
    /// </summary>
    private float effectTime;
    public float damageTime;
    public UnityEngine.Color BloodColor;
    public float SpecialSlow;

    public MonsterEffect()
    {
        fireDamage = 5;
        damageDelay = 1;
        damageTime = 0.2f;
        SpecialSlow = 1;
    }

    public virtual void setTime(float newTime)
    {
        effectTime = newTime;
    }

    public virtual float getTime()
    {
        return effectTime;
    }

    public virtual float getFireDamage()
    {
        return fireDamage;
    }

    public virtual float getDamageDelay()
    {
        return damageDelay;
    }
}
