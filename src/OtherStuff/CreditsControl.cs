/*
 * Plays a timed credits sequence through a state machine that ManageAnimations advances every
 * frame. Start first builds the text and image objects, then hides them all at zero alpha. Each
 * page follows one cycle: hold, fade out, play the cube rotation, swap in new content once the
 * animation stops, then fade in. The content methods set _extraTime, which lengthens the next
 * hold. The sequence runs through the category pages, the beta-tester page, two special-thanks
 * pages and a closing title, then waits for a click to return to the main menu.
 */
using UnityEngine;

[System.Serializable]
public class CreditsControl : MonoBehaviour {
	public virtual void FadeActiveText() {
		float newAlpha = default(float);
		// Alpha falls at 2 per second, so a fade from 1 reaches 0 after 0.5 seconds. That is half
		// of the one-second window the state machine allows for fading.
		float alphaDelta = Time.deltaTime * 2;
		// The title's alpha is the reference value, so every active name and image is forced to
		// the same alpha as the title and they stay in step.
		newAlpha = TitleText.renderer.material.color.a;
		newAlpha -= alphaDelta;
		if (newAlpha < 0) {
			newAlpha = 0;
		}
		int i = default(int);
		
		float newAlpha3 = newAlpha;
		Color newImageColor3 = TitleText.renderer.material.color;
		float newAlpha4 = default(float);
		Color newImageColor4 = default(Color);
		float newAlpha5 = default(float);
		Color newImageColor5 = default(Color);
		float newAlpha6 = default(float);
		Color newImageColor6 = default(Color);
		float newAlpha7 = default(float);
		Color newImageColor7 = default(Color);
		float newAlpha8 = default(float);
		Color newImageColor8 = default(Color);
		newImageColor3.a = newAlpha8 = newAlpha3;
		TitleText.renderer.material.color = newImageColor4 = newImageColor3;
		if (_text1.activeInHierarchy) {
			newAlpha4 = newAlpha;
			newImageColor5 = _text1.renderer.material.color;
			newImageColor5.a = newAlpha5 = newAlpha4;
			_text1.renderer.material.color = newImageColor5;
		}
		if (_text2.activeInHierarchy) {
			newAlpha5 = newAlpha;
			newImageColor6 = _text2.renderer.material.color;
			newImageColor6.a = newAlpha6 = newAlpha5;
			_text2.renderer.material.color = newImageColor6;
		}
		if (_text3.activeInHierarchy) {
			newAlpha6 = newAlpha;
			newImageColor7 = _text3.renderer.material.color;
			newImageColor7.a = newAlpha7 = newAlpha6;
			_text3.renderer.material.color = newImageColor7;
		}
		
		for (i = 0; i < _maxImages; ++i) {
			// Inactive images are skipped and keep whatever alpha they had when they were last
			// hidden.
			if (_imageList[i].activeInHierarchy) {
				newAlpha7 = newAlpha;
				newImageColor8 = _imageList[i].renderer.material.color;
				newImageColor8.a = newAlpha8 = newAlpha7;
				_imageList[i].renderer.material.color = newImageColor8;
			}
		}
	}

