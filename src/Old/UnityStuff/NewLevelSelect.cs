/*
 * Drives a vertical level list for the selected kingdom in a Unity scene. Start builds twelve text
 * rows, each paired with a background container. Each Update then slides the rows open or closed,
 * handles mouse presses, and either moves the rows with the pointer or eases the focused row to a
 * fixed height. Clicking the first row expands the list around _selectedIndex; a release snaps to
 * the nearest reachable row, and a short click picks a row. The paired arrays, _selectedIndex and
 * the flags _isOpen, _areLevelsExtended, _isDragging and _isClicked are shared by all these steps,
 * so the order of calls in Update matters.
 */
using UnityEngine;

[System.Serializable]
public class NewLevelSelect : MonoBehaviour {
	
	/// <summary>
	/// Its NewKingdomSelect component supplies the selected kingdom index and whether one is
	/// selected, and gets locked when the list expands.
	/// </summary>
	public GameObject TheKingdomSelector;
	/// <summary>
	/// Indexed by the selected kingdom; each entry's NewLevelNames component supplies the row
	/// count, the first level number and the row names.
	/// </summary>
	public GameObject[] LevelsContainers = new GameObject[5];

    /// <summary>
    /// Used directly as row 0 and cloned for rows 1 to 11.
    /// </summary>
    public GameObject TextObject;
	/// <summary>
	/// Top variant A; CreateTextsList randomly keeps this or TextContainer2 for row 0 and
	/// deactivates the other.
	/// </summary>
	public GameObject TextContainer;
	/// <summary>
	/// Center variant A; cloned for even rows 2 to 8, alternating with TextContainerCenter2 on odd
	/// rows, then deactivated itself.
	/// </summary>
	public GameObject TextContainerCenter;
	/// <summary>
	/// Bottom variant A; one of the two bottom variants is used as row 9 and cloned for rows 10 and
	/// 11.
	/// </summary>
	public GameObject TextContainerBottom;
	
	public GameObject TextContainer2;
	public GameObject TextContainerCenter2;
	public GameObject TextContainerBottom2;

    /// <summary>
    /// Its NewLevelSelector component is told whenever the list becomes expanded or collapsed.
    /// </summary>
    public GameObject DaggerSelector;
	/// <summary>
	/// Hint object shown after the list has stayed closed with no press for over a second.
	/// </summary>
	public GameObject UpPointers;
    
    /// <summary>
    /// World-space vertical spacing between consecutive rows.
    /// </summary>
    public float TextDistance;
	/// <summary>
	/// Y of row 0 when collapsed; row i sits TextDistance * i below it.
	/// </summary>
	public float StartPositionY;
    /// <summary>
    /// Y that row 0 slides to once a kingdom is selected but before expansion.
    /// </summary>
    public float EndPositionY;
    /// <summary>
    /// Focus height: the selected row is moved here, and ManageRotation measures depth from it.
    /// </summary>
    public float SelectablePositionY;

    /// <summary>
    /// Multiplies every MoveTowards step; steps also scale with remaining distance, so motion slows
    /// as targets near.
    /// </summary>
    public float Speed;

    /// <summary>
    /// True while a kingdom is selected, so the rows should be slid open.
    /// </summary>
    private bool _canOpen;
    /// <summary>
    /// True only after row 0's container was clicked and the list expanded around a focus row.
    /// </summary>
    private bool _isOpen;
    private float _openTimer;
    private int _selectedKingdom;

    /// <summary>
    /// Number of visible rows for the current kingdom; rows at or beyond it are hidden.
    /// </summary>
    private int _currentMaxValue;
    /// <summary>
    /// Level number shown on row 0; rows 1 to 9 count up from it.
    /// </summary>
    private int _startIndex;

    /// <summary>
    /// Parallel arrays: index i of each holds one row's text and its background, always moved
    /// together.
    /// </summary>
    private GameObject[] _textObjectList = new GameObject[12];
	private GameObject[] _textContainerList = new GameObject[12];

    /// <summary>
    /// Texts are filled once per opening; CloseLevels clears this so the next opening refills them
    /// for the new kingdom.
    /// </summary>
    private bool _areTextsSet;
    /// <summary>
    /// Set once OpenWide has brought row 0 within 0.1 of its target; gates dragging and clicking.
    /// </summary>
    private bool _areLevelsExtended;

    /// <summary>
    /// Screen position at the press that starts a drag; movement is measured from it, not frame to
    /// frame.
    /// </summary>
    private Vector3 _lastMousePosition;
    private Vector3 _mousePosition;
    private Vector3 _lastLevelPosition;
    /// <summary>
    /// Seconds the button has been held; a release under 0.1 seconds counts as a click.
    /// </summary>
    private float _clickTimer;
    private bool _isDragging;
    private int _selectedIndex;
    private bool _isClicked;
    /// <summary>
    /// Set by the press that expands the list so that same hold does not start a drag; cleared on
    /// the next press.
    /// </summary>
    private bool _justOpened;

