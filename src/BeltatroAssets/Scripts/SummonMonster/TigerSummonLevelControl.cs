/*
 * Applies per-level tiger stats from an Inspector table and then removes itself.
 * SummonTigerContents holds one level's numbers. In Awake the component reads
 * GUIControl.MaxTigerLevel and, when it is above 0, copies that level's entry into the
 * healthControl, SummonMonster and SpecialSkill on the same object.
 */
using UnityEngine;
using System;

[Serializable]
public class SummonTigerContents {
	public int HealthPoints;
	public int Attack;
	public float AttackDelay;
	public int MaxMonstersToAttack;
	public float AttackDistance;
	public float Speed;
	public float RespawnTime;
	public int SpecialAttack;
	public float SpecialAttackRadius;
	public float SpecialAttackCooldown;
	public float SpecialAttackStunTime;
	public int SpecialAttackMaxMonsters;
	public int IdleHealPerSecond;
}

[Serializable]
public class TigerSummonLevelControl : MonoBehaviour {
	
	//Levels Info
	public SummonTigerContents Level1;
	public SummonTigerContents Level2;
	public SummonTigerContents Level3;
	public SummonTigerContents Level4;
	public SummonTigerContents Level5;
	
	public virtual int GetTheLevel () {
		return GUIControl.MaxTigerLevel;
	}
	
	//Get values from table
	public virtual void SetTheLevelToTiger (int currentLevel) {
		
		//Get the components
		healthControl tigerHp = GetComponent(typeof(healthControl)) as healthControl;
		SummonMonster tigerMonsterControl = GetComponent (typeof(SummonMonster)) as SummonMonster;	
		SpecialSkill tigerSpecialSkill = GetComponent (typeof(SpecialSkill)) as SpecialSkill;
		SummonTigerContents newLevel = null;
		
		// Levels 1 to 5 pick their own entry, so 3 selects Level3. Level 0 falls back to Level1,
		// though Awake only calls this with levels above 0.
		if (currentLevel == 1)
			newLevel = Level1;
		else if (currentLevel == 2)
			newLevel = Level2;
		else if (currentLevel == 3)
			newLevel = Level3;
		else if (currentLevel == 4)
			newLevel = Level4;
		else if (currentLevel == 5)
			newLevel = Level5;
		else if (currentLevel == 0)
			newLevel = Level1;
		
		tigerHp.healthPoints = newLevel.HealthPoints;
		tigerMonsterControl.Attack = newLevel.Attack;
		tigerMonsterControl.AttackDelay = newLevel.AttackDelay;
		tigerMonsterControl.MaxMonstersToAttack = newLevel.MaxMonstersToAttack;
		tigerMonsterControl.AttackDistance = newLevel.AttackDistance;
		tigerMonsterControl.Speed = newLevel.Speed;
		tigerMonsterControl.RespawnTime = newLevel.RespawnTime;
		tigerMonsterControl.IdleHealPerSecond = newLevel.IdleHealPerSecond;
		
		
		// The special-attack fields carry a Special prefix in the table but map to plain names on
		// SpecialSkill.
		tigerSpecialSkill.Attack = newLevel.SpecialAttack;
		tigerSpecialSkill.AttackCooldown = newLevel.SpecialAttackCooldown;
		tigerSpecialSkill.AttackRadius = newLevel.SpecialAttackRadius;
		tigerSpecialSkill.StunTime = newLevel.SpecialAttackStunTime;
		tigerSpecialSkill.MaxMonstersToAttack = newLevel.SpecialAttackMaxMonsters;
	}
	
	public virtual void Awake () {
		int currentLevel = GetTheLevel ();
		
		if (currentLevel > 0)
			SetTheLevelToTiger (currentLevel);
		
		// Destroys only this component, not the tiger. Running in Awake puts the stats in place
		// before any Start on the tiger reads them.
		Destroy (this);
	}
}