	public virtual void ShowActiveText() {
		float newAlpha = default(float);
		// This mirrors FadeActiveText with the clamp at 1. From 0, full opacity is reached after
		// 0.5 seconds.
		float alphaDelta = Time.deltaTime * 2;
		newAlpha = TitleText.renderer.material.color.a;
		newAlpha += alphaDelta;
		if (newAlpha > 1) {
			newAlpha = 1;
		}
		
		int i = default(int);
		float newAlpha3 = newAlpha;
		Color newImageColor3 = TitleText.renderer.material.color;
		float newAlpha4 = default(float);
		Color newImageColor4 = default(Color);
		float newAlpha5 = default(float);
		Color newImageColor5 = default(Color);
		float newAlpha6 = default(float);
		Color newImageColor6 = default(Color);
		float newAlpha7 = default(float);
		Color newImageColor7 = default(Color);
		float newAlpha8 = default(float);
		Color newImageColor8 = default(Color);
		newImageColor3.a = newAlpha8 = newAlpha3;
		TitleText.renderer.material.color = newImageColor4 = newImageColor3;
		if (_text1.activeInHierarchy) {
			newAlpha4 = newAlpha;
			newImageColor5 = _text1.renderer.material.color;
			newImageColor5.a = newAlpha5 = newAlpha4;
			_text1.renderer.material.color = newImageColor5;
		}
		if (_text2.activeInHierarchy) {
			newAlpha5 = newAlpha;
			newImageColor6 = _text2.renderer.material.color;
			newImageColor6.a = newAlpha6 = newAlpha5;
			_text2.renderer.material.color = newImageColor6;
		}
		if (_text3.activeInHierarchy) {
			newAlpha6 = newAlpha;
			newImageColor7 = _text3.renderer.material.color;
			newImageColor7.a = newAlpha7 = newAlpha6;
			_text3.renderer.material.color = newImageColor7;
		}
		for (i = 0; i < _maxImages; ++i) {
			if (_imageList[i].activeInHierarchy) {
				newAlpha7 = newAlpha;
				newImageColor8 = _imageList[i].renderer.material.color;
				newImageColor8.a = newAlpha8 = newAlpha7;
				_imageList[i].renderer.material.color = newImageColor8;
			}
		}
	}

