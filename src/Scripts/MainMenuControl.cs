/*
 * Runs the main menu's intro. Start works out a world-space layout from the camera, clones the
 * slot text and selector objects, and parks the logo, monster art, link icons and slot graphics
 * off-screen or hidden. It then writes each save slot's name and progress into SlotSelectControl.
 * When GUIControl.JustStarted is set, nothing moves until MakeActive is called; after that, Update
 * starts the theme music once and steps MoveIconsToPosition every frame through states 0 to 3
 * until it reaches state 4. Otherwise SetIconsInPlace snaps everything to its final place at once.
 * Both paths hand the selectors, their positions and the icons to SlotSelectControl and
 * LinkIconsControl.
 */
using UnityEngine;
using System;

[Serializable]
public class MainMenuControl : MonoBehaviour
{

	public GameObject MainThemeObject;
	public GameObject SlotSelectorControl;

	public GameObject IconLinksControl;
	public GameObject ElrovelIconIPhone;
	public GameObject ElrovelIconIPad;
	public GameObject FacebookIconIPhone;
	public GameObject FacebookIconIPad;
	public GameObject YoutubeIconIPhone;
	public GameObject YoutubeIconIPad;
	/// <summary>
	/// Base speed passed to MoveObjectTo for the three link icons; the real step per frame also
	/// grows with the remaining distance.
	/// </summary>
	public float IconSpeed;

	public GameObject TextObject;
	public GameObject SelectorObject;
	public GameObject AnimatedSlots;
	public GameObject SlotContainer1;
	public GameObject SlotContainer2;
	public GameObject SlotContainer3;
	public float SlotSpeed;

	public GameObject LogoObject;
	public float LogoSpeed;

	public GameObject MonstersObject;
	public float MonstersSpeed;

	public GameObject FadeOutScreen;

	/// <summary>
	/// Set in SetStartValues to the iPad variants, which are the only icon objects this class moves
	/// or hands on.
	/// </summary>
	private GameObject _theElrovelIcon;
	private GameObject _theFacebookIcon;
	private GameObject _theYoutubeIcon;

	/// <summary>
	/// Slot 1 uses the scene's TextObject and SelectorObject themselves; slots 2 and 3 use clones
	/// made in SetStartValues, so these are null until it runs.
	/// </summary>
	private GameObject _slotText1;
	private GameObject _selector1;

	private GameObject _slotText2;
	private GameObject _selector2;

	private GameObject _slotText3;
	private GameObject _selector3;

	/// <summary>
	/// _isActive gates all of Update; _makeAnimate picks the animated intro over the instant layout
	/// chosen in Start.
	/// </summary>
	private bool _isActive;
	private bool _makeAnimate;
	/// <summary>
	/// Intro stage for MoveIconsToPosition: 0 monsters, 1 logo, 2 icons and slots, 3 selector
	/// fade-in, 4 finished (no branch handles 4, so the method then only advances _timer).
	/// </summary>
	private int _animationState;
	/// <summary>
	/// Reset to 0 when a stage ends, so stage 2 can stagger the icons by seconds elapsed since it
	/// began.
	/// </summary>
	private float _timer;
	private int _screenWidth;

	/// <summary>
	/// Visible world width and height, from the camera's bottom-left and top-right screen corners.
	/// </summary>
	private float _sceneWidth;
	private float _sceneHeight;
	/// <summary>
	/// Final resting positions; the objects start off-screen and are moved toward these.
	/// </summary>
	private Vector3 _logoPosition;
	private Vector3 _monsterPosition;

	private Vector3 _iconPosition1;
	private Vector3 _iconPosition2;
	private Vector3 _iconPosition3;

	private Vector3 _slotPos1;
	private Vector3 _slotPos2;
	private Vector3 _slotPos3;

	/// <summary>
	/// Each selector sits 5 units left of its slot, on the same row.
	/// </summary>
	private Vector3 _selectorPos1;
	private Vector3 _selectorPos2;
	private Vector3 _selectorPos3;

	private bool _startedMusic;

	public void MakeActive()
	{
		_isActive = true;
	}

