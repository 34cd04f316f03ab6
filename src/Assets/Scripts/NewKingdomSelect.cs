using UnityEngine;

// This scripts is used to select the level kingdom used during the game.
// The script is built on two 2D cameras that overlap and create an illusion of getting closer to an object.

[System.Serializable]
public class NewKingdomSelect : MonoBehaviour
{
	/// <summary>
	/// CheckLevels indexes up to 4 and SetConstants reads element 0, so the array needs at least
	/// five entries.
	/// </summary>
	public GameObject[] KingdomsList = new GameObject[5]; 			// a list that holds every kingdom that is availible for the player to select
	
	public float Separation;					// the distance between every kingdom
	public float TimeToAutoSelect;				// the time that it will take for the element to automaticaly select the current kingdom
	public float Speed;							// the speed that the kigdom have when beingz either sliding or selecting
	public float KingdomsHeight;				// the vertical height of the kingdoms that are being showed
	
	private int _maxActive; 					// how many kingdoms are avaliable
	
	private bool _isDragging; 					// tells if the player is dragging a kingdom
	private bool _isAutoSelected; 				// tells if the kingdom was autoselected by the timer or not
	private float _focusedTimer; 				// this variable counts the amount of seconds spent without receiving lateral inputs
	
	private int _selectedIndex; 				// the index that is currently selected
	private float _clickTimer; 					// a timer taht is used to record a single click or a drag
	private bool _isClicked; 					// tells if the object was clicked or not
	
	private bool _isCorrectArea; 				// tells if the click input is being drared from the correct area
	private bool _isLocked;						// tells if the kingdom selection screen is locked for new kingdoms or not, used if the player still hasn't won the last game
	private Vector3 _mousePosition;				// gets the mouse position in a Vector3 tu use in the functions that ara dealing with dragging the selection screen
	private Vector3 _lastMousePosition;			// keeps in memory the last mouse position in memory, in a Vector3. Used in multiple functions that are dealing with dragging the kingdom selection screen

	private int _closestToCenter;				// keeps track of what array is the closest to the center
	private Vector3 _lastPositionOfKingdom;		// keeps track of the last position of the kingdoms, used when dragging the kingdom selection screen to get a smooth transition from last drag to the new drag

	// CONSTANTS USED IN MULTIPLE FUNCTIONS
	
	private int _maxValue;						// contains the maximum value of the array, and is used to check a given kingdom
	/// <summary>
	/// 70% of the first kingdom's collider width. It serves both as the base spacing and as the
	/// radius used for scaling in ManageSize.
	/// </summary>
	private float _averageSize;					// an average of the size of the kingdom
	private Vector3 _centerPoint;				// a Vector point that is used as a constant to check if the kingdom is center screen or not
	private int _screenWidth;					// records the screen width
	private int _screenHeight;					// records the screen height
	private float _sceneWidth;					// records the total width of the scene
	
	//------------------------------------------------------------------------------------------
	// The following functions are used to make other script get variables from this one

	public virtual bool GetIfSelected()
	{
		// This reports the auto-select flag, not a separate choice. It becomes false again on the
		// next valid press.
		return _isAutoSelected;
	}
	
	//-----------------------------------------

	public virtual int GetSelectedKingdom()
	{
		return _selectedIndex;
	}
	
	//-----------------------------------------

	public virtual void SetLockedState(bool newState)
	{
		_isLocked = newState;
	}
	
	//------------------------------------------------------------------------------------------
	// This function set constants that will be used in multiple functions

	public virtual void SetConstants()
	{
		// get the list of kingdoms
		_maxValue = KingdomsList.Length;
		
		// gets the average size of the kingdom (just the width)
		_averageSize = KingdomsList[0].collider.bounds.size.x * 0.7f;

		// sets a center point to be used in camparissons for distance
		_centerPoint = new Vector3 (0f, KingdomsHeight, 0f);
		
		// save the screen dimensions
		_screenWidth = Screen.width;
		_screenHeight = Screen.height;
		
		// calculate how wide is the screen, in scene measures
		Vector3 cornerStart = Camera.main.ScreenToWorldPoint(new Vector3 (0f, 0f, 0f));
		// Both corners lie on the bottom screen edge, so only the x difference matters. The value
		// is captured once, when SetConstants runs.
		Vector3 cornerEnd = Camera.main.ScreenToWorldPoint(new Vector3 ((float) _screenWidth, 0f, 0f));
		_sceneWidth = cornerEnd.x - cornerStart.x;
	}