    private NewKingdomSelect _kSelector;

    private int _maxTextNumber;
    private int _maxLevelReached;

    /// <summary>
    /// Z given to rows in front; containers sit 0.1 behind it.
    /// </summary>
    private float _fixedDepth;

    /// <summary>
    /// Screen height in pixels and the world height it spans, used to turn pointer movement into
    /// world units.
    /// </summary>
    private int _screenHeight;
    private float _sceneHeight;

    /// <summary>
    /// Row 0's position at drag start; drag offsets are added to it each frame rather than
    /// accumulated.
    /// </summary>
    private Vector3 _firstStartPosition;

    /// <summary>
    /// While true, a release neither ends a drag nor refocuses; that release only clears the lock.
    /// </summary>
    private bool _levelLocked;

	/// <summary>
	/// Seconds accumulated toward showing UpPointers; reset by HidePointer.
	/// </summary>
	private float _pointerDelay;
    
    /// <summary>
    /// Lock lasts until the next mouse release inside ManageClicks while expanded.
    /// </summary>
    public virtual void LockLevels (bool newValue)
    {
        _levelLocked = newValue;
    }

    /// <summary>
    /// Reports expanded state, not merely that the rows have slid open.
    /// </summary>
    public virtual bool CheckIfOpen ()
    {
        return _isOpen;
    }

    /// <summary>
    /// Must run before CreateTextsList: it sets _maxTextNumber, and with it unset the row loop
    /// would run zero times.
    /// </summary>
    public virtual void SetConstantVariables ()
    {
        _kSelector = (NewKingdomSelect)TheKingdomSelector.GetComponent(typeof(NewKingdomSelect));
        _maxTextNumber = 12;
        // Cached once; GetFocusLevel and CheckIfClicked read GUIControl.highestLevelLoaded afresh
        // instead.
        _maxLevelReached = GUIControl.highestLevelLoaded;

        _fixedDepth = -1;

        _screenHeight = Screen.height;
        // World points for the bottom and top screen edges at z 0; their y difference is the world
        // height seen on screen.
        Vector3 bottomLeft = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
        Vector3 topLeft = Camera.main.ScreenToWorldPoint(new Vector3(0, _screenHeight, 0));

        _sceneHeight = topLeft.y - bottomLeft.y;
    }

	/// <summary>
	/// Builds the twelve rows at the collapsed layout, reusing the scene's own top and bottom
	/// containers and cloning the rest.
	/// </summary>
	public virtual void CreateTextsList ()
    {
        bool areGrey = true;

		GameObject grayContainerStart = null;
		GameObject grayContainerEnd = null;
		
		// The integer overload excludes the upper bound, so this yields 0 or 1, choosing between
		// the two top variants.
		int random = Random.Range(0,2);
		
		if(random == 0)
		{	
			grayContainerStart = TextContainer;
			
			if(TextContainer2.activeInHierarchy)
				TextContainer2.SetActive(false);
		}
		else
		{
			grayContainerStart = TextContainer2;
			
			if(TextContainer.activeInHierarchy)
				TextContainer.SetActive(false);
		}
		
	    random = Random.Range(0,2);
		
		if(random == 0)
		{	
			grayContainerEnd = TextContainerBottom;
			
			if(TextContainerBottom2.activeInHierarchy)
				TextContainerBottom2.SetActive(false);
		}
		else
		{
			grayContainerEnd = TextContainerBottom2;
			
			if(TextContainerBottom.activeInHierarchy)
				TextContainerBottom.SetActive(false);
		}
		
        for (int i = 0; i < _maxTextNumber; i++)
        {
            if (i == 0)
            {
                _textObjectList[i] = TextObject;
				_textContainerList[i] = grayContainerStart;
            }
            else if (i < 9)
            {
                _textObjectList[i] = (GameObject)Instantiate(TextObject, transform.position, TextObject.transform.rotation);

                // areGrey starts true and flips after every row, so row 1 gets
                // TextContainerCenter2, row 2 TextContainerCenter, and so on alternately.
                if (areGrey)
                    _textContainerList[i] = (GameObject)Instantiate(TextContainerCenter, transform.position, TextContainerCenter.transform.rotation);
                else
                    _textContainerList[i] = (GameObject)Instantiate(TextContainerCenter2, transform.position, TextContainerCenter2.transform.rotation);
            }
            else if (i == 9)
            {
                _textObjectList[i] = (GameObject)Instantiate(TextObject, transform.position, TextObject.transform.rotation);
                // Row 9 takes the chosen bottom container itself, so rows 10 and 11 are clones of
                // an object that stays in use.
                _textContainerList[i] = grayContainerEnd;
            }
            else
            {
                _textObjectList[i] = (GameObject)Instantiate(TextObject, transform.position, TextObject.transform.rotation);
                _textContainerList[i] = (GameObject)Instantiate(grayContainerEnd, transform.position, grayContainerEnd.transform.rotation);
            }

            // Each text moves 0.1 nearer in z, then to y = StartPositionY - i * TextDistance; e.g.
            // StartPositionY 4 and TextDistance 1.5 put row 3 at -0.5.
            float depth = _textObjectList[i].transform.position.z - 0.1f;
            _textObjectList[i].transform.position = new Vector3(_textObjectList[i].transform.position.x, _textObjectList[i].transform.position.y, depth);
            _textObjectList[i].transform.position = new Vector3(_textObjectList[i].transform.position.x, i * -TextDistance + StartPositionY, _textObjectList[i].transform.position.z);

            float yPos = _textObjectList[i].transform.position.y;
            // Container takes the text's y but keeps its own x and z.
            _textContainerList[i].transform.position = new Vector3(_textContainerList[i].transform.position.x, yPos, _textContainerList[i].transform.position.z);

            areGrey = !areGrey;
        }

        // Templates are deactivated only after all clones exist, so the clones were created
        // active.
        if (TextContainerCenter.activeInHierarchy)
            TextContainerCenter.SetActive(false);
        if (TextContainerCenter2.activeInHierarchy)
            TextContainerCenter2.SetActive(false);
    }