	/// <summary>
	/// Fetches the SlotSelectControl component on every call, and passes slots, then positions,
	/// then activation, in that order.
	/// </summary>
	public void ActivateSlotControl()
	{
		((SlotSelectControl)SlotSelectorControl.GetComponent(typeof(SlotSelectControl))).SetSlots(_selector1, _selector2, _selector3);
		((SlotSelectControl)SlotSelectorControl.GetComponent(typeof(SlotSelectControl))).SetPositions(_selectorPos1, _selectorPos2, _selectorPos3);
		((SlotSelectControl)SlotSelectorControl.GetComponent(typeof(SlotSelectControl))).MakeActive();
	}

	public void ActivateIconControl()
	{
		((LinkIconsControl)IconLinksControl.GetComponent(typeof(LinkIconsControl))).SetIcons(_theElrovelIcon, _theFacebookIcon, _theYoutubeIcon);
	}

	/// <summary>
	/// Only an exact empty string is replaced: languages 0, 1 and 2 get a placeholder label, any
	/// other language returns the empty string, and null is returned unchanged because it does not
	/// equal string.Empty.
	/// </summary>
	public string SetTheName(string theText, int language)
	{
		string theFinText = theText;

		if (theText == string.Empty)
		{
			if (language == 0)
				theFinText = "[NEW GAME]";
			else if (language == 1)
				theFinText = "[JUEGO NUEVO]";
			else if (language == 2)
				theFinText = "[NOUVEAU JEU]";
		}

		return theFinText;
	}

	/// <summary>
	/// The step scales with the remaining distance, with a floor of 1, so objects slow down as they
	/// approach. Example: distance 10, speed 2, deltaTime 0.02 gives a move of 0.4; distance 0.5
	/// gives a factor of 1 and a move of 0.04. MoveTowards lands exactly on the target once the
	/// step covers the gap, so true comes back on the following call, when the distance is exactly
	/// 0.
	/// </summary>
	public bool MoveObjectTo(GameObject theObject, Vector3 thePosition, float theSpeed)
	{
		bool didReachDestination = false;

		float theDistance = Vector3.Distance(theObject.transform.position, thePosition);
		if (theDistance == 0)
		{
			didReachDestination = true;
		} else {
			float speedFactor = theDistance;
			if (speedFactor < 1)
				speedFactor = 1;

			float howMuchMove = Time.deltaTime * theSpeed * speedFactor;
			theObject.transform.position = Vector3.MoveTowards(theObject.transform.position, thePosition, howMuchMove);
		}

		return didReachDestination;
	}

	/// <summary>
	/// Raises alpha by deltaTime/theTime each call, clamped at 1. With theTime 1 and deltaTime
	/// 0.02, that is 50 frames. It reports done only on a call that finds alpha already at 1, which
	/// is one frame after the fade completes.
	/// </summary>
	public bool MakeAppear(GameObject theObject, float theTime)
	{
		bool done = false;

		float currentAlpha = theObject.renderer.material.color.a;
		if (currentAlpha < 1)
		{
			float delta = Time.deltaTime / theTime;
			currentAlpha = currentAlpha + delta;
			if (currentAlpha > 1)
				currentAlpha = 1;

			float newAlpha = currentAlpha;
			Color theNewColor = theObject.renderer.material.color;
			theNewColor.a = newAlpha;
			theObject.renderer.material.color = theNewColor;
		} else {
			done = true;
		}

		return done;
	}