	//------------------------------------------------------------------------------------------
	// This function is called to check how many levels were unlocked and display their kingdoms

	public virtual void CheckLevels()
	{
		// this variable holds the number of levels that were completed (used to show all avaiable kingdoms)
		int getLevel = GUIControl.lastLevelPlayed;
		
		// Kingdom 0 is always shown, whatever the level.
		if (!KingdomsList[0].activeInHierarchy)
			KingdomsList[0].SetActive(true);
		
		// minimum values for the selection screen
		_maxActive = 0;
		_selectedIndex = 0;
		
		// iterate throughout levels to within the range beloging to each kingdom (10 levels = 1 kingdom)
		if (getLevel > 10)
		{
			if (!KingdomsList[1].activeInHierarchy)
				KingdomsList[1].SetActive(true);
			
			// Each band of ten levels unlocks one more kingdom. Level 11 shows two kingdoms and
			// selects index 1, and levels of 10 or less show only kingdom 0.
			_maxActive = 1;
			_selectedIndex = 1;
		}
		if (getLevel > 20)
		{
			if (!KingdomsList[2].activeInHierarchy)
				KingdomsList[2].SetActive(true);
			
			_maxActive = 2;
			_selectedIndex = 2;
		}
		if (getLevel > 30)
		{
			if (!KingdomsList[3].activeInHierarchy)
				KingdomsList[3].SetActive(true);
			
			_maxActive = 3;
			_selectedIndex = 3;
		}
		if (getLevel > 40)
		{
			if (!KingdomsList[4].activeInHierarchy)
				KingdomsList[4].SetActive(true);
			
			_maxActive = 4;
			_selectedIndex = 4;
		}
		
		// At 51 all five kingdoms stay shown, but the selection returns to the first one.
		if (getLevel == 51)
			_selectedIndex = 0;
	}
	
	//------------------------------------------------------------------------------------------
	// This function takes every kingdom and place then in their own position, alost a straight line

	public virtual void OrderKingdoms()
	{
		// calculate the distance between kingdoms
		float kingdomSpacing = _averageSize + Separation;
		
		// iterate and place each kingdom in their corresponding position
		for (int i = 0; i < _maxValue; i++)
		{
			// restore original z position
			KingdomsList[i].transform.position = new Vector3 (0f, KingdomsHeight, 1f);

			// calculate next distance
			float dist = i * kingdomSpacing;
			// Kingdom i sits at x = i * (_averageSize + Separation). With _averageSize 1.4 and
			// Separation 0.6 that gives 0, 2, 4, and so on.
			Vector3 newPos = KingdomsList[i].transform.position;
			newPos.x = dist;
			KingdomsList[i].transform.position = newPos;
		}
	}
	
	//------------------------------------------------------------------------------------------
	// This function is used to change the sizes of each kingdom, aiming to highlight the one that is currently chosen

	public virtual void ChangeSizes()
	{
		// define default sizes
		float smallSize = 0.5f;
		// These match the two extremes ManageSize produces, so the first frame does not jump in
		// size.
		float bigSize = 1.0f;
		
		// iterate throughout all kingdoms
		for (int i = 0; i < _maxValue; i++)
		{
			// check if the actual kingdom is the one that is selected as the current
			if (i == _selectedIndex)
				KingdomsList[i].transform.localScale = new Vector3 (bigSize, bigSize, 1f);
			else
				KingdomsList[i].transform.localScale = new Vector3 (smallSize, smallSize, 1f);
		}
	}
	
	//------------------------------------------------------------------------------------------
	// This function manages if the player has clicked on the kingdom

