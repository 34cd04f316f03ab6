/*
 * Runs an orb-picking screen. Once activated, it creates an icon for each element whose level is
 * above zero, sets unselected icons in two centred rows and selected ones in three tray slots
 * beside the elemental tray, and lets the player drag or tap icons between them. After
 * OrderTheOrbs the selection array is shared with GUIControl.LastUsedElementals, and every move
 * method edits it and then calls OrderTheOrbs to reposition all icons. Awake builds the buttons
 * before MakeActive shows them. Update creates the icons, handles input and, after a 0.7 second
 * close, commits the choice to the elemental GUI.
 */
using UnityEngine;
using System;

[Serializable]
public class MagicOrbSelector : MonoBehaviour {
	public GameObject TheGUICamera;
	public GameObject TheOrbSelector;
	public GameObject TheDefenseSelector;

	/// <summary>
	/// Icon prefabs for kinds 0 to 5, reached through GetTheOrb.
	/// </summary>
	public GameObject TheFireOrbIcon;
	public GameObject TheIceOrbIcon;
	public GameObject TheAirOrbIcon;
	public GameObject TheEarthOrbIcon;
	public GameObject TheShadowOrbIcon;
	public GameObject TheLightOrbIcon;
	/// <summary>
	/// Element objects for kinds 0 to 5, reached through GetTheElement and handed to the elemental
	/// GUI.
	/// </summary>
	public GameObject TheFireElement;
	public GameObject TheIceElement;
	public GameObject TheAirElement;
	public GameObject TheEarthElement;
	public GameObject TheShadowElement;
	public GameObject TheLightElement;

	/// <summary>
	/// Row heights: kinds 0-2 sit on LocationY1 and kinds 3-5 on LocationY2. OrbInList treats the
	/// band between them, widened by 1.5, as the rows.
	/// </summary>
	public float LocationY1;
	public float LocationY2;

	/// <summary>
	/// Horizontal step between icons in a row; SetStartValues multiplies it by 0.85.
	/// </summary>
	public float Separation;

	/// <summary>
	/// Prefab with a TextMesh, cloned under each icon to show its level.
	/// </summary>
	public GameObject LevelText;

	/// <summary>
	/// Committed selection, -1 meaning empty. SetSelectionToOrbs writes these and SetTheOrbs reads
	/// them.
	/// </summary>
	public int TheElemental1 = -1;
	public int TheElemental2 = -1;
	public int TheElemental3 = -1;

	public GameObject ReturnButton;

	/// <summary>
	/// Prefabs for the hint markers that CreatePointers places over the tray slots and the defenses
	/// button.
	/// </summary>
	public GameObject ElementalPointer;
	public GameObject DefensesPointer;
	public GameObject IphoneDefensesPointer;

	/// <summary>
	/// Fetched from TheGUICamera in SetStartValues. Its elementTray position anchors all three tray
	/// slot positions.
	/// </summary>
	ElementalTraysGUI _theElementals;

	/// <summary>
	/// Update does nothing while false. MakeActive sets it, and DeactivateFunctions or the end of a
	/// close clears it.
	/// </summary>
	bool _isActivated = false;

	/// <summary>
	/// Created icon instances, packed from slot 0 in creation order, so a slot number is not a
	/// kind.
	/// </summary>
	GameObject[] _activeOrbsList = new GameObject[6] {null, null, null, null, null, null};
	/// <summary>
	/// Parallel to _activeOrbsList: slot i holds the kind 0..5 of the icon in slot i, or -1.
	/// </summary>
	int[] _activeOrbIndexesList = new int[] {-1, -1, -1, -1, -1, -1}; //Keeps a reference of which kind of orbs are there.
	/// <summary>
	/// Kinds sitting in the rows, packed from index 0 with -1 after the last.
	/// </summary>
	int[] _activeOrbsInList = new int[] {-1, -1, -1, -1, -1, -1}; //Keeps a reference of which orbs are shown in the definite list
	/// <summary>
	/// Three tray slots holding kinds, -1 for empty. From the first OrderTheOrbs on, it is the same
	/// array as GUIControl.LastUsedElementals.
	/// </summary>
	int[] _selectedOrbIndexesList = new int[3]; //Keeps a reference of which orbs are shown in the selected list
	/// <summary>
	/// Preview icons made by ShowSelectedOrbs, one per tray slot.
	/// </summary>
	GameObject[] _shownIconsList = new GameObject[3] {null, null, null};

	/// <summary>
	/// A slot of _activeOrbsList, not a kind; -1 while nothing is being dragged.
	/// </summary>
	int _selectedOrb = -1; //Stores the orb currently selected

	/// <summary>
	/// Press position in screen pixels, compared on release against the 16 pixel drag threshold.
	/// </summary>
	Vector3 _startClickPosition;

	Vector3 _currentPosition1; //Stores the position of the orbs currently in the first row
	Vector3 _currentPosition2; //Stores the position of the orbs currently in the second row
	Vector3 _currentPosition3; //Stores the position of the orbs currently in the third row

	/// <summary>
	/// Set true in SetStartValues. It scales icons, tray steps and snap distance by 0.6.
	/// </summary>
	bool _isSmaller; //Store if the orbs were resized

	/// <summary>
	/// Set on press of the return or defenses button and acted on at release and at the end of the
	/// close.
	/// </summary>
	bool _clickedReturnButton;
	GameObject _defensesButton;

	bool _clickedDefenseButton;

	int _screenWidth;		// Screen width in pixels
	int _screenHeight;		// Screen height in pixels

	float _sceneWidth;		// Scene width in "meters"
	float _sceneHeight;		// Scene height in "meters"

	/// <summary>
	/// Seconds since the close started; Update finishes the close once it passes 0.7.
	/// </summary>
	float _chestTimer;

	bool _isClosing = false;

	GameObject _curtainObject;
	/// <summary>
	/// Eight label slots allocated in SetStartValues; _levelTextCounter is the next free slot.
	/// </summary>
	GameObject[] _levelTextObjects;
	int _levelTextCounter = 0;

	/// <summary>
	/// Set through SetAudios and played on close and on opening the defenses view.
	/// </summary>
	AudioClip _openAudio;
	AudioClip _closeAudio;

	/// <summary>
	/// While false, ManageClicks ignores presses on the defenses button.
	/// </summary>
	bool _canOpenDefenses = false; 

	/// <summary>
	/// Live pointer instances, kept so DestroyPointers can remove them.
	/// </summary>
	GameObject _pointer1;
	GameObject _pointer2;
	GameObject _pointer3;
	GameObject _pointer4;

