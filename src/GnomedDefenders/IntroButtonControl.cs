/*
 * Runs the intro screen, where the player drags a button from left to right to start. The button
 * then plays a timed fade sequence and hands control to the main menu. Start lays out the button
 * and hides everything unless GUIControl.JustStarted is set, and Update does nothing until
 * MakeActive is called. Before the button is selected, each frame handles click, drag, snap-back
 * and a looping hint text. After selection, each frame advances a state machine through end
 * background, last screen, hold and fade-out. The state machine ends by activating MainMenuControl
 * and destroying this object.
 */
using UnityEngine;

[System.Serializable]
public class IntroButtonControl : MonoBehaviour {

	public GameObject MainMenuController;
	public GameObject ButtonObjectIPhone;
	public GameObject ButtonObjectIPad;
	public GameObject BackgroundImageIPhone;
	public GameObject BackgroundImageIPad;
	public GameObject EndBackgroundImageIPhone;
	public GameObject EndBackgroundImageIPad;
	public GameObject LastScreenIPhone;
	public GameObject LastScreenIPad;

	public float FadeToEndBackgroundTime;
	public float FadeInLastScreenTime;
	public float StayLastScreenTime;
	public float FadeOutLastScreenTime;
	public GameObject SlideText;

	/// <summary>
	/// Update stays idle until MakeActive sets this to true.
	/// </summary>
	private bool _isActive = false;
	/// <summary>
	/// Set only when the mouse press lands on the button, so a drag started elsewhere never moves
	/// it.
	/// </summary>
	private bool _clicked = false;
	private bool _isDragging = false;
	/// <summary>
	/// Once true, Update switches from input handling to ManageShowStart, and nothing in this class
	/// resets it.
	/// </summary>
	private bool _isSelected = false;
	private GameObject _theButton;
	private GameObject _theLastScreen;
	private GameObject _theBackground;
	private GameObject _theEndBackground;
	/// <summary>
	/// Ending sequence step: 0 fades in the end background, 1 fades in the last screen, 2 holds it,
	/// 3 fades it out.
	/// </summary>
	private int _state = 0;
	private float _timer = 0;
	private int _screenWidth;
	private float _sceneWidth;
	private Vector3 _leftDestination;
	private Vector3 _rightDestination;
	private int _slideAnimationState = 0;
	private float _slideAnimationTimer = 0;

	/// <summary>
	/// Needs SetStartValues to have run first, because ShowContents uses the _the* fields that
	/// method assigns.
	/// </summary>
	public void MakeActive() {

		_isActive = true;
		ShowContents();
	}

	public void SetStartValues() {

		_screenWidth = Screen.width;
		// World width visible to the main camera, used to turn screen fractions into world x
		// measured from the centre.
		Vector3 _rightLimitPosition = Camera.main.ScreenToWorldPoint(new Vector3(_screenWidth,0,0));
		Vector3 _leftLimitPosition = Camera.main.ScreenToWorldPoint(new Vector3(0,0,0));
		_sceneWidth = _rightLimitPosition.x - _leftLimitPosition.x;

		// The iPhone objects are hidden and the _the* fields point at the iPad objects, so only
		// the iPad set is shown afterwards.
		if(ButtonObjectIPhone.activeInHierarchy) ButtonObjectIPhone.SetActive(false);
		if(LastScreenIPhone.activeInHierarchy) LastScreenIPhone.SetActive(false);
		if(BackgroundImageIPhone.activeInHierarchy) BackgroundImageIPhone.SetActive(false);
		// _theEndBackground is assigned only inside this branch; otherwise it stays null, and the
		// null checks elsewhere skip the end background.
		if(EndBackgroundImageIPhone != null && EndBackgroundImageIPhone.activeInHierarchy) {
			EndBackgroundImageIPhone.SetActive(false);
			_theEndBackground = EndBackgroundImageIPad;
		}

		_theButton = ButtonObjectIPad;
		_theLastScreen = LastScreenIPad;
		_theBackground = BackgroundImageIPad;

		if(_theLastScreen.activeInHierarchy) _theLastScreen.SetActive(false);

		// Fraction 0.5 minus half the width gives x 0, so the button starts at the centre; with
		// width 10, left is 2-5 = -3 and right is 8-5 = 3.
		float _xPos = (_sceneWidth*0.5f) - (_sceneWidth/2);
		Vector3 _buttonPos = _theButton.transform.position;
		_buttonPos.x = _xPos;
		_theButton.transform.position = _buttonPos;

		_leftDestination = _theButton.transform.position;
		_leftDestination.x = (_sceneWidth*0.2f) - (_sceneWidth/2);

		_rightDestination = _theButton.transform.position;
		_rightDestination.x = (_sceneWidth*0.8f) - (_sceneWidth/2);

		HideAll();
	}

