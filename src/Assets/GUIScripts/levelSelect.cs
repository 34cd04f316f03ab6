/*
 * Drives a level-select screen: a vertical list of level objects that the player drags up and down
 * and that snaps to a target height, plus a selector object the player drags sideways to load the
 * centred level. Start fills the list from non-null Levels entries, stacks them, places the
 * selector and return button and caches camera measurements. Update sends each mouse press, hold
 * and release to either selector handling or list dragging, and each frame eases the list and
 * selector back to rest when they are not held. The _isDragging and _isSelecting flags and the
 * _startPositions snapshot are shared between these steps. Loading hands the level number and
 * kingdom scene name to GUIControl's static fields before switching to the "LoadingScreen" scene.
 */
using UnityEngine;

[System.Serializable]
public class levelSelect : MonoBehaviour {
	public GameObject KingdomSelector;
	public GameObject LevelSelector;
	public GameObject ReturnButton;
	
	public int LevelStart = 1;
	public GameObject LevelTextObject;
	/// <summary>
	/// Null slots are allowed and are skipped by getUsableLevels.
	/// </summary>
	public GameObject[] Levels = new GameObject[10];
	/// <summary>
	/// Matched to Levels by index; SetLevelTexts loops over this array's length and indexes Levels
	/// with it, so it must not be longer than Levels.
	/// </summary>
	public string[] LevelTexts = new string[10];
	public float LevelPositionX;
	public float LevelPositionY=3;
	public float LevelGapDistance=3;
	
	/// <summary>
	/// Index into _usableLevels, not into Levels.
	/// </summary>
	private int _selectedLevel;
	
	private GameObject[] _usableLevels;
	private Vector3 _mouseStartPosition;
	private Vector3 _mouseCurrentPosition;
	private bool _isDragging;
	private bool _isSelecting;
	/// <summary>
	/// List y positions captured at mouse press; DraggingMovement offsets from these rather than
	/// from the current positions.
	/// </summary>
	private float[] _startPositions;
	/// <summary>
	/// Candidate positions, written to the transforms only when the list's ends stay around
	/// LevelPositionY.
	/// </summary>
	private float[] _newPositions;
	/// <summary>
	/// Screen rectangle as (left, top, right, bottom), the layout returned by getButtonArea.
	/// </summary>
	private Vector4 _selectorBounds;
	private Vector4 _returnBounds;
	private float _windowWidth;
	private float _sceneWidth;
	public GUIControl guiControl;
	
	/// <summary>
	/// World x at 20% of the viewport width; the selector's resting x and one end of its drag
	/// range.
	/// </summary>
	private float _farPosition;
	/// <summary>
	/// Screen pixels per world unit on x and y.
	/// </summary>
	private Vector2 _worldProportions;
	
	/// <summary>
	/// Packs non-null Levels entries in order, so Levels [A, null, B] gives [A, B], and sizes both
	/// position arrays to that count.
	/// </summary>
	public virtual void getUsableLevels () {
		var arraySize = 0;
		int[] usableIndex = new int[Levels.Length];
		for(var i=0; i<Levels.Length; i++) {
			if (Levels[i] != null) {
				usableIndex[arraySize] = i;
				arraySize++;
			}
		}
		
		_usableLevels = new GameObject[arraySize];
		_newPositions = new float[arraySize];	
		_startPositions = new float[arraySize];	
		
		for(var i=0; i<arraySize; i++) {
			_usableLevels[i] = Levels[usableIndex[i]];
		}
	}
	
	
	/// <summary>
	/// Each level goes LevelGapDistance below the previous one; with Start's argument of gap +
	/// LevelPositionY and LevelPositionY 3, gap 3, the levels land at y 3, 0, -3 and so on.
	/// </summary>
	public virtual void setLevelPositions (float lastDistanceUsed) {
		var i = 0;
		
		for(; i<_usableLevels.Length; i++) {
			lastDistanceUsed -= LevelGapDistance;
			var nextPosition = lastDistanceUsed;
			var newPosition = _usableLevels[i].transform.position;
			newPosition.y = nextPosition;
			_usableLevels[i].transform.position = newPosition;
			
			var newX = LevelPositionX;
			
			var newXPosition = _usableLevels[i].transform.position;
			newXPosition.x = newX;
			_usableLevels[i].transform.position = newXPosition;
			
			_startPositions[i] = lastDistanceUsed;
		}
		// The selector goes 5 units left of the list at the target height, and the return button
		// goes to _farPosition at the mirrored height.
		var selectorNewX = LevelPositionX -5;
		var SelectorNewPosition = LevelSelector.transform.position;
		SelectorNewPosition.x = selectorNewX;
		LevelSelector.transform.position = SelectorNewPosition;
		var selectorNewY = LevelPositionY;
		var SelectorNewYPosition = LevelSelector.transform.position;
		SelectorNewYPosition.y = selectorNewY;
		LevelSelector.transform.position = SelectorNewYPosition;
		var returnNewX = _farPosition;
		var ReturnNewPosition = ReturnButton.transform.position;
		ReturnNewPosition.x = returnNewX;
		ReturnButton.transform.position = ReturnNewPosition;
		var returnNewY = LevelPositionY * -1;
		var ReturnNewYPosition = ReturnButton.transform.position;
		ReturnNewYPosition.y = returnNewY;
		ReturnButton.transform.position = ReturnNewYPosition;
	}
	