	/// <summary>
	/// Per frame: with a kingdom selected, slide rows open until clicked, then expand around the
	/// focus row; otherwise slide back to the collapsed layout.
	/// </summary>
	public virtual void ManageOpenState ()
	{
        if (_canOpen)
        {
            if (!_isOpen)
                OpenSelectedKingdomsLevels();
            else
                OpenWide();
        }
        else
        {
            CloseLevels();
        }
	}
	
	/// <summary>
	/// On true caches the kingdom index, row count and first level; on false drops expansion and
	/// tells the dagger selector.
	/// </summary>
	public virtual void SetOpenState (bool newState)
	{
		_canOpen = newState;
				
		if(_canOpen)
		{
            _selectedKingdom = _kSelector.GetSelectedKingdom();
            // Components are looked up by type name string and cast.
            _currentMaxValue = ((NewLevelNames)LevelsContainers[_selectedKingdom].GetComponent("NewLevelNames")).GetMaxNumberValue();
            _startIndex = ((NewLevelNames)LevelsContainers[_selectedKingdom].GetComponent("NewLevelNames")).FirstLevelIndex;
		}
		else
		{
            _areLevelsExtended = false;
            _isOpen = false;
            ((NewLevelSelector)DaggerSelector.GetComponent("NewLevelSelector")).SetIfActive(_isOpen);
		}
	}

