/*
 * Runs a modal name-entry overlay on top of slot selection. ChangeInnerState(true) shows a dimmed
 * screen, tip text and accept/cancel buttons, and OnGUI draws a focused text field limited to 8
 * characters. While the overlay is active, Update polls the mouse. A press on a button swaps in
 * its pressed sprite, and a release close to the press point counts as a click. Accept passes the
 * typed text to SlotSelectControl.SetExternalName and cancel calls ExternalDeactivate, both after
 * hiding the overlay.
 */
using UnityEngine;

[System.Serializable]
public class ComputerKeyboardControl : MonoBehaviour {
	
	/// <summary>
	/// Must carry a SlotSelectControl component, which receives the result on accept or cancel.
	/// </summary>
	public GameObject SlotSelectContainer;
	
	public GameObject BlackScreen;
	public GameObject TipText;
	public Font TextFont;
	/// <summary>
	/// Applied to the shared GUI skin's text field on every OnGUI pass, together with TextFont.
	/// </summary>
	public int TextSize;
	public Vector2 TextAreaSize; //The width we want the text area on the screen
	public GameObject AcceptButtonUp;
	public GameObject AcceptButtonDown;
	public GameObject CancelButtonUp;
	public GameObject CancelButtonDown;
	
	/// <summary>
	/// Gates both click polling in Update and drawing the text field in OnGUI.
	/// </summary>
	private bool _activeState;
	/// <summary>
	/// Never cleared here, so reopening the overlay shows the previous entry.
	/// </summary>
	private string _currentText = string.Empty;
	private int _leftCorner;				//The left corner of where we should start drawing the text
	private int _topCorner;				//THe top corner of where we should start drawing the text
	/// <summary>
	/// 0 means no button is pressed, 1 is accept and 2 is cancel; it is reset on every release.
	/// </summary>
	private int _buttonClicked = 0;				//Variable to determine which text button set was last
	private Vector3 _startPosition;				//This variable stores the start position of the mouse or finger input to see
	private bool _justActivated;		//This specific variable detects if the very first clear focus needs to occur
	private GUIStyle _theStyle;

	/// <summary>
	/// Opening also arms _justActivated so the next OnGUI pass focuses the field; closing only
	/// hides objects and keeps the text.
	/// </summary>
	public virtual void ChangeInnerState (bool newState) {
		_activeState = newState;
		if(newState) {
			ShowEverything();
			_justActivated = true;
		}else{
			HideEverything();
		}
	}

	public virtual void HideEverything () {
		if(BlackScreen.activeInHierarchy) {
			BlackScreen.SetActive(false);
		}
		if(TipText.activeInHierarchy) {
			TipText.SetActive(false);
		}
		if(AcceptButtonUp.activeInHierarchy) {
			AcceptButtonUp.SetActive(false);
		}
		if(AcceptButtonDown.activeInHierarchy) {
			AcceptButtonDown.SetActive(false);
		}
		if(CancelButtonUp.activeInHierarchy) {
			CancelButtonUp.SetActive(false);
		}
		if(CancelButtonDown.activeInHierarchy) {
			CancelButtonDown.SetActive(false);
		}
	}

	/// <summary>
	/// The down sprites are hidden and moved onto their up sprites, accept at x -2 and cancel at x
	/// 2, both at y -2. Swapping them on a press then looks like the same button sinking. The z
	/// positions are left unchanged.
	/// </summary>
	public virtual void ShowEverything () {
		if(BlackScreen.activeInHierarchy == false) {
			BlackScreen.SetActive(true);
		}
		// Sets the black screen to 0.9 alpha so the scene behind shows faintly.
		var newAlpha = 0.9f;
		var newColor = BlackScreen.renderer.material.color;
		newColor.a = newAlpha;
		BlackScreen.renderer.material.color = newColor;
		
		if(TipText.activeInHierarchy == false) {
			TipText.SetActive(true);
		}
		if(AcceptButtonUp.activeInHierarchy == false) {
			AcceptButtonUp.SetActive(true);
		}
		if(AcceptButtonDown.activeInHierarchy == true) {
			AcceptButtonDown.SetActive(false);
		}
		var newXPosition = -2;
		var buttonPosition = AcceptButtonUp.transform.position;
		buttonPosition.x = newXPosition;
		AcceptButtonUp.transform.position = buttonPosition;
		
		var newYPosition = -2;
		var buttonYPosition = AcceptButtonUp.transform.position;
		buttonYPosition.y = newYPosition;
		AcceptButtonUp.transform.position = buttonYPosition;
		AcceptButtonDown.transform.position = AcceptButtonUp.transform.position;
		
		if(CancelButtonUp.activeInHierarchy == false) {
			CancelButtonUp.SetActive(true);
		}
		if(CancelButtonDown.activeInHierarchy == true) {
			CancelButtonDown.SetActive(false);
		}
		newXPosition = 2;
		var cancelButtonPosition = CancelButtonUp.transform.position;
		cancelButtonPosition.x = newXPosition;
		CancelButtonUp.transform.position = cancelButtonPosition;
		
		newYPosition = -2;
		var cancelButtonYPosition = CancelButtonUp.transform.position;
		cancelButtonYPosition.y = newYPosition;
		CancelButtonUp.transform.position = cancelButtonYPosition;
		CancelButtonDown.transform.position = CancelButtonUp.transform.position;
	}