	// will return true while it still has name to cycle thru, will last return false at end
	public virtual bool SetNewText() {
		// Each call shows category _categoryCounter. Its title comes from Categories, and up to
		// three people come from the x, y and z of the matching CategoryPeople entry. Each person
		// index selects both the name in PeopleNameList and the image in _imageList, so these
		// arrays must line up. A value of -1 means the slot is unused.
		bool retValue = default(bool);
		HideNamesAndImages();
		string theUsedText = null;
		int displayCounter = default(int);
		int count = default(int);
		if (_categoryCounter < _maxCategories) {
			retValue = true;
			theUsedText = Categories[_categoryCounter] as string;
			// A title containing a line break is lowered to y 4 and uses font size 190 instead of
			// 200, so both lines fit.
			if (theUsedText.Contains("\n")) {
				float newY = 4;
				Vector3 newPos = TitleText.transform.position;
				newPos.y = newY;
				TitleText.transform.position = newPos;
				((TextMesh) TitleText.GetComponent(typeof(TextMesh))).fontSize = 190;
			} else{
				float newY2 = 5;
				Vector3 newPos2 = TitleText.transform.position;
				newPos2.y = newY2;
				TitleText.transform.position = newPos2;
				((TextMesh) TitleText.GetComponent(typeof(TextMesh))).fontSize = 200;
			}
			((TextMesh) TitleText.GetComponent(typeof(TextMesh))).text = theUsedText;
			GameObject[] theImageList = new GameObject[3];
			// The index is stored as a float and truncated to int. For example, an entry of (2, 5,
			// -1) shows people 2 and 5 in _text1 and _text2.
			count = (int)CategoryPeople[_categoryCounter].x;
			if (count != -1) {
				if (!_text1.activeInHierarchy) {
					_text1.SetActive(true);
				}
				theUsedText = PeopleNameList[count] as string;
				((TextMesh) _text1.GetComponent(typeof(TextMesh))).text = theUsedText;
				if (!_imageList[count].activeInHierarchy) {
					_imageList[count].SetActive(true);
				}
				// Shown images are collected in order in theImageList so that the layout below can
				// place them by how many were filled.
				theImageList[displayCounter] = _imageList[count];
				++displayCounter;
			}
			count = (int)CategoryPeople[_categoryCounter].y;
			if (count != -1) {
				if (!_text2.activeInHierarchy) {
					_text2.SetActive(true);
				}
				theUsedText = PeopleNameList[count] as string;
				((TextMesh) _text2.GetComponent(typeof(TextMesh))).text = theUsedText;
				if (!_imageList[count].activeInHierarchy) {
					_imageList[count].SetActive(true);
				}
				theImageList[displayCounter] = _imageList[count];
				++displayCounter;
			}
			count = (int)CategoryPeople[_categoryCounter].z;
			if (count != -1) {
				if (!_text3.activeInHierarchy) {
					_text3.SetActive(true);
				}
				theUsedText = PeopleNameList[count] as string;
				((TextMesh) _text3.GetComponent(typeof(TextMesh))).text = theUsedText;
				if (!_imageList[count].activeInHierarchy) {
					_imageList[count].SetActive(true);
				}
				theImageList[displayCounter] = _imageList[count];
				++displayCounter;
			}
			// switch to single name
			if (displayCounter == 1) {
				_text1.transform.position = new Vector3(-5, 0, -3);
				theImageList[0].transform.position = new Vector3(4.5f, -3, -3);
				_extraTime = 1;
			} else if (displayCounter == 2) {
				_text1.transform.position = new Vector3(-3, 1.5f, -3);
				theImageList[0].transform.position = new Vector3(-6, 1.5f, -3);
				_text2.transform.position = new Vector3(-5, -2, -3);
				theImageList[1].transform.position = new Vector3(7, -2, -3);
				// One name adds one second of hold time, and two or three names add two. With no
				// names, positions and _extraTime are left from the previous page.
				_extraTime = 2;
			} else if (displayCounter == 3) {
				_text1.transform.position = new Vector3(-4, 3, -3);
				theImageList[0].transform.position = new Vector3(-6, 3, -3);
				_text2.transform.position = new Vector3(-3, 0, -3);
				theImageList[1].transform.position = new Vector3(7, -2, -3);
				_text3.transform.position = new Vector3(-5, -3, -3);
				theImageList[2].transform.position = new Vector3(-7, -3, -3);
				_extraTime = 2;
			}
			// The counter advances only on the true path, so the next call shows the next
			// category.
			++_categoryCounter;
		} else {
			// Once the categories run out, this shows the beta-tester page and returns false. The
			// state machine then stops calling this method.
			retValue = false;
			theUsedText = BetaTestName;
			((TextMesh) TitleText.GetComponent(typeof(TextMesh))).text = theUsedText;
			if (!_text1.activeInHierarchy) {
				_text1.SetActive(true);
			}
			theUsedText = BetaTestersPeople1;
			((TextMesh) _text1.GetComponent(typeof(TextMesh))).text = theUsedText;
			((TextMesh) _text1.GetComponent(typeof(TextMesh))).fontSize = 90;
			((TextMesh) _text1.GetComponent(typeof(TextMesh))).anchor = TextAnchor.MiddleCenter;
			((TextMesh) _text1.GetComponent(typeof(TextMesh))).alignment = TextAlignment.Center;
			((TextMesh) _text2.GetComponent(typeof(TextMesh))).fontSize = 90;
			((TextMesh) _text2.GetComponent(typeof(TextMesh))).anchor = TextAnchor.MiddleCenter;
			((TextMesh) _text2.GetComponent(typeof(TextMesh))).alignment = TextAlignment.Center;
			if (BetaTestersPeople2 != string.Empty) {
				if (!_text2.activeInHierarchy) {
					_text2.SetActive(true);
				}
				theUsedText = BetaTestersPeople2;
				((TextMesh) _text2.GetComponent(typeof(TextMesh))).text = theUsedText;
				++displayCounter;
			}
			// A single column is centred and held 3 extra seconds. Two columns sit side by side
			// and are held 5 extra seconds.
			if (displayCounter == 0) {
				_text1.transform.position = new Vector3(0, 0, -3);
				_extraTime = 3;
			} else if (displayCounter == 1) {
				_text1.transform.position = new Vector3(-4.5f, 0, -3);
				_text2.transform.position = new Vector3(4.5f, 0, -3);
				_extraTime = 5;
			}
		}
		return retValue;
	}