	public virtual void ManageClicks()
	{
		// check if the player has started a click
		if (Input.GetMouseButtonDown(0))
		{
			// get dimensions of the selectable area
			float minTopValue = _screenHeight * 0.3f;
			float maxTopValue = _screenHeight * 0.6f;
			
			// calculate min and max sides the the screen, so the kingdom doesn't get trigered by them (these graphical element are inside the selectable area)
			float minSideValue = _screenWidth * 0.15f;
			// The side bounds are 15% and 75% of the width, e.g. 150 to 750 px on a 1000 px
			// screen. Only the locked branch checks them.
			float maxSideValue = _screenWidth * 0.75f;

			// check if the selection screen is locked or not
			if (!_isLocked)
			{
				// check if the click is below given Y position (since the lower part of the screen displays info, and hence, it is not [cossible to interact with the kingdoms)
				if (Input.mousePosition.y > minTopValue)
				{
					// storing the last position and allowing the dragging action
					_isAutoSelected = false;
					((NewLevelSelect) GetComponent(typeof(NewLevelSelect))).SetOpenState(_isAutoSelected);
					// A new press restarts the auto-select countdown and closes the NewLevelSelect
					// table.
					_focusedTimer = 0f;
					_isCorrectArea = true;
					
					// store the last values to know the velocity
					_lastMousePosition = Input.mousePosition;
					// Kingdom 0's position is the anchor FollowMouse uses to lay out the whole row
					// while the button is held.
					_lastPositionOfKingdom = KingdomsList[0].transform.position;

				}
				else
					_isCorrectArea = false;
			}
			else
			{
				// check if the click is below given Y position (since the lower part of the screen displays info, and hence, it is not [cossible to interact with the kingdoms)
				if (Input.mousePosition.y > minTopValue)
				{
					// check if the click is not on the sides, since those can be used to trigger the GUI
					if (Input.mousePosition.x >= minSideValue &&  Input.mousePosition.x <= maxSideValue)
					{
						// storing the last position and allowing the dragging action
						_isAutoSelected = false;
						((NewLevelSelect) GetComponent(typeof(NewLevelSelect))).SetOpenState(_isAutoSelected);
						_focusedTimer = 0f;
						_isCorrectArea = true;
						
						// set the table so the player can see it
						SetLockedState (false);
						
						// store the last values to know the velocity
						_lastMousePosition = Input.mousePosition;
						_lastPositionOfKingdom = KingdomsList[0].transform.position;
					}
					else
						_isCorrectArea = false;
					
				}
				else
					_isCorrectArea = false;
			}
		}
		
		// check if the player is dragging the screen
		if (Input.GetMouseButton(0) && _isCorrectArea)
		{
			_clickTimer += Time.deltaTime;
			// This stays true from the first held frame until release, even for a tap. While it
			// holds, Update skips ManageFocus and CheckIfFocused and calls FollowMouse instead.
			_isDragging = true;
		}
		
		// check if the player has released the button and if he is outside the Y boundaries
		if (Input.GetMouseButtonUp(0) && _isCorrectArea)
		{
			// check if the player wants to change index or if he only wanted to span the screen
			if (_clickTimer < 0.1f)
				_isClicked = true;

			// Clearing the timer on release means every press is timed from zero. Only a press
			// shorter than 0.1 s counts as a tap.
			_clickTimer = 0f;
			_isDragging = false;
			
			// get the kinghdom that is closest to the middle
			GetFocusKingdom();
		}
	}

	//------------------------------------------------------------------------------------------
	// This function checks what element of the list is the kingdom that is currently focused