	public void HideAll() {

		if(_theButton.activeInHierarchy) _theButton.SetActive(false);
		if(_theLastScreen.activeInHierarchy) _theLastScreen.SetActive(false);
		if(_theBackground.activeInHierarchy) _theBackground.SetActive(false);
		if(_theEndBackground != null && _theEndBackground.activeInHierarchy) _theEndBackground.SetActive(false);
	}
	
	public void ShowContents() {

		if(!_theBackground.activeInHierarchy) _theBackground.SetActive(true);
		if(!_theButton.activeInHierarchy) _theButton.SetActive(true);
		if(_theLastScreen.activeInHierarchy) _theLastScreen.SetActive(false);
		if(_theEndBackground != null && _theEndBackground.activeInHierarchy) _theEndBackground.SetActive(false);

	}

	/// <summary>
	/// Raycast only reaches 20 units. Releasing the mouse anywhere clears both flags, so on that
	/// frame ManageRelease starts snapping the button.
	/// </summary>
	public void ManageClicks() {

		if(Input.GetMouseButtonDown(0)) {
			
			Ray newRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit newHit = new RaycastHit();
			
			if(Physics.Raycast(newRay.origin, newRay.direction, out newHit, 20)) {
				
				if(newHit.collider.gameObject == _theButton) {
					
					_clicked = true;
				}
			}
		}
		
		if(Input.GetMouseButton(0) && _clicked) {
			
			_isDragging = true;
		}
		
		if(Input.GetMouseButtonUp(0)) {
			
			_clicked = false;
			_isDragging = false;
		}
	}

	/// <summary>
	/// Maps the mouse's screen fraction to world x and clamps it between the destinations. With
	/// width 10 and the mouse at 90%, 9-5 = 4 is clamped to 3.
	/// </summary>
	public void ManageDrag() {
		
		if(!_isDragging) return;

		float _xMousePos = Input.mousePosition.x / _screenWidth;
		float _xNewButtonPos = (_xMousePos*_sceneWidth) - (_sceneWidth/2);

		if(_xNewButtonPos > _rightDestination.x ) _xNewButtonPos = _rightDestination.x;
		if(_xNewButtonPos < _leftDestination.x ) _xNewButtonPos = _leftDestination.x;

		Vector3 _buttonPos = _theButton.transform.position;
		_buttonPos.x = _xNewButtonPos;
		_theButton.transform.position = _buttonPos;;

	}

	/// <summary>
	/// Past the centre the button eases right, otherwise back left. Selection needs it within 0.1
	/// of the right end, since the easing approaches but may not land exactly.
	/// </summary>
	public void ManageRelease() {
		
		if(_isDragging) return;

		float _xButtonPos = _theButton.transform.position.x + (_sceneWidth/2);

		if(_xButtonPos > (_sceneWidth*0.5f)) {

			MoveToDirection(false);

			if(_theButton.transform.position.x > _rightDestination.x - 0.1f) _isSelected = true;

		}
		else MoveToDirection(true);

	}

	/// <summary>
	/// Step is deltaTime times remaining distance times 5. At deltaTime 0.02 and distance 2 it
	/// moves 0.2, a tenth of the gap, which gives an ease-out.
	/// </summary>
	public void MoveToDirection(bool isLeft) {

		Vector3 _movingTo = new Vector3();

		if(isLeft) _movingTo = _leftDestination;
		else _movingTo = _rightDestination;

		float _distance = Vector3.Distance(_theButton.transform.position,_movingTo);

		_theButton.transform.position = Vector3.MoveTowards(_theButton.transform.position,_movingTo,Time.deltaTime*_distance*5);

	}

