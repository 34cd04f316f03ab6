using UnityEngine;

/// <summary>
/// Store screen: four categories (A-D, indices 0-3) share one pool of scrolling slots. It separates
/// taps from drags, confirms purchases, snaps the list back into range and slides it away when the
/// category changes.
/// </summary>
public class StoreControl : MonoBehaviour {
	
		
	public GameObject PuppetObject;	
	
	public GameObject IPhoneBackside;	
	public GameObject IPhoneFrontside;
	
	public GameObject IPadBackside;	
	public GameObject IPadFrontside;
	
	
	public AudioClip GroupASound;
	
	public GameObject ObjectGroupAIphone;
	public GameObject ObjectGroupAIpad;
	
	public GameObject[] ContentsOfGroupA;
	
	
	public AudioClip GroupBSound;
	
	public GameObject ObjectGroupBIphone;
	public GameObject ObjectGroupBIpad;
	
	public GameObject[] ContentsOfGroupB;
	
	public AudioClip GroupCSound;
	
	public GameObject ObjectGroupCIphone;
	public GameObject ObjectGroupCIpad;
	
	public GameObject[] ContentsOfGroupC;
	
	
	public AudioClip GroupDSound;
	
	public GameObject ObjectGroupDIphone;
	public GameObject ObjectGroupDIpad;
	
	public GameObject[] ContentsOfGroupD;
	
	/// <summary>
	/// World-unit gap between slots; slot i sits Separation * i below slot 0.
	/// </summary>
	public float Separation;
	
	
	public GameObject ItemContainer;
	
	public GameObject ItemName;
	public GameObject ItemDescription;
	public GameObject ItemPrice;
	public GameObject ItemLevelData;
	
	public GameObject ItemPurchaseButton;
	public GameObject ItemPurchaseButtonOff;
	
	public GameObject IconLocator;
	
	public AudioClip StoreButtonPressedAudio;
	
	public GameObject ConfirmationWindow;
	public GameObject ConfirmationText;
	public GameObject ConfirmationYesButton;
	public GameObject ConfirmationYesButtonOff;
	public GameObject ConfirmationNoButton;

	public GameObject ConfirmationNoButtonOff;
	
	public GameObject NoMoneyMessage;
	public GameObject NotAvailableMessage;
	
	public GameObject PurchaseEffects;
	public GameObject CategoryEffects;
	
	
	//Private Variables.
	
	GameObject _theBackside;
	GameObject _theFrontside;
	
	GameObject _objectGroupA;
	GameObject _objectGroupB;
	GameObject _objectGroupC;
	GameObject _objectGroupD;
	
	Vector3 _baseContainerPosition;
	Vector3 _relativeIconPosition;
	
	GameObject[] _containerList;
	GameObject[] _buttonList;
	GameObject[] _nameList;
	GameObject[] _priceList;
	GameObject[] _descriptionList;
	GameObject[] _levelDataList;

	
	/// <summary>
	/// Committed scroll offset of slot 0 from the base position.
	/// </summary>
	float _differenceY;
	/// <summary>
	/// Offset of the drag in progress; added to _differenceY on release, then zeroed.
	/// </summary>
	float _addedDifferenceY;
	/// <summary>
	/// -1 when the active group shows nothing, which turns off the bottom snap-back check.
	/// </summary>
	int _lastActiveContainer;
	Vector3 _firstMousePosition;
	
	/// <summary>
	/// Starts at 3 so group D is the one shown first.
	/// </summary>
	int _activeCategory = 3;
	int _selectedButton;
	
	bool _isConfirming;
	bool _isHiding;
	/// <summary>
	/// Set after a refusal message. The next press is then skipped and its release only closes the
	/// message.
	/// </summary>
	bool _hideMessageInNextClick;
	
	//Click Management
	int _categoryClicked = -1;
	/// <summary>
	/// A slot index from a purchase button press, or 0/1 for Yes/No while confirming; -1 for none.
	/// </summary>
	int _buttonClicked = -1;
	float _clickTimer;
	bool _isDragging;
	
	//Category Effects
	int _categoryAnimationState;
	GameObject _categoryShineA;
	GameObject _categoryShineB;
	GameObject _categoryShineC;
	GameObject _categoryShineD;
	
	int _currentSelection = 3;
	Vector3 _startSize;
	Vector3 _selectedSize;
	Vector3 _bigSize;
	
	
	
	//Orientation Management
		
	bool _isIphone;
	int _screenWidth;
	int _screenHeight;
	
	float _sceneWidth;
	float _sceneHeight;
	
	
	
	public virtual void Start ()
	{
		SetStartValues();
		HideEmptyGroups();
		
	}
	

	/// <summary>
	/// ManageClicks runs first so a press this frame already sets _isDragging for the move below.
	/// Input is ignored during the slide-out.
	/// </summary>
	public virtual void Update () 
	{
		if(!_isHiding)
		{
			ManageClicks();
			
			
			
		}
		
		// Dragging and snap-back never run in the same frame; the list springs back only after
		// release.
		if(_isDragging)
			FollowMouse();
		else
			MoveBackIfNecessary();
		
		AnimateClickedCategory();
		
		if(_isHiding)
			MoveToHide();
		
		// Falls back to the idle loop once a purchase or selection animation ends.
		if(!PuppetObject.animation.isPlaying)
			PuppetObject.animation.CrossFade("PJ_Idle", .5f );
		
	}
	
	
	