	/// <summary>
	/// Called from Awake. With more than three orbs available, the tray restarts from the last used
	/// selection. Otherwise it is emptied and SetAvailableAsLastUsed fills it with every available
	/// orb, since at most three exist. Separation shrinks on every call, so calling this twice
	/// compounds the 0.85 factor.
	/// </summary>
	public virtual void SetStartValues(){
		_levelTextObjects = new GameObject[8];
		_theElementals = (ElementalTraysGUI) TheGUICamera.GetComponent(typeof(ElementalTraysGUI));

		if(CountOrbs() > 3)
		{
			_selectedOrbIndexesList[0] = GUIControl.LastUsedElementals[0];
			_selectedOrbIndexesList[1] = GUIControl.LastUsedElementals[1];
			_selectedOrbIndexesList[2] = GUIControl.LastUsedElementals[2];
		}
		else
		{
			_selectedOrbIndexesList[0] = -1;
			_selectedOrbIndexesList[1] = -1;
			_selectedOrbIndexesList[2] = -1;

			GUIControl.LastUsedElementals[0] = -1;
			GUIControl.LastUsedElementals[1] = -1;
			GUIControl.LastUsedElementals[2] = -1;
		}

		_screenWidth = Screen.width;		// Screen width in pixels
		_screenHeight = Screen.height;		// Screen height in pixels

		// Gives the visible area in world units. For example, corners at (-10,-6) and (10,6) give
		// a width of 20 and a height of 12.
		Vector3 upperRight = Camera.main.ScreenToWorldPoint(new Vector3(_screenWidth, _screenHeight, 0));
		Vector3 lowerLeft = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));

		_sceneWidth = upperRight.x - lowerLeft.x;			// Scene width in "meters"
		_sceneHeight = upperRight.y - lowerLeft.y;			// Scene height in "meters"

		_isSmaller = true;
		Separation *= 0.85f;

		// Runs after the reset above. With at most three orbs available, the slot index in
		// SetAvailableAsLastUsed stays within the three selection slots.
		if(CountOrbs() < 4)
			SetAvailableAsLastUsed();
	}

	/// <summary>
	/// Counts elements whose max level is above zero. The result, 0 to 6, decides between restoring
	/// and rebuilding the selection.
	/// </summary>
	public virtual int CountOrbs(){
		int auxCounter = 0;

		if(GUIControl.MaxFireLevel > 0)
			auxCounter++;
		if(GUIControl.MaxIceLevel > 0)
			auxCounter++;
		if(GUIControl.MaxWindLevel > 0)
			auxCounter++;
		if(GUIControl.MaxEarthLevel > 0)
			auxCounter++;
		if(GUIControl.MaxShadowLevel > 0)
			auxCounter++;
		if(GUIControl.MaxLightLevel > 0)
			auxCounter++;

		return auxCounter;
	}

	/// <summary>
	/// Writes the available kinds, in fixed order 0..5, into consecutive slots of both the shared
	/// last-used list and the local selection, leaving later slots untouched. Each available kind
	/// advances the slot, so callers must ensure at most three are available, as SetStartValues
	/// does.
	/// </summary>
	public virtual void SetAvailableAsLastUsed(){
		int auxCount = 0;

		//Check and store the current orbs.
		if(GUIControl.MaxFireLevel > 0){
			GUIControl.LastUsedElementals[auxCount] = 0;
			_selectedOrbIndexesList[auxCount] = 0;
			auxCount++;
		}
		if(GUIControl.MaxIceLevel > 0){
			GUIControl.LastUsedElementals[auxCount] = 1;
			_selectedOrbIndexesList[auxCount] = 1;
			auxCount++;
		}	
		if(GUIControl.MaxWindLevel > 0){
			GUIControl.LastUsedElementals[auxCount] = 2;
			_selectedOrbIndexesList[auxCount] = 2;
			auxCount++;
		}
		if(GUIControl.MaxEarthLevel > 0){
			GUIControl.LastUsedElementals[auxCount] = 3;
			_selectedOrbIndexesList[auxCount] = 3;
			auxCount++;
		}
		if(GUIControl.MaxShadowLevel > 0){
			GUIControl.LastUsedElementals[auxCount] = 4;
			_selectedOrbIndexesList[auxCount] = 4;
			auxCount++;
		}
		if(GUIControl.MaxLightLevel > 0){
			GUIControl.LastUsedElementals[auxCount] = 5;
			_selectedOrbIndexesList[auxCount] = 5;
			auxCount++;
		}	
	}

	/// <summary>
	/// Shows both buttons and lets Update run. _defensesButton is created in Awake, so this must
	/// come after it.
	/// </summary>
	public virtual void MakeActive(){
		_isActivated = true;
		if(!ReturnButton.activeInHierarchy)
			ReturnButton.SetActive(true);
		if(!_defensesButton.activeInHierarchy)
			_defensesButton.SetActive(true);
	}

	public virtual void DeactivateFunctions(){
		_isActivated = false;
	}

	/// <summary>
	/// Copies the committed kinds into the elemental GUI's three button and element slots; -1
	/// clears a slot. Kinds must be 0..5, since GetTheOrb returns null for anything else.
	/// </summary>
	public virtual void SetTheOrbs(){
		if(TheElemental1 > -1)
		{
			_theElementals.elementGUI.elementButton1 = GetTheOrb(TheElemental1).transform;
			_theElementals.elementGUI.elementObject1 = GetTheElement(TheElemental1);
		}
		else
		{
			_theElementals.elementGUI.elementButton1 = null;
			_theElementals.elementGUI.elementObject1 = null;
		}

		if(TheElemental2 > -1)
		{
			_theElementals.elementGUI.elementButton2 = GetTheOrb(TheElemental2).transform;
			_theElementals.elementGUI.elementObject2 = GetTheElement(TheElemental2);
		}
		else
		{
			_theElementals.elementGUI.elementButton2 = null;
			_theElementals.elementGUI.elementObject2 = null;
		}

		if(TheElemental3 > -1)
		{
			_theElementals.elementGUI.elementButton3 = GetTheOrb(TheElemental3).transform;
			_theElementals.elementGUI.elementObject3 = GetTheElement(TheElemental3);
		}
		else
		{
			_theElementals.elementGUI.elementButton3 = null;
			_theElementals.elementGUI.elementObject3 = null;
		}
	}

	/// <summary>
	/// Rebuilds the small preview of the selection at the lower left. Earlier icons are destroyed,
	/// then each filled slot gets a 0.6 scale copy of its icon prefab, stacked upward 3 units per
	/// slot from x = 1.5 - sceneWidth/2, y = -sceneHeight/4. With sceneHeight 12 the slots sit at y
	/// -3, 0 and 3.
	/// </summary>
	public virtual void ShowSelectedOrbs(){
		//Destroy any previous preview
		for(int i = 0; i < _shownIconsList.Length; i++)
		{
			if(_shownIconsList[i] != null)
				Destroy(_shownIconsList[i]);
		}

		GameObject currentOrb = null;
		float insideSeparation = 3;
		Vector3 iconBasePosition = new Vector3 (1.5f - _sceneWidth / 2, _sceneHeight*0.25f - _sceneHeight / 2, -5.5f);
		
		if(_selectedOrbIndexesList[0] != -1)
		{
			currentOrb = GetTheOrb(_selectedOrbIndexesList[0]);
			_shownIconsList[0] = (GameObject)Instantiate(currentOrb, iconBasePosition, currentOrb.transform.rotation);
			_shownIconsList[0].transform.localScale = _shownIconsList[0].transform.localScale * 0.6f;
		}
		if(_selectedOrbIndexesList[1] != -1)
		{
			currentOrb = GetTheOrb(_selectedOrbIndexesList[1]);
			_shownIconsList[1] = (GameObject)Instantiate(currentOrb, iconBasePosition, currentOrb.transform.rotation);
			_shownIconsList[1].transform.position = new Vector3 (_shownIconsList[1].transform.position.x, _shownIconsList[1].transform.position.y + insideSeparation, _shownIconsList[1].transform.position.z);
			_shownIconsList[1].transform.localScale = _shownIconsList[1].transform.localScale * 0.6f;
		}
		if(_selectedOrbIndexesList[2] != -1)
		{
			currentOrb = GetTheOrb(_selectedOrbIndexesList[2]);
			_shownIconsList[2] = (GameObject)Instantiate(currentOrb, iconBasePosition, currentOrb.transform.rotation);
			_shownIconsList[2].transform.position = new Vector3 (_shownIconsList[2].transform.position.x, _shownIconsList[2].transform.position.y + insideSeparation*2, _shownIconsList[2].transform.position.z);
			_shownIconsList[2].transform.localScale = _shownIconsList[2].transform.localScale * 0.6f;
		}
	}

	/// <summary>
	/// Only deactivates the preview icons. They stay in _shownIconsList until ShowSelectedOrbs or
	/// DestroySelectedOrbsPreview destroys them.
	/// </summary>
	public virtual void HideSelectedOrbs(){
		for(int i = 0; i < _shownIconsList.Length; i++)
		{
			if(_shownIconsList[i] != null)
				if(_shownIconsList[i].activeInHierarchy)
					_shownIconsList[i].SetActive(false);
		}
	}


	public virtual void DestroySelectedOrbsPreview(){
		for(int i = 0; i < _shownIconsList.Length; i++)
		{
			if(_shownIconsList[i] != null)
				Destroy(_shownIconsList[i]);
		}
	}

	/// <summary>
	/// Fills the selection with the first available kinds in order 0..5, up to three. The first
	/// three checks need no limit because no more than three slots can be taken by then.
	/// </summary>
	public virtual void SetPreSelectionOrbs(){
		int auxCount = 0;

		//Fills the selection with the available orbs, up to three.
		if(GUIControl.MaxFireLevel > 0){
			_selectedOrbIndexesList[auxCount] = 0;
			auxCount++;
		}
		if(GUIControl.MaxIceLevel > 0){
			_selectedOrbIndexesList[auxCount] = 1;
			auxCount++;
		}	
		if(GUIControl.MaxWindLevel > 0){
			_selectedOrbIndexesList[auxCount] = 2;
			auxCount++;
		}
		if(GUIControl.MaxEarthLevel > 0 && auxCount < 3){
			_selectedOrbIndexesList[auxCount] = 3;
			auxCount++;
		}
		if(GUIControl.MaxShadowLevel > 0 && auxCount < 3){
			_selectedOrbIndexesList[auxCount] = 4;
			auxCount++;
		}
		if(GUIControl.MaxLightLevel > 0 && auxCount < 3){
			_selectedOrbIndexesList[auxCount] = 5;
			auxCount++;
		}	

	}

	/// <summary>
	/// Must be set before the screen is activated, since ShowTheCurtain reads it on every active
	/// frame.
	/// </summary>
	public virtual void SetTheCurtain(GameObject newCurtain){
		_curtainObject = newCurtain;
	}

	/// <summary>
	/// Fades the curtain in. Each frame, alpha rises by the frame time and is capped at 0.5, so
	/// from 0 it takes about half a second at any frame rate. At 0.5 nothing changes.
	/// </summary>
	public virtual void ShowTheCurtain(){
		if(_curtainObject.renderer.material.color.a < 0.5f){
			float auxTime = Time.deltaTime;
			float tempTrans = _curtainObject.renderer.material.color.a + auxTime;
			if(tempTrans > 0.5f)
				tempTrans = 0.5f;
			float auxTrans = tempTrans;
			Color tempColor = _curtainObject.renderer.material.color;
			tempColor.a = auxTrans;
			_curtainObject.renderer.material.color = tempColor;
		}
	}

	/// <summary>
	/// The first clip plays when the defenses view opens, the second on closing.
	/// </summary>
	public virtual void SetAudios(AudioClip audio1, AudioClip audio2){
		_openAudio = audio1;
		_closeAudio = audio2;
	}

	public virtual void CanOpenDefenses(bool newValue){
		_canOpenDefenses = newValue;
	}

	/// <summary>
	/// Maps a kind 0..5 to its icon prefab in the order fire, ice, air, earth, shadow, light. Any
	/// other value, including -1, gives null.
	/// </summary>
	public virtual GameObject GetTheOrb(int theIndex){
		GameObject auxObject = null;

		if(theIndex == 0)
			auxObject = TheFireOrbIcon;
		else if(theIndex == 1)
			auxObject = TheIceOrbIcon;
		else if(theIndex == 2)
			auxObject = TheAirOrbIcon;
		else if(theIndex == 3)
			auxObject = TheEarthOrbIcon;
		else if(theIndex == 4)
			auxObject = TheShadowOrbIcon;
		else if(theIndex == 5)
			auxObject = TheLightOrbIcon;
		
		return auxObject;
	}

	/// <summary>
	/// Same mapping as GetTheOrb, but for the element objects given to the elemental GUI.
	/// </summary>
	public virtual GameObject GetTheElement(int theIndex){
		GameObject auxObject = null;
		
		if(theIndex == 0)
			auxObject = TheFireElement;
		else if(theIndex == 1)
			auxObject = TheIceElement;
		else if(theIndex == 2)
			auxObject = TheAirElement;
		else if(theIndex == 3)
			auxObject = TheEarthElement;
		else if(theIndex == 4)
			auxObject = TheShadowElement;
		else if(theIndex == 5)
			auxObject = TheLightElement;
		
		return auxObject;
	}

	/// <summary>
	/// Prepares an instantiated icon for this screen. Its cooldown visuals are hidden, and the
	/// button mesh, its direct children and the effect particles move to layer 0; deeper
	/// descendants keep their layer.
	/// </summary>
	public virtual void SetOrbGraphicSpecifics(GameObject theOrbWithSelection){
		((ElementalButtonControl)theOrbWithSelection.GetComponent(typeof(ElementalButtonControl))).CooldownMesh.SetActive(false);
		((ElementalButtonControl)theOrbWithSelection.GetComponent(typeof(ElementalButtonControl))).CooldownIndicator.SetActive(false);
		
		GameObject auxObject = ((ElementalButtonControl)theOrbWithSelection.GetComponent(typeof(ElementalButtonControl))).ButtonMesh;
		auxObject.layer = 0;
		foreach(Transform child in auxObject.transform){
			child.gameObject.layer = 0;
		}

		((ElementalButtonControl)theOrbWithSelection.GetComponent(typeof(ElementalButtonControl))).EffectParticles.layer = 0;

	}

	/// <summary>
	/// Adds an "lv N" TextMesh offset half the icon's scale left and down and 0.5 lower in z. Each
	/// call takes the next of the eight slots in _levelTextObjects. DestroyLevelTexts resets the
	/// counter, and one CreateTheOrbs pass adds at most six labels.
	/// </summary>
	public virtual void CreateLevelTextToOrb(GameObject currentOrb, int theLevel){
		string levelText = string.Concat("lv ", theLevel.ToString ());
		GameObject newText = (GameObject)Instantiate(LevelText, transform.position, LevelText.transform.rotation);
		newText.transform.position = currentOrb.transform.position;
		newText.transform.position = new Vector3 (newText.transform.position.x - currentOrb.transform.localScale.x/2, newText.transform.position.y, newText.transform.position.z);
		newText.transform.position = new Vector3 (newText.transform.position.x, newText.transform.position.y - currentOrb.transform.localScale.y/2, newText.transform.position.z);
		newText.transform.position = new Vector3 (newText.transform.position.x, newText.transform.position.y, newText.transform.position.z - 0.5f);
		((TextMesh)newText.GetComponent(typeof(TextMesh))).fontSize = 60;
		// Parenting after positioning keeps the world position just set, and makes the label
		// follow the icon while dragged.
		newText.transform.parent = currentOrb.transform;
		
		((TextMesh)newText.GetComponent(typeof(TextMesh))).text = levelText;
		
		_levelTextObjects[_levelTextCounter] = newText;
		_levelTextCounter++;
		
	}

	/// <summary>
	/// Instantiates one icon per element with a max level above zero, in kind order 0..5, packing
	/// them into the first slots of _activeOrbsList and recording each kind in the same slot of
	/// _activeOrbIndexesList. With only ice and earth available, slot 0 holds ice (1) and slot 1
	/// holds earth (3). Kinds 0-2 start on row LocationY1 and kinds 3-5 on LocationY2, all at x 0
	/// until OrderTheOrbs spreads them.
	/// </summary>
	public virtual void CreateTheOrbs () {
		int auxIndex = 0;
		
		float posZ = -5.5f;

		if(GUIControl.MaxFireLevel > 0){
			_activeOrbsList[auxIndex] = (GameObject)Instantiate(TheFireOrbIcon, new Vector3 (0, LocationY1, posZ), TheFireOrbIcon.transform.rotation);
			_activeOrbsList[auxIndex].transform.parent = transform;
			_activeOrbIndexesList[auxIndex] = 0;
			SetOrbGraphicSpecifics(_activeOrbsList[auxIndex]);
			if(_isSmaller)
				_activeOrbsList[auxIndex].transform.localScale = _activeOrbsList[auxIndex].transform.localScale * 0.6f;
			CreateLevelTextToOrb(_activeOrbsList[auxIndex], GUIControl.MaxFireLevel);
			auxIndex++;
		}
		if(GUIControl.MaxIceLevel > 0){
			_activeOrbsList[auxIndex] = (GameObject)Instantiate(TheIceOrbIcon, new Vector3 (0, LocationY1, posZ), TheIceOrbIcon.transform.rotation);
			_activeOrbsList[auxIndex].transform.parent = transform;
			_activeOrbIndexesList[auxIndex] = 1;
			SetOrbGraphicSpecifics(_activeOrbsList[auxIndex]);
			if(_isSmaller)
				_activeOrbsList[auxIndex].transform.localScale = _activeOrbsList[auxIndex].transform.localScale * 0.6f;
			CreateLevelTextToOrb(_activeOrbsList[auxIndex], GUIControl.MaxIceLevel);
			auxIndex++;
		}
		if(GUIControl.MaxWindLevel > 0){
			_activeOrbsList[auxIndex] = (GameObject)Instantiate(TheAirOrbIcon, new Vector3 (0, LocationY1, posZ), TheAirOrbIcon.transform.rotation);
			_activeOrbsList[auxIndex].transform.parent = transform;	
			_activeOrbIndexesList[auxIndex] = 2;
			SetOrbGraphicSpecifics(_activeOrbsList[auxIndex]);
			if(_isSmaller)
				_activeOrbsList[auxIndex].transform.localScale = _activeOrbsList[auxIndex].transform.localScale * 0.6f;
			CreateLevelTextToOrb(_activeOrbsList[auxIndex], GUIControl.MaxWindLevel);
			auxIndex++;
		}
		if(GUIControl.MaxEarthLevel > 0){
			_activeOrbsList[auxIndex] = (GameObject)Instantiate(TheEarthOrbIcon, new Vector3 (0, LocationY2, posZ), TheEarthOrbIcon.transform.rotation);
			_activeOrbsList[auxIndex].transform.parent = transform;
			_activeOrbIndexesList[auxIndex] = 3;
			SetOrbGraphicSpecifics(_activeOrbsList[auxIndex]);
			if(_isSmaller)
				_activeOrbsList[auxIndex].transform.localScale = _activeOrbsList[auxIndex].transform.localScale * 0.6f;
			CreateLevelTextToOrb(_activeOrbsList[auxIndex], GUIControl.MaxEarthLevel);
			auxIndex++;
		}
		if(GUIControl.MaxShadowLevel > 0){
			_activeOrbsList[auxIndex] = (GameObject)Instantiate(TheShadowOrbIcon, new Vector3 (0, LocationY2, posZ), TheShadowOrbIcon.transform.rotation);
			_activeOrbsList[auxIndex].transform.parent = transform;
			_activeOrbIndexesList[auxIndex] = 4;
			SetOrbGraphicSpecifics(_activeOrbsList[auxIndex]);
			if(_isSmaller)
				_activeOrbsList[auxIndex].transform.localScale = _activeOrbsList[auxIndex].transform.localScale * 0.6f;
			CreateLevelTextToOrb(_activeOrbsList[auxIndex], GUIControl.MaxShadowLevel);
			auxIndex++;
		}
		if(GUIControl.MaxLightLevel > 0){
			_activeOrbsList[auxIndex] = (GameObject)Instantiate(TheLightOrbIcon, new Vector3 (0, LocationY2, posZ), TheLightOrbIcon.transform.rotation);
			_activeOrbsList[auxIndex].transform.parent = transform;
			_activeOrbIndexesList[auxIndex] = 5;
			SetOrbGraphicSpecifics(_activeOrbsList[auxIndex]);
			if(_isSmaller)
				_activeOrbsList[auxIndex].transform.localScale = _activeOrbsList[auxIndex].transform.localScale * 0.6f;
			CreateLevelTextToOrb(_activeOrbsList[auxIndex], GUIControl.MaxLightLevel);
			auxIndex++;
		}

	}

	/// <summary>
	/// Recomputes every icon position from the selection. Icons whose kind is in a tray slot are
	/// remembered for that slot. All others are appended to _activeOrbsInList, counted for row one
	/// (kinds 0-2) or row two (kinds 3-5), and placed along their row in kind order. Every move
	/// method ends here, so the selection array alone decides where icons end up.
	/// </summary>
	public virtual void OrderTheOrbs(){
		// Makes the local selection the same array as GUIControl.LastUsedElementals, so every
		// later edit, including the compaction below, shows in both.
		_selectedOrbIndexesList = GUIControl.LastUsedElementals;
		int count1 = 0; //Stores orbs in first row.
		int count2 = 0; //Stores orbs in second row.
		int count3 = 0; //Stores orbs in third row.

		Vector3[] firstRowPositions;
		Vector3[] secondRowPositions;
		Vector3 traySelectionPosition = _theElementals.elementGUI.elementTray.position;
		Vector3[] selectedTrayPositions = new Vector3[3] { Vector3.zero, Vector3.zero, Vector3.zero };
		// Tray slots start one jump right of the elemental tray and step one jump each. At the 0.6
		// scale the jump is 2.1, so a tray at x -8 gives slots at -5.9, -3.8 and -1.7. OrbInTray,
		// MoveToTray and CreatePointers repeat this layout and must stay in step with it.
		float positionJump = 3.5f;
		if(_isSmaller)
			positionJump *= 0.6f;

		selectedTrayPositions[0] = traySelectionPosition;
		selectedTrayPositions[0].x += positionJump;
		selectedTrayPositions[0].z = -5.5f;
		
		selectedTrayPositions[1] = selectedTrayPositions[0];
		selectedTrayPositions[1].x += positionJump;
		selectedTrayPositions[1].z = -5.5f;
		
		selectedTrayPositions[2] = selectedTrayPositions[1];
		selectedTrayPositions[2].x += positionJump;
		selectedTrayPositions[2].z = -5.5f;
		
		int countOrbs;
		int countOrbsIndexes;
		
		bool shouldOrder;
		
		int[] auxIndex = new int[6] {-1, -1, -1, -1, -1, -1};
		int[] auxSelectedIndex = new int[3] {-1, -1, -1};
		// Rebuilt from scratch here, so edits other methods made to it are replaced by what the
		// selection implies.
		_activeOrbsInList = new int[6] {-1, -1, -1, -1, -1, -1};
		
		for(countOrbs = 0; countOrbs < _activeOrbIndexesList.Length; countOrbs++){
			shouldOrder = true;
			
			if(_activeOrbIndexesList[countOrbs] != -1){
				for(countOrbsIndexes = 0; countOrbsIndexes < _selectedOrbIndexesList.Length; countOrbsIndexes++){
					// A match records which created icon fills that tray slot and keeps it out of
					// the rows. Each selected kind needs a created icon, since tray placement
					// below indexes through this value.
					if(_selectedOrbIndexesList[countOrbsIndexes] == _activeOrbIndexesList[countOrbs]){
						auxSelectedIndex[countOrbsIndexes] = countOrbs;
						shouldOrder = false;
					}
				}
			}
			else
				shouldOrder = false;
			
			if(shouldOrder){
				if(_activeOrbIndexesList[countOrbs] < 3){
					count1++;
				}
				else{
					count2++;
				}
				
				// auxIndex and _activeOrbsInList fill in step, so position count3 pairs an icon
				// slot with its kind.
				auxIndex[count3] = countOrbs;
				
				_activeOrbsInList[count3] = _activeOrbIndexesList[countOrbs];
				
				count3++;
			}
		}
		
		// Each row holds at most three kinds, so counts are 0 to 3. A zero count returns null,
		// which is never indexed because no icon of that row remains.
		firstRowPositions = GetOrbListPositions(count1, LocationY1);
		secondRowPositions = GetOrbListPositions(count2, LocationY2);
		
		int countOrbs1 = 0;
		int countOrbs2 = 0;
		
		// Walks the unselected icons in kind order and gives each the next free position in its
		// row.
		for(countOrbs = 0; countOrbs < _activeOrbsInList.Length; countOrbs++){
			if(_activeOrbsInList[countOrbs] != -1){
				if(_activeOrbsInList[countOrbs] < 3){
					_activeOrbsList[auxIndex[countOrbs]].transform.position = firstRowPositions[countOrbs1];
					countOrbs1++;
				}
				else{
					_activeOrbsList[auxIndex[countOrbs]].transform.position = secondRowPositions[countOrbs2];
					countOrbs2++;
				}
				
			}
		}
		
		// Closes up gaps so filled slots come first. An empty slot takes the value one ahead,
		// then, if still empty, two ahead: {-1,4,-1} becomes {4,-1,-1}, and {-1,-1,5} fills slot 0
		// on the second check. auxSelectedIndex shifts the same way so it still points at the
		// right icon, and each filled slot takes the next tray position.
		int countOrbsPositions = 0;
		
		for(countOrbsIndexes = 0; countOrbsIndexes < _selectedOrbIndexesList.Length; countOrbsIndexes++){
			if(_selectedOrbIndexesList[countOrbsIndexes] == -1 &&
			   countOrbsIndexes + 1 < _selectedOrbIndexesList.Length){
				_selectedOrbIndexesList[countOrbsIndexes] = _selectedOrbIndexesList[countOrbsIndexes + 1];
				_selectedOrbIndexesList[countOrbsIndexes+1] = -1;
				
				auxSelectedIndex[countOrbsIndexes] = auxSelectedIndex[countOrbsIndexes + 1];
				auxSelectedIndex[countOrbsIndexes+1] = -1;
			}
			if(_selectedOrbIndexesList[countOrbsIndexes] == -1 &&
			   countOrbsIndexes + 2 < _selectedOrbIndexesList.Length){
				_selectedOrbIndexesList[countOrbsIndexes] = _selectedOrbIndexesList[countOrbsIndexes + 2];
				_selectedOrbIndexesList[countOrbsIndexes+2] = -1;
				
				auxSelectedIndex[countOrbsIndexes] = auxSelectedIndex[countOrbsIndexes + 2];
				auxSelectedIndex[countOrbsIndexes+2] = -1;
			}
			
			if(_selectedOrbIndexesList[countOrbsIndexes] != -1){
				_activeOrbsList[auxSelectedIndex[countOrbsIndexes]].transform.position = selectedTrayPositions[countOrbsPositions];
				countOrbsPositions++;
			}
		}
	}

	/// <summary>
	/// Returns positions centred on x 0 at steps of Separation, at height LocationY and z -5.5. For
	/// 3 icons with Separation 4 the x values are -4, 0 and 4; for 2 they are -2 and 2. Counts
	/// outside 1..6 return null.
	/// </summary>
	public virtual Vector3[] GetOrbListPositions(int numberOfOrbs, float LocationY){
		Vector3[] currentPositionList = null;
		float orbPosZ = -5.5f;
		
		if(numberOfOrbs == 1){
			currentPositionList = new Vector3[1] {Vector3.zero};
			
			currentPositionList[0] = new Vector3 (0, LocationY, orbPosZ);
		}
		else if(numberOfOrbs == 2){
			currentPositionList = new Vector3[2] {Vector3.zero, Vector3.zero};
			
			currentPositionList[0] = new Vector3 (Separation*-0.5f, LocationY, orbPosZ);
			currentPositionList[1] = new Vector3 (Separation* 0.5f, LocationY, orbPosZ);
		}
		else if(numberOfOrbs == 3){
			currentPositionList = new Vector3[3] {Vector3.zero, Vector3.zero, Vector3.zero};
			
			currentPositionList[0] = new Vector3 (Separation*-1, LocationY, orbPosZ);
			currentPositionList[1] = new Vector3 (0, LocationY, orbPosZ);
			currentPositionList[2] = new Vector3 (Separation* 1, LocationY, orbPosZ);
		}
		else if(numberOfOrbs == 4){
			currentPositionList = new Vector3[4] {Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero};
			
			currentPositionList[0] = new Vector3 (Separation*-1.5f, LocationY, orbPosZ);
			currentPositionList[1] = new Vector3 (Separation*-0.5f, LocationY, orbPosZ);
			currentPositionList[2] = new Vector3 (Separation* 0.5f, LocationY, orbPosZ);
			currentPositionList[3] = new Vector3 (Separation* 1.5f, LocationY, orbPosZ);
		}
		else if(numberOfOrbs == 5){
			currentPositionList = new Vector3[5] {Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero};
			
			currentPositionList[0] = new Vector3 (Separation*-2, LocationY, orbPosZ);
			currentPositionList[1] = new Vector3 (Separation*-1, LocationY, orbPosZ);
			currentPositionList[2] = new Vector3 (0, LocationY, orbPosZ);
			currentPositionList[3] = new Vector3 (Separation* 1, LocationY, orbPosZ);
			currentPositionList[4] = new Vector3 (Separation* 2, LocationY, orbPosZ);
		}
		else if(numberOfOrbs == 6){
			currentPositionList = new Vector3[6] {Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero};
			
			currentPositionList[0] = new Vector3 (Separation*-2.5f, LocationY, orbPosZ);
			currentPositionList[1] = new Vector3 (Separation*-1.5f, LocationY, orbPosZ);
			currentPositionList[2] = new Vector3 (Separation*-0.5f, LocationY, orbPosZ);
			currentPositionList[3] = new Vector3 (Separation* 0.5f, LocationY, orbPosZ);
			currentPositionList[4] = new Vector3 (Separation* 1.5f, LocationY, orbPosZ);
			currentPositionList[5] = new Vector3 (Separation* 2.5f, LocationY, orbPosZ);
		}
		
		return currentPositionList;
	}

	/// <summary>
	/// Matches the hit object's parent against each created icon, so an icon's collider must sit on
	/// its direct child. Returns that slot, not the kind, or -1 when there is no parent or no
	/// match.
	/// </summary>
	public virtual int GetSelectedOrb(GameObject theSelectedObject){
		int orbIndex = -1;
		
		if(theSelectedObject.transform.parent == null)
			return orbIndex;
		
		for(int z = 0; z < _activeOrbsList.Length; z++){
			if(theSelectedObject.transform.parent.gameObject == _activeOrbsList[z]){
				orbIndex = z;
				break;
			}
		}
		return orbIndex;
	}

	/// <summary>
	/// Moves the dragged icon to the cursor, keeping its z. Pixels become screen fractions, then
	/// world units with the screen centre at 0. On a 1000 pixel wide screen with sceneWidth 20, x
	/// 750 maps to 0.75*20 - 10 = 5. _selectedOrb must be a valid slot.
	/// </summary>
	public virtual void FollowMouse(){
		float positionX = Input.mousePosition.x / _screenWidth;		// Mouse X position in "percent" (0 to 1)
		float positionY = Input.mousePosition.y / _screenHeight;	// Mouse Y position in "percent" (0 to 1)

		float positionXWorld = positionX * _sceneWidth - _sceneWidth / 2;	// Mouse X position in "meters"
		float positionYWorld = positionY * _sceneHeight - _sceneHeight / 2;

		_activeOrbsList[_selectedOrb].transform.position = new Vector3 (positionXWorld, _activeOrbsList[_selectedOrb].transform.position.y, _activeOrbsList[_selectedOrb].transform.position.z);
		_activeOrbsList[_selectedOrb].transform.position = new Vector3 (_activeOrbsList[_selectedOrb].transform.position.x, positionYWorld, _activeOrbsList[_selectedOrb].transform.position.z);
	}

	/// <summary>
	/// True when the icon's y lies between LocationY2 - 1.5 and LocationY1 + 1.5, ignoring x.
	/// ManageClicks tests this before the tray, so the tray must lie outside this band for tray
	/// drops to register.
	/// </summary>
	public virtual bool OrbInList(){
		bool selectedList = false;
		
		if(_activeOrbsList[_selectedOrb].transform.position.y <= (LocationY1 + 1.5f) &&
		   _activeOrbsList[_selectedOrb].transform.position.y >= (LocationY2 - 1.5f)){
			selectedList = true;
		}
		
		return selectedList;
	}
	
	/// <summary>
	/// True when the dragged icon is within 1.5 units (0.9 at the 0.6 scale) of any tray slot
	/// position, measured in 3D including z.
	/// </summary>
	public virtual bool OrbInTray(){
		bool selectedTray = false;

		Vector3 traySelectionPosition = _theElementals.elementGUI.elementTray.position;

		Vector3[] positionsList = new Vector3[3] { Vector3.zero, Vector3.zero, Vector3.zero };
		float positionJump = 3.5f;
		if(_isSmaller)
			positionJump *= 0.6f;

		positionsList[0] = traySelectionPosition;
		positionsList[0].x += positionJump;
		positionsList[0].z = -5.5f;
		
		positionsList[1] = positionsList[0];
		positionsList[1].x += positionJump;
		positionsList[1].z = -5.5f;
		
		positionsList[2] = positionsList[1];
		positionsList[2].x += positionJump;
		positionsList[2].z = -5.5f;

		//Get the first position of the tray
		float distance = Vector3.Distance(_activeOrbsList[_selectedOrb].transform.position, positionsList[0]);
		float allowedDistance = 1.5f;
		if(_isSmaller)
			allowedDistance *= 0.6f;
		if(distance < allowedDistance)
			selectedTray = true;
		
		//Get the second position of the tray
		distance = Vector3.Distance(_activeOrbsList[_selectedOrb].transform.position, positionsList[1]);
		if(distance < allowedDistance)
			selectedTray = true;
		
		//Get the third position of the tray
		distance = Vector3.Distance(_activeOrbsList[_selectedOrb].transform.position, positionsList[2]);
		if(distance < allowedDistance)
			selectedTray = true;

		return selectedTray;
	}
	
	/// <summary>
	/// Returns the dragged kind to the rows by clearing it from its tray slot, but only while more
	/// than one slot is filled, so the tray never drops below one orb. Otherwise nothing changes
	/// and OrderTheOrbs snaps the icon back. OrderTheOrbs also rebuilds _activeOrbsInList from the
	/// selection.
	/// </summary>
	public virtual void MoveToList(){
		int auxCount = 0;
		
		//Checks how many orbs have been selected.
		for(int i = 0; i < _selectedOrbIndexesList.Length;i++){
			if(_selectedOrbIndexesList[i] != -1)
				auxCount++;
		}
		
		int currentOrb = _activeOrbIndexesList[_selectedOrb];
		
		if(auxCount > 1){
			for(int i = 0; i < _activeOrbsInList.Length; i++){
				if(_activeOrbsInList[i] == -1){
					_activeOrbsInList[i] = currentOrb;
					break;
				}
			}
			for(int i = 0; i < _selectedOrbIndexesList.Length; i++){
				if(_selectedOrbIndexesList[i] == currentOrb){
					_selectedOrbIndexesList[i] = -1;
					break;
				}
			}
		}
		else
			Debug.Log ("Did not work move to list");
		
		OrderTheOrbs();
	}
	
	/// <summary>
	/// Puts the dragged kind into the tray slot it was dropped nearest: the last of the three
	/// within range, or 0 if none. The count check always passes, since at most three slots can be
	/// filled. An empty target takes the kind after it is cleared elsewhere. A filled target swaps
	/// with the icon's old tray slot, or, if the icon came from the rows, its occupant returns to
	/// the rows. For {0,1,2}, dropping 5 on slot 1 gives {0,5,2}; dropping 0 on slot 2 gives
	/// {2,1,0}.
	/// </summary>
	public virtual void MoveToTray(){
		int auxCount = 0;
		
		//Checks how many orbs have been selected.
		for(int i = 0; i < _selectedOrbIndexesList.Length;i++){
			if(_selectedOrbIndexesList[i] != -1)
				auxCount++;
		}
		
		int currentOrb = _activeOrbIndexesList[_selectedOrb];
		int selectedIndex = 0;
		
		if(auxCount <= 3){
			for(int i = 0; i < _activeOrbsInList.Length; i++){
				if(_activeOrbsInList[i] == currentOrb){
					_activeOrbsInList[i] = -1;
					break;
				}
			}

			Vector3 traySelectionPosition = _theElementals.elementGUI.elementTray.position;

			Vector3[] positionsList = new Vector3[3] { Vector3.zero, Vector3.zero, Vector3.zero };
			float positionJump = 3.5f;
			if(_isSmaller)
				positionJump *= 0.6f;

			positionsList[0] = traySelectionPosition;
			positionsList[0].x += positionJump;
			positionsList[0].z = -5.5f;
			
			positionsList[1] = positionsList[0];
			positionsList[1].x += positionJump;
			positionsList[1].z = -5.5f;
			
			positionsList[2] = positionsList[1];
			positionsList[2].x += positionJump;
			positionsList[2].z = -5.5f;
			
			//Get the first position of the tray
			float distance = Vector3.Distance(_activeOrbsList[_selectedOrb].transform.position, positionsList[0]);
			float allowedDistance = 1.5f;
			if(_isSmaller)
				allowedDistance *= 0.6f;
			if(distance < allowedDistance)
				selectedIndex = 0;
			
			//Get the second position of the tray
			distance = Vector3.Distance(_activeOrbsList[_selectedOrb].transform.position, positionsList[1]);
			if(distance < allowedDistance)
				selectedIndex= 1;
			
			//Get the third position of the tray
			distance = Vector3.Distance(_activeOrbsList[_selectedOrb].transform.position, positionsList[2]);
			if(distance < allowedDistance)
				selectedIndex = 2;

			int auxOrb;
			
			for(int i = 0; i < _selectedOrbIndexesList.Length; i++){
				if(i == selectedIndex){
					if(_selectedOrbIndexesList[i] == -1){
						for(auxOrb = 0; auxOrb < _selectedOrbIndexesList.Length; auxOrb++){
							if(_selectedOrbIndexesList[auxOrb] == currentOrb)
								_selectedOrbIndexesList[auxOrb] = -1;
						}
						_selectedOrbIndexesList[i] = currentOrb;
						break;
					}
					else{
						for(auxOrb = 0; auxOrb < _selectedOrbIndexesList.Length; auxOrb++){
							if(_selectedOrbIndexesList[auxOrb] == currentOrb){
								_selectedOrbIndexesList[auxOrb] = _selectedOrbIndexesList[i];
								_selectedOrbIndexesList[i] = currentOrb;
								break;
							}
						}
						
						for(auxOrb = 0; auxOrb < _activeOrbsInList.Length; auxOrb++){
							if(_activeOrbsInList[auxOrb] == -1){
								_activeOrbsInList[auxOrb] = _selectedOrbIndexesList[i];
								break;
							}
						}
						_selectedOrbIndexesList[i] = currentOrb;
					}
				}
			}
		}
		else
			Debug.Log ("Did not work move to tray");
		
		OrderTheOrbs();
	}

	/// <summary>
	/// Handles a tap on a row icon. While fewer than three slots are filled, its kind goes into the
	/// first empty tray slot. With a full tray nothing changes and the icon snaps back.
	/// </summary>
	public virtual void MoveToEmptyTray(){
		int auxCount = 0;
		
		//Checks how many orbs have been selected.
		for(int i = 0; i < _selectedOrbIndexesList.Length;i++){
			if(_selectedOrbIndexesList[i] != -1)
				auxCount++;
		}
		
		int currentOrb = _activeOrbIndexesList[_selectedOrb];
		
		if(auxCount < 3){
			for(int i = 0; i < _activeOrbsInList.Length; i++){
				if(_activeOrbsInList[i] == currentOrb){
					_activeOrbsInList[i] = -1;
					break;
				}
			}
			for(int i = 0; i < _selectedOrbIndexesList.Length; i++){
				if(_selectedOrbIndexesList[i] == -1){
					_selectedOrbIndexesList[i] = currentOrb;
					break;
				}
			}
		}
		else
			Debug.Log ("Did not work move to tray");
		
		OrderTheOrbs();
	}

	/// <summary>
	/// Handles one frame of mouse input. A press raycasts up to 20 units and picks an icon, the
	/// return button, or the defenses button when allowed. A press that hits nothing counts as
	/// return when its world x is beyond ±9.5 and its y above -6.5. While held, a picked icon
	/// follows the cursor. On release, the travel distance and drop position choose the move
	/// method.
	/// </summary>
	public virtual void ManageClicks(){
		if(Input.GetMouseButtonDown(0)){
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			
			if (Physics.Raycast (ray.origin, ray.direction, out hit, 20.0f)) {
				
				_selectedOrb = GetSelectedOrb(hit.collider.gameObject);
				_startClickPosition = Input.mousePosition;
				// Only presses that missed every icon can hit a button, and either button removes
				// the tray pointers at once.
				if(_selectedOrb == -1){
					if(hit.collider.gameObject == ReturnButton){
						_clickedReturnButton = true;
						DestroyPointers();
					}else if(hit.collider.gameObject == _defensesButton && _canOpenDefenses){
						_clickedDefenseButton = true;
						DestroyPointers();
					}
				}
			}
			else{
				Vector3 auxVect = Input.mousePosition;
				
				Vector3 auxPosVect = new Vector3 (auxVect.x / _screenWidth, auxVect.y / _screenHeight, 0);	// Mouse position in "percent" (0 to 1)
				
				Vector3 startPosition = new Vector3 (auxPosVect.x * _sceneWidth - _sceneWidth / 2 , auxPosVect.y * _sceneHeight - _sceneHeight / 2, 0);
				
				if(startPosition.x < -9.5f || startPosition.x > 9.5f){
					if(startPosition.y > -6.5f){
						_clickedReturnButton = true;
						DestroyPointers();
					}
				}
			}
			
		}
		
		if(Input.GetMouseButton(0) && _selectedOrb != -1){
			FollowMouse();
		}
		
		if(Input.GetMouseButtonUp(0) && _selectedOrb != -1){
			// Distance in screen pixels between the press and release positions.
			float tolerance = Vector3.Distance (_startClickPosition, Input.mousePosition);
			// Drag: dropping into the rows returns the icon from the tray, dropping onto a tray
			// slot places or swaps it, and anywhere else snaps it back.
			if(tolerance > 16){
				if(OrbInList()){
					MoveToList();
				}
				else if(OrbInTray()){
					MoveToTray();
				}
				else{
					OrderTheOrbs();
				}
			}
			else{
				// Tap: the icon has barely moved, so a row icon goes to the first empty tray slot
				// and a tray icon goes back to the rows, acting as a toggle.
				if(OrbInList()){
					MoveToEmptyTray();
				}
				else if(OrbInTray()){
					MoveToList();
				}
				else{
					OrderTheOrbs();
				}
			}
			
			_selectedOrb = -1;
		}else if(Input.GetMouseButtonUp(0) && _clickedReturnButton){
			// Starts the close, which Update finishes once the chest timer passes 0.7 seconds.
			// Both buttons share this path and differ only there.
			AudioSource.PlayClipAtPoint(_closeAudio, transform.position);
			_isClosing = true;
			((OrbSelector)TheOrbSelector.GetComponent(typeof(OrbSelector))).ChangeChestAnimation(2);
			_chestTimer = 0;

			DestroyLevelTexts();
		}else if(Input.GetMouseButtonUp(0) && _clickedDefenseButton){
			AudioSource.PlayClipAtPoint(_closeAudio, transform.position);
			_isClosing = true;
			((OrbSelector)TheOrbSelector.GetComponent(typeof(OrbSelector))).ChangeChestAnimation(2);
			_chestTimer = 0;
			
			DestroyLevelTexts();
		}
	}

	/// <summary>
	/// Destroys the level labels and resets the counter so CreateLevelTextToOrb starts again at
	/// slot 0.
	/// </summary>
	public virtual void DestroyLevelTexts(){
		for(int i = 0; i < _levelTextObjects.Length; i++){
			if(_levelTextObjects[i] != null)
				Destroy(_levelTextObjects[i]);
		}
		_levelTextCounter = 0;
	}

	/// <summary>
	/// Commits the tray: its slots are copied into TheElemental1..3, all created icons are
	/// destroyed, the buttons are hidden, and SetTheOrbs passes the choice to the elemental GUI.
	/// Destroyed objects compare equal to null under Unity's rules, which lets Update create fresh
	/// icons on the next activation.
	/// </summary>
	public virtual void SetSelectionToOrbs () {
		
		if(_selectedOrbIndexesList[0] != -1)
			TheElemental1 = _selectedOrbIndexesList[0];
		else
			TheElemental1 = -1;
		if(_selectedOrbIndexesList[1] != -1)
			TheElemental2 = _selectedOrbIndexesList[1];
		else
			TheElemental2 = -1;
		if(_selectedOrbIndexesList[2] != -1)
			TheElemental3 = _selectedOrbIndexesList[2];
		else
			TheElemental3 = -1;
		
		for(int i = 0; i < _activeOrbsList.Length; i++)
			Destroy(_activeOrbsList[i]);
		
		if(ReturnButton.activeInHierarchy)
			ReturnButton.SetActive(false);
		if(_defensesButton.activeInHierarchy)
			_defensesButton.SetActive(false);
		
		SetTheOrbs();
	}

	/// <summary>
	/// Places one ElementalPointer over each tray slot, using the OrderTheOrbs layout but at z -3,
	/// and a DefensesPointer over the defenses button, shifted 0.65 left and 0.65 up. Update calls
	/// this each time it recreates the icons.
	/// </summary>
	public virtual void CreatePointers(){
		Vector3[] positionsList = new Vector3[3] { Vector3.zero, Vector3.zero, Vector3.zero };
		float positionJump = 3.5f;
		Vector3 traySelectionPosition = _theElementals.elementGUI.elementTray.position;
		if(_isSmaller)
			positionJump *= 0.6f;

		positionsList[0] = traySelectionPosition;
		positionsList[0].x += positionJump;
		positionsList[0].z = -3;
		
		positionsList[1] = positionsList[0];
		positionsList[1].x += positionJump;
		positionsList[1].z = -3;
		
		positionsList[2] = positionsList[1];
		positionsList[2].x += positionJump;
		positionsList[2].z = -3;

		GameObject auxPointer = null;
		auxPointer = DefensesPointer;

		_pointer1 = (GameObject)Instantiate(ElementalPointer, positionsList[0], ElementalPointer.transform.rotation);
		_pointer2 = (GameObject)Instantiate(ElementalPointer, positionsList[1], ElementalPointer.transform.rotation);
		_pointer3 = (GameObject)Instantiate(ElementalPointer, positionsList[2], ElementalPointer.transform.rotation);
		_pointer4 = (GameObject)Instantiate(auxPointer, _defensesButton.transform.position, auxPointer.transform.rotation);

		_pointer4.transform.position = new Vector3 (_pointer4.transform.position.x, _pointer4.transform.position.y, -3);
		_pointer4.transform.position = new Vector3 (_pointer4.transform.position.x - 0.65f, _pointer4.transform.position.y + 0.65f, _pointer4.transform.position.z);
	}

	/// <summary>
	/// The null checks let this run when the pointers were never made or were already removed.
	/// </summary>
	public virtual void DestroyPointers(){
		if(_pointer1 != null)
			Destroy(_pointer1);
		if(_pointer2 != null)
			Destroy (_pointer2);
		if(_pointer3 != null)
			Destroy (_pointer3);
		if(_pointer4 != null)
			Destroy (_pointer4);
	}

	/// <summary>
	/// Runs SetStartValues first because the placement below needs the scene size. The return
	/// button is scaled to 0.6 on each axis and pushed into the lower left corner, its centre half
	/// its scale in from each edge. With sceneWidth 20 and x scale 2 it sits at x -9. Both buttons
	/// start hidden until MakeActive.
	/// </summary>
	public virtual void Awake () {
		
		SetStartValues();
		
		if(ReturnButton.activeInHierarchy)
			ReturnButton.SetActive(true);
		ReturnButton.transform.localScale = new Vector3 (ReturnButton.transform.localScale.x*0.6f, ReturnButton.transform.localScale.y, ReturnButton.transform.localScale.z);
		ReturnButton.transform.localScale = new Vector3 (ReturnButton.transform.localScale.x, ReturnButton.transform.localScale.y*0.6f, ReturnButton.transform.localScale.z);
		ReturnButton.transform.localScale = new Vector3 (ReturnButton.transform.localScale.x, ReturnButton.transform.localScale.y, ReturnButton.transform.localScale.z*0.6f);
		
		ReturnButton.transform.position = new Vector3 (0 - (_sceneWidth/2-(ReturnButton.transform.localScale.x/2)), ReturnButton.transform.position.y, ReturnButton.transform.position.z);
		ReturnButton.transform.position = new Vector3 (ReturnButton.transform.position.x, 0 - (_sceneHeight/2-(ReturnButton.transform.localScale.y/2)), ReturnButton.transform.position.z);
		ReturnButton.transform.position = new Vector3 (ReturnButton.transform.position.x, ReturnButton.transform.position.y, -5.5f);
		
		// Cloned after scaling and placing, so the defenses button inherits size, height and z and
		// only needs mirroring to the right edge.
		_defensesButton = (GameObject)Instantiate(ReturnButton, ReturnButton.transform.position, ReturnButton.transform.rotation);
		_defensesButton.transform.position = new Vector3 (0 + (_sceneWidth/2-(_defensesButton.transform.localScale.x/2)), _defensesButton.transform.position.y, _defensesButton.transform.position.z);
		
		ReturnButton.SetActive(false);
		
		_defensesButton.SetActive(false);
	}

	// Update is called once per frame
	public virtual void Update () {
		if(_isActivated){
			// Icons are created on the first active frame and again after SetSelectionToOrbs has
			// destroyed them; pointers are made in the same pass.
			if(_activeOrbsList[0] == null){
				CreatePointers();
				
				CreateTheOrbs();
				OrderTheOrbs();
			}
			
			ShowTheCurtain();
			
			// During the close, input is ignored until the timer passes 0.7 seconds.
			if(!_isClosing)
				ManageClicks();
			else{
				_chestTimer += Time.deltaTime;
				
				if(_chestTimer > 0.7f){
					// Return: commit the selection, stop updating, and hand control back to the
					// OrbSelector.
					if(_clickedReturnButton){
						_isClosing = false;
						_chestTimer = 0;
						_clickedReturnButton = false;
						SetSelectionToOrbs();
						_isActivated = false;
						((OrbSelector)TheOrbSelector.GetComponent(typeof(OrbSelector))).ReactivateSelf();
					}else if(_clickedDefenseButton){
						// Defenses: commit the selection, show the preview, switch the OrbSelector
						// to defenses, then play the open sound and chest animation 1.
						_isClosing = false;
						_chestTimer = 0;
						_clickedDefenseButton = false;
						SetSelectionToOrbs();
						_isActivated = false;
						ShowSelectedOrbs();
						((OrbSelector)TheOrbSelector.GetComponent(typeof(OrbSelector))).ForceDefenseActivation();

						AudioSource.PlayClipAtPoint(_openAudio, transform.position);
						((OrbSelector)TheOrbSelector.GetComponent(typeof(OrbSelector))).ChangeChestAnimation(1);
					}
				}
			}
		}
	}
}