	public virtual void HideNamesAndImages() {
		// This only deactivates the objects. Alpha is left as it was, so the fade methods decide
		// visibility once an object is reactivated.
		if (_text1.activeInHierarchy) {
			_text1.SetActive(false);
		}
		if (_text2.activeInHierarchy) {
			_text2.SetActive(false);
		}
		if (_text3.activeInHierarchy) {
			_text3.SetActive(false);
		}
		for (int i = 0; i < _maxImages; ++i) {
			if (_imageList[i].activeInHierarchy) {
				_imageList[i].SetActive(false);
			}
		}
	}

	public virtual void DoSpecialThanks() {
		// This uses the same one-column or two-column layout and hold times as the beta-tester
		// page, with the special-thanks strings.
		HideNamesAndImages();
		string theUsedText = null;
		int displayCounter = default(int);
		theUsedText = SpecialThanksName;
		((TextMesh) TitleText.GetComponent(typeof(TextMesh))).text = theUsedText;
		if (!_text1.activeInHierarchy) {
			_text1.SetActive(true);
		}
		theUsedText = SpecialThanksPeople1;
		((TextMesh) _text1.GetComponent(typeof(TextMesh))).text = theUsedText;
		if (SpecialThanksPeople2 != string.Empty) {
			if (!_text2.activeInHierarchy) {
				_text2.SetActive(true);
			}
			theUsedText = SpecialThanksPeople2;
			((TextMesh) _text2.GetComponent(typeof(TextMesh))).text = theUsedText;
			++displayCounter;
		}
		if (displayCounter == 0) {
			_text1.transform.position = new Vector3(0, 0, -3);
			_extraTime = 3;
		} else if (displayCounter == 1) {
			_text1.transform.position = new Vector3(-4.5f, 0, -3);
			_text2.transform.position = new Vector3(4.5f, 0, -3);
			_extraTime = 5;
		}
	}
	
	public virtual void DoSpecialThanks2() {
		HideNamesAndImages();
		string theUsedText = null;
		int displayCounter = default(int);
		theUsedText = SpecialThanksName;
		((TextMesh) TitleText.GetComponent(typeof(TextMesh))).text = theUsedText;
		if (!_text1.activeInHierarchy) {
			_text1.SetActive(true);
		}
		theUsedText = "Family\nand Friends";
		((TextMesh) _text1.GetComponent(typeof(TextMesh))).text = theUsedText;
		((TextMesh) _text1.GetComponent(typeof(TextMesh))).fontSize = 130;
		// displayCounter is never incremented here, so this branch always runs and gives a centred
		// single line with a 3-second hold.
		if (displayCounter == 0) {
			_text1.transform.position = new Vector3(0, 0, -3);
			_extraTime = 3;
		}
	}

	public virtual void DoLastText() {
		HideNamesAndImages();
		string theUsedText = null;
		theUsedText = LastText;
		((TextMesh) TitleText.GetComponent(typeof(TextMesh))).text = theUsedText;
		// Only the title remains active, so the fades act on it alone.
		TitleText.transform.position = new Vector3(0, 0, -3);
	}
	
	public virtual void CreateObjects() {
		// _text1 is the NameText object itself, while _text2 and _text3 are clones of it. The
		// images are scene instances made from the prefabs, one per entry, keeping their indexes
		// aligned with PeopleNameList.
		_text1 = NameText;
		_text2 = (GameObject) Instantiate(NameText, transform.position, NameText.transform.rotation);
		_text3 = (GameObject) Instantiate(NameText, transform.position, NameText.transform.rotation);
		_maxImages = PeopleImageList.Length;
		_imageList = new GameObject[_maxImages];
		for (int i = 0; i < _maxImages; ++i) {
			_imageList[i] = (GameObject) Instantiate(PeopleImageList[i], transform.position, PeopleImageList[i].transform.rotation);
		}
		// _maxCategories caps the category pages that SetNewText walks through.
		_maxCategories = Categories.Length;
	}