	/// <summary>
	/// Shows the active group's visible items in their slots and turns off every other group's
	/// items. Slots past the group's length or holding an invisible item are turned off. Slot
	/// positions are by index, so a hidden item leaves an empty gap. The same pattern repeats for
	/// each group.
	/// </summary>
	public virtual void SetActiveGroup (  ) 
	{
		
		int aiCounter;
		int relativeCounter;
		
		
		relativeCounter = 0;
		
		Debug.Log("Active Group: " + _activeCategory);
		
		
		//First group.
		if (_activeCategory == 0 )
		{ //if ActiveCategory == 0
		
			for ( aiCounter = 0; (aiCounter < _containerList.Length) ; aiCounter++ )
			{ //for
				if(aiCounter < ContentsOfGroupA.Length)
				{//if	
					if( ((ItemDataControl) ContentsOfGroupA[aiCounter].GetComponent(typeof(ItemDataControl))).GetVisibleState() ) 
					{ //if ( ItemDataControl (ContentsOfGroupA[aiCounter].GetComponent(ItemDataControl)).GetVisibleState() == true )
					
						if( !ContentsOfGroupA[aiCounter].activeInHierarchy )
							ContentsOfGroupA[aiCounter].SetActive(true);
						
						
						if( !_containerList[aiCounter].activeInHierarchy )
							_containerList[aiCounter].SetActive(true);
						
						
						SetDataText( ContentsOfGroupA, aiCounter);
						
						relativeCounter ++;
					}  //if ( ItemDataControl (ContentsOfGroupA[aiCounter].GetComponent(ItemDataControl)).GetVisibleState() == true )
					else
					{ //else
						
						if( ContentsOfGroupA[aiCounter].activeInHierarchy )
							ContentsOfGroupA[aiCounter].SetActive(false);
						
						
						if( _containerList[aiCounter].activeInHierarchy )
							_containerList[aiCounter].SetActive(false);	
					} //else
				}//if
				else
				{
					if( _containerList[aiCounter].activeInHierarchy )
						_containerList[aiCounter].SetActive(false);
				}
				
			}//for
			
		
			// Stays -1 when no item in the group is visible.
			_lastActiveContainer = relativeCounter - 1;
		} //if ActiveCategory == 0
		else
		{
			
			// Other groups' items share the same slots, so they must be off for only this group to
			// show.
			for ( aiCounter = 0; aiCounter < ContentsOfGroupA.Length ; aiCounter++ )
			{ 
				
				if( ContentsOfGroupA[aiCounter].activeInHierarchy)
					ContentsOfGroupA[aiCounter].SetActive(false);
				
			}
			
			
		}
		
		
		
		//Second group.
		if (_activeCategory == 1 )
		{ //if ActiveCategory == 1
		
			for ( aiCounter = 0; aiCounter < _containerList.Length ; aiCounter++ )
			{ //for
					if(aiCounter < ContentsOfGroupB.Length)
					{
						if( ((ItemDataControl) ContentsOfGroupB[aiCounter].GetComponent(typeof(ItemDataControl))).GetVisibleState() ) 
						{ //if ( ItemDataControl (ContentsOfGroupB[aiCounter].GetComponent(ItemDataControl)).GetVisibleState() == true )
						
							if( !ContentsOfGroupB[aiCounter].activeInHierarchy )
								ContentsOfGroupB[aiCounter].SetActive(true);
							
							if( !_containerList[aiCounter].activeInHierarchy )
								_containerList[aiCounter].SetActive(true);	
							
							SetDataText( ContentsOfGroupB, aiCounter);
							
							
							relativeCounter ++;
						}  
						else
						{ 
							if( ContentsOfGroupB[aiCounter].activeInHierarchy )
								ContentsOfGroupB[aiCounter].SetActive(false);
							
							
							if( _containerList[aiCounter].activeInHierarchy )
								_containerList[aiCounter].SetActive(false);	
							
						} 
					}
					else
					{
						if( _containerList[aiCounter].activeInHierarchy )
							_containerList[aiCounter].SetActive(false);
					}
					
			}
			
			
			_lastActiveContainer = relativeCounter - 1;
		} //if ActiveCategory == 1
		else
		{
			for ( aiCounter = 0; aiCounter < ContentsOfGroupB.Length ; aiCounter++ )
			{ 
				
				if( ContentsOfGroupB[aiCounter].activeInHierarchy)
					ContentsOfGroupB[aiCounter].SetActive(false);
				
			}
		}
		
		
		
		//Third group.
		if (_activeCategory == 2 )
		{ //if ActiveCategory == 2
		
			for ( aiCounter = 0; aiCounter < _containerList.Length ; aiCounter++ )
			
			{ //for
				if(aiCounter < ContentsOfGroupC.Length)
					{
			
						if( ((ItemDataControl) ContentsOfGroupC[aiCounter].GetComponent(typeof(ItemDataControl))).GetVisibleState() ) 
						{ //if ( ItemDataControl (ContentsOfGroupC[aiCounter].GetComponent(ItemDataControl)).GetVisibleState() == true )
							
						
							if( !ContentsOfGroupC[aiCounter].activeInHierarchy )
								ContentsOfGroupC[aiCounter].SetActive(true);
							
							
							if( !_containerList[aiCounter].activeInHierarchy )
								_containerList[aiCounter].SetActive(true);	
							
							SetDataText( ContentsOfGroupC, aiCounter);
							
							
							relativeCounter ++;
						}  
						else
						{ 
							if( ContentsOfGroupC[aiCounter].activeInHierarchy )
								ContentsOfGroupC[aiCounter].SetActive(false);
							
							
							if( _containerList[aiCounter].activeInHierarchy )
								_containerList[aiCounter].SetActive(false);	
						} 
					}
					else
					{
						if( _containerList[aiCounter].activeInHierarchy )
							_containerList[aiCounter].SetActive(false);
					}
					
			}//for
			
			
			_lastActiveContainer = relativeCounter - 1;
		} //if ActiveCategory == 2
		else
		{
			for ( aiCounter = 0; aiCounter < ContentsOfGroupC.Length ; aiCounter++ )
			{ 
					
				if( ContentsOfGroupC[aiCounter].activeInHierarchy)
					ContentsOfGroupC[aiCounter].SetActive(false);
					
			}
		}
		
		
		
		
		//Fourth group.
		if (_activeCategory == 3 )
		{ //if ActiveCategory == 3
		
			for ( aiCounter = 0; aiCounter < _containerList.Length ; aiCounter++ )
			
			{ //for
				
				if(aiCounter < ContentsOfGroupD.Length)
				{				
					if( ((ItemDataControl) ContentsOfGroupD[aiCounter].GetComponent(typeof(ItemDataControl))).GetVisibleState() ) 
					{ //if ( ItemDataControl (ContentsOfGroupD[aiCounter].GetComponent(ItemDataControl)).GetVisibleState() == true )
						
					
						if( !ContentsOfGroupD[aiCounter].activeInHierarchy )
							ContentsOfGroupD[aiCounter].SetActive(true);
						
						
						if( !_containerList[aiCounter].activeInHierarchy )
							_containerList[aiCounter].SetActive(true);	
						
						SetDataText( ContentsOfGroupD, aiCounter);
						
						
						relativeCounter ++;
					}  
					else
					{ 
						if( ContentsOfGroupD[aiCounter].activeInHierarchy )
							ContentsOfGroupD[aiCounter].SetActive(false);
						
						
						if( _containerList[aiCounter].activeInHierarchy )
							_containerList[aiCounter].SetActive(false);	
					} 
				}
				else
				{
					if( _containerList[aiCounter].activeInHierarchy )
						_containerList[aiCounter].SetActive(false);
				}
			
			}//for
			
			
			_lastActiveContainer = relativeCounter - 1;
			
		
		} //if ActiveCategory == 3
		else
		{
			for ( aiCounter = 0; aiCounter < ContentsOfGroupD.Length ; aiCounter++ )
			{ 
				
				if( ContentsOfGroupD[aiCounter].activeInHierarchy)
					ContentsOfGroupD[aiCounter].SetActive(false);
				
			}
		}
		
		
	}
	
	
	
	//Collect info from the selected item in list to populate text.
	public virtual void SetDataText ( GameObject[] theList, int selectedOne  ) 
	{
		
		int itemIndex;
		string theName;
		string thePrice;
		string theDescription;
		string theLevelData;
		
		
		// Needs an ItemDataControl on the item and a TextMesh on each text object of slot
		// selectedOne.
		itemIndex = ((ItemDataControl)theList[selectedOne].GetComponent(typeof(ItemDataControl))).StoreIndex;
		theName = ((ItemDataControl)theList[selectedOne].GetComponent(typeof(ItemDataControl))).ItemName;
		thePrice = ((ItemDataControl)theList[selectedOne].GetComponent(typeof(ItemDataControl))).GetPrice().ToString();
		theDescription = ((ItemDataControl)theList[selectedOne].GetComponent(typeof(ItemDataControl))).GetDescription();
		theLevelData = ((ItemDataControl)theList[selectedOne].GetComponent(typeof(ItemDataControl))).GetLevelData();
		
		((TextMesh)_nameList[selectedOne].GetComponent(typeof(TextMesh))).text = theName;
		
		((TextMesh)_priceList[selectedOne].GetComponent(typeof(TextMesh))).text = thePrice;
		
		((TextMesh)_descriptionList[selectedOne].GetComponent(typeof(TextMesh))).text = theDescription;
		((TextMesh)_levelDataList[selectedOne].GetComponent(typeof(TextMesh))).text = theLevelData;
		
		
	}
	
	
	