	public virtual void GetFocusKingdom()
	{
		// set an abritrary minimum value
		float minDistance = 1000f;
		float newDistance = 0f;
		int closestIndex = 0;
		
		// get the highest level number
		int _levelNumber = GUIControl.highestLevelLoaded;

		// set the maximum number of levels unlocked
		int totalLevels = 0;
		// The count comes from highestLevelLoaded, not from the lastLevelPlayed used in
		// CheckLevels. Values above 51 leave totalLevels at 0, so the loop is skipped and index 0
		// is selected.
		if (_levelNumber <= 10)
			totalLevels = 1;
		else if (_levelNumber <= 20)
			totalLevels = 2;
		else if (_levelNumber <= 30)
			totalLevels = 3;
		else if (_levelNumber <= 40)
			totalLevels = 4;
		else if (_levelNumber <= 51)
			totalLevels = 5;
		
		for (int i = 0; i < totalLevels; i++)
		{
			// get the distance between the kingdom and the center screen point
			newDistance = Vector3.Distance(KingdomsList[i].transform.position, _centerPoint);
			
			// Using <= lets a later kingdom win a tie. A kingdom farther than 1000 units can never
			// be chosen.
			if (newDistance <= minDistance)
			{
				minDistance = newDistance;
				closestIndex = i;
			}
		}
		
		// set the new index as the selected one
		_selectedIndex = closestIndex;
	}
	
	//------------------------------------------------------------------------------------------
	// This function does the movement to place the focused kingdom on the center screen

	public virtual void ManageFocus()
	{
		// calculate the distance apart
		float relativeDistance = Vector3.Distance(KingdomsList[_selectedIndex].transform.position, _centerPoint);
		Vector3 resultPoint;
		Vector3 newPoint;
		float resultValue;

		// check if the kingdom is not perfectly in the center
		if (relativeDistance != 0)
		{
			// get the vector that the element needs to go to be centralized
			resultPoint = Vector3.MoveTowards(KingdomsList[_selectedIndex].transform.position, _centerPoint, Time.deltaTime * Speed * relativeDistance);

			// calculate the distance that the kingdom was moved
			resultValue = resultPoint.x - KingdomsList[_selectedIndex].transform.position.x;

			// iterate throughout all kingdoms to set the position
			for (int i = 0; i < _maxValue; i++)
			{
				// calculate the new position
				float newPos = KingdomsList[i].transform.position.x + resultValue;
				Vector3 auxVec = KingdomsList[i].transform.position;
				auxVec.x = newPos;
				KingdomsList[i].transform.position = auxVec;

				// if this is the focused kingdom, then bring it to the center height
				if (i == _selectedIndex)
				{
					// calculate how much to move vertically
					newPoint = KingdomsList[i].transform.position;
					// The focused kingdom goes to z 0, in front of the others at z 1, and to
					// KingdomsHeight. The rest rise 2 units above it. Since _centerPoint has z 0,
					// the z gap still counts in relativeDistance until it closes.
					newPoint.z = 0f;
					newPoint.y = KingdomsHeight;
					KingdomsList[i].transform.position = Vector3.MoveTowards(KingdomsList[i].transform.position, newPoint, Time.deltaTime * Speed);


				}
				else
				{
					newPoint = KingdomsList[i].transform.position;
					newPoint.z = 1f;
					newPoint.y = KingdomsHeight + 2;
					KingdomsList[i].transform.position = Vector3.MoveTowards(KingdomsList[i].transform.position, newPoint, Time.deltaTime * Speed);
				}
			}
		}
	}
	
	//------------------------------------------------------------------------------------------
	// This function checks if the kingdom selection screen is focused long enough to auto-select the kingdom and show the table behind

	public virtual void CheckIfFocused()
	{
		// update the timer
		_focusedTimer += Time.deltaTime;
		
		// check if enough time has passed and if the screen might be focused
		if (_focusedTimer > TimeToAutoSelect)
		{
			// Once the timer passes TimeToAutoSelect, this flag and SetOpenState(true) repeat
			// every frame until the next valid press resets the timer.
			_isAutoSelected = true;
			((NewLevelSelect) GetComponent(typeof(NewLevelSelect))).SetOpenState(_isAutoSelected);
		}
	}
	
	//------------------------------------------------------------------------------------------
	// This function is used to move the things that the player is dragging the screen