	public void ManageShowStart() {

		_timer += Time.deltaTime;

		if(_state == 0) { //fadein end background
			// With no end background, state 0 moves straight to state 1 on its first frame.
			if(_timer < FadeToEndBackgroundTime) {
				if(_theEndBackground != null) AppearScreenByTimer(_theEndBackground,_timer,FadeToEndBackgroundTime);
				else {

					_timer = 0;
					_state = 1;
				}
			}
			else {
	
				// Alpha is forced to exactly 1, since the last frame inside the timer leaves it
				// below full.
				if(_theEndBackground != null) {
					int _endAlpha = 1;
					Color _endBackgroundColor = _theEndBackground.renderer.material.color;
					_endBackgroundColor.a = _endAlpha;
					_theEndBackground.renderer.material.color = _endBackgroundColor;
				}
				
				_timer = 0;
				_state = 1;
			}
		}
		else if(_state == 1) { //fadein last screen
			if(_timer < FadeInLastScreenTime) {
				AppearScreenByTimer(_theLastScreen,_timer,FadeInLastScreenTime);
			}
			else {

				int _iapAlpha = 1;
				Color _iapColor = _theLastScreen.renderer.material.color;
				_iapColor.a = _iapAlpha;
				_theLastScreen.renderer.material.color = _iapColor;

				// The intro elements are hidden only once the last screen is fully opaque and
				// covers them.
				if(_theBackground.activeInHierarchy) _theBackground.SetActive(false);
				if(_theEndBackground != null && _theEndBackground.activeInHierarchy) _theEndBackground.SetActive(false);
				if(_theButton.activeInHierarchy) _theButton.SetActive(false);

				_timer = 0;
				_state = 2;
			}
		}
		else if(_state == 2) { //keep last screen shown
			if(_timer > StayLastScreenTime) {
				_timer = 0;
				_state = 3;
			}
		}
		else if(_state == 3) {
			if(_timer < FadeOutLastScreenTime) FadeScreenByTimer(_theLastScreen,_timer,FadeOutLastScreenTime);
			else {

				// Ends the intro: the main menu takes over and this object is destroyed, so the
				// state machine never runs again.
				MainMenuController.GetComponent<MainMenuControl>().MakeActive();
				Destroy(gameObject);
			}
		}

	}

	/// <summary>
	/// Alpha is 1 minus elapsed/total, clamped at the bottom. At time 0.5 of 2 it is 0.75, and from
	/// the total onward it is exactly 0.
	/// </summary>
	public void FadeScreenByTimer(GameObject theScreen, float theTime, float theTotal) {

		if(!theScreen.activeInHierarchy) theScreen.SetActive(true);

		float _difference = theTime / theTotal;
		if(_difference < 0) _difference = 0;

		if(_difference < 1) {
			float _newAlpha = 1 - _difference;
			Color _newColor = theScreen.renderer.material.color;
			_newColor.a = _newAlpha;
			theScreen.renderer.material.color = _newColor;
		}
		else {
			
			int _endAlpha = 0;
			Color _endColor = theScreen.renderer.material.color;
			_endColor.a = _endAlpha;
			theScreen.renderer.material.color = _endColor;
		}
	}

	/// <summary>
	/// Mirror of FadeScreenByTimer: alpha equals elapsed/total, so time 0.5 of 2 gives 0.25, and it
	/// is set to 1 once time reaches the total.
	/// </summary>
	public void AppearScreenByTimer(GameObject theScreen, float theTime, float theTotal) {

		if(!theScreen.activeInHierarchy) theScreen.SetActive(true);

		float _difference = theTime / theTotal;
		if(_difference < 0) _difference = 0;
		
		if(_difference < 1) {
			float _newAlpha = _difference;
			Color _newColor = theScreen.renderer.material.color;
			_newColor.a = _newAlpha;
			theScreen.renderer.material.color = _newColor;
		}
		else {
			
			int _endAlpha = 1;
			Color _endColor = theScreen.renderer.material.color;
			_endColor.a = _endAlpha;
			theScreen.renderer.material.color = _endColor;
		}
	}