	//Return the number to store in _categoryClicked to know which group we hit.
	public virtual int CheckIfCategoryClicked ( object theClickedObject  ) 
	{
		
		
		int itemClicked;
		
		// -1 means none of the four category icons was hit, which lets ManageClicks go on to test
		// purchase buttons.
		itemClicked = -1;
		
		
		if( Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theClickedObject, _objectGroupA))
		{ //if (theClickedObject == _objectGroupA)
			itemClicked = 0;
		} //if (theClickedObject == _objectGroupA);
		else if(Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theClickedObject, _objectGroupB))
		{ //else if (theClickedObject == _objectGroupB)
			itemClicked = 1;
		} //if (theClickedObject == _objectGroupB);
		else if(Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theClickedObject, _objectGroupC))
		{ //else if (theClickedObject == _objectGroupC)
			itemClicked = 2;
		} //if (theClickedObject == _objectGroupC);
		else if(Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theClickedObject, _objectGroupD))
		{ //else if (theClickedObject == _objectGroupD)
			itemClicked = 3;
		} //if (theClickedObject == _objectGroupD);
		
		
		return itemClicked;
		
		
	}
	
	
	
	
	
	//Return the number to store in _buttonClicked to know which button we hit.
	public virtual int CheckIfButtonClicked ( object theClickedObject  ) 
	{
		Vector3 tempPosition;
		
		float finalZ;
		
		
		int itemClicked;
		
		int counter;
		
		
		// Returns the slot index of the pressed purchase button, or -1. The index is also the item
		// index in the active group.
		itemClicked = -1;
		
		
		
		//We basically changed "Where" though our code gets confused with the buttons, so we need to check which one got clicked.
		for (counter = 0; counter < _buttonList.Length; counter++)
		{ //for
			if(Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theClickedObject, _buttonList[counter]))
			{ //if (theClickedObject == _buttonList[counter])
				itemClicked = counter;
				
				break;
			} //if (theClickedObject == _buttonList[counter]);
			
		}//for
		
		
		//This "Fixes" the issue.
		if(itemClicked > -1)
		{ //if(itemClicked > -1)
		
			if(!ItemPurchaseButtonOff.activeInHierarchy )
				ItemPurchaseButtonOff.SetActive(true);
			
			
			ItemPurchaseButtonOff.transform.position = _buttonList[itemClicked].transform.position;
			// The "off" sprite covers the pressed button 0.05 lower in z, the direction the store
			// uses for layers in front.
			finalZ = ItemPurchaseButtonOff.transform.position.z - .05f;
			tempPosition = ItemPurchaseButtonOff.transform.position;
			tempPosition.z = finalZ;
			ItemPurchaseButtonOff.transform.position = tempPosition;
			
			
			PurchaseEffects.transform.position = _containerList[itemClicked].transform.position;
			finalZ = PurchaseEffects.transform.position.z - 1;
			tempPosition = PurchaseEffects.transform.position;
			tempPosition.z = finalZ;
			PurchaseEffects.transform.position = tempPosition;
			// Parented to the slot so the effect rides along during snap-back.
			PurchaseEffects.transform.parent = _containerList[itemClicked].transform;
		
		} //if(itemClicked > -1)
		
		return itemClicked;
	}
	
	
	
	
	//Depending on what we are clicked, do things.
	public virtual void ManageClickedObject (  ) 
	{
	
	
		// A category click only starts the slide-out. SetActiveGroup runs when MoveToHide reaches
		// bottom, so the contents swap while off-screen.
		if( _categoryClicked != -1)
		{ //if ( _categoryClicked != -1)
			_activeCategory = _categoryClicked;
			
			_isHiding = true;
			
		} //if ( _categoryClicked != -1)
		else if ( _buttonClicked != -1)
		{ //if ( _buttonClicked != -1)
			
			_selectedButton = _buttonClicked;
			
			GameObject[] theList;
			
			// Stays null if _activeCategory is outside 0..3, and the indexing below then throws.
			theList = null;
			
			
			if(_activeCategory == 0)
				theList = ContentsOfGroupA;
			else if(_activeCategory == 1)
				theList = ContentsOfGroupB;
			else if(_activeCategory == 2)
				theList = ContentsOfGroupC;
			else if(_activeCategory == 3)
				theList = ContentsOfGroupD;
				
			bool allowPurchase;
			int reasonNoPurchase;
				
			
			// The slot index is used directly as the item index: slot i always holds item i of the
			// active group.
			allowPurchase = ((ItemDataControl)theList[_selectedButton].GetComponent(typeof(ItemDataControl))).CheckIfCanPurchase();
			reasonNoPurchase = ((ItemDataControl)theList[_selectedButton].GetComponent(typeof(ItemDataControl))).CheckIfLocked();
			
			
			
			if( allowPurchase == true )  
				ShowPurchaseConfirmation();
			else
			{
				
				// CheckIfLocked 1 shows "not available" and 2 shows "no money". Any other value
				// shows nothing but still sets the flag below.
				if(reasonNoPurchase == 1)
				{
					if(!NotAvailableMessage.activeInHierarchy )
						NotAvailableMessage.SetActive(true);
				}
				else if(reasonNoPurchase == 2)
				{
					if(!NoMoneyMessage.activeInHierarchy )
						NoMoneyMessage.SetActive(true);
					
				}
				
				
				// The next press is ignored for hits and drags; its release only dismisses the
				// message.
				_hideMessageInNextClick = true;
				
			}
		
		
			// Plays whether or not the purchase is allowed.
			PuppetObject.animation.CrossFade("PJ_Purchase", .5f );
			
		} //if ( _buttonClicked != -1)
		
		
	}
	
	
	
	//Show the confirm menu, and allow for temporal changes.
	public virtual void ShowPurchaseConfirmation (  ) 
	{
		if(!ConfirmationWindow.activeInHierarchy )
			ConfirmationWindow.SetActive(true);
		
		
		if(!ConfirmationText.activeInHierarchy )
			ConfirmationText.SetActive(true);
		
		
		if(!ConfirmationYesButton.activeInHierarchy )
			ConfirmationYesButton.SetActive(true);
		
		
		if(!ConfirmationNoButton.activeInHierarchy )
			ConfirmationNoButton.SetActive(true);	
		
		// While true, presses only test the Yes and No buttons and no drag starts.
		_isConfirming = true;
	}
	
	
	
	
	//Hide the confirmation menu.
	public virtual void HidePurchaseConfirmation (  ) 
	{

	
		if(ConfirmationWindow.activeInHierarchy )
			ConfirmationWindow.SetActive(false);
		
		
		if(ConfirmationText.activeInHierarchy )
			ConfirmationText.SetActive(false);
		
		
		if(ConfirmationYesButton.activeInHierarchy )
			ConfirmationYesButton.SetActive(false);
		
		
		if(ConfirmationNoButton.activeInHierarchy )
			ConfirmationNoButton.SetActive(false);	
		
		_isConfirming = false;
		
	}
	
	
	
	
	
	//Make a purchase of the selected item.
	public virtual void MakePurchase (  ) 
	{

		GameObject[] theList;
		
		theList = null;
		
		
		if(_activeCategory == 0)
			theList = ContentsOfGroupA;
		else if(_activeCategory == 1)
			theList = ContentsOfGroupB;
		else if(_activeCategory == 2)
			theList = ContentsOfGroupC;
		else if(_activeCategory == 3)
			theList = ContentsOfGroupD;
		
		
			bool allowPurchase;
			int reasonNoPurchase;
		
		
			// The check repeats here because the confirmation stays open across frames between
			// showing it and pressing Yes.
			allowPurchase = ((ItemDataControl)theList[_selectedButton].GetComponent(typeof(ItemDataControl))).CheckIfCanPurchase();
			reasonNoPurchase = ((ItemDataControl)theList[_selectedButton].GetComponent(typeof(ItemDataControl))).CheckIfLocked();
		
		
			int priceItem;
		
			if( allowPurchase == true )
			{
				//First we update while off, since we will use this.
				priceItem = int.Parse(((ItemDataControl)theList[_selectedButton].GetComponent(typeof(ItemDataControl))).GetPrice().ToString());
				
				// GetPrice's text must parse as an integer, or int.Parse throws FormatException
				// before any favor is taken. Nothing here clamps the balance; only the
				// CheckIfCanPurchase result gates the subtraction.
				GUIControl.CurrentKingsFavor = (GUIControl.CurrentKingsFavor - priceItem); //Take those away!
				
				((ItemDataControl)theList[_selectedButton].GetComponent(typeof(ItemDataControl))).RaiseLevel();
				
				
				// Refresh the slots so the raised level and new price show. An item that stopped
				// being visible loses its slot here.
				SetActiveGroup();

				
			}
			else
			{
				
				if(reasonNoPurchase == 1)
				{
					if(!NotAvailableMessage.activeInHierarchy )
						NotAvailableMessage.SetActive(true);
				}
				else if(reasonNoPurchase == 2)
				{
					if(!NoMoneyMessage.activeInHierarchy )
						NoMoneyMessage.SetActive(true);
					
				}

				_hideMessageInNextClick = true;
				
			}
			
			// Runs on both outcomes, which also clears _isConfirming.
			HidePurchaseConfirmation();
		
	}
	
	
	
	
	
	//Follow the Mouse.
	public virtual void FollowMouse ( ) 
	{
		
		int counter;
		
		float newY;
		
		float heightFirst;
		float heightCurrent;
		
		float sceneStartY;
		float sceneEndY;
		
		
		// Screen y becomes a world y through its fraction of screen height. Example: screen 768
		// high, scene 20 high, drag from 384 to 576 gives 0.5 and 0.75, so y 0 to 5 and a drag
		// offset of 5.
		heightFirst = _firstMousePosition.y / _screenHeight;
		
		heightCurrent = Input.mousePosition.y / _screenHeight;
		
		sceneStartY = (heightFirst * _sceneHeight) - (_sceneHeight / 2);
		
		sceneEndY = (heightCurrent * _sceneHeight) - (_sceneHeight / 2);
		
		
		_addedDifferenceY =  sceneEndY - sceneStartY;
		
		
		
		
		
		for (counter = 0; counter < _containerList.Length; counter++ )
		{ //for
	
			
			// The drag offset is not committed yet; a release adds it into _differenceY.
			newY = (_baseContainerPosition.y + _differenceY + _addedDifferenceY);
			
			newY -= ((Separation) * counter);
			
			Vector3 tempPosition;
			
			tempPosition = _containerList[counter].transform.position;
			tempPosition.y = newY;
			_containerList[counter].transform.position = tempPosition;
	
			
		}//for
		
		
		if(_buttonClicked > -1)
		{ //if(_buttonClicked > -1)
			
			Vector3 tempPosition;
			
			float currentY;
			
			currentY = _buttonList[_buttonClicked].transform.position.y;
			// ItemPurchaseButtonOff is not parented, so its y is made to track the pressed button
			// by hand while dragging.
			tempPosition = ItemPurchaseButtonOff.transform.position; //We cannot change its axis directly.
			tempPosition.y = currentY;
			ItemPurchaseButtonOff.transform.position = tempPosition; //We update it here.
			
			currentY = _containerList[_buttonClicked].transform.position.y;
			tempPosition = PurchaseEffects.transform.position; //We cannot change its axis directly.
			tempPosition.y = currentY;
			PurchaseEffects.transform.position = tempPosition; //We update it here.
		
		}//if(_buttonClicked > -1)
		
	}
	
	
	
	
	//Move them back if needed.
	public virtual void MoveBackIfNecessary ( ) 
	{
		
		//If we are hiding, dont do this.
		if( _isHiding == true )
		{ //if ( _isHiding == true )
			return;
		} //if ( _isHiding == true )
		
		
		int counter;
		
		float distanceToCover;
		
		float casterMovement;
		
		float newY;
		
		
		
		//We check against the first and last elements for matching the base pair positions.
		if( _containerList[0].transform.position.y < _baseContainerPosition.y  )
		{ //if ( _containerList[0].transform.position.y < _baseContainerPosition.y  )
		
			//Here we get the distance going up the element position.
			distanceToCover = _baseContainerPosition.y - _containerList[0].transform.position.y;
			
			
			// Floor of 0.5 so the approach keeps a minimum speed instead of slowing forever near
			// the target. At deltaTime 0.02 the smallest step is 0.02.
			if(distanceToCover < .5f)
			{
				
				distanceToCover = .5f;
			}
			
		
			// The step is proportional to the remaining gap. A gap of 3 at deltaTime 0.02 moves 3
			// * 2 * 0.02 = 0.12 this frame.
			casterMovement = (Time.deltaTime * distanceToCover * 2); //2 Is the speed...
			
			
			//We check when the first element is about to go too far down, so once it is done, set it there.
			
			if ( (_differenceY + casterMovement) > 0 )
			{ //if ( (_differenceY + casterMovement) > 0 )
			
				// Clamp so the last step lands _differenceY on exactly 0 rather than overshooting
				// past the base.
				casterMovement = ( _differenceY * -1);
				
			}//if ( (_differenceY + casterMovement) > 0 )
			
			
			
			//Apply it to all elements.
			for (counter = 0; counter < _containerList.Length; counter++ )
			{ //for
				
				newY = (_baseContainerPosition.y + _differenceY + casterMovement);
				
				newY -= ((Separation) * counter);
				
				Vector3 tempPosition;
				
				tempPosition = _containerList[counter].transform.position;
				tempPosition.y = newY;
				_containerList[counter].transform.position = tempPosition;
				
			}//for
			
			_differenceY += casterMovement;
			
		} //if ( _containerList[0].transform.position.y < _baseContainerPosition.y  )
		else if ( _lastActiveContainer >= 0)
		{ //check against last container
			
			
			// Bottom check: the last visible slot standing above base means the list was dragged
			// too far up. The rest point is _differenceY == Separation * _lastActiveContainer; for
			// example Separation 3 and last slot 4 give 12.
			if( _containerList[_lastActiveContainer].transform.position.y > _baseContainerPosition.y  )
			{ //if ( _containerList[_lastActiveContainer].transform.position.y > _baseContainerPosition.y  )
			
			
				//Here we get the distance going down the element position.
				distanceToCover = _baseContainerPosition.y - _containerList[_lastActiveContainer].transform.position.y;
				
				
				// Mirror of the top floor: at least 0.5 downward, so the return never stalls.
				if(distanceToCover > -.5f)
				{
					distanceToCover = -.5f;
				}
				
				
				casterMovement = (Time.deltaTime * distanceToCover * 2); //2 Is the speed...
				
				
				//We check when the last element is about to go too far up, so once it is done, set it there.
				if ( (_differenceY + casterMovement) < (Separation * _lastActiveContainer) )
				{ //if ( (_differenceY + casterMovement) < (Separation * _lastActiveContainer) )
					
					// Clamp so _differenceY lands exactly on Separation * _lastActiveContainer
					// rather than overshooting.
					casterMovement = ( (Separation * _lastActiveContainer) - _differenceY);
					
				}//if ( (_differenceY + casterMovement) < (Separation * _lastActiveContainer) )
				
				
				//Apply it to all elements.
				for (counter = 0; counter < _containerList.Length; counter++ )
				{ //for
					newY = (_baseContainerPosition.y + _differenceY + casterMovement);
					
					newY -= ((Separation) * counter);
					
					Vector3 tempPosition;
					
					tempPosition = _containerList[counter].transform.position;
					tempPosition.y = newY;
					_containerList[counter].transform.position = tempPosition;				
					
				}//for
				
				
				_differenceY += casterMovement;
				
				
				
			} //if ( _containerList[_lastActiveContainer].transform.position.y > _baseContainerPosition.y  )
		} //check against last container
	}
	
	
	
	//Move them down out of view to hide them.
	public virtual void MoveToHide ( ) 
	{
		
		float casterMovementBase;
		
		// Hiding moves down at 100 world units per second. From y 0 to -16 that takes about 0.16
		// s.
		casterMovementBase = -100;
		
		float casterMovement;
		
		float newY;
		
		
		casterMovement = Time.deltaTime * casterMovementBase;
		
		
		float finalDestination;
		
		// -0.8 scene heights, the same start height CreateContainerList uses. At scene height 20
		// this is -16.
		finalDestination = (_sceneHeight * -.3f) - (_sceneHeight / 2);
		
		float nextPosition;
		
		nextPosition = _containerList[0].transform.position.y - casterMovement;
		
		
		if (nextPosition < finalDestination)
		{
			Debug.Log("-----\nThis is applied at: " + Time.time);
			
			// Snap container 0 exactly onto the destination, so the next category always starts
			// rising from the same place.
			casterMovement = finalDestination - _containerList[0].transform.position.y;
			
			// Clearing _isHiding hands the containers back to MoveBackIfNecessary, which slides
			// the new category up from this off-screen spot.
			_isHiding = false;
			
			//Hide all content and set the right one to show.
			
			HideAllInnerContent();
			
			
			// HideAllInnerContent first leaves every container on and every item off.
			// SetActiveGroup then turns on only the new group's visible items and their slots.
			SetActiveGroup();
			
			
		}
		
		for (int counter = 0; counter < _containerList.Length; counter++ )
		{ //for
			newY = (_baseContainerPosition.y + _differenceY + casterMovement);
			
			newY -= ((Separation) * counter);
			
			Vector3 tempPosition;
			
			tempPosition = _containerList[counter].transform.position;
			tempPosition.y = newY;
			_containerList[counter].transform.position = tempPosition;				
			
		}//for
		
		 _differenceY += casterMovement;
		
		
		
		
	}
	
	
	
	/// <summary>
	/// Leaves every container on and every item off. SetActiveGroup must follow to show anything.
	/// </summary>
	public virtual void HideAllInnerContent ( ) 
	{
	
		int counter;
		int toCheck;
		
		toCheck = 0;
		
		//We activate all containers.
		for ( counter = 0; counter < (_containerList.Length) ; counter++ )
		{ 
				
				
				if(counter < _containerList.Length)
				{
				
					if (!_containerList[counter].activeInHierarchy)
							_containerList[counter].SetActive(true);
				}
			
		}

		//We disable all inner elements and icons.
		for ( counter = 0; counter < ContentsOfGroupA.Length ; counter++ )
		{ 
			if( ContentsOfGroupA[counter].activeInHierarchy)
				ContentsOfGroupA[counter].SetActive(false);
		}
		
		for ( counter = 0; counter < ContentsOfGroupB.Length ; counter++ )
		{ 
			if( ContentsOfGroupB[counter].activeInHierarchy)
				ContentsOfGroupB[counter].SetActive(false);
		}
		
		for ( counter = 0; counter < ContentsOfGroupC.Length ; counter++ )
		{ 
			if( ContentsOfGroupC[counter].activeInHierarchy)
				ContentsOfGroupC[counter].SetActive(false);
		}
		
		for ( counter = 0; counter < ContentsOfGroupD.Length ; counter++ )
		{ 
			if( ContentsOfGroupD[counter].activeInHierarchy)
				ContentsOfGroupD[counter].SetActive(false);
		}
	}
	
		
	public virtual void SetStartValues()
	{
	
	
		_screenWidth = Screen.width;
		_screenHeight = Screen.height;
		
		Vector3 maxSceneSize;
		
		// With z 0 these corners give the visible extent only for an orthographic main camera. A
		// perspective camera maps both to its own position, and the size comes out as zero.
		maxSceneSize = Camera.main.ScreenToWorldPoint(new Vector3(_screenWidth, _screenHeight, 0));
		
		
		Vector3 minSceneSize;
		
		minSceneSize = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
		
		
		
		// Example: orthographic size 10 on a 1024x768 screen gives height 20 and width about
		// 26.67. The "scene * f - scene / 2" formulas below assume the camera is centred on x = y
		// = 0.
		_sceneWidth = maxSceneSize.x - minSceneSize.x;
		
		_sceneHeight = maxSceneSize.y - minSceneSize.y;
		
		
		
		//We instantiate every other object.
		if ( CategoryEffects != null )
		{ //if ( CategoryEffects != null )
		
			// All four shines spawn at this object and are moved onto their icons once the group
			// objects are placed.
			_categoryShineA = ((GameObject) Instantiate(CategoryEffects, transform.position, CategoryEffects.transform.rotation ));
			_categoryShineB = ((GameObject) Instantiate(CategoryEffects, transform.position, CategoryEffects.transform.rotation ));
			_categoryShineC = ((GameObject) Instantiate(CategoryEffects, transform.position, CategoryEffects.transform.rotation ));
			_categoryShineD = ((GameObject) Instantiate(CategoryEffects, transform.position, CategoryEffects.transform.rotation ));
			
			// Category D starts with no glow, matching the defaults _activeCategory = 3 and
			// _currentSelection = 3.
			_categoryShineD.SetActive(false);
		
		} //if ( CategoryEffects != null )
			
		
		
		
		//First off we choose the right background.
		
		_isIphone = false;
			
		if(IPhoneBackside.activeInHierarchy)
			IPhoneBackside.SetActive(false);
		
		
		if(IPhoneFrontside.activeInHierarchy)
			IPhoneFrontside.SetActive(false);
		
		
		_theBackside = IPadBackside;
		
		_theFrontside = IPadFrontside;
		
		if (!_theBackside.activeInHierarchy)
			_theBackside.SetActive(true);
		
		float distanceBaseX;
		int baseZ;
		
		baseZ = 2;
		
		
		Vector3 tempPosition;
		
		
		//His graphic should be centered always.
		tempPosition = _theBackside.transform.position; //We cannot change its axis directly.
		// Backside at z 2 and frontside at z -2. The containers keep the z 0 of
		// _baseContainerPosition, so they sit between the two.
		tempPosition.z = baseZ;
		_theBackside.transform.position = tempPosition; //We update it here.
		
		
		if (!_theFrontside.activeInHierarchy)
			_theFrontside.SetActive(true);
		
		baseZ = -2;
		
		tempPosition = _theFrontside.transform.position; //We cannot change its axis directly.
		tempPosition.z = baseZ;
		_theFrontside.transform.position = tempPosition; //We update it here.
		
		
		
		
		
		
		
		
		
		if (!PuppetObject.activeInHierarchy)
			PuppetObject.SetActive(true);
		
		
		if(_isIphone)
		{ //iphone
		
			PuppetObject.transform.localScale = new Vector3(110, 110, 110);
			
			PuppetObject.transform.parent.position = new Vector3(-12, -10, -3.5f);
			
			distanceBaseX = ((_sceneWidth * .2f) - (_sceneWidth / 2));
			
			
			//We cannot change its axis directly, because its new Vector3(x,y,z);
			tempPosition = PuppetObject.transform.parent.position; 
			tempPosition.x = distanceBaseX;
			PuppetObject.transform.parent.position = tempPosition; //We update it here.
		
		} //iphone
		else
		{ //ipad
		
			// Requires PuppetObject to have a parent, because the parent is what gets positioned.
			PuppetObject.transform.localScale = new Vector3(50, 50, 50);
			
			PuppetObject.transform.parent.position = new Vector3(-9, -10, -3.5f);
		
		} //ipad
		
		
		//We define the base distance here.
		
		
		if(_isIphone == true)
		{ //If it's an Iphone.
		
		
			distanceBaseX = .9f;
			
			
			_objectGroupA = ObjectGroupAIphone;
			_objectGroupB = ObjectGroupBIphone;
			_objectGroupC = ObjectGroupCIphone;
			_objectGroupD = ObjectGroupDIphone;
			
			if(ObjectGroupAIpad.activeInHierarchy)
				ObjectGroupAIpad.SetActive(false);
			
			if(ObjectGroupBIpad.activeInHierarchy)
				ObjectGroupBIpad.SetActive(false);
			
			if(ObjectGroupCIpad.activeInHierarchy)
				ObjectGroupCIpad.SetActive(false);
			
			if(ObjectGroupDIpad.activeInHierarchy)
				ObjectGroupDIpad.SetActive(false);
			
			
			
			//We cannot change its axis directly, because its new Vector3(x,y,z);
			tempPosition = _objectGroupA.transform.position; 
			tempPosition.x = ((_sceneWidth * .1f) - (_sceneWidth / 2));
			_objectGroupA.transform.position = tempPosition; //We update it here.
			
			tempPosition = _objectGroupA.transform.position; 
			tempPosition.y = ((_sceneHeight * distanceBaseX) - (_sceneHeight / 2));
			_objectGroupA.transform.position = tempPosition; //We update it here.
			
			
			baseZ = -3;
			
			tempPosition = _objectGroupA.transform.position; 
			tempPosition.z = baseZ;
			_objectGroupA.transform.position = tempPosition; //We update it here.
			
			
			
			
			//We cannot change its axis directly, because its new Vector3(x,y,z);
			tempPosition = _objectGroupB.transform.position; 
			tempPosition.x = ((_sceneWidth * .3f) - (_sceneWidth / 2));
			_objectGroupB.transform.position = tempPosition; //We update it here.
			
			tempPosition = _objectGroupB.transform.position; 
			tempPosition.y = ((_sceneHeight * distanceBaseX) - (_sceneHeight / 2));
			_objectGroupB.transform.position = tempPosition; //We update it here.
			
			
			
			baseZ = -3;
			
			tempPosition = _objectGroupB.transform.position; 
			tempPosition.z = baseZ;
			_objectGroupB.transform.position = tempPosition; //We update it here.
			
			
			
			
			
			//We cannot change its axis directly, because its new Vector3(x,y,z);
			tempPosition = _objectGroupC.transform.position; 
			tempPosition.x = ((_sceneWidth * .7f) - (_sceneWidth / 2));
			_objectGroupC.transform.position = tempPosition; //We update it here.
			
			tempPosition = _objectGroupC.transform.position; 
			tempPosition.y = ((_sceneHeight * distanceBaseX) - (_sceneHeight / 2));
			_objectGroupC.transform.position = tempPosition; //We update it here.
			
			
			
			baseZ = -3;
			
			tempPosition = _objectGroupC.transform.position; 
			tempPosition.z = baseZ;
			_objectGroupC.transform.position = tempPosition; //We update it here.
			
			
			
			//We cannot change its axis directly, because its new Vector3(x,y,z);
			tempPosition = _objectGroupD.transform.position; 
			tempPosition.x = ((_sceneWidth * .9f) - (_sceneWidth / 2));
			_objectGroupD.transform.position = tempPosition; //We update it here.
			
			tempPosition = _objectGroupD.transform.position; 
			tempPosition.y = ((_sceneHeight * distanceBaseX) - (_sceneHeight / 2));
			_objectGroupD.transform.position = tempPosition; //We update it here.
			
		
			
			baseZ = -3;
			
			tempPosition = _objectGroupD.transform.position; 
			tempPosition.z = baseZ;
			_objectGroupD.transform.position = tempPosition; //We update it here.
			
			
			
			_startSize = new Vector3(3, 3, 1);
			_selectedSize = new Vector3(3.8f, 3.8f, 1);
			_bigSize = new Vector3(4.5f, 4.5f, 1);
			
		} //If it's an Iphone.
		else
		{ //We check the rest, adjusting positions accordingly.

		
			_objectGroupA = ObjectGroupAIpad;
			_objectGroupB = ObjectGroupBIpad;
			_objectGroupC = ObjectGroupCIpad;
			_objectGroupD = ObjectGroupDIpad;
			
			if(ObjectGroupAIphone.activeInHierarchy)
				ObjectGroupAIphone.SetActive(false);
			
			if(ObjectGroupBIphone.activeInHierarchy)
				ObjectGroupBIphone.SetActive(false);
			
			if(ObjectGroupCIphone.activeInHierarchy)
				ObjectGroupCIphone.SetActive(false);
			
			if(ObjectGroupDIphone.activeInHierarchy)
				ObjectGroupDIphone.SetActive(false);
			
			
			
			//We cannot change its axis directly, because its new Vector3(x,y,z);
			tempPosition = _objectGroupA.transform.position; 
			// Fraction f of the width maps to a world x. Width 26.67 and f 0.93 give 24.80 - 13.33
			// = 11.47. The iPad layout puts A top-right, D top-left, B mid-left and C mid-right.
			tempPosition.x = ((_sceneWidth * .93f) - (_sceneWidth / 2));
			_objectGroupA.transform.position = tempPosition; //We update it here.
			
			tempPosition = _objectGroupA.transform.position; 
			tempPosition.y = ((_sceneHeight * .85f) - (_sceneHeight / 2));
			_objectGroupA.transform.position = tempPosition; //We update it here.
			
			
			// z -3 keeps the category icons ahead of the frontside plane at -2.
			baseZ = -3;
			
			tempPosition = _objectGroupA.transform.position; 
			tempPosition.z = baseZ;
			_objectGroupA.transform.position = tempPosition; //We update it here.
			
			
			
			
			//We cannot change its axis directly, because its new Vector3(x,y,z);
			tempPosition = _objectGroupB.transform.position; 
			tempPosition.x = ((_sceneWidth * .07f) - (_sceneWidth / 2));
			_objectGroupB.transform.position = tempPosition; //We update it here.
			
			tempPosition = _objectGroupB.transform.position; 
			tempPosition.y = ((_sceneHeight * .45f) - (_sceneHeight / 2));
			_objectGroupB.transform.position = tempPosition; //We update it here.
			
			
			
			baseZ = -3;
			
			tempPosition = _objectGroupB.transform.position; 
			tempPosition.z = baseZ;
			_objectGroupB.transform.position = tempPosition; //We update it here.
			
			
			
			
			
			//We cannot change its axis directly, because its new Vector3(x,y,z);
			tempPosition = _objectGroupC.transform.position; 
			tempPosition.x = ((_sceneWidth * .93f) - (_sceneWidth / 2));
			_objectGroupC.transform.position = tempPosition; //We update it here.
			
			tempPosition = _objectGroupC.transform.position; 
			tempPosition.y = ((_sceneHeight * .45f) - (_sceneHeight / 2));
			_objectGroupC.transform.position = tempPosition; //We update it here.
			
			
			
			baseZ = -3;
			
			tempPosition = _objectGroupC.transform.position; 
			tempPosition.z = baseZ;
			_objectGroupC.transform.position = tempPosition; //We update it here.
			
			
			
			//We cannot change its axis directly, because its new Vector3(x,y,z);
			tempPosition = _objectGroupD.transform.position; 
			tempPosition.x = ((_sceneWidth * .07f) - (_sceneWidth / 2));
			_objectGroupD.transform.position = tempPosition; //We update it here.
			
			tempPosition = _objectGroupD.transform.position; 
			tempPosition.y = ((_sceneHeight * .85f) - (_sceneHeight / 2));
			_objectGroupD.transform.position = tempPosition; //We update it here.
			
		
			
			baseZ = -3;
			
			tempPosition = _objectGroupD.transform.position; 
			tempPosition.z = baseZ;
			_objectGroupD.transform.position = tempPosition; //We update it here.
			
			
			
			// iPad icon scales: 8 at rest, 10 when selected, 12 at the peak of the pop.
			_startSize = new Vector3(8, 8, 1);
			_selectedSize = new Vector3(10, 10, 1);
			_bigSize = new Vector3(12, 12, 1);
		
		}
		
		
		//We now extract ths same data to the Glow plane, using Zed 0.5
		if ( CategoryEffects != null )
		{ //if ( CategoryEffects != null )
		
			float glowZ;
			
			_categoryShineA.transform.position = _objectGroupA.transform.position;
			// The glow sits 0.5 above its icon in z: icons at -3 put it at -2.5, between the icon
			// and the frontside at -2.
			glowZ = _categoryShineA.transform.position.z + .5f;
			tempPosition = _categoryShineA.transform.position;
			tempPosition.z = glowZ;
			_categoryShineA.transform.position = tempPosition;
			
			_categoryShineB.transform.position = _objectGroupB.transform.position;
			glowZ = _categoryShineB.transform.position.z + .5f;
			tempPosition = _categoryShineB.transform.position;
			tempPosition.z = glowZ;
			_categoryShineB.transform.position = tempPosition;
			
			_categoryShineC.transform.position = _objectGroupC.transform.position;
			glowZ = _categoryShineC.transform.position.z + .5f;
			tempPosition = _categoryShineC.transform.position;
			tempPosition.z = glowZ;
			_categoryShineC.transform.position = tempPosition;
			
			_categoryShineD.transform.position = _objectGroupD.transform.position;
			glowZ = _categoryShineD.transform.position.z + .5f;
			tempPosition = _categoryShineD.transform.position;
			tempPosition.z = glowZ;
			_categoryShineD.transform.position = tempPosition;
		
		} //if ( CategoryEffects != null )
		
		
		
		
		//Finally we set the new where position.
		_baseContainerPosition = new Vector3(0,0,0);
		
		//We cannot change its axis directly, because its new Vector3(x,y,z);
		if(_isIphone)
			_baseContainerPosition.x = ((_sceneWidth * .68f) - (_sceneWidth / 2));
		
		
		if(ItemPurchaseButtonOff.activeInHierarchy )
			ItemPurchaseButtonOff.SetActive(false);
		
		
		// The icon offset must be read before IconLocator is destroyed and before
		// CreateContainerList uses it. z is fixed at -0.1.
		_relativeIconPosition.x = (IconLocator.transform.position.x - ItemContainer.transform.position.x);
		
		_relativeIconPosition.y = (IconLocator.transform.position.y - ItemContainer.transform.position.y);
		
		_relativeIconPosition.z =  -.1f;
		
		// After this IconLocator is gone, so SetStartValues can only run once; a second call would
		// fail when reading it.
		Destroy(IconLocator);
		
		
		//Create copies of all items in list.
		CreateContainerList();
		
		//Create first group.
		SetActiveGroup();
		
		//Hide the confirmation.
		HidePurchaseConfirmation();
		
		if(PurchaseEffects.activeInHierarchy )
			PurchaseEffects.SetActive(false);
		
		
		if(NoMoneyMessage.activeInHierarchy )
			NoMoneyMessage.SetActive(false);

		if(NotAvailableMessage.activeInHierarchy )
			NotAvailableMessage.SetActive(false);

		
	}
	
	
	
	//Create the intended things.
	public virtual void CreateContainerList (  ) 
	{
	
		int listHighLength;
		
		int counter; 
		
		Vector3 tempPosition;
		float newY;
		
		
		
		//We first check which of the lists is bigger.
		listHighLength = ContentsOfGroupA.Length;
		
		
		// The slot pool is sized to the longest of the four groups so any category fits. With all
		// four groups empty the arrays have length 0, and the final _differenceY assignment throws
		// on _containerList[0].
		if(listHighLength < ContentsOfGroupB.Length)
			listHighLength = ContentsOfGroupB.Length;
		
		
		if(listHighLength < ContentsOfGroupC.Length)
			listHighLength = ContentsOfGroupC.Length;
		
		if(listHighLength < ContentsOfGroupD.Length)
			listHighLength = ContentsOfGroupD.Length;
		
		
		//To have the larger size to use.
		_containerList = new GameObject[listHighLength];
		_buttonList = new GameObject[listHighLength];
		_nameList = new GameObject[listHighLength];
		_priceList = new GameObject[listHighLength];
		_descriptionList = new GameObject[listHighLength];
		_levelDataList = new GameObject[listHighLength];
		
		
		for (counter = 0; counter < listHighLength; counter++)
		{ //for..
			
			
			// Slot 0 reuses the scene objects, which also serve as the templates for the clones.
			if(counter == 0)
			{ //if counter == 0, we use the one in the scene.
			
				_containerList[counter] = ItemContainer;
				_buttonList[counter] = ItemPurchaseButton;
				_nameList[counter] = ItemName;
				_priceList[counter] = ItemPrice;
				_descriptionList[counter] = ItemDescription;
				_levelDataList[counter] = ItemLevelData;
			} //else..
			else
			{ //else... we instatiate everything again.
			
				_containerList[counter] = ((GameObject) Instantiate(ItemContainer, 
											ItemContainer.transform.position,
											ItemContainer.transform.rotation));
				
				// Clones share the template's parent so all slots move in the same space.
				_containerList[counter].transform.parent = _containerList[counter-1].transform.parent;
		
											
				_buttonList[counter] = ((GameObject) Instantiate(ItemPurchaseButton, 
											ItemPurchaseButton.transform.position,
											ItemPurchaseButton.transform.rotation));
				
											
				_nameList[counter] = ((GameObject) Instantiate(ItemName, 
											ItemName.transform.position,
											ItemName.transform.rotation));
											
											
				_priceList[counter] = ((GameObject) Instantiate(ItemPrice, 
											ItemPrice.transform.position,
											ItemPrice.transform.rotation));
											
											
				_descriptionList[counter] = ((GameObject) Instantiate(ItemDescription, 
											ItemDescription.transform.position,
											ItemDescription.transform.rotation));
											
											
				_levelDataList[counter] = ((GameObject) Instantiate(ItemLevelData, 
											ItemLevelData.transform.position,
											ItemLevelData.transform.rotation));
				
			}//else..
			
			//For every 3D item, we need to set this up at Zero to start.
			
			if (counter < (ContentsOfGroupA.Length ))
				ContentsOfGroupA[counter].transform.position = _relativeIconPosition;
				
			if (counter < (ContentsOfGroupB.Length ))
				ContentsOfGroupB[counter].transform.position = _relativeIconPosition;
				
			if (counter < (ContentsOfGroupC.Length ))
				ContentsOfGroupC[counter].transform.position = _relativeIconPosition;
				
			if (counter < (ContentsOfGroupD.Length ))
				ContentsOfGroupD[counter].transform.position = _relativeIconPosition;
			
			
		}//for..
		
		//Then we go outside and insert parents.
		for (counter = 0; counter < listHighLength; counter++)
		{ //for..
		
			// Parenting waits until every slot exists, so each Instantiate of ItemContainer above
			// copies it without the slot-0 button, texts and items that get attached here.
			_buttonList[counter].transform.parent = _containerList[counter].transform;
				
			_nameList[counter].transform.parent = _containerList[counter].transform;
			
			_priceList[counter].transform.parent = _containerList[counter].transform;
			
			_descriptionList[counter].transform.parent = _containerList[counter].transform;
			
			_levelDataList[counter].transform.parent = _containerList[counter].transform;
			
		
			// Item i of every group shares slot i; switching categories swaps contents by
			// activation, not by moving.
			if (counter < (ContentsOfGroupA.Length ))
				ContentsOfGroupA[counter].transform.parent = _containerList[counter].transform;
			
			if (counter < (ContentsOfGroupB.Length ))
				ContentsOfGroupB[counter].transform.parent = _containerList[counter].transform;
			
			if (counter < (ContentsOfGroupC.Length ))
				ContentsOfGroupC[counter].transform.parent = _containerList[counter].transform;
			
			if (counter < (ContentsOfGroupD.Length ))
				ContentsOfGroupD[counter].transform.parent = _containerList[counter].transform;
				
		
			
			_containerList[counter].transform.position = _baseContainerPosition;
			
			
			//We always push them off camera.
			newY = ((_sceneHeight * -.3f) - (_sceneHeight / 2));
			
			//We cannot change its axis directly, because its new Vector3(x,y,z);
			tempPosition = _containerList[counter].transform.position; 
			// Every slot starts off-screen at the same height MoveToHide drives to.
			tempPosition.y = newY;
			_containerList[counter].transform.position = tempPosition; //We update it here.
		
			
			
			// Example: start -16 and Separation 3 put slot 2 at -22.
			newY = (_containerList[counter].transform.position.y  - (Separation * counter));
				
			//We cannot change its axis directly, because its new Vector3(x,y,z);
			tempPosition = _containerList[counter].transform.position; 
			tempPosition.y = newY;
			_containerList[counter].transform.position = tempPosition; //We update it here.
			
		}//for..
	
		
		// _differenceY is the y of slot 0 relative to _baseContainerPosition. Every mover rebuilds
		// slot i as base.y + _differenceY - Separation * i. Example: with scene height 20 and base
		// y 0, the start is -16, so the first frames slide the list up into view.
		_differenceY = _containerList[0].transform.position.y - _baseContainerPosition.y;
	}
	
	
	
	//Manage the clicks to the store.
	public virtual void ManageClicks (  ) 
	{
			
		
		//Now we manage the tap click.
		if (Input.GetMouseButtonDown(0) && _hideMessageInNextClick == false)
		{ //if (Input.GetMouseButtonDown(0)
			
			// A press only records what was hit; the action happens on release.
			Ray myRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			RaycastHit myPoint = new RaycastHit();
		
			
			// Hits reach at most 20 units and need colliders. A hidden group icon's collider is
			// not hit.
			if (Physics.Raycast(myRay.origin, myRay.direction, out myPoint, 20)) 
			{ //if (Physics.Raycast(myRay.origin, myRay.direction, out myPoint, 20))
				
				if(_isConfirming == false)
				{ //if(_isConfirming == false)
					
					//Here we check if the user hit one of the 4 categories.
					_categoryClicked = CheckIfCategoryClicked(myPoint.collider.gameObject);
					
					// Purchase buttons are tested only when no category icon was hit.
					if(_categoryClicked == -1 )
						_buttonClicked = CheckIfButtonClicked(myPoint.collider.gameObject);
				
						
				} //if(_isConfirming == false)
				else
				{ //else
					
					
					// While confirming, _buttonClicked is reused: 0 means Yes and 1 means No, not
					// a slot index.
					if (myPoint.collider.gameObject == ConfirmationYesButton)
					  _buttonClicked = 0;
					else if (myPoint.collider.gameObject == ConfirmationNoButton)
					  _buttonClicked = 1;
				  
				} //else
			} //if (Physics.Raycast(myRay.origin, myRay.direction, out myPoint, 20))
			
				
			// Recorded even on a miss, so every release measures its travel from this press.
			_firstMousePosition = Input.mousePosition;
		} //if (Input.GetMouseButtonDown(0)
		
		//Manage the dragging desition.
		
		if( Input.GetMouseButton(0) && _hideMessageInNextClick == false)
		{ //f( Input.GetMouseButton(0))
			
			if(_isConfirming == false)
			{ //if(_isConfirming == false)
				_isDragging = true;
			} //if(_isConfirming == false)
			
			_clickTimer += Time.deltaTime;
			
	
		}//if( Input.GetMouseButton(0)
		
		
		//We manage the bottons on.
		if (Input.GetMouseButtonUp(0))
		{ //if (Input.GetMouseButtonUp(0))
		
			
			
			if(_hideMessageInNextClick == false)
			{ //if(_hideMessageInNextClick == false)
			
							
				Vector3 distance;
				
				float distanceDone;
				
				distance = Input.mousePosition;
				
				// A tap is under 40 pixels of travel and under 0.3 s held. Anything else counts as
				// a drag and triggers no action on release.
				distanceDone = Vector3.Distance(_firstMousePosition, distance);
				
				
				//We check here if the distance is minimmum and the time is also minimum. To say it wasnt a drag.
				//if ( input hasn't moved and time click is not far away)
				if(distanceDone < 40 && _clickTimer < .3f)
				{ //if(distanceDone < 40 && _clickTimer < .3f)
					
					if(_isConfirming == false)
					{ //if(_isConfirming == false)
				
									
								//We reset the base category.
								_objectGroupA.transform.localScale = _startSize; 
								// Every tap resets all icons to rest size before the tapped one
								// pops.
								_objectGroupB.transform.localScale = _startSize; 
								_objectGroupC.transform.localScale = _startSize; 
								_objectGroupD.transform.localScale = _startSize;
								
								// This becomes -1 when a purchase button was tapped. Then no
								// category animates and all four icons stay at _startSize.
								_currentSelection = _categoryClicked;
								
									// Play a sound when clicking on the categories.
								if ( _currentSelection == 0 )
									 AudioSource.PlayClipAtPoint(GroupASound, transform.position);
								else if ( _currentSelection == 1 )
									 AudioSource.PlayClipAtPoint(GroupBSound, transform.position);
								else if ( _currentSelection == 2 )
									 AudioSource.PlayClipAtPoint(GroupCSound, transform.position);
								else if ( _currentSelection == 3 )
									 AudioSource.PlayClipAtPoint(GroupDSound, transform.position);
								
								
								//We redifine the glow effect position and state.
								
									_categoryAnimationState = 0;
									
									// The glow shows on every category except the tapped one. The
									// shines are left as they are when a purchase button was
									// tapped.
									if( CategoryEffects != null && _categoryClicked != -1)
									{ //if( CategoryEffects != null)
									
										if(_categoryClicked == 0 && _categoryShineA.activeInHierarchy == true)
											_categoryShineA.SetActive(false);
										else if(_categoryClicked != 0 && _categoryShineA.activeInHierarchy == false)
											_categoryShineA.SetActive(true);
										
										if(_categoryClicked == 1 && _categoryShineB.activeInHierarchy == true)
											_categoryShineB.SetActive(false);
										else if(_categoryClicked != 1 && _categoryShineB.activeInHierarchy == false)
											_categoryShineB.SetActive(true);
										
										if(_categoryClicked == 2 && _categoryShineC.activeInHierarchy == true)
											_categoryShineC.SetActive(false);
										else if(_categoryClicked != 2 && _categoryShineC.activeInHierarchy == false)
											_categoryShineC.SetActive(true);
										
										if(_categoryClicked == 3 && _categoryShineD.activeInHierarchy == true)
											_categoryShineD.SetActive(false);
										else if(_categoryClicked != 3 && _categoryShineD.activeInHierarchy == false)
											_categoryShineD.SetActive(true);
										
											
									} //if( CategoryEffects != null)
									
									
								
								
								ManageClickedObject();
					
					} //if(_isConfirming == false)
					else
					{
						if(_buttonClicked == 0 )
						{
							MakePurchase();
							
							
							PuppetObject.animation.CrossFade("PJ_Selection", .5f );
							
							
							//We redifine the glow effect position and state.
										
							if(PurchaseEffects.activeInHierarchy )
								PurchaseEffects.SetActive(false);
							
							// Turning it off then on makes it re-enable even if it was still
							// showing.
							PurchaseEffects.SetActive(true);
							
							
							
						}
						else if (_buttonClicked == 1 )
							HidePurchaseConfirmation();
						
					}
					
				}
				
				// Cleared after every release, tap or drag.
				_categoryClicked = -1;
				_buttonClicked = -1;
				_isDragging = false;
				_clickTimer = 0;
				
				
				_differenceY += _addedDifferenceY;
				
				_addedDifferenceY = 0;
				
				if(ItemPurchaseButtonOff.activeInHierarchy )
					ItemPurchaseButtonOff.SetActive(false);

			} //if(_hideMessageInNextClick == false)
			else
			{ //else
				// Closing a refusal message also leaves confirmation mode.
				_isConfirming = false;
				_hideMessageInNextClick = false;
				
				
				
				if(NoMoneyMessage.activeInHierarchy )
					NoMoneyMessage.SetActive(false);
				
				if(NotAvailableMessage.activeInHierarchy )
					NotAvailableMessage.SetActive(false);
			} //else
			
		}//if (Input.GetMouseButtonUp(0))
	}
	
	
	//If the category is empty, hide it!
	public virtual void HideEmptyGroups ( ) 
	{
		
		// Uses _objectGroupA-D, so it must run after SetStartValues. An empty group, or one with
		// no visible item, loses its icon.
		bool hasElements;
		
		hasElements = false;
		
		for ( int counter = 0; counter < (ContentsOfGroupA.Length) ; counter++ )
		{ 
	
			if( ((ItemDataControl) ContentsOfGroupA[counter].GetComponent(typeof(ItemDataControl))).GetVisibleState() ) 
			{ 
				hasElements = true;
				break;
			}
		}  
		
		if(!hasElements && _objectGroupA.activeInHierarchy)
		{
			_objectGroupA.SetActive(false);
		}
		
		
		
		hasElements = false;
		
		for ( int counter = 0; counter < (ContentsOfGroupB.Length) ; counter++ )
		{ 
	
			if( ((ItemDataControl) ContentsOfGroupB[counter].GetComponent(typeof(ItemDataControl))).GetVisibleState() ) 
			{ 
				hasElements = true;
				break;
			}
		}  
		
		if(!hasElements && _objectGroupB.activeInHierarchy)
		{
			_objectGroupB.SetActive(false);
		}
		
		
		
		
		hasElements = false;
		
		for ( int counter = 0; counter < (ContentsOfGroupC.Length) ; counter++ )
		{ 
	
			if( ((ItemDataControl) ContentsOfGroupC[counter].GetComponent(typeof(ItemDataControl))).GetVisibleState() ) 
			{ 
				hasElements = true;
				break;
			}
		}  
		
		if(!hasElements && _objectGroupC.activeInHierarchy)
		{
			_objectGroupC.SetActive(false);
		}
		
		
		
		
		
		hasElements = false;
		
		for ( int counter = 0; counter < (ContentsOfGroupD.Length) ; counter++ )
		{ 
	
			if( ((ItemDataControl) ContentsOfGroupD[counter].GetComponent(typeof(ItemDataControl))).GetVisibleState() ) 
			{ 
				hasElements = true;
				break;
			}
		}  
		
		if(!hasElements && _objectGroupD.activeInHierarchy)
		{
			_objectGroupD.SetActive(false);
		}
		
		
	}
	
	
	
	
	//Manage category animation.
	public virtual void AnimateClickedCategory ( ) 
	{
		
		//State 0 is pop.
		if(_categoryAnimationState == 0)
		{ //if(_categoryAnimationState == 0)
		
			// State 0 pops to _bigSize, 1 settles to _selectedSize, and 2 idles until the next tap
			// resets it to 0. The defaults pop group D on start.
			if(MakeCategoryBigger(_currentSelection) == true)
				_categoryAnimationState = 1;
			
		} //if(_categoryAnimationState == 0)
		else if ( _categoryAnimationState == 1 )
		{ //
			if(MakeCategorySelected(_currentSelection) == true)
				_categoryAnimationState = 2;
		} //


	}
	
	
	
	
	//Make it a little bigger!
	public virtual bool MakeCategoryBigger ( int theCategory ) 
	{
		
		bool isDone;
		
		
		isDone = false; 
		
		float casterMovement;
		
		
		// 25 scale units per second along the scale vector. On iPad, 8 to 12 on x and y is a
		// length of 5.66 (about 0.23 s); 12 to 10 takes about 0.11 s.
		casterMovement = Time.deltaTime * 25;
		
		
		Vector3 finalSize;
		
		finalSize = new Vector3(); 
		
		
		if(theCategory == 0)
		{ //if(theCategory == 0)
		
			finalSize = Vector3.MoveTowards(_objectGroupA.transform.localScale, _bigSize, casterMovement);
		
			_objectGroupA.transform.localScale = finalSize; 
		
		
		} //if(theCategory == 0)
		else if(theCategory == 1)
		{ //if(theCategory == 1)
		
			finalSize = Vector3.MoveTowards(_objectGroupB.transform.localScale, _bigSize, casterMovement);
		
			_objectGroupB.transform.localScale = finalSize;
		
		} //if(theCategory == 1)
		else if(theCategory == 2)
		{ //if(theCategory == 2)
		
			finalSize = Vector3.MoveTowards(_objectGroupC.transform.localScale, _bigSize, casterMovement);
		
			_objectGroupC.transform.localScale = finalSize;
		
		} //if(theCategory == 2)
		else if(theCategory == 3)
		{ //if(theCategory == 3)
		
			finalSize = Vector3.MoveTowards(_objectGroupD.transform.localScale, _bigSize, casterMovement);
		
			_objectGroupD.transform.localScale = finalSize; 
		
		} //if(theCategory == 3)
		
		
		// MoveTowards lands exactly on the target, so this test ends the step.
		if (finalSize == _bigSize)
			isDone = true;
		
		return isDone; 
	}
	
	
	
	
	//Return it to its normal size, but selected.
	public virtual bool MakeCategorySelected ( int theCategory ) 
	{

		bool isDone;
		
		
		isDone = false; 
		
		float casterMovement;
		
		
		casterMovement = Time.deltaTime * 25;
		
		
		Vector3 finalSize;
		
		finalSize = new Vector3(); 
		
		
		if(theCategory == 0)
		{ //if(theCategory == 0)
		
			finalSize = Vector3.MoveTowards(_objectGroupA.transform.localScale, _selectedSize, casterMovement);
		
			_objectGroupA.transform.localScale = finalSize; 
		
		
		} //if(theCategory == 0)
		else if(theCategory == 1)
		{ //if(theCategory == 1)
		
			finalSize = Vector3.MoveTowards(_objectGroupB.transform.localScale, _selectedSize, casterMovement);
		
			_objectGroupB.transform.localScale = finalSize;
		
		} //if(theCategory == 1)
		else if(theCategory == 2)
		{ //if(theCategory == 2)
		
			finalSize = Vector3.MoveTowards(_objectGroupC.transform.localScale, _selectedSize, casterMovement);
		
			_objectGroupC.transform.localScale = finalSize;
		
		} //if(theCategory == 2)
		else if(theCategory == 3)
		{ //if(theCategory == 3)
		
			finalSize = Vector3.MoveTowards(_objectGroupD.transform.localScale, _selectedSize, casterMovement);
		
			_objectGroupD.transform.localScale = finalSize; 
		
		} //if(theCategory == 3)
		
		
		if (finalSize == _selectedSize)
			isDone = true;
		
		return isDone; 
	}
	
	
}