	/// <summary>
	/// Projects the object's centre to the screen and converts its world bounds to pixels using the
	/// screen distance between world (0,0,0) and (1,1,0); a 2-unit-wide object at 50 px per unit
	/// gets a half-width of 50 px.
	/// </summary>
	public virtual Vector4 getButtonArea (Transform objectShape) {
		var positionObject = objectShape.position;
		var screenPosition = Camera.main.WorldToScreenPoint(positionObject);
		var worldZero = Camera.main.WorldToScreenPoint(new Vector3(0,0,0));
		var worldOne = Camera.main.WorldToScreenPoint(new Vector3(1,1,0));
		var worldSize = objectShape.renderer.bounds.size;
		var xWorld = worldOne.x - worldZero.x;
		var yWorld = worldOne.y - worldZero.y;
		var slotProportionX = worldSize.x * xWorld / 2;
		var slotProportionY = worldSize.y * yWorld / 2;
		return new Vector4(screenPosition.x-slotProportionX, screenPosition.y+slotProportionY, screenPosition.x+slotProportionX, screenPosition.y-slotProportionY);
	}
	
	
	/// <summary>
	/// Screen y grows upward, so the top edge (y) is the upper limit and the bottom edge (w) the
	/// lower one; edges count as inside.
	/// </summary>
	public virtual bool mouseInArea (Vector4 theArea) {
		var isInX = false;
		var isInY = false;
		if(Input.mousePosition.x >= theArea.x && Input.mousePosition.x <= theArea.z) {
			isInX = true;
		}
		if(Input.mousePosition.y <= theArea.y && Input.mousePosition.y >= theArea.w) {
			isInY = true;
		}
		return (isInX && isInY == true) ? true : false;
	}
	
	/// <summary>
	/// Speed-based drag: each call moves every level by deltaTime times a fiftieth of how far the
	/// mouse has dropped since the press.
	/// </summary>
	public virtual void moveOppositeFromMouse () {
		if(_isDragging==false) {
			_isDragging=true;
		}
		_mouseCurrentPosition = Input.mousePosition;
		var i = 0;
		var distance = _mouseStartPosition.y - _mouseCurrentPosition.y;
		
		if(distance !=0) {
			for(i=0; i<_usableLevels.Length; i++) {
				var newNewPosition = _usableLevels[i].transform.position.y + Time.deltaTime*(distance/50);
				_newPositions[i] = newNewPosition;
			}
			// The move is applied only while the first level is at or above LevelPositionY and the
			// last is at or below it, so the list cannot scroll past its ends.
			if(_newPositions[0] >= LevelPositionY && _newPositions[_usableLevels.Length-1] <= LevelPositionY) {
				for (i=0; i<_usableLevels.Length; i++) {
					var nextPosition = _newPositions[i];
					var newPosition = _usableLevels[i].transform.position;
					newPosition.y = nextPosition;
					_usableLevels[i].transform.position = newPosition;
				}
			}
		}
	}
	