	public virtual void SetStartValues() {
		// The title starts at z 3, while later pages place text at z -3. The title's alpha is not
		// touched here, so it starts at whatever its material holds.
		TitleText.transform.position = new Vector3(0, 0, 3);
		((TextMesh) TitleText.GetComponent(typeof(TextMesh))).text = "4TheKing";
		int i = default(int);
		int alphaValue = 0;
		Color newImageColor3 = _text1.renderer.material.color;
		int newAlpha4 = default(int);
		Color newImageColor4 = default(Color);
		int newAlpha5 = default(int);
		Color newImageColor5 = default(Color);
		int newAlpha6 = default(int);
		Color newImageColor6 = default(Color);
		int newAlpha7 = default(int);
		Color newImageColor7 = default(Color);
		float newAlpha8 = default(float);
		newImageColor3.a = newAlpha8 = alphaValue;
		_text1.renderer.material.color = newImageColor4 = newImageColor3;
		newAlpha4 = 0;
		newImageColor5 = _text2.renderer.material.color;
		float newAlpha9 = default(float);
		newImageColor5.a = newAlpha9 = newAlpha4;
		_text2.renderer.material.color = newImageColor5;
		newAlpha5 = 0;
		newImageColor6 = _text3.renderer.material.color;
		float newAlpha10 = default(float);
		newImageColor6.a = newAlpha10 = newAlpha5;
		_text3.renderer.material.color = newImageColor6;
		if (_text1.activeInHierarchy) {
			_text1.SetActive(false);
		}
		if (_text2.activeInHierarchy) {
			_text2.SetActive(false);
		}
		if (_text3.activeInHierarchy) {
			_text3.SetActive(false);
		}
		// Each image is set to zero alpha before being hidden, so the first page's fade-in starts
		// from invisible.
		for (i = 0; i < _maxImages; ++i) {
			newAlpha6 = 0;
			newImageColor7 = _imageList[i].renderer.material.color;
			float newAlpha11 = default(float);
			newImageColor7.a = newAlpha11 = newAlpha6;
			_imageList[i].renderer.material.color = newImageColor7;
			if (_imageList[i].activeInHierarchy) {
				_imageList[i].SetActive(false);
			}
		}
	}

	public virtual void DoAnimation() {
		// The animation name must match a clip on AnimatedCube.
		AnimatedCube.animation.CrossFade("RotateTheCreditsBox", 0.5f);
	}

