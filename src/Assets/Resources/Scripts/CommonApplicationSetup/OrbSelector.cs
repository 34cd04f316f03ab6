using System;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class OrbSelector : MonoBehaviour
{
	//Controllers
	public GameObject TheGameControl; //The control of game
	public GameObject TheMagicOrbSelector; //The magic orb selector that we need also
	public GameObject TheDefenseSelector; //The defensive orb selector that we need
	public GameObject TheGUICamera; //The GUI camera to set elements of GUI
	public GameObject TheCastle; //The castle control reference
	public GameObject TheMainCamera; //The main camera of the game
	//Prefabs
	public GameObject TheArrowOrb; //Prefab of the arrow orb
	public GameObject TheMageOrb; //Prefab of the mage orb
	public GameObject TheSpearOrb; //Prefab of the spear orb
	public GameObject TheAxeOrb; //Prefab of the axe orb
	public GameObject TheBallistaOrb; //Prefab of the ballista orb
	public GameObject TheCatapultOrb; //Prefab of the catapult orb
	//Values
	public float LocationY; //The location of the scene
	public float Separation; //The distance from each other
	//When it is not activated it shows the orbs
	public int TheOrb1 = -1;
	public int TheOrb2 = -1;
	public int TheOrb3 = -1;
	public int TheOrb4 = -1;
	public GameObject StartButton; //The start button object
	public Vector3 StartButtonPosition; //Where the start button should be
	public GameObject MagicOrbButton; //The magic orb selector
	public GameObject DefenseButton; //The defensive orb selector
	public GameObject ChestContainer; //The container for the chest
	public AudioClip ChestOpen; //The sound of the chest opening
	public AudioClip ChestClose; //The sound of the chest closing
	public GameObject CurtainObject; //The curtain object
	//Banners
	public GameObject[] BannerObjects; //The different banner objects
	public int[] BannerLevelsToUnlock; //The levels to unlock
	//Sounds
	public GameObject AmbientSound; //The preparation ambient sounds of this area

	//Pointers
	public GameObject SelectorPointer; //The pointer for the selectors
	public GameObject ElementalPointer; //The pointer for elementals button
	public GameObject DefensesPointer; //The pointer for defenses button
	//Iphone or Mobile
	public GameObject IphoneElementalPointer; //The pointer for the elemental button
	public GameObject IphoneDefensesPointer; //Thew defenses button pointer

	private orbsControl _theControl; //The control of orbs
	private levelManager _theManager; //The manager to control the level
	private bool _isActivated; //is the selector activated?
	private int _selectedOrb = -1; //The state of the orb
	private Vector3 _startClickPosition; //The orbs start click position
	private int _justClickedToogleButton = 0; //When nothing is clicked i = 0, when some of the buttons are clicked, i = 1 for magicbutton or i = 2 for defensebutton
	private bool _startGameInASec; //Start the game
	private float _startGameTimer; //The start game timer

	private GameObject[] _activeOrbsList = new GameObject[6]; //The different orbs
	private int[] _activeOrbIndexesList = new int[6] {-1,-1,-1,-1,-1,-1}; //The orb indexes
	private int[] _activeOrbsInList = new int[6] {-1,-1,-1,-1,-1,-1}; //The orbs that are in the list

	private int[] _selectedOrbIndexesList = new int[3]; //The selected orb indexes
	
	//Get the positions
	private Vector3 _currentPosition1;
	private Vector3 _currentPosition2;
	private Vector3 _currentPosition3;

	//Screen and scene width/height
	private int _screenWidth;
	private int _screenHeight;
	private float _sceneWidth;
	private float _sceneHeight;

	//The chest animator
	private GameObject _theChestAnimator;
	private bool _reduceChest; //reduce the chest
	private float _reapplyTimer;
	private bool _canOpenDefenses; //Can the defenses selector be opened?
	private bool _canOpenElementals; //Can the elementals selector be opened?
	private bool _doBannerEvent; //Is a banner being shown?

	//Pointers
	private GameObject _pointer1;
	private GameObject _pointer2;
	private GameObject _pointer3;
	private GameObject _pointer4;
	private GameObject _pointer5;

	//To toogle the banner
	public virtual void ChangeBannerEvent(bool newValue)
	{
		_doBannerEvent = newValue;
	}

	//Make the orb selector
	public virtual void MakeMagicOrbSelector()
	{
		((MagicOrbSelector)TheMagicOrbSelector.GetComponent(typeof(MagicOrbSelector))).SetStartValues();
	}
	
	//Make the defenses selector
	public virtual void MakeDefensesSelector()
	{
		((DefensesSelector)TheDefenseSelector.GetComponent(typeof(DefensesSelector))).SetStartValues(); //Set the start values of the defensese
	}

	//Undo the magic orb when the level is loaded
	public virtual void UndoMagicOrbSelector()
	{
		if(MagicOrbButton.activeInHierarchy) MagicOrbButton.SetActive(false); //Hide the button here
	}

	//Undo the defenses when the level is loaded
	public virtual void UndoDefensesSelector()
	{
		if(DefenseButton.activeInHierarchy) DefenseButton.SetActive(false); //Hide the button here
	}

	//Activate The Magic Orb
	public virtual void ActivateTheMagicOrbSelector()
	{
		((MagicOrbSelector)TheMagicOrbSelector.GetComponent(typeof(MagicOrbSelector))).MakeActive();
	}
	
	//Activate the Defenses
	public virtual void ActivateTheDefensesSelector()
	{
		((DefensesSelector)TheDefenseSelector.GetComponent(typeof(DefensesSelector))).MakeActive();
	}

	//Deactivate itself
	public virtual void DeactivateSelf()
	{
		//First destroy the orbs
		for(int j = 0; j < _activeOrbsList.Length; j++)
		{
			if(_activeOrbsList[j] != null) Destroy(_activeOrbsList[j]);
		}
		if(StartButton.activeInHierarchy) StartButton.SetActive(false);
		if(MagicOrbButton.activeInHierarchy) MagicOrbButton.SetActive(false);
		if(DefenseButton.activeInHierarchy) DefenseButton.SetActive(false);
		_isActivated = false;
	}

	//Reactivate itself if needed
	public virtual void ReactivateSelf()
	{
		if(!StartButton.activeInHierarchy) StartButton.SetActive(true);
		if(!MagicOrbButton.activeInHierarchy) MagicOrbButton.SetActive(true);
		if(!DefenseButton.activeInHierarchy) DefenseButton.SetActive(true);
		
		//Reactivate the orbs if there are needed
		((MagicOrbSelector)TheMagicOrbSelector.GetComponent(typeof(MagicOrbSelector))).ShowSelectedOrbs(); //Show again
		((DefensesSelector)TheDefenseSelector.GetComponent(typeof(DefensesSelector))).ShowSelectedDefenses(); //Show again
		_isActivated = true;
		_reduceChest = true;
		CreatePointers();
	}
	
	//Force opening the defenses
	public virtual void ForceDefenseActivation()
	{
		_justClickedToogleButton = 0;
		ActivateTheDefensesSelector();
		((DefensesSelector)TheDefenseSelector.GetComponent(typeof(DefensesSelector))).HideSelectedDefenses(); //Hide again
		DeactivateSelf();
	}
	
	//Force opening the magic orbs
	public virtual void ForceMagicOrbActivation()
	{
		_justClickedToogleButton = 0;
		ActivateTheMagicOrbSelector();
		((MagicOrbSelector)TheMagicOrbSelector.GetComponent(typeof(MagicOrbSelector))).HideSelectedOrbs(); //Hide again
		DeactivateSelf();
	}

	//Set the start values
	public virtual void SetStartValues()
	{
		//Screen width is the same in any device
		_screenWidth = Screen.width;
		_screenHeight = Screen.height;
		
		//Get the scene width and height
		Vector3 v1 = Camera.main.ScreenToWorldPoint(new Vector3(_screenWidth, _screenHeight, 0));
		Vector3 v2 = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
		_sceneWidth = v1.x - v2.x;
		_sceneHeight = v1.y - v2.y;
		
		//Start button locations
		StartButtonPosition.x = (_sceneWidth/2) - 2.1f;
		StartButtonPosition.y = (_sceneHeight/2) - 2.1f;
		StartButtonPosition.z = -8;
		StartButton.transform.position = StartButtonPosition;
		
		//Then resize the magic orb button and the defense button
		float Magex1 = MagicOrbButton.transform.localScale.x * 0.6f;
		MagicOrbButton.transform.localScale = new Vector3(Magex1, MagicOrbButton.transform.localScale.y, MagicOrbButton.transform.localScale.z);
		float Magey1 = MagicOrbButton.transform.localScale.y * 0.6f;
		MagicOrbButton.transform.localScale = new Vector3(MagicOrbButton.transform.localScale.x, Magey1, MagicOrbButton.transform.localScale.z);
		float Magez1 = MagicOrbButton.transform.localScale.z * 0.6f;
		MagicOrbButton.transform.localScale = new Vector3(MagicOrbButton.transform.localScale.x, MagicOrbButton.transform.localScale.y, Magez1);
		
		float Defx1 = DefenseButton.transform.localScale.x * 0.6f;
		DefenseButton.transform.localScale = new Vector3(Defx1, DefenseButton.transform.localScale.y, DefenseButton.transform.localScale.z);
		float Defy1 = DefenseButton.transform.localScale.y * 0.6f;
		DefenseButton.transform.localScale = new Vector3(DefenseButton.transform.localScale.x, Defy1, DefenseButton.transform.localScale.z);
		float Defz1 = DefenseButton.transform.localScale.z * 0.6f;
		DefenseButton.transform.localScale = new Vector3(DefenseButton.transform.localScale.x, DefenseButton.transform.localScale.y, Defz1);
		
		//Then position them
		//Magic orb on bottom left corner
		float MagicOrbPositionX = (0 - (_sceneWidth/2 - MagicOrbButton.transform.localScale.x/2));
		MagicOrbButton.transform.position = new Vector3(MagicOrbPositionX, MagicOrbButton.transform.position.y, MagicOrbButton.transform.position.z);
		float MagicOrbPositionY = (0 - (_sceneHeight/2 - MagicOrbButton.transform.localScale.y/2));
		MagicOrbButton.transform.position = new Vector3(MagicOrbButton.transform.position.x, MagicOrbPositionY, MagicOrbButton.transform.position.z);
		//Defense button on bottom right corner
		float DefenseOrbPositionX =  (0 + (_sceneWidth/2 - DefenseButton.transform.localScale.x/2));
		DefenseButton.transform.position = new Vector3(DefenseOrbPositionX, DefenseButton.transform.position.y, DefenseButton.transform.position.z);
		float DefenseOrbPositionY = (0 - (_sceneHeight/2 - DefenseButton.transform.localScale.y/2));
		DefenseButton.transform.position = new Vector3(DefenseButton.transform.position.x, DefenseOrbPositionY, DefenseButton.transform.position.z);
		
		//Make it bigger?
		DefenseButton.transform.localScale = DefenseButton.transform.localScale * 1.8f;
		MagicOrbButton.transform.localScale = MagicOrbButton.transform.localScale * 1.8f;
	}

	//Create the chest
	public virtual void CreateChest()
	{
		if(ChestContainer != null)
		{
			ChestContainer = (GameObject)Instantiate(ChestContainer, new Vector3(0,0,-41.2f), ChestContainer.transform.rotation);
			//Get the animator
			foreach(Transform child in ChestContainer.transform)
			{
				if(((GameObject)child.gameObject).animation)
				{
					_theChestAnimator = ((GameObject)child.gameObject);
					break;
				}
			}
			HideTheChest(); //Hide it after you make it
		}
	}

	//Hide the chest
	public virtual void HideTheChest()
	{
		if(ChestContainer != null)
		{
			if(ChestContainer.activeInHierarchy) ChestContainer.SetActive(false);
			if(!TheCastle.activeInHierarchy) TheCastle.SetActive(true);
		}
	}
	
	//Show the chest
	public virtual void ShowTheChest()
	{
		if(ChestContainer != null)
		{
			if(!ChestContainer.activeInHierarchy) ChestContainer.SetActive(true); //show the chest
			if(TheCastle.activeInHierarchy) TheCastle.SetActive(false); //hide the castle
			AudioSource.PlayClipAtPoint(ChestOpen, transform.position); //Make the sound
			ChangeChestAnimation(1); //Make the chest move
		}
	}

	//Change the chest animation
	public virtual void ChangeChestAnimation(int theAnimation)
	{
		if(theAnimation == 1)
		{
			//Chest opening
			if(_theChestAnimator != null) _theChestAnimator.animation.CrossFade("OpenGUIChest", 0.1f);
		}
		else if(theAnimation == 2)
		{
			//Chest closing
			if(_theChestAnimator != null) _theChestAnimator.animation.CrossFade("CloseGUIChest", 0.1f);
		}
	}
	
	//Create the curtain
	public virtual void CreateCurtain()
	{
		if(CurtainObject != null)
		{
			CurtainObject = (GameObject)Instantiate(CurtainObject, new Vector3(0, 0, -0.1f), CurtainObject.transform.rotation);
			int newAlpha = 0;
			Color tempColor = CurtainObject.renderer.material.color;
			tempColor.a = newAlpha;
			CurtainObject.renderer.material.color = tempColor;
			//Asign the curtain to both selectors
			((DefensesSelector)TheDefenseSelector.GetComponent(typeof(DefensesSelector))).SetTheCurtain(CurtainObject);
			((MagicOrbSelector)TheMagicOrbSelector.GetComponent(typeof(MagicOrbSelector))).SetTheCurtain(CurtainObject);
		}
	}
	
	//Hide the curtain
	public virtual void HideTheCurtain()
	{
		if(CurtainObject.renderer.material.color.a > 0)
		{
			float alphaReduction = Time.deltaTime * 2;
			float newAlpha = CurtainObject.renderer.material.color.a - alphaReduction;
			if(newAlpha < 0) newAlpha = 0;
			Color tempColor = CurtainObject.renderer.material.color;
			tempColor.a = newAlpha;
			CurtainObject.renderer.material.color = tempColor;
		}
	}

	//Count the total number of orbs
	public virtual int CountOrbs()
	{
		int orbCounter = 0; //total number of orbs to show
		if(GUIControl.MaxArrowOrbLevel > 0) //if we have access to the arrow orb
		{
			orbCounter += 1;
		}
		if(GUIControl.MaxMageOrbLevel > 0) //if we have access to the magic orb
		{
			orbCounter += 1;
		}
		if(GUIControl.MaxSpearOrbLevel > 0) //if we have access to the spear orb
		{
			orbCounter += 1;
		}
		if(GUIControl.MaxAxeOrbLevel > 0) //if we have access to the Axe orb
		{
			orbCounter += 1;
		}
		if(GUIControl.MaxBallistaOrbLevel > 0) //if we have access to the ballista orb
		{
			orbCounter += 1;
		}
		if(GUIControl.MaxCatapultOrbLevel > 0) //if we have access to the catapult orb
		{
			orbCounter += 1;
		}
		return orbCounter;
	}

	//Set all the orbs as Last Used
	public virtual void SetAvailableAsLastUsed()
	{
		int theIndex = 0;
		if(GUIControl.MaxArrowOrbLevel > 0) //if we have access to the arrow orb
		{
			GUIControl.LastUsedOrbs[theIndex] = 0; //set it as last used orb
			theIndex += 1;
		}
		if(GUIControl.MaxMageOrbLevel > 0)
		{
			//if (this is the tutorial 4)
			if(!(GUIControl.highestLevelLoaded == 4 && GUIControl.levelToLoad != 4 && !GUIControl.MageOrbFound))
			{
				GUIControl.LastUsedOrbs[theIndex] = 1; //set it as last used orb
				theIndex += 1;
			}
		}
		if(GUIControl.MaxSpearOrbLevel > 0)
		{
			//if (this is the tutorial 11)
			if(!(GUIControl.highestLevelLoaded == 11 && GUIControl.levelToLoad != 11 && !GUIControl.SpearOrbFound))
			{
				GUIControl.LastUsedOrbs[theIndex] = 2; //set it as last used orb
				theIndex += 1;
			}
		}
		if(GUIControl.MaxAxeOrbLevel > 0)
		{
			//if (this is the tutorial 15)
			if(!(GUIControl.highestLevelLoaded == 15 && GUIControl.levelToLoad != 15 && !GUIControl.AxeOrbFound))
			{
				GUIControl.LastUsedOrbs[theIndex] = 3; //set it as last used orb
				theIndex += 1;
			}
		}
		if(GUIControl.MaxCatapultOrbLevel > 0)
		{
			//if (this is the tutorial 21)
			if(!(GUIControl.highestLevelLoaded == 21 && GUIControl.levelToLoad != 21 && !GUIControl.CatapultOrbFound))
			{
				GUIControl.LastUsedOrbs[theIndex] = 4; //set it as last used orb
				theIndex += 1;
			}
		}
		if(GUIControl.MaxBallistaOrbLevel > 0)
		{
			//if (this is the tutorial 24)
			if(GUIControl.highestLevelLoaded == 24 && GUIControl.levelToLoad != 24 && !GUIControl.BallistaOrbFound) return;
			GUIControl.LastUsedOrbs[theIndex] = 5; //set it as last used orb
			theIndex += 1;
		}
	}

	//Set the Orbs in game
	public virtual void SetTheOrbs()
	{
		//First set the orbs that we're gonna use
		if(TheOrb1 > -1) _theControl.orbCount.orb1 = GetTheOrb(TheOrb1); else _theControl.orbCount.orb1 = null;
		if(TheOrb2 > -1) _theControl.orbCount.orb2 = GetTheOrb(TheOrb2); else _theControl.orbCount.orb2 = null;
		if(TheOrb3 > -1) _theControl.orbCount.orb3 = GetTheOrb(TheOrb3); else _theControl.orbCount.orb3 = null;
		if(TheOrb4 > -1) _theControl.orbCount.orb4 = GetTheOrb(TheOrb4); else _theControl.orbCount.orb4 = null;
		_theControl.setMainValues();
		_theControl.setOrbs();
	}

	//Return the orb
	public virtual GameObject GetTheOrb(int theIndex)
	{
		GameObject theOrb = null;
		if(theIndex == 0) theOrb = TheArrowOrb;
		else if(theIndex == 1) theOrb = TheMageOrb;
		else if(theIndex == 2) theOrb = TheSpearOrb;
		else if(theIndex == 3) theOrb = TheAxeOrb;
		else if(theIndex == 4) theOrb = TheCatapultOrb;
		else if(theIndex == 5) theOrb = TheBallistaOrb;

		return theOrb;
	}

	//Create the orbs
	public virtual void CreateTheOrbs()
	{
		int theIndex = 0;
		float tempLocationX = 0;
		float tempLocationY = LocationY;
		float tempLocationZ = -5.5f;
		if(GUIControl.MaxArrowOrbLevel > 0) //if we have access to the arrow org
		{
			_activeOrbsList[theIndex] = (GameObject)Instantiate(TheArrowOrb, new Vector3(tempLocationX,tempLocationY,tempLocationZ), TheArrowOrb.transform.rotation);
			_activeOrbIndexesList[theIndex] = 0;
			theIndex += 1;
		}
		if(GUIControl.MaxMageOrbLevel > 0)
		{
			//Check if we need this for the tutorial
			
			//if (this is the 4th tutorial level) 
			if(!(GUIControl.highestLevelLoaded == 4 && GUIControl.levelToLoad != 4 && !GUIControl.MageOrbFound))
			{
				_activeOrbsList[theIndex] = (GameObject)Instantiate(TheMageOrb, new Vector3(tempLocationX,tempLocationY,tempLocationZ), TheMageOrb.transform.rotation);
				_activeOrbIndexesList[theIndex] = 1;
				theIndex += 1;
			}
		}
		if(GUIControl.MaxSpearOrbLevel > 0)
		{
			//Check if we need this for the tutorial
			
			//if (this is the 11th tutorial level) 
			if(!(GUIControl.highestLevelLoaded == 11 && GUIControl.levelToLoad != 11 && !GUIControl.SpearOrbFound))
			{
				_activeOrbsList[theIndex] = (GameObject)Instantiate(TheSpearOrb, new Vector3(tempLocationX,tempLocationY,tempLocationZ), TheSpearOrb.transform.rotation);
				_activeOrbIndexesList[theIndex] = 2;
				theIndex += 1;
			}
		}
		if(GUIControl.MaxAxeOrbLevel > 0)
		{
			//Check if we need this for the tutorial
			
			//if (this is the 15th tutorial level) 
			if(!(GUIControl.highestLevelLoaded == 15 && GUIControl.levelToLoad != 15 && !GUIControl.AxeOrbFound))
			{
				_activeOrbsList[theIndex] = (GameObject)Instantiate(TheAxeOrb, new Vector3(tempLocationX,tempLocationY,tempLocationZ), TheAxeOrb.transform.rotation);
				_activeOrbIndexesList[theIndex] = 3;
				theIndex += 1;
			}
		}
		if(GUIControl.MaxCatapultOrbLevel > 0)
		{
			//Check if we need this for the tutorial
			
			//if (this is the 21th tutorial level) 
			if(!(GUIControl.highestLevelLoaded == 21 && GUIControl.levelToLoad != 21 && !GUIControl.CatapultOrbFound))
			{
				_activeOrbsList[theIndex] = (GameObject)Instantiate(TheCatapultOrb, new Vector3(tempLocationX,tempLocationY,tempLocationZ), TheCatapultOrb.transform.rotation);
				_activeOrbIndexesList[theIndex] = 4;
				theIndex += 1;
			}
		}
		if(GUIControl.MaxBallistaOrbLevel > 0)
		{
			//Check if we need this for the tutorial
			
			//if (this is the 24th tutorial level) 
			if(GUIControl.highestLevelLoaded == 24 && GUIControl.levelToLoad != 24 && !GUIControl.BallistaOrbFound) return;
			_activeOrbsList[theIndex] = (GameObject)Instantiate(TheBallistaOrb, new Vector3(tempLocationX,tempLocationY,tempLocationZ), TheBallistaOrb.transform.rotation);
			_activeOrbIndexesList[theIndex] = 5;
			theIndex += 1;
		}
	}

	//Order the orbs
	public virtual void OrderTheOrbs()
	{
		float positionAngle = 0;
		_selectedOrbIndexesList = GUIControl.LastUsedOrbs;

		//Create the total number of orbs inside the array
		int totalOrbs = 0;

		//The current positions
		Vector3[] tempList = null;
		Vector3[] tempList2 = _theControl.GetUsedPositions();

		//And the counter
		int i, j;
		bool foundOrb;
		
		//First we order the orbs that are inside the orb list
		for(i = 0; i < _activeOrbIndexesList.Length; i++)
		{
			foundOrb = true;
			if(_activeOrbIndexesList[i] != -1)
			{
				//Check this orb must be at the locations so we count it as on list
				for(j = 0; j < _selectedOrbIndexesList.Length; j++)
				{
					if(_selectedOrbIndexesList[j] == _activeOrbIndexesList[i]) foundOrb = false;
				}
			}
			else
			{
				foundOrb = false;
			}
			if(foundOrb)
			{
				_activeOrbsInList[totalOrbs] = i; //The indexes for the orbs list
				totalOrbs += 1;
			}
		}

		//Get the list of orbs
		tempList = GetOrbListPositions(totalOrbs);
		//Now order the orbs that are inside the list
		for(i = 0; i < totalOrbs; i++)
		{
			if(_activeOrbsInList[i] != -1)
			{
				_activeOrbsList[_activeOrbsInList[i]].transform.position = tempList[i];
				positionAngle = WeaponOrbs.getPositionAngle("N");
				Vector3 tempAngles = _activeOrbsList[_activeOrbsInList[i]].transform.localEulerAngles;
				tempAngles.z = positionAngle;
				_activeOrbsList[_activeOrbsInList[i]].transform.localEulerAngles = tempAngles;
			}
		}
		
		//Now we order the orbs that are inside the castle
		for(i = 0; i < _selectedOrbIndexesList.Length; i++)
		{
			if(_selectedOrbIndexesList[i] != -1)
			{
				_activeOrbsList[_selectedOrbIndexesList[i]].transform.position = tempList2[i];
				positionAngle = WeaponOrbs.getPositionAngle(GetAngleByPosition(tempList2[i]));
				Vector3 tempAngles = _activeOrbsList[_selectedOrbIndexesList[i]].transform.localEulerAngles;
				tempAngles.z = positionAngle;
				_activeOrbsList[_selectedOrbIndexesList[i]].transform.localEulerAngles = tempAngles;
			}
		}
	}

	//Get the orb selector list - here we only need the total orbs to determine the positions though
	public virtual Vector3[] GetOrbListPositions(int numberOfOrbs)
	{
		Vector3[] tempList = null;
		
		float tempLocationZ = -5.5f;
		if(numberOfOrbs == 1)
		{
			tempList = new Vector3[1];
			tempList[0] = new Vector3(0, LocationY, tempLocationZ);
		}
		else if(numberOfOrbs == 2)
		{
			tempList = new Vector3[2];
			tempList[0] = new Vector3(0 - (Separation/2), LocationY, tempLocationZ);
			tempList[1] = new Vector3(0 + (Separation/2), LocationY, tempLocationZ);
		}
		else if(numberOfOrbs == 3)
		{
			tempList = new Vector3[3];
			tempList[0] = new Vector3(0 - Separation, LocationY, tempLocationZ);
			tempList[1] = new Vector3(0, LocationY, tempLocationZ);
			tempList[2] = new Vector3(0 + Separation, LocationY, tempLocationZ);
		}
		else if(numberOfOrbs == 4)
		{
			tempList = new Vector3[4];
			tempList[0] = new Vector3(0 - Separation * 1.5f, LocationY, tempLocationZ);
			tempList[1] = new Vector3(0 - (Separation/2), LocationY, tempLocationZ);
			tempList[2] = new Vector3(0 + (Separation/2), LocationY, tempLocationZ);
			tempList[3] = new Vector3(0 + Separation * 1.5f, LocationY, tempLocationZ);
		}
		else if(numberOfOrbs == 5)
		{
			tempList = new Vector3[5];
			tempList[0] = new Vector3(0 - Separation * 2, LocationY, tempLocationZ);
			tempList[1] = new Vector3(0 - Separation, LocationY, tempLocationZ);
			tempList[2] = new Vector3(0, LocationY, tempLocationZ);
			tempList[3] = new Vector3(0 + Separation, LocationY, tempLocationZ);
			tempList[4] = new Vector3(0 + Separation * 2, LocationY, tempLocationZ);
		}
		else if(numberOfOrbs == 6)
		{
			tempList = new Vector3[6];
			tempList[0] = new Vector3(0 - Separation * 2.5f, LocationY, tempLocationZ);
			tempList[1] = new Vector3(0 - Separation * 1.5f, LocationY, tempLocationZ);
			tempList[2] = new Vector3(0 - (Separation/2), LocationY, tempLocationZ);
			tempList[3] = new Vector3(0 + (Separation/2), LocationY, tempLocationZ);
			tempList[4] = new Vector3(0 + Separation * 1.5f, LocationY, tempLocationZ);
			tempList[5] = new Vector3(0 + Separation * 2.5f, LocationY, tempLocationZ);
		}

		//Return the value
		return tempList;
	}

	//Get the selected orb
	public virtual int GetSelectedOrb(GameObject theSelectedObject)
	{
		int tempValue = -1;
		for(int i = 0; i < _activeOrbsList.Length; i++)
		{
			if(theSelectedObject == _activeOrbsList[i])
			{
				tempValue = i;
				break;
			}
		}
		return tempValue;
	}

	//Follow the mouse
	public virtual void FollowMouse()
	{
		//Get the difference in the scene in x and y axis
		float difx = (Input.mousePosition.x / _screenWidth);
		float dify = (Input.mousePosition.y / _screenHeight);
		float difMovementx = (difx * _sceneWidth) - (_sceneWidth/2);
		float difMovementy = (dify * _sceneHeight) - (_sceneHeight/2);
		float tempX = difMovementx;
		Vector3 tempPosition = _activeOrbsList[_selectedOrb].transform.position;
		tempPosition.x = tempX;
		_activeOrbsList[_selectedOrb].transform.position = tempPosition;
		float tempY = difMovementy;
		tempPosition = _activeOrbsList[_selectedOrb].transform.position;
		tempPosition.y = tempY;
		_activeOrbsList[_selectedOrb].transform.position = tempPosition;
	}

	//Check if it is on the list
	public virtual bool OrbInList()
	{
		bool tempBool = false;
		if(_activeOrbsList[_selectedOrb].transform.position.y <= LocationY+1)
		{
			tempBool = true;
		}
		return tempBool;
	}

	//Check if the orb is on the castle
	public virtual bool OrbInCastle()
	{
		bool tempBool = false; //For the moment
		Vector3[] tempList = _theControl.GetUsedPositions();
		float distanceToTarget = Vector3.Distance(_activeOrbsList[_selectedOrb].transform.position, tempList[0]);
		if(distanceToTarget < 1.5f)
		{
			//On the first castle place
			tempBool = true;
		}
		distanceToTarget = Vector3.Distance(_activeOrbsList[_selectedOrb].transform.position, tempList[1]);
		if(distanceToTarget < 1.5f)
		{
			//On the second castle place
			tempBool = true;
		}
		distanceToTarget = Vector3.Distance(_activeOrbsList[_selectedOrb].transform.position, tempList[2]);
		if(distanceToTarget < 1.5f)
		{
			//On the third castle place
			tempBool = true;
		}
		return tempBool;
	}

	//Move it to the list
	public virtual void MoveToList()
	{
		int currentTotalOrbs = 0;
		//Get the values
		for(int i = 0; i < _selectedOrbIndexesList.Length; i++)
		{
			if(_selectedOrbIndexesList[i] != -1) currentTotalOrbs += 1;
		}
		int rightIndex = _activeOrbIndexesList[_selectedOrb];
		if(currentTotalOrbs > 1)
		{
			//Specify the index to the list so we can place it inside it
			for(int i = 0; i < _activeOrbsInList.Length; i++)
			{
				if(_activeOrbsInList[i] == -1)
				{
					_activeOrbsInList[i] = rightIndex;
					break;
				}
			}
			
			//Here we are extracting a value so we need to return it to -1
			for(int i = 0; i < _selectedOrbIndexesList.Length; i++)
			{
				if(_selectedOrbIndexesList[i] == rightIndex)
				{
					_selectedOrbIndexesList[i] = -1;
					break;
				}
			}
		}
		else
		{
			Debug.Log ("Did not work move to list");
		}
		OrderTheOrbs();
	}

	//Move to the castle
	public virtual void MoveToCastle()
	{
		int currentTotalOrbs = 0;
		//Get the values
		for(int i = 0; i < _selectedOrbIndexesList.Length; i++)
		{
			if(_selectedOrbIndexesList[i] != -1) currentTotalOrbs += 1;
		}
		int rightIndex = _activeOrbIndexesList[_selectedOrb];
		int foundIndex = 0;
		if(currentTotalOrbs <= 3)
		{
			//Specify the index to the list so we can place it inside it
			for(int i = 0; i < _activeOrbsInList.Length; i++)
			{
				if(_activeOrbsInList[i] == rightIndex)
				{
					_activeOrbsInList[i] = -1;
					break;
				}
			}
			Vector3[] tempList = _theControl.GetUsedPositions();
			float distanceToTarget = Vector3.Distance(_activeOrbsList[_selectedOrb].transform.position, tempList[0]);
			if(distanceToTarget < 1.5f)
			{
				//On the first castle place
				foundIndex = 0;
			}
			distanceToTarget = Vector3.Distance(_activeOrbsList[_selectedOrb].transform.position, tempList[1]);
			if(distanceToTarget < 1.5f)
			{
				//On the second castle place
				foundIndex = 1;
			}
			distanceToTarget = Vector3.Distance(_activeOrbsList[_selectedOrb].transform.position, tempList[2]);
			if(distanceToTarget < 1.5f)
			{
				//On the third castle place
				foundIndex = 2;
			}
			for(int i = 0; i < _selectedOrbIndexesList.Length; i++)
			{
				if(i == foundIndex)
				{
					if(_selectedOrbIndexesList[i] == -1)
					{
						int j;
						for(j = 0; j < _selectedOrbIndexesList.Length; j++)
						{
							if(_selectedOrbIndexesList[j] == rightIndex) _selectedOrbIndexesList[j] = -1;
						}
						_selectedOrbIndexesList[i] = rightIndex;
					}
					else
					{
						int j;
						for(j = 0; j < _selectedOrbIndexesList.Length; j++)
						{
							if(_selectedOrbIndexesList[j] == rightIndex)
							{
								_selectedOrbIndexesList[j] = _selectedOrbIndexesList[i];
								_selectedOrbIndexesList[i] = rightIndex;
								break;
							}
						}
						for(j = 0; j < _activeOrbsInList.Length; j++)
						{
							if(_activeOrbsInList[j] == -1)
							{
								_activeOrbsInList[j] = _selectedOrbIndexesList[i];
								break;
							}
						}
						_selectedOrbIndexesList[i] = rightIndex;
					}
					break;
				}
			}
		}
		else
		{
			Debug.Log ("Did not work move to castle");
		}
		OrderTheOrbs();
	}

	//Move to empty castle
	public virtual void MoveToEmptyCastle()
	{
		int currentTotalOrbs = 0;
		//Get the values
		for(int i = 0; i < _selectedOrbIndexesList.Length; i++)
		{
			if(_selectedOrbIndexesList[i] != -1) currentTotalOrbs += 1;
		}
		int rightIndex = _activeOrbIndexesList[_selectedOrb];
		if(currentTotalOrbs < 3)
		{
			//Specify the index to the list so we can place it inside it
			for(int i = 0; i < _activeOrbsInList.Length; i++)
			{
				if(_activeOrbsInList[i] == rightIndex)
				{
					_activeOrbsInList[i] = -1;
					break;
				}
			}
			for(int i = 0; i < _selectedOrbIndexesList.Length; i++)
			{
				if(_selectedOrbIndexesList[i] == -1)
				{
					_selectedOrbIndexesList[i] = rightIndex;
					break;
				}
			}
		}
		else
		{
			Debug.Log ("Did not work move to castle");
		}
		OrderTheOrbs();
	}

	//Manage the selector
	public virtual void ManageClicks()
	{
		//If we get the mouse first down
		if(Input.GetMouseButtonDown(0))
		{
			//Create the ray to get the hit
			Ray theRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			if(Physics.Raycast(theRay.origin, theRay.direction, out hit, 20)) 
			{
				//See what state the orb is in
				_selectedOrb = GetSelectedOrb(hit.collider.gameObject);
				_startClickPosition = Input.mousePosition;
				if(_selectedOrb == -1)
				{
					//Here it needs to get if it is the buttons
					//Check if we clicked in start
					if(hit.collider.gameObject == StartButton)
					{
						//We deactivate everything and activate the game 
						SetSelectionToOrbs();
						_isActivated = false;
						((MagicOrbSelector)TheMagicOrbSelector.GetComponent(typeof(MagicOrbSelector))).SetSelectionToOrbs(); //Set the orb height
						((DefensesSelector)TheDefenseSelector.GetComponent(typeof(DefensesSelector))).SetSelectionToDefenses(); //Set the orb height
						((MagicOrbSelector)TheMagicOrbSelector.GetComponent(typeof(MagicOrbSelector))).DestroySelectedOrbsPreview(); //Destroy the ghost orb
						((DefensesSelector)TheDefenseSelector.GetComponent(typeof(DefensesSelector))).DestroySelectedDefensesPreview(); //Destroy the ghost orb
						((ElementalTraysGUI)TheGUICamera.GetComponent(typeof(ElementalTraysGUI))).SetStartValues(); //Set the tray icons
						((DefenseTraysGUI)TheGUICamera.GetComponent(typeof(DefenseTraysGUI))).SetDefenseStart();
						_theManager.SetStartElements(); //Set the orbs
						((castleControl)TheCastle.GetComponent(typeof(castleControl))).ChangeFirstSound(0); //Change the sound
						if(!((GUIButtons)TheGUICamera.GetComponent(typeof(GUIButtons))).PauseButton.gameObject.activeInHierarchy) ((GUIButtons)TheGUICamera.GetComponent(typeof(GUIButtons))).PauseButton.gameObject.SetActive(true);
						DestroyPointers();
						if(AmbientSound != null)
						{
							if(AmbientSound.audio.isPlaying) AmbientSound.audio.Stop(); //Stop the ambient music
						}
					}
					//Here check if we clicked in the magic orb selector
					else if(hit.collider.gameObject == MagicOrbButton)
					{
						//Check if the game allows this?
						if(_canOpenElementals)
						{
							//Deactivate it
							_justClickedToogleButton = 1;
							ShowTheChest();
							DestroyPointers();
						}
					}
					//Here check if we clicked in the defense selector
					else if(hit.collider.gameObject == DefenseButton)
					{
						//Check if the game allows this?
						if(_canOpenDefenses)
						{
							//Deactivate it
							_justClickedToogleButton = 2;
							ShowTheChest();
							DestroyPointers();
						}
					}
				}
			}
		}
		//If we maintain the click we move the orbs
		if(Input.GetMouseButton(0))
		{
			if(_selectedOrb != -1) //if we have an orb
			{
				FollowMouse();
			}
		}
		//When the player leave the mouse
		if(Input.GetMouseButtonUp(0) && _selectedOrb != -1)
		{
			//Calculate distance between the start click position and here
			float distance = Vector3.Distance(_startClickPosition, Input.mousePosition);
			if(distance > 16)
			{
				//We check if we can move it to the right place
				if(OrbInList())
				{
					//here we move the orb to the list
					MoveToList();
				}
				else if(OrbInCastle())
				{
					//here we move the orb the castle?
					MoveToCastle();
				}
				else
				{
					//Reorder it
					OrderTheOrbs();
				}
			}
			else
			{
				//Just toggle it between the list and the castle
				if(OrbInList())
				{
					//here we move the orb to the castle
					MoveToEmptyCastle();
				}
				else if(OrbInCastle())
				{
					//here we move the orb to the list
					MoveToList();
				}
				else
				{
					//Reorder it
					OrderTheOrbs();
				}
			}
			//Disable the object
			_selectedOrb = -1;
		}
		//Then we clicked before and we have to open the chest now for toogling buttons
		else if(Input.GetMouseButtonUp(0) && _justClickedToogleButton != 0)
		{
			//Which one to close?
			if(_justClickedToogleButton == 1)
			{
				_justClickedToogleButton = 0;
				//clicked in magic orb, close the chest
				ActivateTheMagicOrbSelector();
				((MagicOrbSelector)TheMagicOrbSelector.GetComponent(typeof(MagicOrbSelector))).HideSelectedOrbs();
				DeactivateSelf();
			}
			else if(_justClickedToogleButton == 2)
			{
				_justClickedToogleButton = 0;
				//Cliecked in defense, close the chest
				ActivateTheDefensesSelector();
				((DefensesSelector)TheDefenseSelector.GetComponent(typeof(DefensesSelector))).HideSelectedDefenses();
				DeactivateSelf();
			}
		}
	}

	//Get the angle by its position
	public virtual string GetAngleByPosition(Vector3 thePosition)
	{
		Vector3 theCore = WeaponOrbs.getOrbPosition(thePosition);
		string tempAngle = WeaponOrbs.getTheDirection(theCore);
		
		return tempAngle;
	}
	
	//Set the selection to orbs again
	public virtual void SetSelectionToOrbs()
	{
		//Set the orbs here
		if(_selectedOrbIndexesList[0] != -1) TheOrb1 = _selectedOrbIndexesList[0]; else TheOrb1 = -1;
		if(_selectedOrbIndexesList[1] != -1) TheOrb2 = _selectedOrbIndexesList[1]; else TheOrb2 = -1;
		if(_selectedOrbIndexesList[2] != -1) TheOrb3 = _selectedOrbIndexesList[2]; else TheOrb3 = -1;
		TheOrb4 = -1;
		//Here set the two or three identical locations to none
		//For Orb1
		if(TheOrb1 != -1)
		{
			if(TheOrb1 == TheOrb2) TheOrb2 = -1;
			if(TheOrb1 == TheOrb3) TheOrb3 = -1;
		}
		//For orb2
		if(TheOrb2 != -1)
		{
			if(TheOrb2 == TheOrb3) TheOrb3 = -1;
		}
		//Destroy the orbs from this level
		for(int i = 0; i < _activeOrbsList.Length; i++)
		{
			Destroy(_activeOrbsList[i]);
		}
		//Deactivate the buttons if they are active
		if(StartButton.activeInHierarchy) StartButton.SetActive(false);
		if(MagicOrbButton.activeInHierarchy) MagicOrbButton.SetActive(false);
		if(DefenseButton.activeInHierarchy) DefenseButton.SetActive(false);
		//Set the orbs in the game!
		SetTheOrbs();
	}

	//Set spear orb and mage orb auto to show them in tutorial level 12
	public virtual void MakeAutoStart()
	{
		TheOrb1 = 0; //Add the arrow orb ever
		if(GUIControl.highestLevelLoaded >= 4) TheOrb2 = 1; else TheOrb2 = -1; //Add the magic orb only if we are in this level
		if(GUIControl.highestLevelLoaded >= 11) TheOrb3 = 2; else TheOrb3 = -1; //Add the spear orb only if we are in this level
		TheOrb4 = -1;
		//Deactivate the buttons if they are active
		if(StartButton.activeInHierarchy) StartButton.SetActive(false);
		if(MagicOrbButton.activeInHierarchy) MagicOrbButton.SetActive(false);
		if(DefenseButton.activeInHierarchy) DefenseButton.SetActive(false);
		//Set the orbs in the game!
		SetTheOrbs();
		//Set the orbs also in the magic orb selector
		((MagicOrbSelector)TheMagicOrbSelector.GetComponent(typeof(MagicOrbSelector))).SetPreSelectionOrbs();
		((MagicOrbSelector)TheMagicOrbSelector.GetComponent(typeof(MagicOrbSelector))).SetSelectionToOrbs(); //Set the orb height
		//Set the orbs in the defense selector
		((DefensesSelector)TheDefenseSelector.GetComponent(typeof(DefensesSelector))).SetTheAvailableDefenses();
		((DefensesSelector)TheDefenseSelector.GetComponent(typeof(DefensesSelector))).SetSelectionToDefenses();
		((MagicOrbSelector)TheMagicOrbSelector.GetComponent(typeof(MagicOrbSelector))).DestroySelectedOrbsPreview(); //Destroy the ghost orb
		((DefensesSelector)TheDefenseSelector.GetComponent(typeof(DefensesSelector))).DestroySelectedDefensesPreview(); //Destroy the ghost orb
		((ElementalTraysGUI)TheGUICamera.GetComponent(typeof(ElementalTraysGUI))).SetStartValues(); //Set the tray icons
		((DefenseTraysGUI)TheGUICamera.GetComponent(typeof(DefenseTraysGUI))).SetDefenseStart(); //Set the cannon icons
		_theManager.SetStartElements(); //Set the orbs
		_isActivated = false;
	}
	
	//Check levels to unlock
	public virtual void CheckLevelsToUnlock()
	{
		int theLevelLoaded = GUIControl.levelToLoad;
		int highestLevelLoaded = GUIControl.highestLevelLoaded;
		_doBannerEvent = false;
		//Just here when there is a new highest level
		if(theLevelLoaded != highestLevelLoaded) return;
		//Find the banner
		for(int i = 0; i < BannerLevelsToUnlock.Length; i++)
		{
			//Found it
			if(BannerLevelsToUnlock[i] == theLevelLoaded)
			{
				_doBannerEvent = true;
				GameObject theNewBanner = (GameObject)Instantiate(BannerObjects[i], transform.position, transform.rotation);
				((GeneralBannerControl)theNewBanner.GetComponent(typeof(GeneralBannerControl))).SetConnection(this.gameObject);
				break;
			}
		}
	}

	//Create the pointers to make the people understand
	public virtual void CreatePointers()
	{
		//Create both selectors
		Vector3 finalPosition;
		finalPosition = new Vector3((float)0, (float)4.5, (float)(-3));
		_pointer1 = (GameObject)Instantiate(SelectorPointer, finalPosition, SelectorPointer.transform.rotation);
		
		finalPosition = new Vector3((float)(4.5), (float)0, (float)(-3));
		_pointer2 = (GameObject)Instantiate(SelectorPointer, finalPosition, SelectorPointer.transform.rotation);
		
		finalPosition = new Vector3((float)0, (float)(-4.5), (float)(-3));
		_pointer3 = (GameObject)Instantiate(SelectorPointer, finalPosition, SelectorPointer.transform.rotation);

		GameObject theElemental = null;
		GameObject theDefense = null;

		theElemental = ElementalPointer;
		theDefense = DefensesPointer;

		//Create both buttons
		_pointer4 = (GameObject)Instantiate(theElemental, MagicOrbButton.transform.position, theElemental.transform.rotation);
		_pointer4.transform.position = new Vector3(_pointer4.transform.position.x, _pointer4.transform.position.y, -3f);
		_pointer5 = (GameObject)Instantiate(theDefense, DefenseButton.transform.position, theDefense.transform.rotation);
		_pointer5.transform.position = new Vector3(_pointer5.transform.position.x, _pointer5.transform.position.y, -3f);

		//adjust them
		_pointer4.transform.position = new Vector3(_pointer4.transform.position.x + 0.5f, _pointer4.transform.position.y + 0.5f, _pointer4.transform.position.z);
		_pointer5.transform.position = new Vector3(_pointer5.transform.position.x - 0.65f, _pointer5.transform.position.y + 0.65f, _pointer5.transform.position.z);
	}

	//Destroy the pointers
	public virtual void DestroyPointers()
	{
		//Both selector pointers
		if(_pointer1 != null) Destroy(_pointer1);
		if(_pointer2 != null) Destroy(_pointer2);
		if(_pointer3 != null) Destroy(_pointer3);
		
		//Both button pointers
		if(_pointer4 != null) Destroy(_pointer4);
		if(_pointer5 != null) Destroy(_pointer5);
	}

	//The awake state
	public virtual void Awake()
	{
		//Check levels to unlock here
		CheckLevelsToUnlock();
		SetStartValues(); //set the values - primary
		_theManager = (levelManager)TheGameControl.GetComponent(typeof(levelManager)); //Get the manager 
		_theControl = (orbsControl)TheGameControl.GetComponent(typeof(orbsControl)); //Get the orbs
		_theControl.setMainValues(); //Set the main values
		//The orb selector values
		((MagicOrbSelector)TheMagicOrbSelector.GetComponent(typeof(MagicOrbSelector))).SetStartValues(); //Set values
		((DefensesSelector)TheDefenseSelector.GetComponent(typeof(DefensesSelector))).SetStartValues(); //Set values

		//For tutorial levels here
		if(GUIControl.highestLevelLoaded == 11 && GUIControl.levelToLoad == 11 && !GUIControl.SpearOrbFound)
		{
			_theManager.DeactivateEverything();
			GUIControl.currentState = 0;
			_isActivated = false;
			TheOrb1 = 0; //Add the arrow orb ever
			TheOrb2 = 1; //Add the magic orb
			TheOrb3 = 2; //Add the spear orb
			TheOrb4 = -1;
			//Deactivate the buttons if they are active
			if(StartButton.activeInHierarchy) StartButton.SetActive(false);
			if(MagicOrbButton.activeInHierarchy) MagicOrbButton.SetActive(false);
			if(DefenseButton.activeInHierarchy) DefenseButton.SetActive(false);
			((MagicOrbSelector)TheMagicOrbSelector.GetComponent(typeof(MagicOrbSelector))).DestroySelectedOrbsPreview(); //Destroy the ghost orb
			((DefensesSelector)TheDefenseSelector.GetComponent(typeof(DefensesSelector))).DestroySelectedDefensesPreview(); //Destroy the ghost orb
			((ElementalTraysGUI)TheGUICamera.GetComponent(typeof(ElementalTraysGUI))).SetStartValues(); //Set the tray icons
			((DefenseTraysGUI)TheGUICamera.GetComponent(typeof(DefenseTraysGUI))).SetDefenseStart(); //For defense traysa as well
			_theManager.SetStartElements();
		}
		else if(GUIControl.highestLevelLoaded == 12 && GUIControl.levelToLoad == 12 && !GUIControl.LightningSpellFound)
		{
			_theManager.DeactivateEverything();
			GUIControl.currentState = 0;
			_isActivated = false;
			TheOrb1 = 0; //Add the arrow orb ever
			TheOrb2 = 1; //Add the magic orb
			TheOrb3 = 2; //Add the spear orb
			TheOrb4 = -1;
			//Deactivate the buttons if they are active
			if(StartButton.activeInHierarchy) StartButton.SetActive(false);
			if(MagicOrbButton.activeInHierarchy) MagicOrbButton.SetActive(false);
			if(DefenseButton.activeInHierarchy) DefenseButton.SetActive(false);
			((MagicOrbSelector)TheMagicOrbSelector.GetComponent(typeof(MagicOrbSelector))).DestroySelectedOrbsPreview(); //Destroy the ghost orb
			((DefensesSelector)TheDefenseSelector.GetComponent(typeof(DefensesSelector))).DestroySelectedDefensesPreview(); //Destroy the ghost orb
			((ElementalTraysGUI)TheGUICamera.GetComponent(typeof(ElementalTraysGUI))).SetStartValues(); //Set the tray icons
			((DefenseTraysGUI)TheGUICamera.GetComponent(typeof(DefenseTraysGUI))).SetDefenseStart(); //For defense traysa as well
			_theManager.SetStartElements();
		}
		//For normal behaviour
		//Then check if we have more than 3 orbs to be able to configure the game
		else if(CountOrbs() > 3 || ((MagicOrbSelector)TheMagicOrbSelector.GetComponent(typeof(MagicOrbSelector))).CountOrbs() > 3 || ((DefensesSelector)TheDefenseSelector.GetComponent(typeof(DefensesSelector))).CountOrbs() > 3)
		{
			//Check first if we need to set all the orb as last used
			if(AmbientSound != null) AmbientSound.audio.Play(); //Make the ambient music
			if(CountOrbs() <= 3) SetAvailableAsLastUsed();
			//Create the pointers
			CreatePointers();
			//Create the chest
			CreateChest();
			//Create the curtain
			CreateCurtain();
			_theManager.DeactivateEverything(); //And this is the orb selector
			GUIControl.currentState = 0; //And the state
			_isActivated = true;
			((MagicOrbSelector)TheMagicOrbSelector.GetComponent(typeof(MagicOrbSelector))).ShowSelectedOrbs(); //Show the selected orbs so we gon be able to select them
			((DefensesSelector)TheDefenseSelector.GetComponent(typeof(DefensesSelector))).ShowSelectedDefenses(); //Show the selected defenses so we gon be able to select them
			//Asign the chest audios
			((MagicOrbSelector)TheMagicOrbSelector.GetComponent(typeof(MagicOrbSelector))).SetAudios(ChestOpen, ChestClose);
			((DefensesSelector)TheDefenseSelector.GetComponent(typeof(DefensesSelector))).SetAudios(ChestOpen, ChestClose);
			((castleControl)TheCastle.GetComponent(typeof(castleControl))).ChangeFirstSound(-1); //Change the sound
			if(((GUIButtons)TheGUICamera.GetComponent(typeof(GUIButtons))).PauseButton.gameObject.activeInHierarchy) ((GUIButtons)TheGUICamera.GetComponent(typeof(GUIButtons))).PauseButton.gameObject.SetActive(false);
			//We need to check here if we should show the buttons or not 
			//(if we have more than it in one of the selectors then we are able to make them appear, if we not, then the buttons will lock themselfs)
			if(((MagicOrbSelector)TheMagicOrbSelector.GetComponent(typeof(MagicOrbSelector))).CountOrbs() > 3)
			{
				_canOpenElementals = true;
				((DefensesSelector)TheDefenseSelector.GetComponent(typeof(DefensesSelector))).CanOpenElementals(true);
			}
			else
			{
				//Just key the elementals closed
				_canOpenElementals = false;
				((DefensesSelector)TheDefenseSelector.GetComponent(typeof(DefensesSelector))).CanOpenElementals(false);
			}
			if(((DefensesSelector)TheDefenseSelector.GetComponent(typeof(DefensesSelector))).CountOrbs() > 3)
			{
				_canOpenDefenses = true;
				((MagicOrbSelector)TheMagicOrbSelector.GetComponent(typeof(MagicOrbSelector))).CanOpenDefenses(true);
			}
			else
			{
				//Just key the defenses closed
				_canOpenDefenses = false;
				((MagicOrbSelector)TheMagicOrbSelector.GetComponent(typeof(MagicOrbSelector))).CanOpenDefenses(false);
			}
		}
		else
		{
			_theManager.DeactivateEverything(); //And this is the orb selector
			GUIControl.currentState = 0; //And the state
			_isActivated = false;
			SetAvailableAsLastUsed();
			_startGameInASec = true;
		}
	}

	//The update
	public virtual void Update()
	{
		if(_reduceChest)
		{
			HideTheCurtain();
			if(!TheCastle.activeInHierarchy) TheCastle.SetActive(true);
			float velocity = Time.deltaTime * 4;
			Vector3 originScale = ChestContainer.transform.localScale;
			Vector3 endScale = new Vector3(0.01f, 0.01f, 0.01f);
			Vector3 travelLength = new Vector3(0,0,-20);
			ChestContainer.transform.localScale = Vector3.MoveTowards(originScale, endScale, velocity);
			ChestContainer.transform.position = Vector3.MoveTowards(ChestContainer.transform.position, travelLength, Time.deltaTime * 50);
			if(ChestContainer.transform.localScale == endScale)
			{
				_reduceChest = false;
				ChestContainer.transform.localScale = new Vector3(1,1,1);
				ChestContainer.transform.position = new Vector3(0,0,-41.2f);
				HideTheChest();
			}
		}
		else if(_isActivated) //if this component is activated
		{
			if(!_doBannerEvent)
			{
				//Check all orbs are null
				//if we are inside the orb selector
				if(_activeOrbsList[0] == null)
				{
					HideTheChest();
					//Create the orbs if needed
					CreateTheOrbs();
					//Order the created orbs
					OrderTheOrbs();
				}
				//Manage the clicks in the iterface
				ManageClicks();
			}
		}
		//Start game in one second
		else if(_startGameInASec)
		{
			if(AmbientSound != null)
			{
				if(AmbientSound.audio.isPlaying) AmbientSound.audio.Stop(); //Stop the ambient music
			}
			DestroyPointers();
			if(!_doBannerEvent)
			{
				_startGameTimer += Time.deltaTime;
				if(_startGameTimer > 0.01f)
				{
					_startGameInASec = false;
					//We deactivate everything and activate the game
					MakeAutoStart();
				}
			}
		}
	}
}