	public virtual void moveTowardsMouse () {
		var moveTo = fromMouseToScreenX(Input.mousePosition.x);
		var newXPosition = LevelSelector.transform.position;
		newXPosition.x = moveTo;
		LevelSelector.transform.position = newXPosition;
	}
	
	/// <summary>
	/// Clamps the pixel x to the window, maps it linearly onto the scene width centred on 0, then
	/// clamps with _farPosition as the lower bound and its negation as the upper bound. With width
	/// 800 and scene width 20, pixel 600 gives 15 - 10 = 5.
	/// </summary>
	public virtual float fromMouseToScreenX (float positionX) {
		if(!(positionX <= _windowWidth)) {
			positionX = _windowWidth;
		}else if(!(positionX >= 0)) {
			positionX = 0;
		}
		var sceneX = (positionX * _sceneWidth) / _windowWidth;
		var moveTo = sceneX - (_sceneWidth) /2;
		if(!(moveTo >= _farPosition)) {
			moveTo = _farPosition;
		}else if(!(moveTo <= (_farPosition * -1))) {
			moveTo = (_farPosition * -1);
		}
		return moveTo;
	}
	
	/// <summary>
	/// Finds the level whose y is nearest LevelPositionY; on a tie the earlier index is kept
	/// because the comparison is strict.
	/// </summary>
	public virtual void findClosestItem () {
		var closestIndex = 0;
		for(var i=0; i<_usableLevels.Length; i++) {
			var nextDistance = _usableLevels[i].transform.position.y - LevelPositionY;
			var closestDistance = _usableLevels[closestIndex].transform.position.y - LevelPositionY;
			if(nextDistance < 0) {
				nextDistance = nextDistance * -1;
			}
			if(closestDistance < 0) {
				closestDistance = closestDistance * -1;
			}
			if(nextDistance < closestDistance) {
				closestIndex = i;
			}
		}
		_selectedLevel = closestIndex;
		// Ending the drag lets Update start moveToSelected on the next frame.
		_isDragging=false;
	}

	/// <summary>
	/// Eases the list toward the selected level: each frame moves it by 3 × deltaTime of the
	/// remaining gap (gap 1 at deltaTime 0.02 gives 0.06) and stops once the gap is within 0.05.
	/// </summary>
	public virtual void moveToSelected () {
		var nextMove = LevelPositionY - _usableLevels[_selectedLevel].transform.position.y;
		if(!(nextMove >= 0.05f || nextMove <= -0.05f)) {
			return;
		}
		
		for(var i=0; i<_usableLevels.Length; i++) {
			var newNewPosition = _usableLevels[i].transform.position.y + Time.deltaTime*nextMove * 3;
			var newPosition = _usableLevels[i].transform.position;
			newPosition.y = newNewPosition;
			_usableLevels[i].transform.position = newPosition;
		}
	}

	public virtual void checkSelectorPosition () {
		var selectorPoslimit = LevelPositionX + 5;
		var selectorNegLimit = LevelPositionX - 5;
		var selectorDistance = selectorPoslimit - selectorNegLimit;
		// With limits of ±5 this is 10 × 0.7 / 2 = 3.5, so a release more than 3.5 units right of
		// LevelPositionX loads the level.
		var percentageGood = selectorDistance * 0.7f / 2;
		if(!(LevelSelector.transform.position.x <= LevelPositionX + percentageGood)) {
			loadSelectedLevel();
		}else{
			// Clearing the flag hands the selector to moveSelectorBack.
			_isSelecting = false;
		}
	}
	
	/// <summary>
	/// Moves only while the selector is more than 0.1 to the right of _farPosition, stepping 5 ×
	/// deltaTime of the distance so it slows as it arrives.
	/// </summary>
	public virtual void moveSelectorBack () {
		var currentXPosition = LevelSelector.transform.position.x;
		var distanceFromSelected = _farPosition - currentXPosition;
		if(!(distanceFromSelected >= -0.1f)) {
			var newNewPosition = LevelSelector.transform.position.x + Time.deltaTime * distanceFromSelected * 5;
			var newPosition = LevelSelector.transform.position;
			newPosition.x = newNewPosition;
			LevelSelector.transform.position = newPosition;
		}
	}

