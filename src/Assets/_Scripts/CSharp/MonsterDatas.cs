/*
 * Serializable bag of a monster's stats and movement bookkeeping, with defaults set in the
 * constructor. It also keeps a separate current-HP counter: setMonsterHP fills it from the
 * maximum, setDamage lowers it, and getPercentageHP reads it as a fraction of the maximum.
 */
using System;

[System.Serializable]
public class MonsterDatas
{
    public float monsterHP;
    public float monsterAttack;
    /// <summary>
    /// Only set by setMonsterHP; until that call it is 0.
    /// </summary>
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

    public MonsterDatas()
    {
        monsterHP = 100f;
        monsterAttack = 20;
        monsterAttackDelay = 3;
        mov = 0.8f;
        gold = 10;

    }

    public virtual void setMonsterHP()
    {
        currentMonsterHP = monsterHP;
    }

    public virtual float setDamage(float damageValue)
    {
        // There is no lower clamp: 100 HP minus 130 damage returns -30.
        currentMonsterHP = currentMonsterHP - damageValue;
        return currentMonsterHP;
    }

    public virtual float getPercentageHP()
    {
        // A maximum of 100 and a current value of 70 gives 0.7.
        return currentMonsterHP / monsterHP;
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
