/*
 * Drives a three-slot save picker: each slot is dragged sideways and, once let go past the centre,
 * slides to its mirrored end position and becomes the selected slot. Update runs only after
 * MakeActive. It shows delete buttons once, handles mouse presses, then either moves the slots or,
 * once a slot is picked, fades them out and either asks the keyboard component for a name or loads
 * that save. A delete press opens a yes/no dialog, and Yes wipes the slot through SaveControl.
 * SetSlots, SetPositions and SetTexts must be called before activation, because Update reads their
 * objects and positions.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class SlotSelectControl : MonoBehaviour
{
	public GameObject TheLoadControl;
	
	public GameObject TheKeyboardController;
	
	public GameObject DeleteButtonUp;
	
	public GameObject DeleteButtonDown;
	
	public GameObject AreYouSureContainer;
	
	public GameObject AreYouSureYesButtonUp;
	
	public GameObject AreYouSureYesButtonDown;
	
	public GameObject AreYouSureNoButtonUp;
	
	public GameObject AreYouSureNoButtonDown;
	
	private GameObject _selector1;
	
	private GameObject _selector2;
	
	private GameObject _selector3;
	
	private GameObject _dButtonU1;
	
	private GameObject _dButtonD1;
	
	private GameObject _dButtonU2;
	
	private GameObject _dButtonD2;
	
	private GameObject _dButtonU3;
	
	private GameObject _dButtonD3;
	
	/// <summary>
	/// Resting positions of the three slots; the matching _endPos fields are these with x negated,
	/// so each slot moves between mirror images about x = 0.
	/// </summary>
	private Vector3 _startPos1;
	
	private Vector3 _startPos2;
	
	private Vector3 _startPos3;
	
	private Vector3 _endPos1;
	
	private Vector3 _endPos2;
	
	private Vector3 _endPos3;
	
	/// <summary>
	/// True when the slot holds a save; only active slots show a delete button or get it back after
	/// a dialog closes.
	/// </summary>
	private bool _active1;
	
	private bool _active2;
	
	private bool _active3;
	
	private bool _buttonsSet;
	
	private GameObject _text1;
	
	private GameObject _text2;
	
	private GameObject _text3;
	
	private bool _isActive;
	
	/// <summary>
	/// Slot currently under the mouse drag, 1 to 3, or 0 when nothing is being dragged.
	/// </summary>
	private int _dragging;
	
	/// <summary>
	/// Slot that finished sliding to its end position, 1 to 3; while it is 0, Update keeps moving
	/// slots instead of loading.
	/// </summary>
	private int _selectedSlot;
	
	private bool _areSlotsVisible = true;
	
	private bool _isNameActive;
	
	/// <summary>
	/// Slot waiting for a name from the keyboard, or 0; it is also the slot index passed to
	/// SaveControl.SetName.
	/// </summary>
	private int _manageTheNameChanger;
	
	/// <summary>
	/// 1 to 3 while a delete button is held down, 11 to 13 once the confirmation dialog is open for
	/// that slot, and 0 otherwise.
	/// </summary>
	private int _clicking;
	
	/// <summary>
	/// 1 when Yes was pressed and 2 when No was pressed in the confirmation dialog; 0 otherwise.
	/// </summary>
	private int _confirmationClick;
	
	private Vector3 _startPosition;
	
	/// <summary>
	/// Set once the keyboard has been told to take over, so ManageNameChanger runs only once per
	/// naming request.
	/// </summary>
	private bool _doKeyboardInstead;
	
	private float _textTimer;
	
	/// <summary>
	/// Screen width in pixels and visible scene width in world units, both filled by
	/// SetStartValues; ManageDrag uses them to turn cursor x into world x.
	/// </summary>
	private int _screenWidth;
	
	private float _sceneWidth;
	
	public virtual  void SetSlots( GameObject theSlot1,  GameObject theSlot2,  GameObject theSlot3)
	{
		_selector1 = theSlot1;
		_selector2 = theSlot2;
		_selector3 = theSlot3;
	}
	
	/// <summary>
	/// The end position is the start with x mirrored; for example, a start x of -3 gives an end x
	/// of 3.
	/// </summary>
	public virtual  void SetPositions( Vector3 thePosition1,  Vector3 thePosition2,  Vector3 thePosition3)
	{
		_startPos1 = thePosition1;
		_startPos2 = thePosition2;
		_startPos3 = thePosition3;
		_endPos1 = thePosition1;
		_endPos1.x *= -1;
		_endPos2 = thePosition2;
		_endPos2.x *= -1;
		_endPos3 = thePosition3;
		_endPos3.x *= -1;
	}
	
	/// <summary>
	/// Indices other than 1 to 3 are ignored. The same holds for SetTexts.
	/// </summary>
	public virtual  void SetActiveSlot( int theIndex,  bool theValue)
	{
		if (theIndex == 1)
		{
			_active1 = theValue;
		}
		else
		{
			if (theIndex == 2)
			{
				_active2 = theValue;
			}
			else
			{
				if (theIndex == 3)
				{
					_active3 = theValue;
				}
			}
		}
	}
	
	public virtual  void SetTexts( int theIndex,  GameObject theText)
	{
		if (theIndex == 1)
		{
			_text1 = theText;
		}
		else
		{
			if (theIndex == 2)
			{
				_text2 = theText;
			}
			else
			{
				if (theIndex == 3)
				{
					_text3 = theText;
				}
			}
		}
	}
	
	public virtual  void MakeActive()
	{
		_isActive = true;
	}
	
	/// <summary>
	/// A non-empty name is stored under the slot that asked for it, and _isNameActive then lets
	/// Update load that slot. An empty name cancels naming through ExternalDeactivate.
	/// </summary>
	public virtual  void SetExternalName( string newName)
	{
		if (newName != System.String.Empty)
		{
			SaveControl.SetName(_manageTheNameChanger.ToString(), newName);
			_isNameActive = true;
			_manageTheNameChanger = 0;
		}
		else
		{
			ExternalDeactivate();
		}
	}
	
	/// <summary>
	/// Puts the picker back in its idle state after naming is cancelled. The slot being named is
	/// placed at x = -1, which is not right of centre, so ManageAutoMove slides it back to its
	/// start. All selectors are reactivated with alpha 1, because DissapearSlots faded them to 0
	/// and hid them.
	/// </summary>
	public virtual  void ExternalDeactivate()
	{
		_dragging = 0;
		_selectedSlot = 0;
		if (_manageTheNameChanger == 1)
		{
			Vector3 thePos1 = _selector1.transform.position;
			thePos1.x = - 1;
			_selector1.transform.position = thePos1;
		}
		else
		{
			if (_manageTheNameChanger == 2)
			{
				Vector3 thePos2 = _selector2.transform.position;
				thePos2.x = - 1;
				_selector2.transform.position = thePos2;
			}
			else
			{
				if (_manageTheNameChanger == 3)
				{
					Vector3 thePos3 = _selector3.transform.position;
					thePos3.x = - 1;
					_selector3.transform.position = thePos3;
				}
			}
		}
		// The slot index has to be cleared after it chooses which selector to reset above, not
		// before.
		_manageTheNameChanger = 0;
		_areSlotsVisible = true;
		if (!_selector1.activeInHierarchy)
		{
			_selector1.SetActive(true);
		}
		if (!_selector2.activeInHierarchy)
		{
			_selector2.SetActive(true);
		}
		if (!_selector3.activeInHierarchy)
		{
			_selector3.SetActive(true);
		}
		Color theColor1 = _selector1.renderer.material.color;
		theColor1.a = 1;
		_selector1.renderer.material.color = theColor1;
		Color theColor2 = _selector2.renderer.material.color;
		theColor2.a = 1;
		_selector2.renderer.material.color = theColor2;
		Color theColor3 = _selector3.renderer.material.color;
		theColor3.a = 1;
		_selector3.renderer.material.color = theColor3;
		_textTimer = 0;
		_doKeyboardInstead = false;
	}
	
	/// <summary>
	/// Returns true only on a call that finds the object already exactly on target, so arrival is
	/// reported one frame after MoveTowards lands it there.
	/// </summary>
	public virtual  bool MoveObjectTo( GameObject theObject,  Vector3 thePosition,  float theSpeed)
	{
		bool result = false;
		float distRemain = (float)Vector3.Distance(theObject.transform.position, thePosition);
		if (distRemain == 0)
		{
			result = true;
		}
		else
		{
			// The step scales with the remaining distance, but never below 1, which gives an eased
			// slide. With speed 5 and deltaTime 0.02, a gap of 4 moves 0.4 in one frame, while a
			// gap of 0.5 moves 0.1.
			float theSlow = distRemain;
			if (!(theSlow >= 1))
			{
				theSlow = 1;
			};
			
			float moveForce = ((float)Time.deltaTime) * theSpeed * theSlow;
			theObject.transform.position = (Vector3)Vector3.MoveTowards(theObject.transform.position, thePosition, moveForce);
		};
		return result;
	}
	
	/// <summary>
	/// Lowers the material alpha by deltaTime/theTotalTime on each call, so a fade from full alpha
	/// takes about theTotalTime seconds. For example, 1 second at deltaTime 0.02 is 50 frames.
	/// Returns true once alpha reaches 0.
	/// </summary>
	public virtual  bool FadeScreenInTime( GameObject theScreen,  float theTotalTime)
	{
		if (!theScreen.activeInHierarchy)
		{
			theScreen.SetActive(true);
		}
		bool result = false;
		float startAlpha = theScreen.renderer.material.color.a;
		float alphaAmount = Time.deltaTime / theTotalTime;
		float targetAlpha = startAlpha - alphaAmount;
		if (!(targetAlpha >= 0))
		{
			targetAlpha = 0;
		};
		Color theColor = theScreen.renderer.material.color;
		if (!(targetAlpha <= 0))
		{
			theColor.a = targetAlpha;
			theScreen.renderer.material.color = theColor;
		}
		else
		{
			theColor.a = 0;
			theScreen.renderer.material.color = theColor;
			result = true;
		};
		return result;
	}
	
	/// <summary>
	/// The scene width comes from projecting the left and right screen edges through the main
	/// camera, so it is in world units.
	/// </summary>
	public virtual  void SetStartValues()
	{
		_screenWidth = Screen.width;
		Vector3 theScreenBounds = Camera.main.ScreenToWorldPoint(new Vector3(_screenWidth, 0, 0));
		Vector3 theScreenBounds2 = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
		_sceneWidth = theScreenBounds.x - theScreenBounds2.x;
		// Slot 1 uses the scene's own delete buttons; slots 2 and 3 get clones at the same pose,
		// which MakeButtonsAppear moves into place later.
		_dButtonU1 = DeleteButtonUp;
		_dButtonD1 = DeleteButtonDown;
		_dButtonU2 = (GameObject)UnityEngine.Object.Instantiate(DeleteButtonUp, DeleteButtonUp.transform.position, DeleteButtonUp.transform.rotation);
		_dButtonD2 = (GameObject)UnityEngine.Object.Instantiate(DeleteButtonDown, DeleteButtonDown.transform.position, DeleteButtonDown.transform.rotation);
		_dButtonU3 = (GameObject)UnityEngine.Object.Instantiate(DeleteButtonUp, DeleteButtonUp.transform.position, DeleteButtonUp.transform.rotation);
		_dButtonD3 = (GameObject)UnityEngine.Object.Instantiate(DeleteButtonDown, DeleteButtonDown.transform.position, DeleteButtonDown.transform.rotation);
		// Every delete button and the confirmation dialog start hidden. MakeButtonsAppear shows
		// buttons only for slots that hold a save.
		if (_dButtonU1.activeInHierarchy)
		{
			_dButtonU1.SetActive(false);
		}
		if (_dButtonD1.activeInHierarchy)
		{
			_dButtonD1.SetActive(false);
		}
		if (_dButtonU2.activeInHierarchy)
		{
			_dButtonU2.SetActive(false);
		}
		if (_dButtonD2.activeInHierarchy)
		{
			_dButtonD2.SetActive(false);
		}
		if (_dButtonU3.activeInHierarchy)
		{
			_dButtonU3.SetActive(false);
		}
		if (_dButtonD3.activeInHierarchy)
		{
			_dButtonD3.SetActive(false);
		}
		if (AreYouSureYesButtonDown.activeInHierarchy)
		{
			AreYouSureYesButtonDown.SetActive(false);
		}
		if (AreYouSureNoButtonDown.activeInHierarchy)
		{
			AreYouSureNoButtonDown.SetActive(false);
		}
		if (AreYouSureContainer.activeInHierarchy)
		{
			AreYouSureContainer.SetActive(false);
		}
	}
	
	/// <summary>
	/// A press raycasts up to 20 units from the cursor. Hitting a slot starts a drag; hitting a
	/// delete button or Yes/No swaps in its pressed image and records the cursor position. The
	/// release decides whether this was a click or a drag-off.
	/// </summary>
	public virtual  void ManageClicks()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			if (Physics.Raycast(ray.origin, ray.direction, out hit, 20))
			{
				if (hit.collider.gameObject == _selector1.gameObject)
				{
					_dragging = 1;
				}
				else
				{
					if (hit.collider.gameObject == _selector2.gameObject)
					{
						_dragging = 2;
					}
					else
					{
						if (hit.collider.gameObject == _selector3.gameObject)
						{
							_dragging = 3;
						}
						else
						{
							if (hit.collider.gameObject == _dButtonU1)
							{
								_clicking = 1;
								_dButtonU1.SetActive(false);
								_dButtonD1.SetActive(true);
								_startPosition = Input.mousePosition;
							}
							else
							{
								if (hit.collider.gameObject == _dButtonU2)
								{
									_clicking = 2;
									_dButtonU2.SetActive(false);
									_dButtonD2.SetActive(true);
									_startPosition = Input.mousePosition;
								}
								else
								{
									if (hit.collider.gameObject == _dButtonU3)
									{
										_clicking = 3;
										_dButtonU3.SetActive(false);
										_dButtonD3.SetActive(true);
										_startPosition = Input.mousePosition;
									}
									else
									{
										// The Yes and No buttons can only be hit while the dialog
										// is shown, which needs _clicking to be 11 to 13. The
										// release branch depends on that.
										if (hit.collider.gameObject == AreYouSureYesButtonUp)
										{
											_confirmationClick = 1;
											Debug.Log("Yes Button, clicking goes to: " + _clicking);
											AreYouSureYesButtonUp.SetActive(false);
											AreYouSureYesButtonDown.SetActive(true);
											_startPosition = Input.mousePosition;
										}
										else
										{
											if (hit.collider.gameObject == AreYouSureNoButtonUp)
											{
												_confirmationClick = 2;
												Debug.Log("No Button, clicking goes to: " + _clicking);
												AreYouSureNoButtonUp.SetActive(false);
												AreYouSureNoButtonDown.SetActive(true);
												_startPosition = Input.mousePosition;
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// Releasing always ends any slot drag. Delete and dialog handling below runs only while a
		// delete flow is in progress.
		if (Input.GetMouseButtonUp(0))
		{
			_dragging = 0;
			if (_clicking > 0)
			{
				Debug.Log("Clicking has value: " + _clicking);
				Vector3 theEndPosition = Input.mousePosition;
				float theDistance = Vector3.Distance(_startPosition, theEndPosition);
				// Cursor movement under 15 pixels counts as a click. The first click on a delete
				// button opens the dialog, and a later click on Yes or No is resolved below.
				if (!(theDistance >= 15))
				{
					if (_dButtonU1.activeInHierarchy)
					{
						_dButtonU1.SetActive(false);
					}
					if (_dButtonD1.activeInHierarchy)
					{
						_dButtonD1.SetActive(false);
					}
					if (_dButtonU2.activeInHierarchy)
					{
						_dButtonU2.SetActive(false);
					}
					if (_dButtonD2.activeInHierarchy)
					{
						_dButtonD2.SetActive(false);
					}
					if (_dButtonU3.activeInHierarchy)
					{
						_dButtonU3.SetActive(false);
					}
					if (_dButtonD3.activeInHierarchy)
					{
						_dButtonD3.SetActive(false);
					}
					if (!AreYouSureContainer.activeInHierarchy)
					{
						AreYouSureContainer.SetActive(true);
					}
					if (!AreYouSureYesButtonUp.activeInHierarchy)
					{
						AreYouSureYesButtonUp.SetActive(true);
					}
					if (AreYouSureYesButtonDown.activeInHierarchy)
					{
						AreYouSureYesButtonDown.SetActive(false);
					}
					if (!AreYouSureNoButtonUp.activeInHierarchy)
					{
						AreYouSureNoButtonUp.SetActive(true);
					}
					if (AreYouSureNoButtonDown.activeInHierarchy)
					{
						AreYouSureNoButtonDown.SetActive(false);
					}
					// A raw delete press, 1 to 3, becomes pending confirmation, 11 to 13. A value
					// already at 11 to 13 falls through unchanged, and the erase step reads that.
					if (_clicking == 1)
					{
						_clicking = 11;
					}
					if (_clicking == 2)
					{
						_clicking = 12;
					}
					if (_clicking == 3)
					{
						_clicking = 13;
					}
					// Both Yes and No close the dialog and clear the delete state. Only Yes
					// erases, on slot _clicking - 10. Delete buttons come back only for slots
					// still active, so an erased slot stays without one.
					if (_confirmationClick > 0)
					{
						if (_confirmationClick == 1)
						{
							if (_clicking == 11)
							{
								EraseValues(1);
							}
							else
							{
								if (_clicking == 12)
								{
									EraseValues(2);
								}
								else
								{
									if (_clicking == 13)
									{
										EraseValues(3);
									}
								}
							}
						}
						_confirmationClick = 0;
						_clicking = 0;
						if (AreYouSureContainer.activeInHierarchy)
						{
							AreYouSureContainer.SetActive(false);
						}
						if (_active1)
						{
							if (!_dButtonU1.activeInHierarchy)
							{
								_dButtonU1.SetActive(true);
							}
							if (_dButtonD1.activeInHierarchy)
							{
								_dButtonD1.SetActive(false);
							}
						}
						if (_active2)
						{
							if (!_dButtonU2.activeInHierarchy)
							{
								_dButtonU2.SetActive(true);
							}
							if (_dButtonD2.activeInHierarchy)
							{
								_dButtonD2.SetActive(false);
							}
						}
						if (_active3)
						{
							if (!_dButtonU3.activeInHierarchy)
							{
								_dButtonU3.SetActive(true);
							}
							if (_dButtonD3.activeInHierarchy)
							{
								_dButtonD3.SetActive(false);
							}
						}
					}
				}
				else
				{
					// Moving 15 pixels or more cancels a delete press that has not been confirmed
					// and restores the up images. A dragged-off Yes or No press only resets those
					// buttons and leaves the dialog open.
					if (_clicking < 10)
					{
						if (_active1)
						{
							if (!_dButtonU1.activeInHierarchy)
							{
								_dButtonU1.SetActive(true);
							}
							if (_dButtonD1.activeInHierarchy)
							{
								_dButtonD1.SetActive(false);
							}
						}
						if (_active2)
						{
							if (!_dButtonU2.activeInHierarchy)
							{
								_dButtonU2.SetActive(true);
							}
							if (_dButtonD2.activeInHierarchy)
							{
								_dButtonD2.SetActive(false);
							}
						}
						if (_active3)
						{
							if (!_dButtonU3.activeInHierarchy)
							{
								_dButtonU3.SetActive(true);
							}
							if (_dButtonD3.activeInHierarchy)
							{
								_dButtonD3.SetActive(false);
							}
						}
						_clicking = 0;
					}
					if (_confirmationClick > 0)
					{
						_confirmationClick = 0;
						if (!AreYouSureYesButtonUp.activeInHierarchy)
						{
							AreYouSureYesButtonUp.SetActive(true);
						}
						if (AreYouSureYesButtonDown.activeInHierarchy)
						{
							AreYouSureYesButtonDown.SetActive(false);
						}
						if (!AreYouSureNoButtonUp.activeInHierarchy)
						{
							AreYouSureNoButtonUp.SetActive(true);
						}
						if (AreYouSureNoButtonDown.activeInHierarchy)
						{
							AreYouSureNoButtonDown.SetActive(false);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Maps cursor x to world x around the screen centre. For example, on an 800-pixel screen with
	/// a scene width of 10, a cursor x of 600 gives 0.75 * 10 - 5 = 2.5. All three slots are
	/// clamped to slot 1's start and end x.
	/// </summary>
	public virtual  void ManageDrag( int theValue)
	{
		float cursorPoint = (float)(((float)Input.mousePosition.x) / _screenWidth);
		float thePosition = (float)((cursorPoint*_sceneWidth) - (_sceneWidth / 2));
		if (!(thePosition >= _startPos1.x))
		{
			thePosition = _startPos1.x;
		}
		else
		{
			if (!(thePosition <= _endPos1.x))
			{
				thePosition = _endPos1.x;
			}
		};
		if (theValue == 1)
		{
			Vector3 thePos1 = _selector1.transform.position;
			thePos1.x = thePosition;
			_selector1.transform.position = thePos1;
		}
		else
		{
			if (theValue == 2)
			{
				Vector3 thePos2 = _selector2.transform.position;
				thePos2.x = thePosition;
				_selector2.transform.position = thePos2;
			}
			else
			{
				if (theValue == 3)
				{
					Vector3 thePos3 = _selector3.transform.position;
					thePos3.x = thePosition;
					_selector3.transform.position = thePos3;
				}
			}
		}
	}
	
	/// <summary>
	/// Each slot that is not being dragged returns to its start while its x is at or left of 0.
	/// Right of 0 it slides to its end, and arriving there makes it the selected slot, so letting
	/// go past the centre commits the choice.
	/// </summary>
	public virtual  void ManageAutoMove()
	{
		if (_dragging != 1)
		{
			if (!(_selector1.transform.position.x > 0))
			{
				MoveObjectTo(_selector1, _startPos1, 5);
			}
			else
			{
				if (MoveObjectTo(_selector1, _endPos1, 5))
				{
					_selectedSlot = 1;
				}
			}
		}
		if (_dragging != 2)
		{
			if (!(_selector2.transform.position.x > 0))
			{
				MoveObjectTo(_selector2, _startPos2, 5);
			}
			else
			{
				if (MoveObjectTo(_selector2, _endPos2, 5))
				{
					_selectedSlot = 2;
				}
			}
		}
		if (_dragging != 3)
		{
			if (!(_selector3.transform.position.x > 0))
			{
				MoveObjectTo(_selector3, _startPos3, 5);
			}
			else
			{
				if (MoveObjectTo(_selector3, _endPos3, 5))
				{
					_selectedSlot = 3;
				}
			}
		}
	}
	
	/// <summary>
	/// Only the third slot's fade result is checked. When it reaches 0, all three slots are hidden
	/// and _areSlotsVisible stops Update calling this again.
	/// </summary>
	public virtual  void DissapearSlots()
	{
		FadeScreenInTime(_selector1, 1);
		FadeScreenInTime(_selector2, 1);
		if (FadeScreenInTime(_selector3, 1))
		{
			_areSlotsVisible = false;
			if (_selector1.activeInHierarchy)
			{
				_selector1.SetActive(false);
			}
			if (_selector2.activeInHierarchy)
			{
				_selector2.SetActive(false);
			}
			if (_selector3.activeInHierarchy)
			{
				_selector3.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Called every frame while the selected slot has no confirmed name. An empty stored name marks
	/// the slot for naming; an existing name lets Update load it on the next frame.
	/// </summary>
	public virtual  void ManageNameControl( int theIndex)
	{
		string theStringIndex = theIndex.ToString();
		string theName = SaveControl.GetName(theStringIndex);
		if (theName == System.String.Empty)
		{
			_manageTheNameChanger = theIndex;
		}
		else
		{
			_isNameActive = true;
		}
	}
	
	/// <summary>
	/// Tells the keyboard component to switch its inner state on. The name comes back later through
	/// SetExternalName or ExternalDeactivate.
	/// </summary>
	public virtual  void ManageNameChanger( int theValue)
	{
		_doKeyboardInstead = true;
		((ComputerKeyboardControl)TheKeyboardController.GetComponent(typeof(ComputerKeyboardControl))).ChangeInnerState(true);
	}
	
	/// <summary>
	/// Loads the chosen slot through MainLoadControl and resets the last-used selections to {0, -1,
	/// -1}. A highest level of 0 is treated as a fresh save: it starts at level 1 with the
	/// StoryBoard scene and all three finds cleared. Any other value goes to LevelSelect. Either
	/// way the loading screen scene is what is opened.
	/// </summary>
	public virtual  void LoadNextScene( int theIndex)
	{
		string theStringIndex = theIndex.ToString();
		((MainLoadControl)TheLoadControl.GetComponent(typeof(MainLoadControl))).LoadSlot(theIndex);
		GUIControl.LastUsedOrbs = new int[]{0, - 1, - 1};
		GUIControl.LastUsedElementals = new int[]{0, - 1, - 1};
		GUIControl.LastUsedDefenses = new int[]{0, - 1, - 1};
		if (GUIControl.highestLevelLoaded == 0)
		{
			GUIControl.highestLevelLoaded = 1;
			GUIControl.sceneNumber = 1;
			GUIControl.sceneToLoad = "StoryBoard";
			GUIControl.levelToLoad = 1;
			GUIControl.TigerFound = false;
			GUIControl.DragonFound = false;
			GUIControl.FairyFound = false;
		}
		else
		{
			GUIControl.sceneToLoad = "LevelSelect";
		}
		GUIControl.currentName = SaveControl.GetName(theIndex.ToString());
		Application.LoadLevel("LoadingScreen");
	}
	
	/// <summary>
	/// Each active slot's up and down delete buttons are placed on top of each other, 0.5 units
	/// left of that slot's end position. Update calls this only once, guarded by _buttonsSet.
	/// </summary>
	public virtual  void MakeButtonsAppear()
	{
		if (_active1)
		{
			if (!_dButtonU1.activeInHierarchy)
			{
				_dButtonU1.SetActive(true);
			}
			if (_dButtonD1.activeInHierarchy)
			{
				_dButtonD1.SetActive(false);
			}
			_dButtonU1.transform.position = _endPos1;
			Vector3 theButtonPos1 = _dButtonU1.transform.position;
			theButtonPos1.x = theButtonPos1.x - 0.5f;
			_dButtonU1.transform.position = theButtonPos1;
			_dButtonD1.transform.position = _dButtonU1.transform.position;
		}
		if (_active2)
		{
			if (!_dButtonU2.activeInHierarchy)
			{
				_dButtonU2.SetActive(true);
			}
			if (_dButtonD2.activeInHierarchy)
			{
				_dButtonD2.SetActive(false);
			}
			_dButtonU2.transform.position = _endPos2;
			Vector3 theButtonPos2 = _dButtonU2.transform.position;
			theButtonPos2.x = theButtonPos2.x - 0.5f;
			_dButtonU2.transform.position = theButtonPos2;
			_dButtonD2.transform.position = _dButtonU2.transform.position;
		}
		if (_active3)
		{
			if (!_dButtonU3.activeInHierarchy)
			{
				_dButtonU3.SetActive(true);
			}
			if (_dButtonD3.activeInHierarchy)
			{
				_dButtonD3.SetActive(false);
			}
			_dButtonU3.transform.position = _endPos3;
			Vector3 theButtonPos3 = _dButtonU3.transform.position;
			theButtonPos3.x = theButtonPos3.x - 0.5f;
			_dButtonU3.transform.position = theButtonPos3;
			_dButtonD3.transform.position = _dButtonU3.transform.position;
		}
	}
	
	/// <summary>
	/// Deletes the stored save, sets the slot label to the new-game text and marks the slot
	/// inactive, so its delete button is not restored when the dialog closes.
	/// </summary>
	public virtual  void EraseValues( int theIndex)
	{
		string theStringIndex = theIndex.ToString();
		SaveControl.DeleteSlot(theStringIndex);
		string theName = "[NEW GAME]";
		if (theIndex == 1)
		{
			((TextMesh)_text1.GetComponent(typeof(TextMesh))).text = theName;
			_active1 = false;
		}
		else
		{
			if (theIndex == 2)
			{
				((TextMesh)_text2.GetComponent(typeof(TextMesh))).text = theName;
				_active2 = false;
			}
			else
			{
				if (theIndex == 3)
				{
					((TextMesh)_text3.GetComponent(typeof(TextMesh))).text = theName;
					_active3 = false;
				}
			}
		}
	}
	
	public virtual void Start()
	{
		SetStartValues();
	}
	
	/// <summary>
	/// Nothing happens until MakeActive. After that, each frame handles clicks, hands naming to the
	/// keyboard once, and then either moves the slots or, after a selection, fades them and names
	/// or loads the chosen slot.
	/// </summary>
	public virtual void Update()
	{
		if (!_isActive)
		{
			return ;
		};
		if (!_buttonsSet)
		{
			MakeButtonsAppear();
			_buttonsSet = true;
		};
		ManageClicks();
		if (_manageTheNameChanger > 0 && !_doKeyboardInstead)
		{
			ManageNameChanger(_manageTheNameChanger);
		};
		if (_selectedSlot == 0)
		{
			if (_dragging != 0)
			{
				ManageDrag(_dragging);
			};
			ManageAutoMove();
		}
		else
		{
			if (_areSlotsVisible)
			{
				DissapearSlots();
			};
			if (!_isNameActive)
			{
				ManageNameControl(_selectedSlot);
			}
			else
			{
				LoadNextScene(_selectedSlot);
			};
		};
	}
	
	public virtual void Main()
	{
	}
}