	/// <summary>
	/// Takes the level number from the first two-digit string, tried from "00" up to "99", found in
	/// the selected object's name; with no match it stays 0.
	/// </summary>
	public virtual void loadSelectedLevel () {
		var levelToLoad = 0;
		for(var i=0; i<100; i++) {
		string ithString = null;
			if(i < 10) {
				ithString = "0" + i;
			}else{
				ithString = i.ToString();
			}
			if(_usableLevels[_selectedLevel].name.Contains(ithString)){
				levelToLoad = i;
				break;
			}
		}
		
		// Every ten levels share a kingdom scene: 0–10 use Kingdom1 and 11–20 use Kingdom2; above
		// 60 the scene name is left unchanged.
		if(levelToLoad <= 10){
			GUIControl.sceneToLoad = "Kingdom1";
		}else if(levelToLoad <= 20){
			GUIControl.sceneToLoad = "Kingdom2";
		}else if(levelToLoad <= 30){
			GUIControl.sceneToLoad = "Kingdom3";
		}else if(levelToLoad <= 40){
			GUIControl.sceneToLoad = "Kingdom4";
		}else if(levelToLoad <= 50){
			GUIControl.sceneToLoad = "Kingdom5";
		}else if(levelToLoad <= 60){
			GUIControl.sceneToLoad = "Kingdom6";
		}
		GUIControl.levelToLoad = levelToLoad;
		
		// The static fields set above carry the choice across the scene change.
		Application.LoadLevel("LoadingScreen");
	}	

	public virtual void SetWidthDistance () {
		_farPosition = Camera.main.ViewportToWorldPoint(new Vector3(0.2f,0,0)).x;
	}

	public virtual void SetProportions () {
		var worldZero = Camera.main.WorldToScreenPoint(new Vector3(0,0,0));
		var worldOne = Camera.main.WorldToScreenPoint(new Vector3(1,1,0));
		_worldProportions = new Vector2(worldOne.x-worldZero.x, worldOne.y-worldZero.y);
	}

	/// <summary>
	/// Position-based drag: each level sits at its press-time y minus the mouse travel in world
	/// units, so a 100 px upward move at 50 px per unit raises every level by 2.
	/// </summary>
	public virtual void DraggingMovement () {
		if(_isDragging==false) {
			_isDragging=true;
		}
		_mouseCurrentPosition = Input.mousePosition;
		var i = 0;
		var distance = _mouseStartPosition.y - _mouseCurrentPosition.y;
		
		if(distance !=0) {
			for(i=0; i<_usableLevels.Length; i++) {
				var newNewPosition = _startPositions[i] + (distance/_worldProportions.y) * -1;
				_newPositions[i] = newNewPosition;
			}
			// Uses the same end-of-list guard as moveOppositeFromMouse.
			if(_newPositions[0] >= LevelPositionY && _newPositions[_usableLevels.Length-1] <= LevelPositionY) {
				for (i=0; i<_usableLevels.Length; i++) {
					var nextPosition = _newPositions[i];
					var newPosition = _usableLevels[i].transform.position;
					newPosition.y = nextPosition;
					_usableLevels[i].transform.position = newPosition;
				}
			}
		}
	}

	public virtual void SetLevelStartPositions () {
		for(var i=0; i<_startPositions.Length; i++) {
			_startPositions[i] = _usableLevels[i].transform.position.y;
		}
	}

	/// <summary>
	/// Uses the same two-digit search as loadSelectedLevel but returns the text; if nothing
	/// matches, the last value tried, "99", is returned.
	/// </summary>
	public virtual string GetLevelNumber (int theIndex) {
		var levelName = Levels[theIndex].name.ToString();
		string levelNumber = null;
		for(var i=0; i<100; i++) {
			if(i<10) {
				levelNumber = "0" + i;
			}else{
				levelNumber = i.ToString();
			}
			if(levelName.Contains(levelNumber)) {
				return levelNumber;
			}
		}
		return levelNumber;
	}