    /// <summary>
    /// Same caching and collapse as SetOpenState, but reads the selection from the kingdom selector
    /// instead of a parameter.
    /// </summary>
    public virtual void CheckOpenState()
    {
        _canOpen = _kSelector.GetIfSelected();

        if (_canOpen)
        {
            _selectedKingdom = _kSelector.GetSelectedKingdom();
            _currentMaxValue = ((NewLevelNames)LevelsContainers[_selectedKingdom].GetComponent("NewLevelNames")).GetMaxNumberValue();
            _startIndex = ((NewLevelNames)LevelsContainers[_selectedKingdom].GetComponent("NewLevelNames")).FirstLevelIndex;
        }
        else
        {
            _areLevelsExtended = false;
            _isOpen = false;
            ((NewLevelSelector)DaggerSelector.GetComponent("NewLevelSelector")).SetIfActive(_isOpen);
        }
    }
	
	
	/// <summary>
	/// Fills row texts once per opening, then each frame eases every row toward the open layout
	/// under EndPositionY.
	/// </summary>
	public virtual void OpenSelectedKingdomsLevels ()
	{
        if (!_areTextsSet)
        {
            string theText = null;

            for (int i = 0; i < _maxTextNumber; i++)
            {
                if (i < _currentMaxValue)
                {
					if(!_textObjectList[i].activeInHierarchy)
					{
						_textObjectList[i].SetActive(true);
						_textContainerList[i].SetActive(true);
					}

					// Rows 0 to 9 show _startIndex + i; rows 10 and 11 map to special numbers:
					// with start 1, row 10 is 51 and row 11 is 100; starts 11 to 41 give 101 to
					// 104. E.g. start 21: row 4 is 25, row 10 is 102.
					int value = 0;

					if (_startIndex == 1 && i > 9)
 					{
						if(i == 10)
							value = 51;
						else
							value = 100;

					}
 					else if (_startIndex == 11 && i > 9)
						value = 101;
                    else if (_startIndex == 21 && i > 9)
                        value = 102;
                    else if (_startIndex == 31 && i > 9)
                        value = 103;
                    else if (_startIndex == 41 && i > 9)
                        value = 104;
                    else       
                        value = _startIndex + i;

					// Rows past the highest level reached show "???", except row 10 of the first
					// kingdom, which is hidden instead.
					if(value <= _maxLevelReached)
					{

                    if (i < 10)
                    {
                        // Numbers below 10 get a leading zero, e.g. level 7 becomes "07 " plus
                        // LevelNames[7 - _startIndex].
                        if (value < 10)
                            theText = "0" + value + " " + ((NewLevelNames)LevelsContainers[_selectedKingdom].GetComponent("NewLevelNames")).LevelNames[i];
                        else
                            theText = value + " " + ((NewLevelNames)LevelsContainers[_selectedKingdom].GetComponent("NewLevelNames")).LevelNames[i];
                    }
					else if(i == 10 && _startIndex == 1)
                    	theText = ((NewLevelNames)LevelsContainers[_selectedKingdom].GetComponent("NewLevelNames")).LevelNames[i];
					else
						theText = ((NewLevelNames)LevelsContainers[_selectedKingdom].GetComponent("NewLevelNames")).SpecialLevelsNames[0];

					}
					else
					{
						if(_startIndex == 1 && i == 10)
						{
							if(_textObjectList[i].activeInHierarchy)
							{
								_textObjectList[i].SetActive(false);
								_textContainerList[i].SetActive(false);
							}
						}
						else
							theText = "???";
					}

					((TextMesh)_textObjectList[i].GetComponent(typeof(TextMesh))).text = theText;
                }
                else
                {
					// Rows beyond this kingdom's count are hidden together with their containers.
					if(_textObjectList[i].activeInHierarchy)
					{
						_textObjectList[i].SetActive(false);
						_textContainerList[i].SetActive(false);
					}
                }
            }

            _areTextsSet = true;
        }

        // Distance is taken for row 0 only and used as the step factor for every row, so all rows
        // move in step and slow together.
        float dist = Vector3.Distance(_textObjectList[0].transform.position, new Vector3(0, EndPositionY, _fixedDepth));

        for (int i = 0; i < _maxTextNumber; i++)
        {
            _textObjectList[i].transform.position = Vector3.MoveTowards(_textObjectList[i].transform.position, new Vector3(0, (i * TextDistance) * -1 + EndPositionY, _fixedDepth), Time.deltaTime * Speed * dist);
			// Container copies the text position, then moves 0.1 further in z so it renders behind
			// the text.
			_textContainerList[i].transform.position = _textObjectList[i].transform.position;
			
			float depth = _textContainerList[i].transform.position.z + 0.1f;
			_textContainerList[i].transform.position = new Vector3(_textContainerList[i].transform.position.x, _textContainerList[i].transform.position.y, depth); 
        }
	}

    /// <summary>
    /// Clears _areTextsSet and the focus index so the next opening starts fresh, then eases rows
    /// back toward StartPositionY.
    /// </summary>
    public virtual void CloseLevels ()
    {
        _areTextsSet = false;
        _selectedIndex = 0;

        float dist = Vector3.Distance(_textObjectList[0].transform.position, new Vector3(0, StartPositionY, _fixedDepth));

        for (int i = 0; i < _maxTextNumber; i++)
        {
            _textObjectList[i].transform.position = Vector3.MoveTowards(_textObjectList[i].transform.position, new Vector3(0, (i * TextDistance) * -1 + StartPositionY, _fixedDepth), Time.deltaTime * Speed * dist);
			_textContainerList[i].transform.position = _textObjectList[i].transform.position;
			
			float depth = _textContainerList[i].transform.position.z + 0.1f;
			_textContainerList[i].transform.position = new Vector3(_textContainerList[i].transform.position.x, _textContainerList[i].transform.position.y, depth); 
        }
    }

    /// <summary>
    /// Lays rows out so row _selectedIndex sits at SelectablePositionY; e.g. index 3, TextDistance
    /// 1.5, focus 0 put row 0 at 4.5 and row 3 at 0.
    /// </summary>
    public virtual void OpenWide()
    {
        if (!_areLevelsExtended)
        {
            float dist = Vector3.Distance(_textObjectList[0].transform.position, new Vector3(0, (_selectedIndex * TextDistance + SelectablePositionY), _fixedDepth));

            for (int i = 0; i < _maxTextNumber; i++)
            {
                // Twice the step factor of opening, and all rows again use row 0's remaining
                // distance.
                _textObjectList[i].transform.position = Vector3.MoveTowards(_textObjectList[i].transform.position, new Vector3(0, (i - _selectedIndex) * TextDistance * -1 + SelectablePositionY, _fixedDepth), Time.deltaTime * Speed * 2 * dist);
				_textContainerList[i].transform.position = _textObjectList[i].transform.position;
				
				float depth = _textContainerList[i].transform.position.z + 0.1f;
				_textContainerList[i].transform.position = new Vector3(_textContainerList[i].transform.position.x, _textContainerList[i].transform.position.y, depth); 
            }

            // Once within 0.1 the flag stops this animation; GoToFocus in Update keeps the focus
            // row aligned afterwards.
            if(dist < 0.1f)
            {
                _areLevelsExtended = true;
            }
           
           
        }
    }
	