	/// <summary>
	/// Looping hint: state 0 fades in over about a second while x goes 2 to 3, state 1 fades out
	/// while x goes 3 to 4, and state 2 waits a second before restarting.
	/// </summary>
	public void ManageSlideText() {

		// On first use the text is shown with alpha 0, so state 0 fades it in from invisible.
		if(!SlideText.activeInHierarchy) {
			SlideText.SetActive(true);
			int _gAlpha = 0;
			Color _gColor = SlideText.GetComponent<TextMesh>().color;
			_gColor.a = _gAlpha;
			SlideText.GetComponent<TextMesh>().color = _gColor;
		}

		float _cAlpha = 0 ;

		if(_slideAnimationState == 0) {

			_cAlpha = SlideText.GetComponent<TextMesh>().color.a;
			_cAlpha += Time.deltaTime;
			if(_cAlpha > 1) {
				_cAlpha = 1;
				_slideAnimationState = 1;
			}

			float _cAlpha2 = _cAlpha;
			Color _cColor = SlideText.GetComponent<TextMesh>().color;
			_cColor.a = _cAlpha2;
			SlideText.GetComponent<TextMesh>().color = _cColor;

			// Position is tied to alpha, so the text slides right as it brightens.
			float _cXpos = 2 + _cAlpha;
			Vector3 _cPos = SlideText.transform.position;
			_cPos.x = _cXpos;
			SlideText.transform.position = _cPos;
		}
		else if(_slideAnimationState == 1) {
			_cAlpha = SlideText.GetComponent<TextMesh>().color.a;
			_cAlpha -= Time.deltaTime;
			if(_cAlpha < 0) {
				_cAlpha = 0;
				_slideAnimationState = 2;
				_slideAnimationTimer = 0;
			}

			float _dAlpha2 = _cAlpha;
			Color _dColor = SlideText.GetComponent<TextMesh>().color;
			_dColor.a = _dAlpha2;
			SlideText.GetComponent<TextMesh>().color = _dColor;
			
			float _dXpos = 3 + (1 - _cAlpha);
			Vector3 _dPos = SlideText.transform.position;
			_dPos.x = _dXpos;
			SlideText.transform.position = _dPos;
		}
		else if(_slideAnimationState == 2) {
			
			_slideAnimationTimer += Time.deltaTime;
			if(_slideAnimationTimer > 1) {
				_slideAnimationTimer = 0;

				// State 0 overwrites this x on its next frame with 2 plus the new alpha.
				int _eXpos = 1;
				Vector3 _ePos = SlideText.transform.position;
				_ePos.x = _eXpos;
				SlideText.transform.position = _ePos;

				_slideAnimationState = 0;
			}
		}
	}

	/// <summary>
	/// Takes about one second to go from full alpha to 0, then stays at 0.
	/// </summary>
	public void ManageSlideDissapear() {

		float _cAlpha = SlideText.GetComponent<TextMesh>().color.a;
		_cAlpha -= Time.deltaTime;
		if(_cAlpha < 0) _cAlpha = 0;
		
		float _cAlpha2 = _cAlpha;
		Color _cColor = SlideText.GetComponent<TextMesh>().color;
		_cColor.a = _cAlpha2;
		SlideText.GetComponent<TextMesh>().color = _cColor;
	}

	// Use this for initialization
	void Start () {
	
		// The intro only runs on a fresh start; after a slot is loaded, JustStarted is false and
		// this object removes itself.
		if(GUIControl.JustStarted) SetStartValues();
		else Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
		if(!_isActive) return;

		// Order matters: ManageClicks updates the flags that ManageDrag and ManageRelease read on
		// the same frame.
		if(!_isSelected) {		
			ManageClicks();
			ManageDrag ();
			ManageRelease();
			ManageSlideText();
		}
		else {
			ManageShowStart();
			ManageSlideDissapear();
		}
	}
}
