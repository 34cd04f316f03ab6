/*
 * Fills the loading screen either with a random design the player has unlocked or with a fixed
 * prefab screen. TitleTexts, DescriptionTexts, ImageObjects and LevelToUnlock are parallel arrays,
 * so one index selects one design. GetMaxToUse filters the unlocked indexes into _indexesToUse,
 * and the callers then sample that list. SetTheSelected shows the chosen design.
 */
using UnityEngine;

[System.Serializable]
public class LoadingScreenImageControl : MonoBehaviour {
	
	public GameObject TheCamera;

	public GameObject FirstLevelLoadingScreen; // First Screen Prefab
	
	public GameObject ThirdLevelLoadingScreen; // Third Screen Prefab
	
	public GameObject AppstoreLoadingImage;
	public GameObject TitleTextObject; // Name of Design
	public GameObject DescriptionTextObject; // Description of Design
	
	public GameObject ImageLocation;
	
	public string[] TitleTexts; // The Titles used in the Designs
	public string[] DescriptionTexts; // The Description Used with Designs
	public GameObject[] ImageObjects; // Houses Images
	/// <summary>
	/// Each entry is the highest-level-reached value needed before the design at that index can be
	/// shown.
	/// </summary>
	public int[] LevelToUnlock;
	
	/// <summary>
	/// Only valid after GetMaxToUse runs, since that call replaces this array.
	/// </summary>
	private int[] _indexesToUse;
	private bool _doStaticImage;

	/// <summary>
	/// Scans the unlock levels against the player's progress and returns the count of matches. For
	/// example, LevelToUnlock {1,5,12} with highest level 6 stores {0,1} and returns 2. The scratch
	/// buffer holds at most 100 matches.
	/// </summary>
	public virtual int GetMaxToUse()
	{
		int thePlayersMax = GUIControl.highestLevelLoaded;

		int theCounter = 0;
    	int[] thePossibleChoices = new int[100];  
		
		for (int k = 0; k < LevelToUnlock.Length; k++)
		{
			if(LevelToUnlock[k] <= thePlayersMax)
			{
				thePossibleChoices[theCounter] = k;
				theCounter++;
			}
		}
		_indexesToUse = new int[theCounter];
		for(int q = 0; q < theCounter; q++)
			_indexesToUse[q] = thePossibleChoices[q];

		return theCounter;
	}
	
	public virtual void SetTheSelected(int theIndex)
	{
		TitleTextObject.GetComponent<TextMesh>().text = TitleTexts[theIndex];
		DescriptionTextObject.GetComponent<TextMesh>().text = DescriptionTexts[theIndex];
		// The copy is placed at ImageLocation with the prefab's own rotation and parented here, so
		// it lives and dies with this object.
		GameObject theImageObject = (GameObject)Instantiate(ImageObjects[theIndex], ImageLocation.transform.position, ImageObjects[theIndex].transform.rotation);
		theImageObject.transform.parent = transform;
	}

	public virtual void SetImageLoad(int theIndex)
	{
		GameObject theObject = null;

		// Indexes 2 and 4 hide both text objects and show a whole-screen prefab at z = -5.
		if(theIndex == 2)
		{	
			if(TitleTextObject.activeInHierarchy)
				TitleTextObject.SetActive(false);
			if(DescriptionTextObject.activeInHierarchy)
				DescriptionTextObject.SetActive(false);
			
			theObject = (GameObject)Instantiate(FirstLevelLoadingScreen, new Vector3(0, 0, -5),FirstLevelLoadingScreen.transform.rotation);
			theObject.transform.parent = transform;
		}					
		else if(theIndex == 4)
		{	
			if(TitleTextObject.activeInHierarchy)
				TitleTextObject.SetActive(false);
			if(DescriptionTextObject.activeInHierarchy)
				DescriptionTextObject.SetActive(false);
			
			theObject = (GameObject)Instantiate(ThirdLevelLoadingScreen, new Vector3(0, 0, -5),ThirdLevelLoadingScreen.transform.rotation);
			theObject.transform.parent = transform;		
		}
		else
		{
			int theMaxToUse = GetMaxToUse();
			// The integer Range excludes its upper bound, giving 0..max-1. With nothing unlocked
			// it returns 0, and raw index 0 is shown.
			int theRandomIndex = Random.Range(0,theMaxToUse);
			if(theMaxToUse > 0)
				theRandomIndex = _indexesToUse[theRandomIndex];
			SetTheSelected(theRandomIndex);
		}
	}

	public virtual void Start ()
	{
		if(GUIControl.highestLevelLoaded > 4)
		{ 
			// Balances out Static Context, Vs Dynamic
			int theRand = Random.Range(0,100);
			// Range(0,100) gives 0–99, so 94 of every 100 loads show a random unlocked design.
			if(theRand > 5)
			{	
				int theMaxToUse = GetMaxToUse();
				int theRandomIndex = Random.Range(0,theMaxToUse);
				if(theMaxToUse > 0)
					theRandomIndex = _indexesToUse[theRandomIndex];
				SetTheSelected(theRandomIndex);
			}
			else
			{
				// This yields 2, 3 or 4. Both 2 and 4 give fixed screens, while 3 falls through to
				// a random design.
				int theAddValue = Random.Range(2,5);			
				SetImageLoad(theAddValue);
			}
		}
		else
		{
			// Players who have not passed level 4 get the screen chosen by the level being loaded.
			SetImageLoad(GUIControl.levelToLoad);
		}
	}
}
