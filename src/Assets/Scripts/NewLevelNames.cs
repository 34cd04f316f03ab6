using UnityEngine;

/* This scripts is used to fetch the names of each level, either normal or special ones
 */

[System.Serializable]
public class NewLevelNames : MonoBehaviour {

	public int FirstLevelIndex;							// holds the index of the first level in the current kingdom
	public string[] LevelNames = new string[10]; 		// this array holds the levels name, to show in the game
	public int[] SpecialLevelsIndexes;					// if the level is a special one, then it counts as a normal level, but, additionaly, has one name of this array, which is displayed in the game. If level doesn't have a special version, then leave this array empty
	public string[] SpecialLevelsNames;					// this arrays holds the additional text to display the in the game
	
	//------------------------------------------------------------------------------------------
	// This function is used to cay how many levels will be displayed in the current kingdom (used by the other scripts)
	
	public virtual int GetMaxNumberValue () 
	{
		// count the normal levels
		int totalValue = LevelNames.Length;
		
		// check for special levels, and add more levels if true
		if (SpecialLevelsNames.Length > 0)
		{
			for (int i = 0; i < SpecialLevelsIndexes.Length; i++)
			{
				// check if the game is finished or not
				if (SpecialLevelsIndexes[i] < 100)
				{
					// check if the player reached the unlock level or we are in an upgraded version of the current index
					if (GUIControl.highestLevelLoaded >= 51)
						totalValue++;
				}
			}
		}
		
		// return the value to the other scripts that asked for it
		return totalValue;
	}
	//------------------------------------------------------------------------------------------
	// GENERAL FUNCTIONS --
	//------------------------------------------------------------------------------------------
	// Use this for initialization
	public virtual void Start () {
	
	}
	// Update is called once per frame
	public virtual void Update () {
	
	}
}