	/// <summary>
	/// Must run after SetStartValues, because the slot text references and their clones are created
	/// there.
	/// </summary>
	public void LoadTheData()
	{
		int language = SaveControl.GetLanguage();
		string name1 = SaveControl.GetName("1");
		name1 = SetTheName(name1, language);
		((TextMesh)_slotText1.GetComponent(typeof(TextMesh))).text = name1;
		((SlotSelectControl)SlotSelectorControl.GetComponent(typeof(SlotSelectControl))).SetTexts(1, _slotText1);

		// A slot counts as active only when its saved max level is above 0; 0 or a negative value
		// marks it inactive.
		int maxGiven1 = SaveControl.GetMaxLevelReached("1");
		if (maxGiven1 > 0)
			((SlotSelectControl)SlotSelectorControl.GetComponent(typeof(SlotSelectControl))).SetActiveSlot(1, true);
		else
			((SlotSelectControl)SlotSelectorControl.GetComponent(typeof(SlotSelectControl))).SetActiveSlot(1, false);

		string name2 = SaveControl.GetName("2");
		name2 = SetTheName(name2, language);
		((TextMesh)_slotText2.GetComponent(typeof(TextMesh))).text = name2;
		((SlotSelectControl)SlotSelectorControl.GetComponent(typeof(SlotSelectControl))).SetTexts(2, _slotText2);

		int maxGiven2 = SaveControl.GetMaxLevelReached("2");
		if (maxGiven2 > 0)
			((SlotSelectControl)SlotSelectorControl.GetComponent(typeof(SlotSelectControl))).SetActiveSlot(2, true);
		else
			((SlotSelectControl)SlotSelectorControl.GetComponent(typeof(SlotSelectControl))).SetActiveSlot(2, false);

		string name3 = SaveControl.GetName("3");
		name3 = SetTheName(name3, language);
		((TextMesh)_slotText3.GetComponent(typeof(TextMesh))).text = name3;
		((SlotSelectControl)SlotSelectorControl.GetComponent(typeof(SlotSelectControl))).SetTexts(3, _slotText3);

		int maxGiven3 = SaveControl.GetMaxLevelReached("3");
		if (maxGiven3 > 0)
			((SlotSelectControl)SlotSelectorControl.GetComponent(typeof(SlotSelectControl))).SetActiveSlot(3, true);
		else
			((SlotSelectControl)SlotSelectorControl.GetComponent(typeof(SlotSelectControl))).SetActiveSlot(3, false);
	}