	/// <summary>
	/// Handles press, hold and release; may set _isOpen, _isDragging and _isClicked, which later
	/// steps of Update read.
	/// </summary>
	public virtual void ManageClicks ()
	{
        if (Input.GetMouseButtonDown(0))
        {
            if (!_isOpen)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit = new RaycastHit();

                // Raycast reaches 20 units and only counts once texts are set; only row 0's
                // container opens the list.
                if (Physics.Raycast(ray.origin, ray.direction, out hit, 20) && _areTextsSet)
                {
                    if (hit.collider.gameObject == _textContainerList[0])
                    {
                        _isOpen = true;
                        ((NewLevelSelector)DaggerSelector.GetComponent("NewLevelSelector")).SetIfActive(_isOpen);
                        _kSelector.SetLockedState(true);
                        _justOpened = true;

						// Initial focus follows the last level played: up to 10 gives level - 1
						// for any kingdom, 11 to 50 only when it belongs to this kingdom, 51 gives
						// row 10 in kingdom 0. E.g. level 27 in kingdom 2 gives 6; other values
						// keep the current index.
						int levelToCompare = GUIControl.lastLevelPlayed;

						if(levelToCompare <= 10)
						{
							_selectedIndex = (levelToCompare - 1);
						}
						else if (levelToCompare <= 20)
						{
							if(_selectedKingdom == 1)
								_selectedIndex = (levelToCompare - 11);
						}
						else if (levelToCompare <= 30)
						{
							if(_selectedKingdom == 2)
								_selectedIndex = (levelToCompare - 21);
						}
						else if (levelToCompare <= 40)
						{
							if(_selectedKingdom == 3)
								_selectedIndex = (levelToCompare - 31);
						}
						else if (levelToCompare <= 50)
						{
							if(_selectedKingdom == 4)
								_selectedIndex = (levelToCompare - 41);
						}
						else if (levelToCompare == 51)
						{
							if(_selectedKingdom == 0)
								_selectedIndex = (10);
						}
                    }
                }
            }
            else
            {
                // Later presses record the drag origin for FollowMouse and allow dragging from now
                // on.
                if (_areLevelsExtended)
                {
                    _lastMousePosition = Input.mousePosition;
                    _firstStartPosition = _textObjectList[0].transform.position;

                    _justOpened = false;
                }
            }
        }

        // Holding accumulates press time; dragging starts only when unlocked and not on the press
        // that opened the list.
        if (_isOpen && _areLevelsExtended)
        {
            if (Input.GetMouseButton(0))
            {
                _clickTimer += Time.deltaTime;

                if (!_levelLocked && !_justOpened)
                    _isDragging = true;
            }
        }