	public virtual void ManageAnimations() {
		_animationTimer += Time.deltaTime;
		
		// Example with _extraTime 2: the page holds until 4 seconds, fades between 4 and 5 seconds
		// (reaching 0 by 4.5), and the rotation starts after 5 seconds. The timer is not reset
		// here, so state 1 simply waits.
		if (_currentState == 0) {
			if (_animationTimer > 2 + _extraTime) {
				FadeActiveText();
				if (_animationTimer > 3 + _extraTime) {
					DoAnimation();
					_currentState = 1;
				}
			}
		}else if (_currentState == 1) {
			// The new content is not shown until the rotation reports it has stopped.
			if (!AnimatedCube.animation.isPlaying) {
				_currentState = 2;
			}
		}else if (_currentState == 2) {
			// This runs for a single frame: one content swap, then either the next category or the
			// beta-tester page.
			if (SetNewText()) {
				_currentState = 3;
				_animationTimer = 0;
			} else {
				// done setting name and images
				_currentState = 5;
				_animationTimer = 0;
			}
		}else if (_currentState == 3) {
			ShowActiveText();
			// State 3 does not reset the timer, so the state 0 hold counts from the start of the
			// fade-in. The page is therefore fully visible for about 1 + _extraTime seconds.
			if (_animationTimer > 1) {
				_currentState = 0;
			}
		}else if (_currentState == 5) {
			ShowActiveText();
			// Unlike state 3, this resets the timer, so the next hold counts from the end of the
			// fade-in.
			if (_animationTimer > 1) {
				_currentState = 6;
				_animationTimer = 0;
			}
		}else if (_currentState == 6) {
			// States 6, 9 and 12 repeat the state 0 hold-and-fade for the beta-tester,
			// special-thanks and family pages.
			if (_animationTimer > 2 + _extraTime) {
				FadeActiveText();
				if (_animationTimer > 3 + _extraTime) {
					DoAnimation();
					_currentState = 7;
				}
			}
		}else if (_currentState == 7) {
			if (!AnimatedCube.animation.isPlaying) {
				DoSpecialThanks();
				_currentState = 8;
				_animationTimer = 0;
			}
		}else if (_currentState == 8) {
			ShowActiveText();
			if (_animationTimer > 1) {
				_currentState = 9;
				_animationTimer = 0;
			}
		}else if (_currentState == 9) {
			if (_animationTimer > 2 + _extraTime) {
				FadeActiveText();
				if (_animationTimer > 3 + _extraTime) {
					DoAnimation();
					_currentState = 10;
				}
			}
		}else if (_currentState == 10) {
			if (!AnimatedCube.animation.isPlaying) {
				DoSpecialThanks2();
				_currentState = 11;
				_animationTimer = 0;
			}
		}else if (_currentState == 11) {
			ShowActiveText();
			if (_animationTimer > 1) {
				_currentState = 12;
				_animationTimer = 0;
			}
		}else if (_currentState == 12) {
			if (_animationTimer > 2 + _extraTime) {
				FadeActiveText();
				if (_animationTimer > 3 + _extraTime) {
					DoAnimation();
					_currentState = 13;
				}
			}
		}else if (_currentState == 13) {
			if (!AnimatedCube.animation.isPlaying) {
				DoLastText();
				_currentState = 14;
				_animationTimer = 0;
			}
		}else if (_currentState == 14) {
			ShowActiveText();
			if (_animationTimer > 1) {
				// State 15 is terminal and is left only by loading a scene.
				_currentState = 15;
			}
		}else if (_currentState == 15) {
			if (Input.GetMouseButtonUp(0)) {
				// The target scene is stored in GUIControl.sceneToLoad before switching to the
				// loading screen scene.
				GUIControl.sceneToLoad = "MainMenu";
				Application.LoadLevel("LoadingScreen");
			}
		}
	}

	public virtual void Start() {
		// CreateObjects must run first because SetStartValues uses _text2, _text3, _imageList and
		// _maxImages.
		CreateObjects();
		SetStartValues();
	}
	
	public virtual void Update() {
		ManageAnimations();
	}
	
	public virtual void Main() {
	}

	public GameObject AnimatedCube;
	public GameObject TitleText;
	public GameObject NameText;
	/// <summary>
	/// There is one page per entry, matched by index with CategoryPeople.
	/// </summary>
	public string[] Categories;
	public string[] PeopleNameList;
	public GameObject[] PeopleImageList;
	/// <summary>
	/// Each component holds a person index, or -1 for none.
	/// </summary>
	public Vector3[] CategoryPeople;
	public string BetaTestName;
	public string BetaTestersPeople1;
	public string BetaTestersPeople2;
	public string SpecialThanksName;
	public string SpecialThanksPeople1;
	public string SpecialThanksPeople2;
	public string LastText;
	/// <summary>
	/// This holds the state number used by ManageAnimations. States 0 to 3 loop over the
	/// categories, and 5 to 15 run the closing pages.
	/// </summary>
	private int _currentState;
	private int _maxImages;
	private int _maxCategories;
	private int _categoryCounter;
	private float _animationTimer;
	/// <summary>
	/// Written by the content methods and added to the hold thresholds of the following wait state.
	/// </summary>
	private float _extraTime;
	private GameObject _text1;
	private GameObject _text2;
	private GameObject _text3;
	private GameObject[] _imageList;
}