	public void SetStartValues()
	{
		_screenWidth = Screen.width;
		// Each position below has the form size*f - size/2, which maps a fraction f of the screen
		// onto coordinates centred on 0. Example: with a scene width of 20, the monster x is
		// 20*0.85 - 10 = 7.
		Vector3 topCorner = Camera.main.ScreenToWorldPoint(new Vector3(_screenWidth, Screen.height, 0));
		Vector3 bottomCorner = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
		_sceneWidth = topCorner.x - bottomCorner.x;
		_sceneHeight = topCorner.y - bottomCorner.y;

		// ICON POSITIONS
		_logoPosition.x = 0;
		_logoPosition.y = (_sceneHeight * 0.75f) - (_sceneHeight/2);
		_logoPosition.z = -0.2f;

		_monsterPosition.x = (_sceneWidth * 0.85f) - (_sceneWidth/2);
		_monsterPosition.y = 0;
		_monsterPosition.z = -0.1f;

		// A fraction of -0.2 puts the icons a fifth of a screen width beyond the left edge.
		float transAway = (_sceneWidth * -0.2f) - (_sceneWidth/2);

		_iconPosition1 = new Vector3((_sceneWidth * 0.06f) - (_sceneWidth/2), (_sceneHeight * 0.93f) - (_sceneHeight/2), -0.1f);

		_iconPosition3 = _iconPosition1;
		// Icon 1 sits near the top-left corner, icon 3 near the bottom, and icon 2 3 units above
		// icon 3.
		_iconPosition3.y = (_sceneHeight * 0.07f) - (_sceneHeight/2);

		_iconPosition2 = _iconPosition3;
		_iconPosition2.y = _iconPosition2.y + 3;

		// SLOT POSITIONS
		_slotPos1.x = (_sceneWidth * 0.5f) - (_sceneWidth/2);
		_slotPos1.y = (_sceneHeight * 0.45f) - (_sceneHeight/2);
		_slotPos1.z = -5;

		_slotPos2 = _slotPos1;
		// Slots stack downward from 45% of the screen height, 3.2 units apart.
		_slotPos2.y = _slotPos2.y - 3.2f;

		_slotPos3 = _slotPos2;
		_slotPos3.y = _slotPos3.y - 3.2f;

		_selectorPos1 = _slotPos1;
		_selectorPos1.x = _selectorPos1.x - 5;
		_selectorPos1.z = -0.3f;

		_selectorPos2 = _slotPos2;
		_selectorPos2.x = _selectorPos2.x - 5;
		_selectorPos2.z = -0.3f;

		_selectorPos3 = _slotPos3;
		_selectorPos3.x = _selectorPos3.x - 5;
		_selectorPos3.z = -0.3f;

		// The iPhone icon variants are always switched off, and the iPad ones are always used and
		// switched on.
		if(ElrovelIconIPhone.activeInHierarchy)
			ElrovelIconIPhone.SetActive(false);
		if(FacebookIconIPhone.activeInHierarchy)
			FacebookIconIPhone.SetActive(false);
		if(YoutubeIconIPhone.activeInHierarchy)
			YoutubeIconIPhone.SetActive(false);

		_theElrovelIcon = ElrovelIconIPad;
		_theFacebookIcon = FacebookIconIPad;
		_theYoutubeIcon = YoutubeIconIPad;

		if(!_theElrovelIcon.activeInHierarchy)
			_theElrovelIcon.SetActive(true);
		if(!_theFacebookIcon.activeInHierarchy)
			_theFacebookIcon.SetActive(true);
		if(!_theYoutubeIcon.activeInHierarchy)
			_theYoutubeIcon.SetActive(true);

		_slotText1 = TextObject;
		// The clones are created at the original's position and then moved to their own rows
		// below.
		_slotText2 = (GameObject)Instantiate(TextObject, TextObject.transform.position, TextObject.transform.rotation);
		_slotText3 = (GameObject)Instantiate(TextObject, TextObject.transform.position, TextObject.transform.rotation);

		_selector1 = SelectorObject;
		_selector2 = (GameObject)Instantiate(SelectorObject, SelectorObject.transform.position, SelectorObject.transform.rotation);
		_selector3 = (GameObject)Instantiate(SelectorObject, SelectorObject.transform.position, SelectorObject.transform.rotation);

		LogoObject.transform.position = _logoPosition;
		// A fraction of 1.5 puts the logo half a screen above the top edge; the monsters start
		// half a screen past the right edge.
		float start = (_sceneHeight * 1.5f) - (_sceneHeight/2);
		Vector3 newPos = LogoObject.transform.position;
		newPos.y = start;
		LogoObject.transform.position = newPos;

		MonstersObject.transform.position = _monsterPosition;

		float start2 = (_sceneWidth * 1.5f) - (_sceneWidth/2);
		Vector3 newPos2 = MonstersObject.transform.position;
		newPos2.x = start2;
		MonstersObject.transform.position = newPos2;

		_theElrovelIcon.transform.position = _iconPosition1;
		_theFacebookIcon.transform.position = _iconPosition2;
		_theYoutubeIcon.transform.position = _iconPosition3;

		float start3 = transAway;
		Vector3 newPos3 = _theElrovelIcon.transform.position;
		newPos3.x = start3;
		_theElrovelIcon.transform.position = newPos3;

		float start4 = transAway;
		Vector3 newPos4 = _theFacebookIcon.transform.position;
		newPos4.x = start4;
		_theFacebookIcon.transform.position = newPos4;

		float start5 = transAway;
		Vector3 newPos5 = _theYoutubeIcon.transform.position;
		newPos5.x = start5;
		_theYoutubeIcon.transform.position = newPos5;

		_slotText1.transform.position = _slotPos1;
		float zPos = -0.2f;
		Vector3 newTPos1 = _slotText1.transform.position;
		newTPos1.z = zPos;
		_slotText1.transform.position = newTPos1;

		_slotText2.transform.position = _slotPos2;
		float zPos2 = -0.2f;
		Vector3 newTPos2 = _slotText2.transform.position;
		newTPos2.z = zPos2;
		_slotText2.transform.position = newTPos2;

		_slotText3.transform.position = _slotPos3;
		float zPos3 = -0.2f;
		Vector3 newTPos3 = _slotText3.transform.position;
		newTPos3.z = zPos3;
		_slotText3.transform.position = newTPos3;

		_selector1.transform.position = _selectorPos1;
		// Selectors start 4 units right of their final x, i.e. 1 unit left of the slot. They are
		// hidden below and, on the animated path, reappear at this spot and are not moved
		// afterwards.
		float xPos = _selector1.transform.position.x + 4;
		Vector3 newSPos1 = _selector1.transform.position;
		newSPos1.x = xPos;
		_selector1.transform.position = newSPos1;

		_selector2.transform.position = _selectorPos2;
		float xPos2 = _selector2.transform.position.x + 4;
		Vector3 newSPos2 = _selector2.transform.position;
		newSPos2.x = xPos2;
		_selector2.transform.position = newSPos2;

		_selector3.transform.position = _selectorPos3;
		float xPos3 = _selector3.transform.position.x + 4;
		Vector3 newSPos3 = _selector3.transform.position;
		newSPos3.x = xPos3;
		_selector3.transform.position = newSPos3;


		AnimatedSlots.transform.position = _slotPos1;

		// The animated slots start 0.3 of a screen height below the bottom edge and rise to slot
		// 1's position during stage 2.
		float startSlots = (_sceneHeight * -0.3f) - (_sceneHeight/2);
		Vector3 newSlotsPos = AnimatedSlots.transform.position;
		newSlotsPos.y = startSlots;
		AnimatedSlots.transform.position = newSlotsPos;

		if (_selector1.activeInHierarchy)
			_selector1.SetActive(false);
		if (_selector2.activeInHierarchy)
			_selector2.SetActive(false);
		if (_selector3.activeInHierarchy)
			_selector3.SetActive(false);
		if (_slotText1.activeInHierarchy)
			_slotText1.SetActive(false);
		if (_slotText2.activeInHierarchy)
			_slotText2.SetActive(false);
		if (_slotText3.activeInHierarchy)
			_slotText3.SetActive(false);

		if (FadeOutScreen.activeInHierarchy)
			FadeOutScreen.SetActive(false);
	}