	public virtual void ManageDrag()
	{
		// store mouse position to calculate things
		_mousePosition = Input.mousePosition;

		// calculate the distance apart
		float distanceApart = Vector3.Distance(_mousePosition, _lastMousePosition);

		// calculate how much it was moved
		float xValue = _mousePosition.x - _lastMousePosition.x;
		// The move is xValue * (distanceApart / _screenWidth) * Speed, so it grows with the square
		// of the drag. A 100 px horizontal drag on a 1000 px screen moves the row 10 * Speed.
		float screenValue = distanceApart / _screenWidth;
		
		// set arbitrary values to calculate new things
		float minDistance = 1000f;
		float newDistance;
		
		// check if the distance is non-zero
		if (distanceApart > 0f)
		{
			// this loop repositionates the kingdom and their placements
			for (int i = 0; i < _maxValue; i++)
			{
				// set its new position
				float newPos = KingdomsList[i].transform.position.x + xValue * screenValue * Speed;
				Vector3 auxVec = KingdomsList[i].transform.position;
				auxVec.x = newPos;
				KingdomsList[i].transform.position = auxVec;
				
				// record the distances to check who is the closest kingdom to the center screen
				newDistance = Vector3.Distance(KingdomsList[i].transform.position, _centerPoint);
				
				// check if this new distance is smaller than the others
				if (newDistance <= minDistance)
				{
					// set a new minimum value
					minDistance = newDistance;
					
					// record the index that is closest to the center
					_closestToCenter = i;
				}
			}
		}
		
		// store new position
		_lastMousePosition = _mousePosition;
	}
	
	//------------------------------------------------------------------------------------------
	// This function is used to make the kingdoms follow the mouse instead of being dragged as on the "ManageDrag" function

	public virtual void FollowMouse()
	{
		// get mouse position
		Vector3 mousePos = Input.mousePosition;
		
		// get percentage of positions
		float tempMouseX = mousePos.x / _screenWidth;
		float tempLastMouseX = _lastMousePosition.x / _screenWidth;
		
		// convert percenteges to scene size
		float scenePos = tempMouseX * _sceneWidth - (_sceneWidth / 2f);
		// Maps a screen x to a scene x centered on zero. With _sceneWidth 20 and a 1000 px screen,
		// x 750 gives 0.75 * 20 - 10 = 5.
		float lastScenePos = tempLastMouseX * _sceneWidth - (_sceneWidth / 2f);
		
		// calculate change in distance
		float scenePosDif = scenePos - lastScenePos;
		
		// record the distances to check who is the closest kingdom to the center screen
		float minDistance = 1000f;
		float newDistance;
		
		// iterate to get every kingdom position
		for (int i = 0; i < _maxValue; i++)
		{
			// calculate new position
			float temp = _lastPositionOfKingdom.x + (i * (_averageSize + Separation) + (scenePosDif * 1.5f));
			
			// Each frame rebuilds every x from kingdom 0's position at press time plus fixed
			// spacing, and _lastMousePosition is not updated here, so scenePosDif is the total
			// pointer travel since the press. The 1.5 factor moves the row 1.5 scene units per
			// unit of pointer travel.
			Vector3 auxVec= KingdomsList[i].transform.position;
			auxVec.x = temp;
			KingdomsList[i].transform.position = auxVec;

			// record the distances to check who is the closest kingdom to the center screen
			newDistance = Vector3.Distance(KingdomsList[i].transform.position, _centerPoint);
			
			// check if this new distance is smaller than the others
			if (newDistance <= minDistance)
			{
				// set a new minimum value
				minDistance = newDistance;
				
				// record the index that is closest to the center
				_closestToCenter = i;
			}
			
		}
	}
	
	//------------------------------------------------------------------------------------------
	// This function control the size of the kingdon, according to their distance from the center screen

	public virtual void ManageSize()
	{
		// this variables does the calculation for each individual kingdom
		float distanceFromCenter = 0f;
		// Scale is 1 - d / (2 * _averageSize) inside the radius. It falls from 1 at the center to
		// 0.5 at the edge, which meets the 0.5 used outside. With _averageSize 2 and d 1 the scale
		// is 0.75. This runs every frame and overrides ChangeSizes.
		float percentageSize = 0f;
		float newSize = 0f;
		
		// iterate throughout each kingdom to place it in a new position
		for (int i = 0; i < _maxValue; i++)
		{
			// get the distance between the kingdom and the center screen point
			distanceFromCenter = Vector3.Distance(KingdomsList[i].transform.position, _centerPoint);

			// check if the distance is passed the limit
			if (distanceFromCenter < _averageSize)
			{
				// calculate the scale percentage
				percentageSize = distanceFromCenter / _averageSize / 2f;
				
				// set the new size
				newSize = 1f - percentageSize;
			}
			else
				newSize = 0.5f;
			
			// change the size accordingly
			KingdomsList[i].transform.localScale = new Vector3 (newSize, newSize, 1f);
		}
	}
	
