using UnityEngine;

// -used to identify which monsters are affected by magic ice effect

public static class IceEffectMonsterControl
{
	static private bool isActive;
	static private int maxValue = 50; //arbitray value in case we need expanding
	
	//keep track of monsters affected by magic ice + their information 
	static private GameObject[] listOfAffectedMonsters = new GameObject[maxValue];
	static private float[] listOfSlowPercentage = new float[maxValue];
	static private float[] listOfSlowDuration = new float[maxValue];
	static private float[] listOfMonsterDuration = new float[maxValue];

	//check to see if ice function currently active
	public static bool CheckState()
	{
		return isActive;
	}

	public static void AddMonster(GameObject newMonster, float slowEffect, float slowDuration)
	{
		//find out if added monster is already applied ice effect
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
					listOfAffectedMonsters[i] = newMonster;
					listOfSlowPercentage[i] = slowEffect;
					listOfSlowDuration[i] = slowDuration;
					listOfMonsterDuration[i] = 0;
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
				listOfSlowPercentage[i] = 0;
				listOfSlowDuration[i] = 0;
				listOfMonsterDuration[i] = 0;
				break;
			}
		}
	}
	
	public static void SlowAffectedMonsters(float timerAddition)
	{
		bool found = false; //boolean to determine if any monster is still affected
		
		for(int i = 0; i < maxValue; i++)
		{
			//do action on monster if still within the duration
			if(listOfMonsterDuration[i] < listOfSlowDuration[i])
			{
				if(listOfAffectedMonsters[i] != null)
				{
					listOfMonsterDuration[i] += timerAddition;
					found = true;
					//access script associated with monster, apply slow effect
					if(listOfAffectedMonsters[i].GetComponent(typeof(monsterControl)))
					{
						((monsterControl)listOfAffectedMonsters[i].GetComponent(typeof(monsterControl))).SetSpecialSlow(listOfSlowPercentage[i]);
						((monsterControl)listOfAffectedMonsters[i].GetComponent(typeof(monsterControl))).SetDefaultColor(2);
					}
					else if(listOfAffectedMonsters[i].GetComponent(typeof(PumpkingControl)))
						((PumpkingControl)listOfAffectedMonsters[i].GetComponent(typeof(PumpkingControl))).SetSpecialSlow(listOfSlowPercentage[i]);
					else if(listOfAffectedMonsters[i].GetComponent(typeof(GrayOgreControl)))
						((GrayOgreControl)listOfAffectedMonsters[i].GetComponent(typeof(GrayOgreControl))).SetSpecialSlow(listOfSlowPercentage[i]);
					else if(listOfAffectedMonsters[i].GetComponent(typeof(HornedTurtleControl)))
						((HornedTurtleControl)listOfAffectedMonsters[i].GetComponent(typeof(HornedTurtleControl))).SetSpecialSlow(listOfSlowPercentage[i]);
					if(listOfAffectedMonsters[i].GetComponent(typeof(SandGolemControl)))
						((SandGolemControl)listOfAffectedMonsters[i].GetComponent(typeof(SandGolemControl))).SetSpecialSlow(listOfSlowPercentage[i]);
					if(listOfAffectedMonsters[i].GetComponent(typeof(IceBearControl)))
						((IceBearControl)listOfAffectedMonsters[i].GetComponent(typeof(IceBearControl))).SetSpecialSlow(listOfSlowPercentage[i]);
					if(listOfAffectedMonsters[i].GetComponent(typeof(BansheeHealthControl)))
						((BansheeHealthControl)listOfAffectedMonsters[i].GetComponent(typeof(BansheeHealthControl))).SetSpecialSlow(listOfSlowPercentage[i]);
				}
			}
			else
			{
				if(listOfSlowDuration[i] != 0)
				{
					//get rid of slow effect
					if(listOfAffectedMonsters[i].GetComponent(typeof(monsterControl)))
					{
						((monsterControl)listOfAffectedMonsters[i].GetComponent(typeof(monsterControl))).SetSpecialSlow(1);
						((monsterControl)listOfAffectedMonsters[i].GetComponent(typeof(monsterControl))).SetDefaultColor(1);
					}
					else if(listOfAffectedMonsters[i].GetComponent(typeof(PumpkingControl)))
						((PumpkingControl)listOfAffectedMonsters[i].GetComponent(typeof(PumpkingControl))).SetSpecialSlow(1);
					else if(listOfAffectedMonsters[i].GetComponent(typeof(GrayOgreControl)))
						((GrayOgreControl)listOfAffectedMonsters[i].GetComponent(typeof(GrayOgreControl))).SetSpecialSlow(1);
					else if(listOfAffectedMonsters[i].GetComponent(typeof(HornedTurtleControl)))
						((HornedTurtleControl)listOfAffectedMonsters[i].GetComponent(typeof(HornedTurtleControl))).SetSpecialSlow(1);
					else if(listOfAffectedMonsters[i].GetComponent(typeof(SandGolemControl)))
						((SandGolemControl)listOfAffectedMonsters[i].GetComponent(typeof(SandGolemControl))).SetSpecialSlow(1);
					else if(listOfAffectedMonsters[i].GetComponent(typeof(IceBearControl)))
						((IceBearControl)listOfAffectedMonsters[i].GetComponent(typeof(IceBearControl))).SetSpecialSlow(1);
					else if(listOfAffectedMonsters[i].GetComponent(typeof(BansheeHealthControl)))
						((BansheeHealthControl)listOfAffectedMonsters[i].GetComponent(typeof(BansheeHealthControl))).SetSpecialSlow(1);

					DropMonster(listOfAffectedMonsters[i]);
				}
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
