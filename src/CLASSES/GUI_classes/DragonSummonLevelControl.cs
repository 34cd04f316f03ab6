/*
 * Applies per-level stats to a summoned dragon when it wakes. The level comes from a static game
 * value and selects one of five inspector-filled stat sets. The chosen set is copied into the
 * healthControl and DragonSummonControl components on the same GameObject. The component then
 * destroys itself, so the copy happens once.
 */
using UnityEngine;
using System;

//STRUCT of each summon
[System.Serializable]
public class SummonDragonContents
{
	/// <summary>
	/// One instance per level; every field is copied straight onto the dragon's components.
	/// </summary>
	public int		HealthPoints;
	//general
	public int		GeneralAttack;
	public float	GeneralAttackDelay;
	public float	GeneralAttackDistance;		//FULL DISTANCE
	//special
	public int		CometAttack;
	public float	CometAttackDelay;
	public float	CometAttackRange;
	//
	public GameObject	FlamePath;
	/// <summary>
	/// Stored as a float but truncated when copied, e.g. 2.9 becomes 2 flame paths.
	/// </summary>
	public float		MaxFlamePaths;
	//
	public float	Speed;
	public float	RespawnTime;
	
	public int		BurnDamagePerSecond;
	public float	BurnTime;
	
	public int		IdleHealPerSecond;
}

//MAIN SCRIPT
[System.Serializable]
public class DragonSummonLevelControl : MonoBehaviour
{
	//data used
	public SummonDragonContents Level1;
	public SummonDragonContents Level2;
	public SummonDragonContents Level3;
	public SummonDragonContents Level4;
	public SummonDragonContents Level5;
	
	//constructor
	//functions
	public int GetTheLevel()
	{
		// Read from a static game-wide value, so every dragon created at the same time gets the
		// same level.
		return  GUIControl.MaxDragonLevel;
	}
	
	public void SetTheLevelToDragon(int currentLevel)
	{
		healthControl health = (healthControl)this.GetComponent(typeof(healthControl));
		DragonSummonControl dragon = (DragonSummonControl)this.GetComponent(typeof(DragonSummonControl));

		SummonDragonContents summonObject = null;
		//level
		if (currentLevel == 1) summonObject = Level1;
		else if (currentLevel == 2) summonObject = Level2;
		else if (currentLevel == 3) summonObject = Level3;
		else if (currentLevel == 4) summonObject = Level4;
		else if (currentLevel == 5) summonObject = Level5;
		//health
		health.healthPoints = summonObject.HealthPoints;
		//general attack
		dragon.GeneralAttackData.Attack = summonObject.GeneralAttack;
		dragon.GeneralAttackData.AttackDelay = summonObject.GeneralAttackDelay;
		dragon.GeneralAttackData.AttackDistance = summonObject.GeneralAttackDistance;
		//special attack
		dragon.SpecialAttackData.FireCometAttack = summonObject.CometAttack;
		dragon.SpecialAttackData.FireCometDelay = summonObject.CometAttackDelay;
		dragon.SpecialAttackData.FireCometRange = summonObject.CometAttackRange;
		//flame attack
		dragon.SpecialAttackData.FlamePath = summonObject.FlamePath;
		dragon.SpecialAttackData.MaxFlamePaths = (int)summonObject.MaxFlamePaths;
		//
		dragon.Speed = summonObject.Speed;
		dragon.RespawnTime = summonObject.RespawnTime;
		//
		dragon.BurnDamagePerSecond = summonObject.BurnDamagePerSecond;
		dragon.BurnTime = summonObject.BurnTime;
		//
		dragon.IdleHealPerSecond = summonObject.IdleHealPerSecond;
	}
	
	//start and update
	public void Awake()
	{
		int theLevel = GetTheLevel();
		// A level of 0 or below skips the copy, leaving the prefab's own component values.
		if (theLevel > 0) SetTheLevelToDragon(theLevel);
		
		// Removes only this component, not the dragon. Running in Awake means the stats are in
		// place before any Start on this object.
		Destroy(this);
	}
}