	public virtual void ManageClicks () {
		if(Input.GetMouseButtonDown(0)) {
			var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray.origin, ray.direction, out hit, 20)){

				if(hit.collider.gameObject == AcceptButtonUp) {
					AcceptButtonUp.SetActive(false);
					AcceptButtonDown.SetActive(true);
					_buttonClicked = 1;
				}else if(hit.collider.gameObject == CancelButtonUp) {
					CancelButtonUp.SetActive(false);
					CancelButtonDown.SetActive(true);
					_buttonClicked = 2;
				}
				// Recorded on any hit within 20 units, even one that is not a button.
				_startPosition = Input.mousePosition;
			}
		}else if(Input.GetMouseButtonUp(0)) {
			if(_buttonClicked > 0) {
				var endPosition = Input.mousePosition;
				var differenceInPosition = Vector3.Distance(_startPosition, endPosition);
				if(differenceInPosition < 15) {
					ManageButtonClicked(_buttonClicked);
				}else{
					if(AcceptButtonUp.activeInHierarchy == false) {
						AcceptButtonUp.SetActive(true);
					}
					if(AcceptButtonDown.activeInHierarchy == true) {
						AcceptButtonDown.SetActive(false);
					}
					if(CancelButtonUp.activeInHierarchy == false) {
						CancelButtonUp.SetActive(true);
					}
					if(CancelButtonDown.activeInHierarchy == true) {
						CancelButtonDown.SetActive(false);
					}
				}
			}
			_buttonClicked = 0;
		}
	}
	
	/// <summary>
	/// Any value other than 1 or 2 is ignored.
	/// </summary>
	public virtual void ManageButtonClicked (int theIndex) {
		if(theIndex == 1) {
			ChangeInnerState(false);
			SlotSelectContainer.GetComponent<SlotSelectControl>().SetExternalName(_currentText);
		}else if(theIndex == 2) {
			ChangeInnerState(false);
			SlotSelectContainer.GetComponent<SlotSelectControl>().ExternalDeactivate();
		}
	}

	public virtual void Start () {
		var newYPosition = 4.5f;
		var textPosition = TipText.transform.position;
		textPosition.y = newYPosition;
		TipText.transform.position = textPosition;
		TipText.GetComponent<TextMesh>().fontSize = 150;
		// Centres the field on the GUI point (400,250); for example, a 300×50 area gives a left
		// corner of 250 and a top corner of 225.
		_leftCorner = (int)(400 - (TextAreaSize.x / 2));
		_topCorner = (int)(250 - (TextAreaSize.y / 2));
		
		// Start hides everything, so the overlay begins closed until ChangeInnerState(true).
		HideEverything();
	}
	
	public virtual void Update () {
		if(_activeState) {
			ManageClicks();
		}
	}
	
	public virtual void OnGUI(){
		if(_activeState) {
			GUI.skin.textField.font = TextFont;
			GUI.skin.textField.fontSize = TextSize;
			// The name lets FocusControl find this field, and focus is requested only on the first
			// pass after activation.
			GUI.SetNextControlName("TheTextField");
			// Returns the edited string, capped at 8 characters, which becomes the name sent on
			// accept.
			_currentText = GUI.TextField (new Rect(_leftCorner, _topCorner, TextAreaSize.x, TextAreaSize.y), _currentText, 8);
			if(_justActivated) {
				GUI.FocusControl("TheTextField");
				_justActivated = false;
			}
		}
	}
}