	//------------------------------------------------------------------------------------------
	// This function checks if the player has clicked on a given kingdom, and in a function called, he told which side of the kingdom

	public virtual void CheckIfClicked()
	{
		if (_isClicked)
		{
			// get the position of the input
			Vector3 checkTouchPos = Input.mousePosition;
			
			// get the middle of the screen
			float middleScreen = _screenWidth / 2;
			
			// A tap in the right quarter (x > 0.75 of the width) steps forward and one in the left
			// quarter (x < 0.25) steps back. Taps in the middle half change nothing. middleScreen
			// comes from integer division, so an odd width rounds down.
			if (checkTouchPos.x > middleScreen + middleScreen/2)
				_selectedIndex = GetCloseIndex(true);
			else if (checkTouchPos.x < middleScreen - middleScreen/2)
				_selectedIndex = GetCloseIndex(false);
			
			// Clearing the flag makes each tap move the selection by exactly one step.
			_isClicked = false;
		}
	}
	
	//------------------------------------------------------------------------------------------
	// To get the sides element to the focused kingdom, this function is called, and the main differences between the two sides is an increase or decrease in the index

	public virtual int GetCloseIndex(bool isRight)
	{
		// this variable is used to store the new value of the index to use to center the element
		int auxValue = 0;
		
		// get the highest level number
		int _levelNumber = GUIControl.highestLevelLoaded;
		
		// set the maximum number of levels unlocked
		int totalLevels = 0;
		// Same width-of-ten bands as GetFocusKingdom. Stepping past either end wraps around the
		// unlocked kingdoms.
		if (_levelNumber <= 10)
			totalLevels = 1;
		else if (_levelNumber <= 20)
			totalLevels = 2;
		else if (_levelNumber <= 30)
			totalLevels = 3;
		else if (_levelNumber <= 40)
			totalLevels = 4;
		else if (_levelNumber <= 51)
			totalLevels = 5;
		
		// increase or decrease the value
		if (isRight)
		{
			// increase the new value
			auxValue = _selectedIndex + 1;
			
			// check if the position is no longer valid
			if (auxValue >= totalLevels)
				auxValue = 0;
		}
		else
		{
			// decrease the new value
			auxValue = _selectedIndex - 1;
			
			// check if the position is no longer valid
			if (auxValue < 0)
				auxValue = totalLevels-1;
		}

		// return the new index
		return auxValue;
	}
	
	//------------------------------------------------------------------------------------------
	//------------------------------------------------------------------------------------------
	// GENERAL FUNCTIONS --
	//------------------------------------------------------------------------------------------
	//------------------------------------------------------------------------------------------

	// Use this for initialization
	public virtual void Start ()
	{
		// gets constant values
		SetConstants();
		
		// this function checks how many kingdoms are unlocked
		CheckLevels();
		
		// updates the order of the kingdom (so they appear in the same straight line
		OrderKingdoms();
		
		// update the size of the kingdoms displayed on screen
		ChangeSizes();
	}

	//------------------------------------------------------------------------------------------
	// Update is called once per frame

	public virtual void Update ()
	{
		// manages clicks
		ManageClicks();

		// check if the player is not dragging the screen
		if (!_isDragging)
		{
			// this function focuses the screen on the kingdom that is currently selected as the kingdom to be played
			ManageFocus();
			
			// check if the game should be locked or not
			CheckIfFocused();
		}
		else
			// make the kingdom follow the mouse
			FollowMouse();

		// manage the size of the objects
		ManageSize();

		// check if an object has been clicked
		CheckIfClicked();
	}
}