	public void MoveIconsToPosition()
	{
		_timer += Time.deltaTime;

		// Stages run strictly in order: each one starts only after the previous object has exactly
		// reached its target.
		if (_animationState == 0)
		{
			bool hasFinished = MoveObjectTo(MonstersObject, _monsterPosition, MonstersSpeed);
			if (hasFinished)
				_animationState = 1;
		}
		else if (_animationState == 1)
		{
			bool hasFinished = MoveObjectTo(LogoObject, _logoPosition, LogoSpeed);
			if (hasFinished)
			{
				_animationState = 2;
				_timer = 0;
			}
		}
		else if (_animationState == 2)
		{
			// _timer was zeroed when stage 1 ended and has already been advanced at the top of
			// this call, so this fires from the first stage-2 frame on. The other two icons follow
			// at 0.2 and 0.8 seconds.
			if (_timer > 0)
			{
				MoveObjectTo(_theElrovelIcon, _iconPosition1, IconSpeed);

				if (!AnimatedSlots.activeInHierarchy)
					AnimatedSlots.SetActive(true);
			}

			if (_timer > 0.2f)
				MoveObjectTo(_theFacebookIcon, _iconPosition2, IconSpeed);

			if (_timer > 0.8f)
			{
				// The stage ends only when the third icon arrives; the first two icons and the
				// slots are moved only while this stage lasts.
				bool hasFinished = MoveObjectTo(_theYoutubeIcon, _iconPosition3, IconSpeed);
				if (hasFinished)
				{
					_animationState = 3;
					_timer = 0;
					ActivateSlotControl();
					ActivateIconControl();
				}
			}

			// Slots are moved on every stage-2 frame, whatever the timer says.
			MoveObjectTo(AnimatedSlots, _slotPos1, SlotSpeed);
		}
		else if (_animationState == 3)
		{
			// Clears the z offset of -5 inherited from _slotPos1.
			if (AnimatedSlots.transform.position.z != 0)
			{
				int useVal = 0;
				Vector3 theNewPost = AnimatedSlots.transform.position;
				theNewPost.z = useVal;
				AnimatedSlots.transform.position = theNewPost;
			}

			// The activeInHierarchy check makes this block run once per selector, so alpha is
			// forced to 0 only on the first stage-3 frame and the fade is not restarted.
			if (!_selector1.activeInHierarchy)
			{
				_selector1.SetActive(true);
				int FinalAlpha = 0;
				Color selectorColor = _selector1.renderer.material.color;
				selectorColor.a = FinalAlpha;
				_selector1.renderer.material.color = selectorColor;

				if (!_slotText1.activeInHierarchy)
					_slotText1.SetActive(true);
			}

			if (!_selector2.activeInHierarchy)
			{
				_selector2.SetActive(true);
				int FinalAlpha = 0;
				Color selectorColor = _selector2.renderer.material.color;
				selectorColor.a = FinalAlpha;
				_selector2.renderer.material.color = selectorColor;

				if (!_slotText2.activeInHierarchy)
					_slotText2.SetActive(true);
			}

			if (!_selector3.activeInHierarchy)
			{
				_selector3.SetActive(true);
				int FinalAlpha = 0;
				Color selectorColor = _selector3.renderer.material.color;
				selectorColor.a = FinalAlpha;
				_selector3.renderer.material.color = selectorColor;

				if (!_slotText3.activeInHierarchy)
					_slotText3.SetActive(true);
			}

			// All three fade over 1 second in step, so stage 4 is reached off the third selector
			// alone.
			MakeAppear(_selector1, 1);
			MakeAppear(_selector2, 1);
			bool done = MakeAppear(_selector3, 1);

			if (done)
				_animationState = 4;
		}
	}

