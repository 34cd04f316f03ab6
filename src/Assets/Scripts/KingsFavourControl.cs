/*
 * Turns a finished level's number and the health left at its end into a King's favour reward. The
 * level picks a kingdom tier and a slot in that tier's arrays, giving a max HP, a base reward and
 * a first-time bonus. The health fraction is snapped to a payout band, and the scaled base reward
 * is added to a bonus that is cut on death or on replay. The replay check reads the shared
 * GUIControl.highestLevelLoaded.
 */
using UnityEngine;

[System.Serializable]
public class KingsFavourControl : MonoBehaviour
{
	public int Kingdom1MaxHP;
	public int Kingdom2MaxHP;
	public int Kingdom3MaxHP;
	public int Kingdom4MaxHP;
	public int Kingdom5MaxHP;
	public int BansheeMaxHP;
	
	public int [] Kingdom1FirstTimeBonus = new int[10];
	public int [] Kingdom2FirstTimeBonus = new int[10];
	public int [] Kingdom3FirstTimeBonus = new int[10];
	public int [] Kingdom4FirstTimeBonus = new int[10];
	public int [] Kingdom5FirstTimeBonus = new int[10];
	public int BansheeFirstTimeBonus;
	
	public int [] Kingdom1MaxHealthValue = new int[10];
	public int [] Kingdom2MaxHealthValue = new int[10];
	public int [] Kingdom3MaxHealthValue = new int[10];
	public int [] Kingdom4MaxHealthValue = new int[10];
	public int [] Kingdom5MaxHealthValue = new int[10];
	public int BansheeMaxHealthValue;


	/// <summary>
	/// Levels 1–50 map ten per kingdom and level 51 maps to the Banshee. A level of 0 or below
	/// falls into the first branch and gives a negative array index.
	/// </summary>
	public virtual int GetKingsFavour(int theLevel, float theHealth) // Gets King's favor
	{ 
		float thePercentage;
		float theMaxHealthValue = 0;
		int theFinalValueReturned;
		int theFirstTimeBonus = 0;
		
		float theMaxHealth = 0;
		
		// Each branch turns the level into a 0–9 slot within its tier, e.g. level 23 reads index 2
		// of the Kingdom3 arrays.
		if(theLevel <= 10)
		{
			theMaxHealth = Kingdom1MaxHP;
			theFirstTimeBonus = Kingdom1FirstTimeBonus[theLevel - 1];
			theMaxHealthValue = Kingdom1MaxHealthValue[theLevel - 1];
		}
		else if(theLevel <= 20)
		{
			theMaxHealth = Kingdom2MaxHP;
			theFirstTimeBonus = Kingdom2FirstTimeBonus[theLevel - 11];
			theMaxHealthValue = Kingdom2MaxHealthValue[theLevel - 11];
		}
		else if(theLevel <= 30)
		{
			theMaxHealth = Kingdom3MaxHP;
			theFirstTimeBonus = Kingdom3FirstTimeBonus[theLevel - 21];
			theMaxHealthValue = Kingdom3MaxHealthValue[theLevel - 21];
		}
		else if(theLevel <= 40)
		{
			theMaxHealth = Kingdom4MaxHP;
			theFirstTimeBonus = Kingdom4FirstTimeBonus[theLevel - 31];
			theMaxHealthValue = Kingdom4MaxHealthValue[theLevel - 31];
		}
		else if(theLevel <= 50)
		{
			theMaxHealth = Kingdom5MaxHP;
			theFirstTimeBonus = Kingdom5FirstTimeBonus[theLevel - 41];
			theMaxHealthValue = Kingdom5MaxHealthValue[theLevel - 41];
		}
		else if(theLevel == 51)
		{
			theMaxHealth = BansheeMaxHP;
			theFirstTimeBonus = BansheeFirstTimeBonus;
			theMaxHealthValue = BansheeMaxHealthValue;
		}

		float thePercent = ((float)theHealth / (float)theMaxHealth);

		
		// The fraction of health left is snapped down to a band, e.g. 30 of 100 HP gives 0.30, so
		// the 0.35 band. A fraction of exactly 0 counts as dead and pays 5%.
		if(thePercent == 0)
			thePercentage = .05f;
		else if(thePercent <= .200f)
			thePercentage = .20f;
		else if(thePercent <= .450f)
			thePercentage = .35f;
		else if(thePercent <= .690f)
			thePercentage = .60f;
		else if(thePercent <= .850f)
			thePercentage = .75f;
		else if(thePercent <= .990f)
			thePercentage = .85f;
		else
			thePercentage = 1;
		
		// The cast truncates, e.g. a base reward of 200 at 0.35 gives 70.
		theFinalValueReturned = (int)((float)theMaxHealthValue * thePercentage);
		
		//first time bonus
		
		if(thePercent == 0) // Is Dead
		{
			// On death only a fifth of the bonus survives, e.g. 40 becomes 8.
			theFirstTimeBonus = (int)((float)theFirstTimeBonus * .20f);
		}
		else if(GUIControl.highestLevelLoaded > theLevel)
			theFirstTimeBonus = (int)((float)theFirstTimeBonus * .50f);	
		theFinalValueReturned += theFirstTimeBonus;			
		return theFinalValueReturned;
	}
}
