/*
 * Serializable monster stat record with defaults set in the constructor, plus flying and explosive
 * settings. Its private current-HP counter is seeded from monsterHP by setMonsterHP, moved by
 * setDamage and SetHeal, and read by getCurrentHP and getPercentageHP.
 */
using System;

[System.Serializable]
public class MonsterData
{
    public bool IsFlying;
    public float flyingAltitude;
    public float monsterHP;
    public float monsterAttack;
    private float currentMonsterHP;
    public UnityEngine.GameObject monsterProjectile;
    public float attackRange;
    public float monsterAttackDelay;
    public float mov;
    public int monsterPosition;
    public string monsterOrientation;
    public int monsterState;
    public int lastRotation;
    public UnityEngine.Vector3 lastDestination;
    public int gold;
    public bool IsExplosive;
    public float DetonationTime;
    public UnityEngine.GameObject ExplosionEffect;

    public MonsterData()
    {
        monsterHP = 100f;
        monsterAttack = 20;
        monsterAttackDelay = 3;
        mov = 0.8f;
        gold = 10;
    }

    public virtual void setMonsterHP()
    {
        // Must run before damage or healing, or current HP starts from 0.
        currentMonsterHP = monsterHP;
    }

    public virtual float setDamage(float damageValue)
    {
        // Not clamped at zero, so the result can go negative.
        currentMonsterHP = currentMonsterHP - damageValue;
        return currentMonsterHP;
    }

    public virtual float SetHeal(int healValue)
    {
        // Healing is capped at the maximum: 90 current plus 20 heal gives 110, which is cut back
        // to 100.
        currentMonsterHP = currentMonsterHP + healValue;

        if (currentMonsterHP > monsterHP)
            currentMonsterHP = monsterHP;

        return currentMonsterHP;
    }

    public virtual float getPercentageHP()
    {
        // A monsterHP of 0 gives infinity or NaN from float division instead of an exception.
        return currentMonsterHP / monsterHP;
    }

    public virtual float getCurrentHP()
    {
        return currentMonsterHP;
    }

    public virtual void setPosition(int newPosition)
    {
        monsterPosition = newPosition;
    }

    public virtual void setOrigin(string newOrigin)
    {
        monsterOrientation = newOrigin;
    }

    public virtual string getOrigin()
    {
        return monsterOrientation;
    }

    public virtual int getPosition()
    {
        return monsterPosition;
    }
}