	/// <summary>
	/// Adds two copies of the text template under each non-null level: the number at a large size
	/// to the left, and the LevelTexts entry at a smaller size to the right.
	/// </summary>
	public virtual void SetLevelTexts () {
		for(var i=0; i<LevelTexts.Length; i++) {
			if(Levels[i] == null) {
				continue;
			}
			var newText = Instantiate(LevelTextObject, this.transform.position, this.transform.rotation) as GameObject;
			var levelNumberText = GetLevelNumber(i);
			newText.transform.parent = Levels[i].transform;
			newText.transform.localPosition = new Vector3(-5.0f, -0.5f, -1.0f);
			newText.GetComponent<TextMesh>().text = levelNumberText;
			newText.GetComponent<TextMesh>().fontSize = 150;
			
			var newText2 = Instantiate(LevelTextObject, this.transform.position, this.transform.rotation) as GameObject;
			newText2.transform.parent = Levels[i].transform;
			newText2.transform.localPosition = new Vector3(2.0f, -0.3f, -1.0f);
			newText2.GetComponent<TextMesh>().text = LevelTexts[i];
			newText2.GetComponent<TextMesh>().fontSize = 60;
		}
		// The template is hidden only after cloning, so the copies are made from an active object.
		if(LevelTextObject.activeInHierarchy) {
			LevelTextObject.SetActive(false);
		}
	}

	public virtual void Start () {
		_selectedLevel = GUIControl.levelToLoad-1;	//hello there, rather than -=1, write -1 so that it doesn't end up rewriting the value.  Less writing.
		
		// _farPosition must be set before setLevelPositions, which places the return button with
		// it.
		SetWidthDistance();
		SetProportions();
		
		var lastDistanceUsed = LevelGapDistance + LevelPositionY;
		getUsableLevels();
		// Clamping after getUsableLevels keeps an out-of-range GUIControl value inside the packed
		// list.
		_selectedLevel = Mathf.Clamp(_selectedLevel, 0, _usableLevels.Length-1);
		setLevelPositions(lastDistanceUsed);
		
		// Bounds are measured after positioning because they depend on the objects' screen
		// positions.
		_selectorBounds = getButtonArea(LevelSelector.transform);
		_returnBounds = getButtonArea(ReturnButton.transform);
		
		// The width values are read only during input handling, so computing them after
		// positioning is enough.
		_windowWidth = Screen.width;
		var sceneZero = Camera.main.ViewportToWorldPoint(new Vector3(0,0,8));
		var sceneOne = Camera.main.ViewportToWorldPoint(new Vector3(1,1,8));
		_sceneWidth = sceneOne.x - sceneZero.x;
		
		SetLevelTexts();
	}
	
	public virtual void Update () {
		if(Input.GetMouseButtonDown(0)) {
			// The selector's bounds are refreshed on each press because the selector moves; the
			// return button's bounds from Start are reused.
			_selectorBounds = getButtonArea(LevelSelector.transform);
			if(mouseInArea(_selectorBounds)) {
				_isSelecting = true;
			}else if(mouseInArea(_returnBounds)) {
				Debug.Log("return button pressed");
			}else{
				// Starting a drag snapshots the mouse and level positions that DraggingMovement
				// offsets from.
				_mouseStartPosition = Input.mousePosition;
				SetLevelStartPositions();
			}
		}
		if(Input.GetMouseButton(0)) {
			if(_isSelecting) {
				moveTowardsMouse();
			}else{
				DraggingMovement();
			}
		}
		if(Input.GetMouseButtonUp(0)) {
			if(_isSelecting) {
				checkSelectorPosition();
			}else{
				findClosestItem();
			}
		}
		// Snapping and the selector's return run every frame the matching flag is clear, not only
		// on release.
		if(_isDragging == false) {
			moveToSelected();
		}
		if(_isSelecting == false) {
			moveSelectorBack();
		}
	}
}
