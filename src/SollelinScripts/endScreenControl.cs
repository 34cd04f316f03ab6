/*
 * Runs the end-of-level results screen. Start hides the result texts, the highlighted buttons, the
 * effects and the backgrounds, and records the texts' resting scales. Update does nothing until
 * GUIControl.currentState is 2. It then runs the win or loss setup once (king's favour, music
 * pause, save), fills the three texts and shrinks them back to size one after another. Clicks are
 * resolved by raycast into enter/return, store or quit. These write GUIControl's scene fields and
 * load the loading screen. A won level listed in BannerLevelsToUnlock spawns a banner that hides
 * the buttons until ChangeBannerEvent shows them again.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class endScreenControl : MonoBehaviour
{
	public GameObject KingsFavourController;

	public GameObject EnterButton;

	public GameObject ReturnButton;

	public GameObject QuitButton;

	public GameObject EnterButtonOn;

	public GameObject ReturnButtonOn;

	public GameObject QuitButtonOn;

	public GameObject StoreButton;

	public GameObject StoreButtonOnEffects;

	public Camera GUICamera;

	public Transform LastMonsterPosition;

	public GameObject ResultText1;

	public GameObject ResultText2;

	public GameObject ResultText3;

	public GameObject WonText;

	public GameObject WonEffects;

	public GameObject LoseText;

	public GameObject LoseEffects;

	public GameObject MainSound;

	public GameObject BossSound;

	public GameObject VictoryBackground;

	public GameObject DefeatBackground;

	/// <summary>
	/// Parallel to BannerLevelsToUnlock: a match at index i spawns BannerObjects[i], so this array
	/// needs at least as many entries.
	/// </summary>
	public GameObject[] BannerObjects;

	public int[] BannerLevelsToUnlock;

	/// <summary>
	/// Resting scales of ResultText1, ResultText2 and ResultText3, recorded in Start before the win
	/// or loss setup enlarges the texts; StartButtonAnimation shrinks each text back to its
	/// recorded scale.
	/// </summary>
	private Vector3 _monsterSize;

	private Vector3 _timeSize;

	private Vector3 _moneySize;

	private Vector4 _enterButtonArea;

	private Vector4 _quitButtonArea;

	private GUIControl guiControl;

	/// <summary>
	/// Set even when there is no last monster, so the placement is never retried.
	/// </summary>
	private bool _isMonsterAssigned;

	/// <summary>
	/// Makes the win or loss setup, including the save, run only once.
	/// </summary>
	private bool _startSetupDone;

	private float _timer;

	/// <summary>
	/// Makes SetValuesToText run only once.
	/// </summary>
	private bool _dataSet;

	private int _deadNumber;

	private int _timeAlive;

	private int _currentMoney;

	private int _kingsFavourCount;

	private SoundControl _effectSounds;

	/// <summary>
	/// Set on a win while highestLevelLoaded is 3. It blocks clicks and lets the last text
	/// animation raise _doStoreTutorial.
	/// </summary>
	private bool _prepareForTutorial;

	private bool _doStoreTutorial;

	private Tutorial_3_Store1 _theTutorial;

	/// <summary>
	/// -1 means no banner; any other value indexes BannerObjects.
	/// </summary>
	private int _doBannerEvent;

	private bool _createdBanner;

	/// <summary>
	/// Passing -1 lets Update move past its banner branch. Any other value on a win keeps Update
	/// returning early, and no second banner is made because _createdBanner stays set. Either way
	/// this shows again the buttons that Update hid when it created the banner.
	/// </summary>
	public virtual void ChangeBannerEvent(int newValue)
	{
		_doBannerEvent = newValue;
		if (!EnterButton.renderer.enabled)
		{
			EnterButton.renderer.enabled = true;
		}
		if (!QuitButton.renderer.enabled)
		{
			QuitButton.renderer.enabled = true;
		}
		if (!StoreButton.activeInHierarchy)
		{
			StoreButton.SetActive(true);
		}
		if (!ReturnButton.renderer.enabled)
		{
			ReturnButton.renderer.enabled = true;
		}
	}

	/// <summary>
	/// Without a stored tutorial the store tutorial is never shown, while _doStoreTutorial still
	/// stops Update at its first check.
	/// </summary>
	public virtual void SetTutorial(GameObject theObject)
	{
		_theTutorial = (Tutorial_3_Store1)theObject.GetComponent(typeof(Tutorial_3_Store1));
	}

	/// <summary>
	/// Projects world (0,0,0) and (1,1,0) to find pixels per world unit, then scales the renderer
	/// bounds by it around the projected centre. That unit is constant only under an orthographic
	/// projection. The result is (left, top, right, bottom) in screen pixels, with y growing
	/// upward. Example: centre at (400,300), 50 px per unit and bounds 2 by 1 give (350, 325, 450,
	/// 275).
	/// </summary>
	public virtual Vector4 getButtonArea(Transform objectShape)
	{
		Vector3 screenPosition = GUICamera.WorldToScreenPoint(objectShape.position);
		Vector3 screenOrigin = GUICamera.WorldToScreenPoint(new Vector3(0f, 0f, 0f));
		Vector3 screenUnit = GUICamera.WorldToScreenPoint(new Vector3(1f, 1f, 0f));
		Vector3 size = objectShape.renderer.bounds.size;
		float unitWidth = screenUnit.x - screenOrigin.x;
		float unitHeight = screenUnit.y - screenOrigin.y;
		float halfWidth = size.x * unitWidth / 2f;
		float halfHeight = size.y * unitHeight / 2f;
		return new Vector4(screenPosition.x - halfWidth, screenPosition.y + halfHeight, screenPosition.x + halfWidth, screenPosition.y - halfHeight);
	}

	/// <summary>
	/// Edges count as inside: x must lie in [x, z] and y in [w, y] of the area from getButtonArea.
	/// </summary>
	public virtual bool mouseInArea(Vector4 theArea)
	{
		bool insideX = false;
		bool insideY = false;
		if (!(Input.mousePosition.x < theArea.x) && !(Input.mousePosition.x > theArea.z))
		{
			insideX = true;
		}
		if (!(Input.mousePosition.y > theArea.y) && !(Input.mousePosition.y < theArea.w))
		{
			insideY = true;
		}
		return insideX && insideY;
	}

	/// <summary>
	/// Returns 0 for no button, 1 for enter or return (plain or highlighted), 2 for store and 3 for
	/// quit. Only the first collider within 20 units decides. Objects made inactive in
	/// StoreButtonInBoss have no active colliders, so they cannot be hit.
	/// </summary>
	public virtual int MouseInButton()
	{
		int result = 0;
		Ray ray = GUICamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit raycastHit = default(RaycastHit);
		if (Physics.Raycast(ray.origin, ray.direction, out raycastHit, 20f))
		{
			if (raycastHit.collider.gameObject == EnterButton)
			{
				result = 1;
			}
			else if (raycastHit.collider.gameObject == EnterButtonOn)
			{
				result = 1;
			}
			else if (raycastHit.collider.gameObject == ReturnButton)
			{
				result = 1;
			}
			else if (raycastHit.collider.gameObject == ReturnButtonOn)
			{
				result = 1;
			}
			else if (raycastHit.collider.gameObject == StoreButton)
			{
				result = 2;
			}
			else if (raycastHit.collider.gameObject == QuitButton)
			{
				result = 3;
			}
			else if (raycastHit.collider.gameObject == QuitButtonOn)
			{
				result = 3;
			}
		}
		return result;
	}

	/// <summary>
	/// Every branch passes its destination only through GUIControl's static fields before loading
	/// "LoadingScreen".
	/// </summary>
	public virtual void checkMousePosition()
	{
		int button = MouseInButton();
		if (button == 1)
		{
			if (ManageLevel.isGameWon)
			{
				// Levels 10, 20, 30, 40 and 50 route to the StoryBoard with scene numbers 2 to 6.
				// Other levels leave sceneToLoad as it already was.
				if (GUIControl.levelToLoad == 10)
				{
					GUIControl.sceneToLoad = "StoryBoard";
					GUIControl.sceneNumber = 2;
				}
				else if (GUIControl.levelToLoad == 20)
				{
					GUIControl.sceneToLoad = "StoryBoard";
					GUIControl.sceneNumber = 3;
				}
				else if (GUIControl.levelToLoad == 30)
				{
					GUIControl.sceneToLoad = "StoryBoard";
					GUIControl.sceneNumber = 4;
				}
				else if (GUIControl.levelToLoad == 40)
				{
					GUIControl.sceneToLoad = "StoryBoard";
					GUIControl.sceneNumber = 5;
				}
				else if (GUIControl.levelToLoad == 50)
				{
					GUIControl.sceneToLoad = "StoryBoard";
					GUIControl.sceneNumber = 6;
				}
				// Advances after the check above, so winning level 20 sets sceneNumber 3 and then
				// levelToLoad 21. On a loss levelToLoad is left unchanged.
				GUIControl.levelToLoad++;
				// Swaps in the highlighted button for the frame before the load.
				EnterButton.renderer.enabled = false;
				EnterButtonOn.renderer.enabled = true;
			}
			else
			{
				ReturnButton.renderer.enabled = false;
				ReturnButtonOn.renderer.enabled = true;
			}
			Application.LoadLevel("LoadingScreen");
		}
		else if (button == 2)
		{
			if ((UnityEngine.Object)StoreButtonOnEffects != (UnityEngine.Object)null && !StoreButtonOnEffects.activeInHierarchy)
			{
				StoreButtonOnEffects.SetActive(true);
			}
			GUIControl.sceneToLoad = "Store";
			Application.LoadLevel("LoadingScreen");
		}
		else if (button == 3)
		{
			GUIControl.sceneToLoad = "LevelSelect";
			QuitButton.renderer.enabled = false;
			QuitButtonOn.renderer.enabled = true;
			Application.LoadLevel("LoadingScreen");
		}
	}

	/// <summary>
	/// Moves GUIControl.LastMonster onto LastMonsterPosition and puts it and its shape or mesh
	/// children on layer 1. The first such child with an animationControl gets changeColor(1).
	/// Shape children after that one, and all non-shape children, are hidden by disabling their
	/// renderer or, if they have none, by deactivating them. Shape children met before the coloured
	/// one stay visible.
	/// </summary>
	public virtual void GetMonsterInPosition()
	{
		if ((UnityEngine.Object)GUIControl.LastMonster != (UnityEngine.Object)null)
		{
			GameObject lastMonster = GUIControl.LastMonster;
			lastMonster.layer = 1;
			bool colorChanged = false;
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(lastMonster.transform);
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				Transform child = current as Transform;
				UnityRuntimeServices.Update(enumerator, current);
				if (child.name.Contains("Shape") || child.name.Contains("shape") || child.name.Contains("Mesh") || child.name.Contains("mesh"))
				{
					child.gameObject.layer = 1;
					if (!colorChanged && (bool)((animationControl)child.GetComponent(typeof(animationControl))))
					{
						((animationControl)child.GetComponent(typeof(animationControl))).changeColor(1);
						colorChanged = true;
					}
					else if (colorChanged)
					{
						if ((bool)child.renderer)
						{
							child.renderer.enabled = false;
						}
						else if (child.gameObject.activeInHierarchy)
						{
							child.gameObject.SetActive(false);
						}
					}
				}
				else if ((bool)child.renderer)
				{
					child.renderer.enabled = false;
				}
				else if (child.gameObject.activeInHierarchy)
				{
					child.gameObject.SetActive(false);
				}
			}
			lastMonster.transform.position = LastMonsterPosition.position;
		}
		_isMonsterAssigned = true;
	}

	/// <summary>
	/// Hides the return button so that only enter remains, and enlarges the texts 1.5 times so
	/// StartButtonAnimation has something to shrink. King's favour is computed from the level and
	/// the remaining health and added to the global total. _effectSounds must already be set by
	/// Start.
	/// </summary>
	public virtual void WonFunction()
	{
		if (!VictoryBackground.activeInHierarchy)
		{
			VictoryBackground.SetActive(true);
		}
		ReturnButton.renderer.enabled = false;
		Vector3 localScale = ResultText1.transform.localScale * 1.5f;
		ResultText1.transform.localScale = localScale;
		localScale = ResultText2.transform.localScale * 1.5f;
		ResultText2.transform.localScale = localScale;
		localScale = ResultText3.transform.localScale * 1.5f;
		ResultText3.transform.localScale = localScale;
		int currentHealth = ((GUIButtons)GUICamera.GetComponent(typeof(GUIButtons))).GetCurrentHealth();
		_kingsFavourCount = ((KingsFavourControl)KingsFavourController.GetComponent(typeof(KingsFavourControl))).GetKingsFavour(GUIControl.levelToLoad, currentHealth);
		GUIControl.CurrentKingsFavor += _kingsFavourCount;
		WonText.SetActive(true);
		WonEffects.SetActive(true);
		SoundControl effectSounds = _effectSounds;
		effectSounds.PlaySound(0);
	}

	/// <summary>
	/// Mirrors WonFunction, but hides enter, passes 0 health to the king's favour calculation and
	/// plays sound 1.
	/// </summary>
	public virtual void LostFunction()
	{
		if (!DefeatBackground.activeInHierarchy)
		{
			DefeatBackground.SetActive(true);
		}
		EnterButton.renderer.enabled = false;
		Vector3 localScale = ResultText1.transform.localScale * 1.5f;
		ResultText1.transform.localScale = localScale;
		localScale = ResultText2.transform.localScale * 1.5f;
		ResultText2.transform.localScale = localScale;
		localScale = ResultText3.transform.localScale * 1.5f;
		ResultText3.transform.localScale = localScale;
		_kingsFavourCount = ((KingsFavourControl)KingsFavourController.GetComponent(typeof(KingsFavourControl))).GetKingsFavour(GUIControl.levelToLoad, 0);
		GUIControl.CurrentKingsFavor += _kingsFavourCount;
		LoseText.SetActive(true);
		LoseEffects.SetActive(true);
		SoundControl effectSounds = _effectSounds;
		effectSounds.PlaySound(1);
	}

	/// <summary>
	/// Animates one text at a time: ResultText2 starts only after ResultText1 has reached its
	/// recorded x scale, and ResultText3 after that. Each text is shown as it starts, then shrinks
	/// by 2 units per second on x and y and is snapped to its recorded scale once it overshoots.
	/// For example, 1.5 down to 1.0 takes 0.25 s. Only x decides when a text is done.
	/// </summary>
	public virtual void StartButtonAnimation()
	{
		Vector3 scale;
		if (_monsterSize.x < ResultText1.transform.localScale.x)
		{
			if (!ResultText1.renderer.enabled)
			{
				ResultText1.renderer.enabled = true;
			}
			scale = ResultText1.transform.localScale;
			scale.x = ResultText1.transform.localScale.x - Time.deltaTime * 2f;
			ResultText1.transform.localScale = scale;
			scale = ResultText1.transform.localScale;
			scale.y = ResultText1.transform.localScale.y - Time.deltaTime * 2f;
			ResultText1.transform.localScale = scale;
			if (_monsterSize.x > ResultText1.transform.localScale.x)
			{
				scale = ResultText1.transform.localScale;
				scale.x = _monsterSize.x;
				ResultText1.transform.localScale = scale;
				scale = ResultText1.transform.localScale;
				scale.y = _monsterSize.y;
				ResultText1.transform.localScale = scale;
			}
		}
		else if (_timeSize.x < ResultText2.transform.localScale.x)
		{
			if (!ResultText2.renderer.enabled)
			{
				ResultText2.renderer.enabled = true;
			}
			scale = ResultText2.transform.localScale;
			scale.x = ResultText2.transform.localScale.x - Time.deltaTime * 2f;
			ResultText2.transform.localScale = scale;
			scale = ResultText2.transform.localScale;
			scale.y = ResultText2.transform.localScale.y - Time.deltaTime * 2f;
			ResultText2.transform.localScale = scale;
			if (_timeSize.x > ResultText2.transform.localScale.x)
			{
				scale = ResultText2.transform.localScale;
				scale.x = _timeSize.x;
				ResultText2.transform.localScale = scale;
				scale = ResultText2.transform.localScale;
				scale.y = _timeSize.y;
				ResultText2.transform.localScale = scale;
			}
		}
		else if (_moneySize.x < ResultText3.transform.localScale.x)
		{
			if (!ResultText3.renderer.enabled)
			{
				ResultText3.renderer.enabled = true;
			}
			scale = ResultText3.transform.localScale;
			scale.x = ResultText3.transform.localScale.x - Time.deltaTime * 2f;
			ResultText3.transform.localScale = scale;
			scale = ResultText3.transform.localScale;
			scale.y = ResultText3.transform.localScale.y - Time.deltaTime * 2f;
			ResultText3.transform.localScale = scale;
			if (_moneySize.x > ResultText3.transform.localScale.x)
			{
				scale = ResultText3.transform.localScale;
				scale.x = _moneySize.x;
				ResultText3.transform.localScale = scale;
				scale = ResultText3.transform.localScale;
				scale.y = _moneySize.y;
				ResultText3.transform.localScale = scale;
				// Raised only when the third text finishes, so the store tutorial waits for the
				// whole animation.
				if (_prepareForTutorial)
				{
					_doStoreTutorial = true;
				}
			}
		}
	}

	/// <summary>
	/// Must run after WonFunction or LostFunction, because it reads _kingsFavourCount; the order
	/// inside Update ensures this.
	/// </summary>
	public virtual void SetValuesToText()
	{
		_deadNumber = GUIControl.DeadCounter;
		_timeAlive = (int)GUIControl.SecondCounter;
		_currentMoney = MoneyControl.getMoney();
		// Splits the seconds into zero-padded mm:ss: 125 s gives "02:05". Minutes are not capped,
		// so 6000 s gives "100:00".
		int minutes = _timeAlive / 60;
		int seconds = _timeAlive - minutes * 60;
		string minutesText = minutes.ToString();
		string secondsText = seconds.ToString();
		if (minutes < 10)
		{
			minutesText = RuntimeServices.op_Addition("0", minutes.ToString());
		}
		if (seconds < 10)
		{
			secondsText = RuntimeServices.op_Addition("0", seconds.ToString());
		}
		((TextMesh)ResultText1.GetComponent(typeof(TextMesh))).text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(minutesText, ":"), secondsText);
		// The second text shows deaths on a loss and remaining health on a win.
		if (!ManageLevel.isGameWon)
		{
			((TextMesh)ResultText2.GetComponent(typeof(TextMesh))).text = _deadNumber.ToString();
		}
		else
		{
			((TextMesh)ResultText2.GetComponent(typeof(TextMesh))).text = ((GUIButtons)GUICamera.GetComponent(typeof(GUIButtons))).GetCurrentHealth().ToString();
		}
		((TextMesh)ResultText3.GetComponent(typeof(TextMesh))).text = _kingsFavourCount.ToString();
		_dataSet = true;
	}

	/// <summary>
	/// Advances the highest level only when the level just won is the current highest and below 10.
	/// For example, winning level 4 with highest 4 gives 5, while level 10 stays 10. It runs before
	/// checkMousePosition increments levelToLoad.
	/// </summary>
	public virtual void ManageLastLevelReached()
	{
		if (GUIControl.levelToLoad == GUIControl.highestLevelLoaded && GUIControl.levelToLoad < 10)
		{
			GUIControl.highestLevelLoaded = GUIControl.levelToLoad + 1;
		}
	}

	/// <summary>
	/// Writes every GUIControl progress value under the current slot's string index. The language
	/// is written without a slot. SaveChanges commits the writes last. Update calls this after the
	/// favour and highest level have been updated.
	/// </summary>
	public virtual void ManageSave()
	{
		string index = GUIControl.CurrentSlot.ToString();
		SaveControl.SetMaxLevelReached(index, GUIControl.highestLevelLoaded);
		SaveControl.SetLastLevelPlayed(index, GUIControl.lastLevelPlayed);
		SaveControl.SetBarricadeLevel(index, GUIControl.MaxBarricadeLevel);
		SaveControl.SetThornLevel(index, GUIControl.MaxThornLevel);
		SaveControl.SetBloodyThornLevel(index, GUIControl.MaxBloodyThornLevel);
		SaveControl.SetFireSpellLevel(index, GUIControl.MaxFireSpell);
		SaveControl.SetIceSpellLevel(index, GUIControl.MaxIceSpell);
		SaveControl.SetLightningSpellLevel(index, GUIControl.MaxLightningSpell);
		SaveControl.SetCharmSpellLevel(index, GUIControl.MaxCharmSpell);
		SaveControl.SetLastDefensesUsed(index, GUIControl.LastUsedDefenses);
		SaveControl.SetFireOrbLevel(index, GUIControl.MaxFireLevel);
		SaveControl.SetIceOrbLevel(index, GUIControl.MaxIceLevel);
		SaveControl.SetWindOrbLevel(index, GUIControl.MaxWindLevel);
		SaveControl.SetEarthOrbLevel(index, GUIControl.MaxEarthLevel);
		SaveControl.SetShadowOrbLevel(index, GUIControl.MaxShadowLevel);
		SaveControl.SetLightOrbLevel(index, GUIControl.MaxLightLevel);
		SaveControl.SetLastElementalsUsed(index, GUIControl.LastUsedElementals);
		SaveControl.SetTigerLevel(index, GUIControl.MaxTigerLevel);
		SaveControl.SetDragonLevel(index, GUIControl.MaxDragonLevel);
		SaveControl.SetFairyLevel(index, GUIControl.MaxFairyLevel);
		SaveControl.SetKingsFavor(index, GUIControl.CurrentKingsFavor);
		SaveControl.SetName(index, GUIControl.currentName);
		SaveControl.SetLanguage(GUIControl.UsedLanguage);
		SaveControl.SetLastWeaponsUsed(index, GUIControl.LastUsedOrbs);
		SaveControl.SaveChanges();
	}

	/// <summary>
	/// Runs in Start, before any level advance, so a banner is chosen only when the current level
	/// is the highest one reached. The first matching index wins. Update acts on it only when the
	/// game is won.
	/// </summary>
	public virtual void CheckLevelsToUnlock()
	{
		int currentLevel = GUIControl.levelToLoad;
		int highestLevel = GUIControl.highestLevelLoaded;
		_doBannerEvent = -1;
		if (currentLevel != highestLevel)
		{
			return;
		}
		for (int i = 0; i < BannerLevelsToUnlock.Length; i++)
		{
			if (BannerLevelsToUnlock[i] == currentLevel)
			{
				_doBannerEvent = i;
				break;
			}
		}
	}

	/// <summary>
	/// Spawns the banner at this object's position and rotation and passes this GameObject to it.
	/// _doBannerEvent must be a valid index.
	/// </summary>
	public virtual void CreateBanner()
	{
		GameObject banner = (GameObject)UnityEngine.Object.Instantiate(BannerObjects[_doBannerEvent], transform.position, transform.rotation);
		((GeneralEndBannerControl)banner.GetComponent(typeof(GeneralEndBannerControl))).SetConnection(gameObject);
	}

	/// <summary>
	/// On level 10 only enter stays available. SetActive(false) also takes the buttons' colliders
	/// out of the raycast, which hiding a renderer would not do.
	/// </summary>
	public virtual void StoreButtonInBoss()
	{
		if (GUIControl.levelToLoad == 10)
		{
			if (StoreButton.activeInHierarchy)
			{
				StoreButton.SetActive(false);
			}
			if (ReturnButton.activeInHierarchy)
			{
				ReturnButton.SetActive(false);
			}
			if (ReturnButtonOn.activeInHierarchy)
			{
				ReturnButtonOn.SetActive(false);
			}
			if (QuitButton.activeInHierarchy)
			{
				QuitButton.SetActive(false);
			}
			if (QuitButtonOn.activeInHierarchy)
			{
				QuitButtonOn.SetActive(false);
			}
		}
	}

	/// <summary>
	/// CheckLevelsToUnlock compares levels before any of them change. The scales are recorded here,
	/// before WonFunction or LostFunction enlarges the texts.
	/// </summary>
	public virtual void Start()
	{
		CheckLevelsToUnlock();
		_enterButtonArea = getButtonArea(EnterButton.transform);
		_quitButtonArea = getButtonArea(QuitButton.transform);
		LastMonsterPosition.renderer.enabled = false;
		_monsterSize = ResultText1.transform.localScale;
		_timeSize = ResultText2.transform.localScale;
		_moneySize = ResultText3.transform.localScale;
		EnterButtonOn.renderer.enabled = false;
		ReturnButtonOn.renderer.enabled = false;
		QuitButtonOn.renderer.enabled = false;
		if ((UnityEngine.Object)StoreButtonOnEffects != (UnityEngine.Object)null && StoreButtonOnEffects.activeInHierarchy)
		{
			StoreButtonOnEffects.SetActive(false);
		}
		ResultText1.renderer.enabled = false;
		ResultText2.renderer.enabled = false;
		ResultText3.renderer.enabled = false;
		if (WonText.activeInHierarchy)
		{
			WonText.SetActive(false);
		}
		if (WonEffects.activeInHierarchy)
		{
			WonEffects.SetActive(false);
		}
		if (LoseText.activeInHierarchy)
		{
			LoseText.SetActive(false);
		}
		if (LoseEffects.activeInHierarchy)
		{
			LoseEffects.SetActive(false);
		}
		if (VictoryBackground.activeInHierarchy)
		{
			VictoryBackground.SetActive(false);
		}
		if (DefeatBackground.activeInHierarchy)
		{
			DefeatBackground.SetActive(false);
		}
		_effectSounds = (SoundControl)gameObject.GetComponent(typeof(SoundControl));
	}

	/// <summary>
	/// Returns at once unless the state is 2, or once the store tutorial has begun.
	/// </summary>
	public virtual void Update()
	{
		if (GUIControl.currentState != 2 || _doStoreTutorial)
		{
			return;
		}
		// While a banner event is pending on a win, the banner is made once and the buttons stay
		// hidden. Every later frame returns here until ChangeBannerEvent sets -1.
		if (_doBannerEvent > -1 && ManageLevel.isGameWon)
		{
			if (!_createdBanner)
			{
				CreateBanner();
				if (EnterButton.renderer.enabled)
				{
					EnterButton.renderer.enabled = false;
				}
				if (QuitButton.renderer.enabled)
				{
					QuitButton.renderer.enabled = false;
				}
				if (ReturnButton.renderer.enabled)
				{
					ReturnButton.renderer.enabled = false;
				}
				if (StoreButton.activeInHierarchy)
				{
					StoreButton.SetActive(false);
				}
				_createdBanner = true;
			}
			return;
		}
		_timer += Time.deltaTime;
		// Clicks are checked before the setup below, and are ignored while the store tutorial is
		// pending.
		if (Input.GetMouseButtonDown(0) && !_prepareForTutorial)
		{
			checkMousePosition();
		}
		if (!_startSetupDone && ManageLevel.isGameWon)
		{
			if (GUIControl.highestLevelLoaded == 3)
			{
				UnityEngine.Debug.Log("Store Tutorial Should appear");
				_prepareForTutorial = true;
			}
			StoreButtonInBoss();
			WonFunction();
			ManageLastLevelReached();
			_startSetupDone = true;
			// Boss levels pause BossSound and all other levels pause MainSound.
			if (GUIControl.levelToLoad == 10 || GUIControl.levelToLoad == 20 || GUIControl.levelToLoad == 30 || GUIControl.levelToLoad == 40 || GUIControl.levelToLoad == 50)
			{
				BossSound.audio.Pause();
			}
			else
			{
				MainSound.audio.Pause();
			}
			ManageSave();
			UnityEngine.Debug.Log(RuntimeServices.op_Addition("Current Kings Favour is: ", GUIControl.CurrentKingsFavor.ToString()));
		}
		else if (!_startSetupDone)
		{
			LostFunction();
			if (!_isMonsterAssigned)
			{
				GetMonsterInPosition();
			}
			_startSetupDone = true;
			if (GUIControl.levelToLoad == 10 || GUIControl.levelToLoad == 20 || GUIControl.levelToLoad == 30 || GUIControl.levelToLoad == 40 || GUIControl.levelToLoad == 50)
			{
				BossSound.audio.Pause();
			}
			else
			{
				MainSound.audio.Pause();
			}
			ManageSave();
			UnityEngine.Debug.Log(RuntimeServices.op_Addition("Current Kings Favour is: ", GUIControl.CurrentKingsFavor.ToString()));
		}
		if (!_dataSet)
		{
			SetValuesToText();
		}
		StartButtonAnimation();
		// Checked in the same frame that StartButtonAnimation raises the flag, because every later
		// frame returns at the top. Setting currentState to -1 also stops later Updates.
		if (_doStoreTutorial && (UnityEngine.Object)_theTutorial != (UnityEngine.Object)null)
		{
			_theTutorial.SetActiveState(true);
			GUIControl.currentState = -1;
		}
	}

	public virtual void Main()
	{
	}
}