        if (_isOpen && _areLevelsExtended)
        {
            // On release a short press flags a click, dragging stops and the focus snaps to the
            // nearest reachable row.
            if (Input.GetMouseButtonUp(0))
            {
                if (!_levelLocked)
                {
                    if (_clickTimer < 0.1f)
                        _isClicked = true;

                    _clickTimer = 0;
                    _isDragging = false;

                    GetFocusLevel();
                }
               

                if (_levelLocked)
                    LockLevels(false);
            }
        }



	}

    /// <summary>
    /// Picks the reachable row nearest SelectablePositionY as the new focus index; ties go to the
    /// later row because of &lt;=.
    /// </summary>
    public virtual void GetFocusLevel()
    {
        float distMin = 1000;
        float tempDist;
        int tempIndex = 0;

		int maxLevelReachedHere = GUIControl.highestLevelLoaded;

		int actualMax;

		// actualMax counts reachable rows: all 12 for kingdoms whose range lies below the highest
		// level, else the level minus the kingdom's offset. E.g. highest level 27 with kingdom 2
		// gives 7; with kingdom 0 or 1, 12.
		if(maxLevelReachedHere <= 10)
			actualMax = maxLevelReachedHere;
		else if (maxLevelReachedHere <= 20)
		{
			if(_selectedKingdom == 0)
				actualMax = _maxTextNumber;
			else
				actualMax = maxLevelReachedHere - 10;
		}
		else if (maxLevelReachedHere <= 30)
		{
			if(_selectedKingdom <= 1)
				actualMax = _maxTextNumber;
			else
				actualMax = maxLevelReachedHere - 20;
		}
		else if (maxLevelReachedHere <= 40)
		{
			if(_selectedKingdom <= 2)
				actualMax = _maxTextNumber;
			else
				actualMax = maxLevelReachedHere - 30;
		}
		else if (maxLevelReachedHere <= 51)
		{
			if(_selectedKingdom <= 3)
				actualMax = _maxTextNumber;
			else
				actualMax = maxLevelReachedHere - 40;
		}
		else
		{
			actualMax = _maxTextNumber;
		}


        for (int i = 0; i < actualMax; i++)
        {
            // Row 10 of the first kingdom is skipped until level 51 has been reached.
            if(i == 10 && _selectedKingdom == 0 && GUIControl.highestLevelLoaded < 51)
            {
                continue;
            }
            if (i < _currentMaxValue)
            {
                tempDist = Vector3.Distance(_textObjectList[i].transform.position, new Vector3(0, SelectablePositionY, _fixedDepth));

                if (tempDist <= distMin)
                {
                    distMin = tempDist;
                    tempIndex = i;
                }
            }
        }

        // If no row was checked, e.g. actualMax 0, the index falls back to 0.
        _selectedIndex = tempIndex;

    }

    /// <summary>
    /// Moves rows by the vertical pointer change times total pointer distance over screen height,
    /// scaled by deltaTime and 0.3, so larger moves accelerate.
    /// </summary>
    public virtual void ManageDragStay()
    {
        _mousePosition = Input.mousePosition;

        float distPlayer2 = Vector3.Distance(_mousePosition, _lastMousePosition);
        float distY = _mousePosition.y - _lastMousePosition.y;

        float normalizedX = distPlayer2 / _screenHeight;

        if (distPlayer2 > 0)
        {
            bool isLow = false;
            bool isHigh = false;

            for (int i = 0; i < _maxTextNumber; i++)
            {
                float newStartY = _textObjectList[i].transform.position.y;
                newStartY = (newStartY + (distY * normalizedX) * Time.deltaTime * 0.3f);

                if (i == 0)
                {
                    // Row 0 is clamped between the focus height and the height where the last row
                    // sits at focus, only when moving toward that limit.
                    if (newStartY < SelectablePositionY && distY < 0)
                    {
                        newStartY = SelectablePositionY;
                        isLow = true;
                    }
                    else if (newStartY > SelectablePositionY + TextDistance * (_currentMaxValue - 1) && distY > 0)
                    {
                        newStartY = SelectablePositionY + TextDistance * (_currentMaxValue - 1);
                        isHigh = true;
                    }
                }
                else
                {
                    // Once row 0 is clamped, every later row is realigned to it at exact spacing.
                    if (isLow)
                        newStartY = SelectablePositionY + i * -TextDistance;
                    else if (isHigh)
                        newStartY = SelectablePositionY + TextDistance * (_currentMaxValue - 1 - i);
                }

                _textObjectList[i].transform.position = new Vector3(_textObjectList[i].transform.position.x, newStartY, _textObjectList[i].transform.position.z);
				
				float yPos = newStartY;
				_textContainerList[i].transform.position = new Vector3(_textContainerList[i].transform.position.x, yPos, _textContainerList[i].transform.position.z);
            }
        }
    }
	
	/// <summary>
	/// Places rows absolutely from the drag start plus vertical pointer change times distance over
	/// screen height times 0.2.
	/// </summary>
	public virtual void ManageDrag ()
	{
		_mousePosition = Input.mousePosition;
		
		float distPlayer2 = Vector3.Distance (_mousePosition, _lastMousePosition);
		float distY = _mousePosition.y - _lastMousePosition.y;

        float normalizedX = distPlayer2 / _screenHeight;
		
		if (distPlayer2 > 0)
		{
            for (int i = 0; i < _maxTextNumber; i++)
            {
                float s = _firstStartPosition.y - (i * TextDistance) + (distY * normalizedX * 0.2f);
                _textObjectList[i].transform.position = new Vector3(_textObjectList[i].transform.position.x, s, _textObjectList[i].transform.position.z);
				
				float yPos = _textObjectList[i].transform.position.y;
				_textContainerList[i].transform.position = new Vector3(_textContainerList[i].transform.position.x, yPos, _textContainerList[i].transform.position.z);
            }
		}
	}

    /// <summary>
    /// Converts pointer heights to world units and moves rows by 1.2 times the change. E.g. screen
    /// 800, scene 10, press at 400, now 480: 1 - 0 = 1, rows rise 1.2.
    /// </summary>
    public virtual void FollowMouse ()
    {
        Vector3 mPos = Input.mousePosition;

        float normalized1 = mPos.y / _screenHeight;
        float normalized2 = _lastMousePosition.y / _screenHeight;

        // The half-height offset cancels in the difference; only the fraction of screen height
        // moved matters.
        float actualPos1 = normalized1 * _sceneHeight - _sceneHeight / 2;
        float actualPos2 = normalized2 * _sceneHeight - _sceneHeight / 2;

        float dist = actualPos1 - actualPos2;

        for (int i = 0; i < _maxTextNumber; i++)
        {
            float s = _firstStartPosition.y - (i * TextDistance) + (dist * 1.2f);
            _textObjectList[i].transform.position = new Vector3(_textObjectList[i].transform.position.x, s, _textObjectList[i].transform.position.z);
			
			float yPos = _textObjectList[i].transform.position.y;
			_textContainerList[i].transform.position = new Vector3(_textContainerList[i].transform.position.x, yPos, _textContainerList[i].transform.position.z); 
        }
    }
	
	/// <summary>
	/// Eases the focused row toward SelectablePositionY and shifts every row by the same y step,
	/// keeping spacing.
	/// </summary>
	public virtual void GoToFocus ()
	{
		Vector3 focused = _textObjectList[_selectedIndex].transform.position;
        // Z is forced to the front depth so depth changes from ManageRotation do not count toward
        // the distance.
        focused.z = _fixedDepth;

        float dist = Vector3.Distance(focused, new Vector3(0, SelectablePositionY, _fixedDepth));

        if (dist != 0)
        {
            Vector3 moveOrigin = Vector3.MoveTowards(focused, new Vector3(0, SelectablePositionY, _fixedDepth), Time.deltaTime * Speed * dist);

            float distMoved = moveOrigin.y - focused.y;

            for (int i = 0; i < _maxTextNumber; i++)
            {
                float newY = _textObjectList[i].transform.position.y + distMoved;
                _textObjectList[i].transform.position = new Vector3(_textObjectList[i].transform.position.x, newY, _textObjectList[i].transform.position.z);

				float yPos = _textObjectList[i].transform.position.y; 
				_textContainerList[i].transform.position = new Vector3(_textContainerList[i].transform.position.x, yPos, _textContainerList[i].transform.position.z); 
            }
        }
    }

	/// <summary>
	/// Rows more than 2 above the focus height recede toward z 5, others return to the front; rows
	/// past z 3 or beyond the count are hidden.
	/// </summary>
	public virtual void ManageRotation ()
	{
		Vector3 tempVector;
		
		bool toActivate;
		
		for (int i = 0; i < _maxTextNumber; i++)
		{
            tempVector = _textObjectList[i].transform.position;
            toActivate = true;

            // Visibility uses this frame's position before the move below, so hiding lags one
            // frame behind depth.
            if (tempVector.z > 3 || i >= _currentMaxValue)
                toActivate = false;

            if (tempVector.y > SelectablePositionY + 2)   
                tempVector.z = 5;
            else
                tempVector.z = _fixedDepth;

            _textObjectList[i].transform.position = Vector3.MoveTowards(_textObjectList[i].transform.position, tempVector, Time.deltaTime * Speed * 10);
			
			float depth = _textObjectList[i].transform.position.z + 0.1f;
			_textContainerList[i].transform.position = new Vector3(_textContainerList[i].transform.position.x, _textContainerList[i].transform.position.y, depth);
			
            if (!toActivate)
            {
                if (_textObjectList[i].activeInHierarchy)
                {
                    _textObjectList[i].SetActive(false);
					_textContainerList[i].SetActive(false);
                }
            }
            else
            {
                if (!_textObjectList[i].activeInHierarchy)
                {
                    _textObjectList[i].SetActive(true);
					_textContainerList[i].SetActive(true);
                }
            }
		}
	}

    /// <summary>
    /// Resolves a flagged short click: selects the clicked row, capped to the last reachable one,
    /// or steps one row toward the clicked half of the screen.
    /// </summary>
    public virtual void CheckIfClicked ()
    {
        if (_isClicked && _areLevelsExtended)
        {
            bool isSelected = false;

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit = new RaycastHit();

            if (Physics.Raycast(ray.origin, ray.direction, out hit, 20))
            {
                if (hit.collider.gameObject.activeInHierarchy)
                {
                    for (int i = 0; i < _maxTextNumber; i++)
                    {
  						
						// Same reachable-row count as GetFocusLevel, computed for each row
						// checked.
						int maxLevelReachedHere = GUIControl.highestLevelLoaded;
						
						int actualMax;
						
						if(maxLevelReachedHere <= 10)
							actualMax = maxLevelReachedHere;
						else if (maxLevelReachedHere <= 20)
						{
							if(_selectedKingdom == 0)
								actualMax = _maxTextNumber;
							else
								actualMax = maxLevelReachedHere - 10;
						}
						else if (maxLevelReachedHere <= 30)
						{
							if(_selectedKingdom <= 1)
								actualMax = _maxTextNumber;
							else
								actualMax = maxLevelReachedHere - 20;
						}
						else if (maxLevelReachedHere <= 40)
						{
							if(_selectedKingdom <= 2)
								actualMax = _maxTextNumber;
							else
								actualMax = maxLevelReachedHere - 30;
						}
						else if (maxLevelReachedHere <= 51)
						{
							if(_selectedKingdom <= 3)
								actualMax = _maxTextNumber;
							else
								actualMax = maxLevelReachedHere - 40;
						}
						else
						{
							actualMax = _maxTextNumber;
						}
						
                        if (hit.collider.gameObject == _textContainerList[i])
                        {
                            isSelected = true;

							// Clicking an unreached row selects the last reachable one instead;
							// e.g. actualMax 7 and row 9 clicked gives index 6.
							if(i > (actualMax - 1))
								_selectedIndex = (actualMax - 1);
							else
								_selectedIndex = i;
                            break;
                        }
                    }
                }
            }

            if (!isSelected)
            {
                Vector3 mPos = Input.mousePosition;

                // Upper half steps to the previous row, lower half to the next.
                if (mPos.y > _screenHeight * 0.5f)
                    _selectedIndex = GetCloseIndex(true);
                else if (mPos.y <= _screenHeight * 0.5f)
                    _selectedIndex = GetCloseIndex(false);
            }

            // Cleared whether or not the ray hit, so each short release is handled once.
            _isClicked = false;
        }
    }

    /// <summary>
    /// Returns the neighbour index clamped to the row range; with _currentMaxValue 0 the downward
    /// branch gives -1.
    /// </summary>
    public virtual int GetCloseIndex(bool isAbove)
    {
        int returner = 0;

        if (isAbove)
        {
            returner = _selectedIndex - 1;

            if (returner < 0)
                returner = 0;
        }
        else
        {
            returner = _selectedIndex + 1;

            if (returner >= _currentMaxValue)
                returner = _currentMaxValue - 1;
        }

        return returner;
    }

    public virtual void LoadSelectedScene()
    {
        // Level number for the focused row, using the same special mapping as the row texts: row
        // 10 of kingdom 0 is 51, other rows above 9 are 100 plus the kingdom.
        int newLevel = _selectedIndex + _startIndex;
		
		if(_selectedKingdom == 0 && _selectedIndex == 10)
			newLevel = 51;
		else if(_selectedIndex > 9)
			newLevel = 100 + _selectedKingdom;

        // Nothing loads unless the level was reached; levels above 60 match no branch and leave
        // sceneToLoad unchanged while levelToLoad is still set.
        if (newLevel <= _maxLevelReached)
        {
            if (newLevel <= 10)
                GUIControl.sceneToLoad = "Kingdom1";
            else if (newLevel <= 20)
                GUIControl.sceneToLoad = "Kingdom2";
            else if (newLevel <= 30)
                GUIControl.sceneToLoad = "Kingdom3";
            else if (newLevel <= 40)
                GUIControl.sceneToLoad = "Kingdom4";
            else if (newLevel <= 50)
                GUIControl.sceneToLoad = "Kingdom5"; 
            else if (newLevel <= 60)
                GUIControl.sceneToLoad = "KingdomFinal";


            GUIControl.levelToLoad = newLevel;
            // Values are passed through GUIControl's static fields; the loading scene is loaded by
            // name.
            Application.LoadLevel("LoadingScreen");
        }
    }
	
	/// <summary>
	/// Called every frame while closed and idle; the pointer appears once more than one second has
	/// accumulated.
	/// </summary>
	public virtual void ShowPointer ()
	{	
		_pointerDelay += Time.deltaTime;

		if(_pointerDelay > 1)
		{
			UpPointers.transform.position = new Vector3(0, -7, -1.8f);
			
			if(!UpPointers.activeInHierarchy)
				UpPointers.SetActive(true);
		}
	}
	
	/// <summary>
	/// Resetting the delay means the pointer reappears only after a full idle second.
	/// </summary>
	public virtual void HidePointer ()
	{
		_pointerDelay = 0;
		
		if(UpPointers.activeInHierarchy)
			UpPointers.SetActive(false);
	}
	
	// Use this for initialization
	public virtual void Start ()
	{
        // Order matters: constants and the kingdom selector must exist before rows are built.
        SetConstantVariables();
        CreateTextsList();
		ShowPointer();
	}

	public virtual void Update () 
	{
        // Animation runs before click handling, so flags set by a click take effect on the next
        // frame's animation.
        ManageOpenState();
		ManageClicks();
		
		// While dragging rows follow the pointer; otherwise an open list keeps easing the focused
		// row into place.
		if(_isOpen && _isDragging)
        {
            FollowMouse();
        }
        else if (_isOpen)
        {
			HidePointer();
            GoToFocus();
        }
        else
        {
			// While closed, holding the button hides the hint and resets its delay.
			if(Input.GetMouseButton(0))
				HidePointer();
			else
				ShowPointer();
        }
		
        // Runs last so a click flagged by this frame's release is resolved in the same frame.
        CheckIfClicked();
    }
}
