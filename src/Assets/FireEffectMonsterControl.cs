using UnityEngine;

//used to identify which monsters are affected by magic fire effect

public static class FireEffectMonsterControl
{
	static private bool isActive;
	static private int maxValue = 50; //arbitray value in case we need expanding

	//keep track of monsters affected & their information 
	static private GameObject[] listOfAffectedMonsters = new GameObject[maxValue];
	static private int[] listOfDamageOverTime = new int[maxValue];
	static private float[] listOfDamageDuration = new float[maxValue];
	static private float[] listOfMonsterDuration = new float[maxValue];

	static private bool doFireEffect = true;

	public static bool CheckState() // retrieve activated state
	{
		return isActive;
	}

	public static void SetFireEffectState(bool newValue)
	{
		doFireEffect = newValue;
	}

	public static void AddMonster(GameObject newMonster, int damageOT, float damageDuration)
	{
		//find out if added monster is already applied fire effect
		bool found = false;
		for(int i = 0; i < maxValue; i++)
		{
			if(listOfAffectedMonsters[i] == newMonster)
			{
				found = true;
				break;
			}
		}

		if(!found) //if not already, add it to the list
		{
			isActive = true;
			for(int i = 0; i < maxValue; i++) //find spot to add in list for given monster data
			{
				if(listOfAffectedMonsters[i] == null)
				{
					if(doFireEffect)
					{
						listOfAffectedMonsters[i] = newMonster;
						listOfDamageOverTime[i] = damageOT;
						listOfDamageDuration[i] = damageDuration;
						listOfMonsterDuration[i] = 0;
					}
					else
					{
						if(newMonster.GetComponent(typeof(monsterControl)))
							((monsterControl)newMonster.GetComponent(typeof(monsterControl))).DestroyMonsterParticles();
					}
					break;
				}
			}
		}
	}

	//remove monster from list of affected monsters
	public static void DropMonster(GameObject theMonster)
	{
		for(int i = 0; i < maxValue; i++) //find associated monster and remove it from the list
		{
			if(listOfAffectedMonsters[i] == theMonster)
			{
				listOfAffectedMonsters[i] = null;
				listOfDamageOverTime[i] = 0;
				listOfDamageDuration[i] = 0;
				listOfMonsterDuration[i] = 0;
				break;
			}
		}
	}

	public static void DamageAffectedMonsters(float timerAddition)
	{
		bool found = false; //boolean to determine if any monster is still affected

		for(int i = 0; i < maxValue; i++)
		{
			//do action on monster if still within the duration
			if(listOfMonsterDuration[i] < listOfDamageDuration[i])
			{
				if(listOfAffectedMonsters[i] != null)
				{
					listOfMonsterDuration[i] += timerAddition;
					found = true;
					//access damage script associated with monster, do damage over time
					if(listOfAffectedMonsters[i].GetComponent(typeof(monsterControl)))
						((monsterControl)listOfAffectedMonsters[i].GetComponent(typeof(monsterControl))).setDamage(listOfDamageOverTime[i]);
					if(listOfAffectedMonsters[i].GetComponent(typeof(CageControl)))
						((CageControl)listOfAffectedMonsters[i].GetComponent(typeof(CageControl))).SetDamage(listOfDamageOverTime[i], 1);
					if(listOfAffectedMonsters[i].GetComponent(typeof(EggControl)))
						((EggControl)listOfAffectedMonsters[i].GetComponent(typeof(EggControl))).SetDamage(listOfDamageOverTime[i], 1);
					if(listOfAffectedMonsters[i].GetComponent(typeof(PumpkingControl)))
						((PumpkingControl)listOfAffectedMonsters[i].GetComponent(typeof(PumpkingControl))).SetDamage(listOfDamageOverTime[i]);
					if(listOfAffectedMonsters[i].GetComponent(typeof(GrayOgreControl)))
						((GrayOgreControl)listOfAffectedMonsters[i].GetComponent(typeof(GrayOgreControl))).SetDamage(listOfDamageOverTime[i]);
					if(listOfAffectedMonsters[i].GetComponent(typeof(SandGolemControl)))
						((SandGolemControl)listOfAffectedMonsters[i].GetComponent(typeof(SandGolemControl))).SetDamage(listOfDamageOverTime[i]);
					if(listOfAffectedMonsters[i].GetComponent(typeof(IceBearControl)))
						((IceBearControl)listOfAffectedMonsters[i].GetComponent(typeof(IceBearControl))).SetDamage(listOfDamageOverTime[i]);
					if(listOfAffectedMonsters[i].GetComponent(typeof(BansheeHealthControl)))
						((BansheeHealthControl)listOfAffectedMonsters[i].GetComponent(typeof(BansheeHealthControl))).SetDamage(listOfDamageOverTime[i]);
				}
			}
			else
			{
				if(listOfDamageDuration[i] != 0)
					DropMonster(listOfAffectedMonsters[i]);
			}
		}
		if(!found) //all monsters out of commision, set flag to false
			isActive = false;
	}

	public static bool FindMonster(GameObject theMonster)
	{
		bool found = false;
		for(int i = 0; i < maxValue; i++) //find associated monster in the list
		{
			if(listOfAffectedMonsters[i] == theMonster)
			{
				found = true;
				break;
			}
		}
		return found;
	}
}