	/// <summary>
	/// The instant layout skips every animation: the slot containers take their final rows at z 0
	/// instead of the animated slot graphic, which is hidden.
	/// </summary>
	public void SetIconsInPlace()
	{
		MonstersObject.transform.position = _monsterPosition;
		LogoObject.transform.position = _logoPosition;
		_theElrovelIcon.transform.position = _iconPosition1;
		_theFacebookIcon.transform.position = _iconPosition2;
		_theYoutubeIcon.transform.position = _iconPosition3;

		if (AnimatedSlots.activeInHierarchy)
			AnimatedSlots.SetActive(false);
		SlotContainer1.transform.position = _slotPos1;
		SlotContainer2.transform.position = _slotPos2;
		SlotContainer3.transform.position = _slotPos3;

		int endPos = 0;
		Vector3 newSC1 = SlotContainer1.transform.position;
		newSC1.z = endPos;
		SlotContainer1.transform.position = newSC1;

		int endPos2 = 0;
		Vector3 newSC2 = SlotContainer2.transform.position;
		newSC2.z = endPos2;
		SlotContainer2.transform.position = newSC2;

		int endPos3 = 0;
		Vector3 newSC3 = SlotContainer3.transform.position;
		newSC3.z = endPos3;
		SlotContainer3.transform.position = newSC3;


		if (!_selector1.activeInHierarchy)
			_selector1.SetActive(true);
		if (!_selector2.activeInHierarchy)
			_selector2.SetActive(true);
		if (!_selector3.activeInHierarchy)
			_selector3.SetActive(true);
		if (!_slotText1.activeInHierarchy)
			_slotText1.SetActive(true);
		if (!_slotText2.activeInHierarchy)
			_slotText2.SetActive(true);
		if (!_slotText3.activeInHierarchy)
			_slotText3.SetActive(true);

		// Plays the theme here, on top of the Update path that starts music while _startedMusic is
		// false.
		MainThemeObject.GetComponent<AudioSource>().audio.Play();

		ActivateSlotControl();
		ActivateIconControl();
	}

	public void Start()
	{
		// Layout has to come first, since LoadTheData writes into the slot texts created by
		// SetStartValues.
		SetStartValues();
		LoadTheData();

		// On first launch the menu waits for MakeActive before anything animates; when returning
		// to the menu it is active at once with everything already in place.
		if (GUIControl.JustStarted)
		{
			_isActive = false;
			_makeAnimate = true;
		} else {
			_isActive = true;
			_makeAnimate = false;
			SetIconsInPlace();
		}
	}

	public void Update()
	{
		if (!_isActive)
			return;

		// Plays once per component lifetime, the first time the menu is active.
		if (!_startedMusic)
		{
			MainThemeObject.GetComponent<AudioSource>().audio.Play();
			_startedMusic = true;
		}

		if (_makeAnimate)
			MoveIconsToPosition();
	}

	public void Main()
	{
	}
}
