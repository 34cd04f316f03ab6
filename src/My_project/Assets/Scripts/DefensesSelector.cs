/*
 * Runs an in-scene picker in which the player drags or taps defense orbs, each identified by an
 * index 0–14, between three rows and a three-slot tray. Indexes 0–5 are walls on row LocationY3,
 * 6–11 are thorns and spells on LocationY2, and 12–14 are summons on LocationY1; rule functions
 * drop extra walls and summons based on level and unlocks. Awake filters the remembered picks in
 * GUIControl.LastUsedDefenses and places the buttons. After MakeActive, Update builds and lays out
 * the orbs, then feeds input to ManageClicks. Closing waits 0.7 seconds, then
 * SetSelectionToDefenses writes the tray into TheDefense1–3 and DefenseTraysGUI.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class DefensesSelector : MonoBehaviour
{
	/// <summary>
	/// Must carry a DefenseTraysGUI, which SetStartValues reads. The tray position comes from it,
	/// and it receives the three defense button and object slots.
	/// </summary>
	public GameObject TheGUICamera;
	/// <summary>
	/// Must carry an OrbSelector. This picker tells it to play chest animations 1 and 2, to
	/// reactivate itself, or to open the magic orb view.
	/// </summary>
	public GameObject TheOrbSelector;

	public GameObject TheMagicOrbSelector;

	/// <summary>
	/// Prefabs for the fifteen defenses, looked up by index in GetTheDefenseImage. CreateTheOrbs
	/// clones them as the draggable orbs and ShowSelectedDefenses clones them as the closed-tray
	/// preview. The orb clones are found by a physics raycast, so they need colliders.
	/// </summary>
	public GameObject BarricadeImage;
	public GameObject StoneWallImage;
	public GameObject NetWallImage;
	public GameObject BronzeWallImage;
	public GameObject GoldWallImage;
	public GameObject FortifiedWallImage;
	public GameObject ThornsOfNatureImage;
	public GameObject BloodyThornsImage;
	public GameObject FireSpellImage;
	public GameObject IceSpellImage;
	public GameObject LightningSpellImage;
	public GameObject CharmSpellImage;
	public GameObject TigerSummonImage;
	public GameObject DragonSummonImage;
	public GameObject FairySummonImage;

	/// <summary>
	/// Final tray contents written by SetSelectionToDefenses, one defense index per slot, with -1
	/// meaning the slot is empty.
	/// </summary>
	public int TheDefense1 = -1;
	public int TheDefense2 = -1;
	public int TheDefense3 = -1;

	/// <summary>
	/// Button graphics, chosen by index in GetTheDefenseIcon; SetTheDefenses hands their transforms
	/// to DefenseTraysGUI.
	/// </summary>
	public GameObject TheBarricadeIcon;
	public GameObject TheStoneWallIcon;
	public GameObject TheNetWallIcon;
	public GameObject TheBronzeWallIcon;
	public GameObject TheGoldWallIcon;
	public GameObject TheFortifiedWallIcon;
	public GameObject TheThornsOfNatureIcon;
	public GameObject TheBloodyThornsIcon;
	public GameObject TheFireSpellIcon;
	public GameObject TheIceSpellIcon;
	public GameObject TheLightningSpellIcon;
	public GameObject TheCharmSpellIcon;
	public GameObject TheTigerSummonIcon;
	public GameObject TheDragonSummonIcon;
	public GameObject TheFairySummonIcon;

	/// <summary>
	/// World heights of the three rows: Y1 for summons, Y2 for thorns and spells, Y3 for walls.
	/// OrbInList treats everything between Y3 - 1.5 and Y1 + 1.5 as the list area, so Y1 is
	/// expected to lie above Y3.
	/// </summary>
	public float LocationY1 = 0;
	public float LocationY2 = 0;
	public float LocationY3 = 0;
	/// <summary>
	/// Horizontal spacing between neighbouring orbs in a row, used by GetOrbListPositions.
	/// SetStartValues multiplies it by 0.85 each time it runs, so an inspector value of 4 becomes
	/// 3.4.
	/// </summary>
	public float Separation = 0;

	/// <summary>
	/// Digit prefab with an animationControl component. CreateTheTextAddition clones one per price
	/// digit and picks the digit by narrowing the animation range to a single frame.
	/// </summary>
	public GameObject TheMoneyTextObject;

	/// <summary>
	/// Walls have one fixed price each. Thorn and spell prices are arrays indexed by the unlocked
	/// level minus one, so level 3 reads element 2, and summons have no price. Each array must hold
	/// at least as many entries as the highest level it can be read at.
	/// </summary>
	public GameObject TheBarricadeObject;
	public int TheBarricadePrice = 0;
	public GameObject TheStoneWallObject;
	public int TheStoneWallPrice = 0;
	public GameObject TheNetWallObject;
	public int TheNetWallPrice = 0;
	public GameObject TheBronzeWallObject;
	public int TheBronzeWallPrice = 0;
	public GameObject TheGoldWallObject;
	public int TheGoldWallPrice = 0;
	public GameObject TheFortifiedWallObject;
	public int TheFortifiedWallPrice = 0;
	public GameObject TheThornsOfNatureObject;
	public int[] TheThornsOfNaturePrice;
	public GameObject TheBloodyThornsObject;
	public int[] TheBloodyThornsPrice;
	public GameObject TheFireSpellObject;
	public int[] TheFireSpellPrice;
	public GameObject TheIceSpellObject;
	public int[] TheIceSpellPrice;
	public GameObject TheLightningSpellObject;
	public int[] TheLightningSpellPrice;
	public GameObject TheCharmSpellObject;
	public int[] TheCharmSpellPrice;
	public GameObject TheTigerSummonObject;
	public GameObject TheDragonSummonObject;
	public GameObject TheFairySummonObject;

	/// <summary>
	/// Close button. Awake also clones it to make _magicOrbButton, so the two share their collider
	/// and look.
	/// </summary>
	public GameObject ReturnButton;
	/// <summary>
	/// Overlay prefab placed at orbs that the current tray contents make unselectable.
	/// </summary>
	public GameObject UnavailableIcon;

	/// <summary>
	/// Tray GUI fetched in SetStartValues. It gives the tray position and receives the chosen
	/// buttons and objects.
	/// </summary>
	private DefenseTraysGUI _theDefenses;
	/// <summary>
	/// True while the picker is open. MakeActive sets it, and it is cleared when a close finishes
	/// in Update.
	/// </summary>
	private bool _isActivated = false;
	/// <summary>
	/// Slot in _activeDefensesList of the orb being held, or -1 when nothing is held.
	/// </summary>
	private int _selectedDefense = -1;
	/// <summary>
	/// Mouse position in pixels at press. A release more than 16 pixels away counts as a drag, a
	/// closer one as a tap.
	/// </summary>
	private Vector3 _startClickPosition;
	/// <summary>
	/// Set on a press over the return button, or on a press outside the play area. It is acted on
	/// at release and again when the close delay ends.
	/// </summary>
	private bool _clickedReturnButton = false;
	/// <summary>
	/// Set on a press over the magic orb button while _canOpenElementals is true. It routes the
	/// finished close into the magic orb view instead of back to OrbSelector.
	/// </summary>
	private bool _clickedMagicOrbButton = false;

	// NEW SMALLER VERSION //
	private bool _isSmaller = false;

	/// <summary>
	/// Orb instances in the order CreateTheOrbs made them; the slot number is the orb's identity
	/// for selection and dragging. Fifteen slots cover one orb per defense index.
	/// </summary>
	private GameObject[] _activeDefensesList = new GameObject[15];
	/// <summary>
	/// Parallel to _activeDefensesList: the defense index shown by the orb in each slot, or -1 for
	/// an unused slot.
	/// </summary>
	private int[] _activeDefensesIndexesList = new int[]{-1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1};
	/// <summary>
	/// Defense indexes currently in the rows rather than the tray, packed from the front and padded
	/// with -1. OrderTheOrbs rebuilds it on every layout.
	/// </summary>
	private int[] _activeDefensesInList = new int[]{-1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1};
	/// <summary>
	/// The three tray slots, each holding a defense index or -1. Several methods load it from
	/// GUIControl.LastUsedDefenses.
	/// </summary>
	private int[] _selectedDefensesIndexesList = new int[3];
	/// <summary>
	/// Preview clones made by ShowSelectedDefenses, one per tray slot.
	/// </summary>
	private GameObject[] _shownIconsList = new GameObject[3];
	private Vector3 _currentPosition1;
	private Vector3 _currentPosition2;
	private Vector3 _currentPosition3;
	/// <summary>
	/// Clone of ReturnButton made in Awake and moved to the opposite bottom corner.
	/// </summary>
	private GameObject _magicOrbButton;

	/// <summary>
	/// Overlays from the last CreateUnavailableIcons call, destroyed before each rebuild.
	/// </summary>
	private GameObject[] _unavailableIcons;
	// END NEW VERSION //

	public GameObject DefensesPointer;
	/// <summary>
	/// Prefab for the pointer that CreatePointers places beside the magic orb button.
	/// </summary>
	public GameObject ElementalPointer;
	public GameObject IphoneElementalPointer;
	/// <summary>
	/// Pointers 1–3 mark the three tray slots and pointer 4 marks the magic orb button;
	/// DestroyPointers removes all four.
	/// </summary>
	private GameObject _pointer1;
	private GameObject _pointer2;
	private GameObject _pointer3;
	private GameObject _pointer4;

	/// <summary>
	/// Screen size in pixels and the matching world size seen by the main camera, captured once in
	/// SetStartValues. Together they map mouse pixels to world coordinates centred on the origin.
	/// </summary>
	private int _screenWidth;
	private int _screenHeight;
	private float _sceneWidth;
	private float _sceneHeight;
	/// <summary>
	/// Seconds since a close began; Update finishes the close once it passes 0.7.
	/// </summary>
	private float _chestTimer = 0;
	/// <summary>
	/// True from the release on a close button until the 0.7-second delay ends. ManageClicks is
	/// skipped meanwhile.
	/// </summary>
	private bool _isClosing = false;
	/// <summary>
	/// Object faded in by ShowTheCurtain every frame while open. It must be supplied through
	/// SetTheCurtain before the picker becomes active.
	/// </summary>
	private GameObject _curtainObject;
	/// <summary>
	/// Clips from SetAudios. The close clip plays when either button is released, and the open clip
	/// plays when the magic orb view opens.
	/// </summary>
	private AudioClip _openAudio;
	private AudioClip _closeAudio;
	/// <summary>
	/// Set through CanOpenElementals; unless it is true, presses on the magic orb button do
	/// nothing.
	/// </summary>
	private bool _canOpenElementals = false;

	/// <summary>
	/// Prepares the picker once, from Awake. The remembered picks are filtered first, so the copy
	/// below sees legal values. They are copied into the tray only when more than three orbs exist;
	/// otherwise the tray starts empty and Awake fills GUIControl.LastUsedDefenses with everything
	/// available. Levels 6 and 16 then force in the tiger (12) or dragon (13) while it is not
	/// found, and the screen and scene sizes are recorded.
	/// </summary>
	public virtual void SetStartValues()
	{
		ManageSelectionToLimits();

		_theDefenses = (DefenseTraysGUI)TheGUICamera.GetComponent(typeof(DefenseTraysGUI));

		// Force preselected items if there are more than 3 orbs
		if(CountOrbs() > 3)
		{
			_selectedDefensesIndexesList[0] = GUIControl.LastUsedDefenses[0];
			_selectedDefensesIndexesList[1] = GUIControl.LastUsedDefenses[1];
			_selectedDefensesIndexesList[2] = GUIControl.LastUsedDefenses[2];
		}
		else
		{
			_selectedDefensesIndexesList[0] = -1;
			_selectedDefensesIndexesList[1] = -1;
			_selectedDefensesIndexesList[2] = -1;
		}

		// Level 6 without the tiger must offer it. It goes into slot 1 if that slot is empty;
		// otherwise it goes into slot 2, replacing what was there. For {0, -1, -1} the result is
		// {0, 12, -1}, and for {0, 8, 9} it is {0, 8, 12}.
		if(GUIControl.levelToLoad == 6 && GUIControl.TigerFound == false && _selectedDefensesIndexesList[0] != 12 && _selectedDefensesIndexesList[1] != 12 && _selectedDefensesIndexesList[2] != 12)
		{
			if(_selectedDefensesIndexesList[1] == -1)
			{
				_selectedDefensesIndexesList[1] = 12;
			}
			else
			{
				_selectedDefensesIndexesList[2] = 12;
			}
		}

		// Same rule for the dragon (13) on level 16 while it is not found.
		if(GUIControl.levelToLoad == 16 && GUIControl.DragonFound == false && _selectedDefensesIndexesList[0] != 13 && _selectedDefensesIndexesList[1] != 13 && _selectedDefensesIndexesList[2] != 13)
		{
			if(_selectedDefensesIndexesList[1] == -1)
			{
				_selectedDefensesIndexesList[1] = 13;
			}
			else
			{
				_selectedDefensesIndexesList[2] = 13;
			}
		}

		_screenWidth = Screen.width;
		_screenHeight = Screen.height;

		// The world points of the top-right and bottom-left screen corners give the visible scene
		// size. FollowMouse, the button placement and the preview position all use it.
		Vector3 theMaxCamera = Camera.main.ScreenToWorldPoint(new Vector3(_screenWidth, _screenHeight, 0.0f));
		Vector3 theMinCamera = Camera.main.ScreenToWorldPoint(new Vector3(0.0f, 0.0f, 0.0f));
		_sceneWidth = theMaxCamera.x - theMinCamera.x;
		_sceneHeight = theMaxCamera.y - theMinCamera.y;
		
		// Switches every orb, tray offset and hit radius to the 0.6 scale branch instead of 0.8.
		_isSmaller = true;
		Separation *= 0.85f;
	}

	/// <summary>
	/// Counts orbs from unlocked levels. Walls add MaxBarricadeLevel, and every other unlocked
	/// defense adds one. With MaxBarricadeLevel 3 plus fire and ice the result is 5. The tiger and
	/// dragon offered on levels 6 and 16 while not found are not counted.
	/// </summary>
	public virtual int CountOrbs()
	{
		int count = 0;

		if(GUIControl.MaxBarricadeLevel > 0){count = GUIControl.MaxBarricadeLevel;}
		if(GUIControl.MaxThornLevel > 0){count += 1;}
		if(GUIControl.MaxBloodyThornLevel > 0){count += 1;}
		if(GUIControl.MaxFireSpell > 0){count += 1;}
		if(GUIControl.MaxIceSpell > 0){count += 1;}
		if(GUIControl.MaxLightningSpell > 0){count += 1;}
		if(GUIControl.MaxCharmSpell > 0){count += 1;}
		if(GUIControl.MaxTigerLevel > 0){count += 1;}
		if(GUIControl.MaxDragonLevel > 0){count += 1;}
		if(GUIControl.MaxFairyLevel > 0){count += 1;}

		return count;
	}

	/// <summary>
	/// Fills GUIControl.LastUsedDefenses with what is available; Awake uses it when fewer than four
	/// orbs exist. Entries go in from slot 0 in a fixed order, walls only as index 0, and slots
	/// past the last write keep what they held. On level 6 without the tiger, 12 is appended while
	/// fewer than two entries exist; otherwise it overwrites slot 2. Dragon and fairy are added
	/// only after at least one other entry, and only when the slots checked hold no other summon.
	/// </summary>
	public virtual void SetAvailableAsLastUsed()
	{
		int count = 0;

		if(GUIControl.MaxBarricadeLevel > 0)
		{
			GUIControl.LastUsedDefenses[count] = 0;
			count += 1;
		}
		if(GUIControl.MaxThornLevel > 0)
		{
			GUIControl.LastUsedDefenses[count] = 6;
			count += 1;
		}
		if(GUIControl.MaxBloodyThornLevel > 0)
		{
			GUIControl.LastUsedDefenses[count] = 7;
			count += 1;
		}
		if(GUIControl.MaxFireSpell > 0)
		{
			GUIControl.LastUsedDefenses[count] = 8;
			count += 1;
		}
		if(GUIControl.MaxIceSpell > 0)
		{
			GUIControl.LastUsedDefenses[count] = 9;
			count += 1;
		}
		if(GUIControl.MaxLightningSpell > 0)
		{
			GUIControl.LastUsedDefenses[count] = 10;
			count += 1;
		}
		if(GUIControl.MaxCharmSpell > 0)
		{
			GUIControl.LastUsedDefenses[count] = 11;
			count += 1;
		}
		if(GUIControl.MaxTigerLevel > 0)
		{
			GUIControl.LastUsedDefenses[count] = 12;
			count += 1;
		}
		else if(GUIControl.levelToLoad == 6 && GUIControl.TigerFound == false)
		{
			if(count < 2)
			{
				GUIControl.LastUsedDefenses[count] = 12;
				count += 1;
			}
			else
			{
				GUIControl.LastUsedDefenses[2] = 12;
			}
		}
		if(GUIControl.MaxDragonLevel > 0 && count >= 1)
		{
			if(count == 2)
			{
				if(GUIControl.LastUsedDefenses[0] != 12 && GUIControl.LastUsedDefenses[0] != 14 && GUIControl.LastUsedDefenses[1] != 12 && GUIControl.LastUsedDefenses[1] != 14)
				{
					GUIControl.LastUsedDefenses[count] = 13;
					count += 1;
				}
			}
			else
			{
				if(GUIControl.LastUsedDefenses[0] != 12 && GUIControl.LastUsedDefenses[0] != 14)
				{
					GUIControl.LastUsedDefenses[count] = 13;
					count += 1;
				}
			}
		}
		if(GUIControl.MaxFairyLevel > 0 && count >= 1)
		{
			if(count == 2)
			{
				if(GUIControl.LastUsedDefenses[0] != 12 && GUIControl.LastUsedDefenses[0] != 13 && GUIControl.LastUsedDefenses[1] != 12 && GUIControl.LastUsedDefenses[1] != 13)
				{
					GUIControl.LastUsedDefenses[count] = 14;
					count += 1;
				}
			}
			else
			{
				if(GUIControl.LastUsedDefenses[0] != 12 && GUIControl.LastUsedDefenses[0] != 13)
				{
					GUIControl.LastUsedDefenses[count] = 14;
					count += 1;
				}
			}
		}
	}

	/// <summary>
	/// Fills the tray slots from the front with every unlocked defense in index order, walls only
	/// as index 0. On level 6 the tiger is included while it is not found, using the same slot-2
	/// rule as SetAvailableAsLastUsed. Unlike that method, it does not skip the dragon or fairy
	/// when another summon is present.
	/// </summary>
	public virtual void SetTheAvailableDefenses()
	{
		int count = 0;

		if(GUIControl.MaxBarricadeLevel > 0)
		{
			_selectedDefensesIndexesList[count] = 0;
			count += 1;
		}
		if(GUIControl.MaxThornLevel > 0)
		{
			_selectedDefensesIndexesList[count] = 6;
			count += 1;
		}
		if(GUIControl.MaxBloodyThornLevel > 0)
		{
			_selectedDefensesIndexesList[count] = 7;
			count += 1;
		}
		if(GUIControl.MaxFireSpell > 0)
		{
			_selectedDefensesIndexesList[count] = 8;
			count += 1;
		}
		if(GUIControl.MaxIceSpell > 0)
		{
			_selectedDefensesIndexesList[count] = 9;
			count += 1;
		}
		if(GUIControl.MaxLightningSpell > 0)
		{
			_selectedDefensesIndexesList[count] = 10;
			count += 1;
		}
		if(GUIControl.MaxCharmSpell > 0)
		{
			_selectedDefensesIndexesList[count] = 11;
			count += 1;
		}
		if(GUIControl.MaxTigerLevel > 0)
		{
			_selectedDefensesIndexesList[count] = 12;
			count += 1;
		}
		else if(GUIControl.levelToLoad == 6 && GUIControl.TigerFound == false)
		{
			if(count < 2)
			{
				_selectedDefensesIndexesList[count] = 12;
				count += 1;
			}
			else
			{
				_selectedDefensesIndexesList[2] = 12;
			}
		}
		if(GUIControl.MaxDragonLevel > 0)
		{
			_selectedDefensesIndexesList[count] = 13;
			count += 1;
		}
		if(GUIControl.MaxFairyLevel > 0)
		{
			_selectedDefensesIndexesList[count] = 14;
			count += 1;
		}
	}

	/// <summary>
	/// Opens the picker. Update builds the orbs on the next frame, because the first orb slot is
	/// still empty. Awake must have run first, as it creates _magicOrbButton.
	/// </summary>
	public virtual void MakeActive()
	{
		_isActivated = true;
		
		if(ReturnButton.activeInHierarchy == false){ReturnButton.SetActive(true);}
		if(_magicOrbButton.activeInHierarchy == false){_magicOrbButton.SetActive(true);}
	}

	/// <summary>
	/// Hands each tray slot to DefenseTraysGUI as an icon transform plus the defense object, or
	/// nulls both for an empty slot. Non-negative values must be indexes 0–14, the range the lookup
	/// methods map.
	/// </summary>
	public virtual void SetTheDefenses()
	{
		if(TheDefense1 > -1)
		{
			_theDefenses.defenseGUI.defenseButton1 = GetTheDefenseIcon(TheDefense1).transform;
			_theDefenses.defenseGUI.defenseObject1 = GetTheDefenseObject(TheDefense1);
		}
		else
		{
			_theDefenses.defenseGUI.defenseButton1 = null;
			_theDefenses.defenseGUI.defenseObject1 = null;
		}

		if(TheDefense2 > -1)
		{
			_theDefenses.defenseGUI.defenseButton2 = GetTheDefenseIcon(TheDefense2).transform;
			_theDefenses.defenseGUI.defenseObject2 = GetTheDefenseObject(TheDefense2);
		}
		else
		{
			_theDefenses.defenseGUI.defenseButton2 = null;
			_theDefenses.defenseGUI.defenseObject2 = null;
		}

		if(TheDefense3 > -1)
		{
			_theDefenses.defenseGUI.defenseButton3 = GetTheDefenseIcon(TheDefense3).transform;
			_theDefenses.defenseGUI.defenseObject3 = GetTheDefenseObject(TheDefense3);
		}
		else
		{
			_theDefenses.defenseGUI.defenseButton3 = null;
			_theDefenses.defenseGUI.defenseObject3 = null;
		}
	}

	/// <summary>
	/// Builds the small preview shown once the picker closes into the magic orb view. Old previews
	/// are destroyed, and each filled tray slot gets a clone at 0.6 scale, stacked upward from a
	/// fixed start. Positions depend on the slot, not on how many slots are filled, so an empty
	/// slot leaves a gap.
	/// </summary>
	public virtual void ShowSelectedDefenses()
	{
		for(int a = 0; a < _shownIconsList.Length; a++)
		{
			if(_shownIconsList[a] != null)
			{
				Destroy(_shownIconsList[a]);
			}
		}

		GameObject theImage = null;
		float separation = 3;
		// The start sits 1.5 units in from the right edge and a quarter of the height below the
		// centre. With a 20 by 12 scene it is (8.5, -3, -5.5), and slots 1 and 2 land at y 0 and
		// 3.
		Vector3 startPosition = new Vector3(_sceneWidth - 1.5f - _sceneWidth / 2, _sceneHeight * 0.25f - _sceneHeight / 2, -5.5f);

		if(_selectedDefensesIndexesList[0] != -1)
		{
			theImage = GetTheDefenseImage(_selectedDefensesIndexesList[0]);
			_shownIconsList[0] = (GameObject)Instantiate(theImage, startPosition, theImage.transform.rotation);
			_shownIconsList[0].transform.localScale = _shownIconsList[0].transform.localScale * 0.6f;
		}
		if(_selectedDefensesIndexesList[1] != -1)
		{
			theImage = GetTheDefenseImage(_selectedDefensesIndexesList[1]);
			_shownIconsList[1] = (GameObject)Instantiate(theImage, startPosition, theImage.transform.rotation);
			Vector3 iconPosition1 = _shownIconsList[1].transform.position;
			iconPosition1.y = iconPosition1.y + separation;
			_shownIconsList[1].transform.position = iconPosition1;
			_shownIconsList[1].transform.localScale = _shownIconsList[1].transform.localScale * 0.6f;
		}
		if(_selectedDefensesIndexesList[2] != -1)
		{
			theImage = GetTheDefenseImage(_selectedDefensesIndexesList[2]);
			_shownIconsList[2] = (GameObject)Instantiate(theImage, startPosition, theImage.transform.rotation);
			Vector3 iconPosition2 = _shownIconsList[2].transform.position;
			iconPosition2.y = iconPosition2.y + (separation * 2);
			_shownIconsList[2].transform.position = iconPosition2;
			_shownIconsList[2].transform.localScale = _shownIconsList[2].transform.localScale * 0.6f;
		}
	}

	/// <summary>
	/// Deactivates the previews but keeps them in _shownIconsList, so a later ShowSelectedDefenses
	/// or DestroySelectedDefensesPreview still destroys them.
	/// </summary>
	public virtual void HideSelectedDefenses()
	{
		for(int a = 0; a < _shownIconsList.Length; a++)
		{
			if(_shownIconsList[a] != null && _shownIconsList[a].activeInHierarchy == true)
			{
				_shownIconsList[a].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Destroys the previews without making new ones.
	/// </summary>
	public virtual void DestroySelectedDefensesPreview()
	{
		for(int a = 0; a < _shownIconsList.Length; a++)
		{
			if(_shownIconsList[a] != null)
			{
				Destroy(_shownIconsList[a]);
			}
		}
	}

	public virtual void SetTheCurtain(GameObject newCurtain)
	{
		_curtainObject = newCurtain;
	}
	/// <summary>
	/// Fades the curtain toward half opacity by adding the frame time to its alpha each frame,
	/// clamped at 0.5. Starting from 0 at 60 frames per second, this takes about 30 frames. Once
	/// alpha reaches 0.5 nothing changes.
	/// </summary>
	public virtual void ShowTheCurtain()
	{
		if(_curtainObject.renderer.material.color.a < 0.5f)
		{
			float timer = Time.deltaTime;
			float newA = _curtainObject.renderer.material.color.a + timer;
			if(newA > 0.5f){newA = 0.5f;}
			Color newColour = _curtainObject.renderer.material.color;
			newColour.a = newA;
			_curtainObject.renderer.material.color = newColour;
		}
	}
	/// <summary>
	/// audio1 is the open clip and audio2 the close clip.
	/// </summary>
	public virtual void SetAudios(AudioClip audio1, AudioClip audio2)
	{
		_openAudio = audio1;
		_closeAudio = audio2;
	}
	public virtual void CanOpenElementals(bool newValue)
	{
		_canOpenElementals = newValue;
	}

	/// <summary>
	/// Cuts the tray down to the summon rules before layout. The first pass keeps the first summon
	/// (12–14) and clears any later one. On level 6 without the tiger, every non-tiger summon is
	/// cleared and entries shift toward the front. If no tiger is left, 12 goes into slot 1 or slot
	/// 2. Level 16 without the dragon does the same with 13.
	/// </summary>
	public virtual void MakeSummonCheck()
	{
		int count = 0;
		int summon = 0;

		// Example: {13, 8, 14} becomes {13, 8, -1}.
		for(int a = 0; a < _selectedDefensesIndexesList.Length; a++)
		{
			if(_selectedDefensesIndexesList[a] >= 12 && _selectedDefensesIndexesList[a] <= 14 && summon < 1)
			{
				summon += 1;
			}
			else if(_selectedDefensesIndexesList[a] >= 12 && _selectedDefensesIndexesList[a] <= 14 && summon == 1)
			{
				_selectedDefensesIndexesList[a] = -1;
			}
		}
		summon = 0;

		// Trace on level 6: {-1, 8, 13} loses 13 and shifts to {8, -1, -1}. With no tiger present,
		// 12 then takes slot 1, giving {8, 12, -1}.
		if(GUIControl.levelToLoad == 6 && GUIControl.TigerFound == false)
		{
			for(int a = 0; a < _selectedDefensesIndexesList.Length; a++)
			{
				if(_selectedDefensesIndexesList[a] == 12)
				{
					count += 1;
				}
				else if(_selectedDefensesIndexesList[a] == 13)
				{
					_selectedDefensesIndexesList[a] = -1;
				}
				else if(_selectedDefensesIndexesList[a] == 14)
				{
					_selectedDefensesIndexesList[a] = -1;
				}
			}

			// When the tiger is present, only two shifts happen, so {-1, -1, 12} becomes {-1, 12,
			// -1}. OrderTheOrbs closes the remaining gap later.
			if(count > 0)
			{
				if(_selectedDefensesIndexesList[0] == -1 && _selectedDefensesIndexesList[1] != -1)
				{
					_selectedDefensesIndexesList[0] = _selectedDefensesIndexesList[1];
					_selectedDefensesIndexesList[1] = -1;
				}
				if(_selectedDefensesIndexesList[1] == -1)
				{
					if(_selectedDefensesIndexesList[2] != -1)
					{
						_selectedDefensesIndexesList[1] = _selectedDefensesIndexesList[2];
						_selectedDefensesIndexesList[2] = -1;
					}
				}
			}
			else
			{
				// No tiger: after the shift, 12 takes slot 2 if slot 1 is filled, else slot 1. {0,
				// 8, 9} becomes {0, 8, 12}, replacing 9.
				if(_selectedDefensesIndexesList[0] == -1 && _selectedDefensesIndexesList[1] != -1)
				{
					_selectedDefensesIndexesList[0] = _selectedDefensesIndexesList[1];
					_selectedDefensesIndexesList[1] = -1;
				}
				if(_selectedDefensesIndexesList[1] == -1)
				{
					if(_selectedDefensesIndexesList[2] != -1)
					{
						_selectedDefensesIndexesList[1] = _selectedDefensesIndexesList[2];
						_selectedDefensesIndexesList[2] = 12;
					}
					else
					{
						_selectedDefensesIndexesList[1] = 12;
					}
				}
				else
				{
					_selectedDefensesIndexesList[2] = 12;
				}
			}
		}
		else if(GUIControl.levelToLoad == 16 && GUIControl.DragonFound == false)
		{
			// Mirror of the level-6 branch, with the dragon (13) as the required summon and 12 and
			// 14 cleared.
			for(int a = 0; a < _selectedDefensesIndexesList.Length; a++)
			{
				if(_selectedDefensesIndexesList[a] == 13)
				{
					count += 1;
				}
				else if(_selectedDefensesIndexesList[a] == 12)
				{
					_selectedDefensesIndexesList[a] = -1;
				}
				else if(_selectedDefensesIndexesList[a] == 14)
				{
					_selectedDefensesIndexesList[a] = -1;
				}
			}

			if(count > 0)
			{
				if(_selectedDefensesIndexesList[0] == -1 && _selectedDefensesIndexesList[1] != -1)
				{
					_selectedDefensesIndexesList[0] = _selectedDefensesIndexesList[1];
					_selectedDefensesIndexesList[1] = -1;
				}
				if(_selectedDefensesIndexesList[1] == -1)
				{
					if(_selectedDefensesIndexesList[2] != -1)
					{
						_selectedDefensesIndexesList[1] = _selectedDefensesIndexesList[2];
						_selectedDefensesIndexesList[2] = -1;
					}
				}
			}
			else
			{
				if(_selectedDefensesIndexesList[0] == -1 && _selectedDefensesIndexesList[1] != -1)
				{
					_selectedDefensesIndexesList[0] = _selectedDefensesIndexesList[1];
					_selectedDefensesIndexesList[1] = -1;
				}
				if(_selectedDefensesIndexesList[1] == -1)
				{
					if(_selectedDefensesIndexesList[2] != -1)
					{
						_selectedDefensesIndexesList[1] = _selectedDefensesIndexesList[2];
						_selectedDefensesIndexesList[2] = 13;
					}
					else
					{
						_selectedDefensesIndexesList[1] = 13;
					}
				}
				else
				{
					_selectedDefensesIndexesList[2] = 13;
				}
			}
		}
	}
	// Returns selected GameObject
	public virtual GameObject GetTheDefenseIcon(int theIndex)
	{
		// All three lookups share the index order used by every index list in this class: 0–5
		// walls by tier, 6–7 thorns, 8–11 spells, 12–14 summons. Any other index returns null.
		GameObject selectedObject = null;

		if(theIndex == 0){selectedObject = TheBarricadeIcon;}
		else if(theIndex == 1){selectedObject = TheStoneWallIcon;}
		else if(theIndex == 2){selectedObject = TheNetWallIcon;}
		else if(theIndex == 3){selectedObject = TheBronzeWallIcon;}
		else if(theIndex == 4){selectedObject = TheGoldWallIcon;}
		else if(theIndex == 5){selectedObject = TheFortifiedWallIcon;}
		else if(theIndex == 6){selectedObject = TheThornsOfNatureIcon;}
		else if(theIndex == 7){selectedObject = TheBloodyThornsIcon;}
		else if(theIndex == 8){selectedObject = TheFireSpellIcon;}
		else if(theIndex == 9){selectedObject = TheIceSpellIcon;}
		else if(theIndex == 10){selectedObject = TheLightningSpellIcon;}
		else if(theIndex == 11){selectedObject = TheCharmSpellIcon;}
		else if(theIndex == 12){selectedObject = TheTigerSummonIcon;}
		else if(theIndex == 13){selectedObject = TheDragonSummonIcon;}
		else if(theIndex == 14){selectedObject = TheFairySummonIcon;}

		return selectedObject;
	}
	// Returns selected GameObject
	public virtual GameObject GetTheDefenseObject(int theIndex)
	{
		// Maps an index to the defense object handed to DefenseTraysGUI.
		GameObject selectedObject = null;

		if(theIndex == 0){selectedObject = TheBarricadeObject;}
		else if(theIndex == 1){selectedObject = TheStoneWallObject;}
		else if(theIndex == 2){selectedObject = TheNetWallObject;}
		else if(theIndex == 3){selectedObject = TheBronzeWallObject;}
		else if(theIndex == 4){selectedObject = TheGoldWallObject;}
		else if(theIndex == 5){selectedObject = TheFortifiedWallObject;}
		else if(theIndex == 6){selectedObject = TheThornsOfNatureObject;}
		else if(theIndex == 7){selectedObject = TheBloodyThornsObject;}
		else if(theIndex == 8){selectedObject = TheFireSpellObject;}
		else if(theIndex == 9){selectedObject = TheIceSpellObject;}
		else if(theIndex == 10){selectedObject = TheLightningSpellObject;}
		else if(theIndex == 11){selectedObject = TheCharmSpellObject;}
		else if(theIndex == 12){selectedObject = TheTigerSummonObject;}
		else if(theIndex == 13){selectedObject = TheDragonSummonObject;}
		else if(theIndex == 14){selectedObject = TheFairySummonObject;}

		return selectedObject;
	}
	// Returns selected GameObject
	public virtual GameObject GetTheDefenseImage(int theIndex)
	{
		// Maps an index to the prefab used for orbs and previews.
		GameObject selectedObject = null;

		if(theIndex == 0){selectedObject = BarricadeImage;}
		else if(theIndex == 1){selectedObject = StoneWallImage;}
		else if(theIndex == 2){selectedObject = NetWallImage;}
		else if(theIndex == 3){selectedObject = BronzeWallImage;}
		else if(theIndex == 4){selectedObject = GoldWallImage;}
		else if(theIndex == 5){selectedObject = FortifiedWallImage;}
		else if(theIndex == 6){selectedObject = ThornsOfNatureImage;}
		else if(theIndex == 7){selectedObject = BloodyThornsImage;}
		else if(theIndex == 8){selectedObject = FireSpellImage;}
		else if(theIndex == 9){selectedObject = IceSpellImage;}
		else if(theIndex == 10){selectedObject = LightningSpellImage;}
		else if(theIndex == 11){selectedObject = CharmSpellImage;}
		else if(theIndex == 12){selectedObject = TigerSummonImage;}
		else if(theIndex == 13){selectedObject = DragonSummonImage;}
		else if(theIndex == 14){selectedObject = FairySummonImage;}
		
		return selectedObject;
	}
	/// <summary>
	/// Splits a number into its first theAmount decimal digits by reading the characters of its
	/// string form, so theAmount must not exceed the digit count. For (245, 3) it returns [2, 4,
	/// 5].
	/// </summary>
	public virtual int[] GetTheDigits(int theNumber, int theAmount)
	{
		int[] digits = new int[theAmount];
		string tempString = theNumber.ToString();
		char[] chararray = tempString.ToCharArray();
		int totalDigits = theAmount;

		for(int a = 0; a < theAmount; a++)
		{
			digits[a] = UnityBuiltins.parseInt(chararray[a].ToString());	
		}

		return digits;
	}
	/// <summary>
	/// Attaches a price label to an orb as one to three digit sprites. Each digit is shown by
	/// setting the clone's animation range to that single frame, start d and end d + 1. The first
	/// digit sits at the orb's lower-left corner, and each next one is shifted right by one digit
	/// width plus 0.2. Parenting to the orb makes the label move and get destroyed with it.
	/// </summary>
	public virtual void CreateTheTextAddition(GameObject theObject, int thePrice)
	{
		GameObject digit1 = null;
		GameObject digit2 = null;
		GameObject digit3 = null;
		int[] theDigits = null;
		int tempDigit1 = 0;
		int tempDigit2 = 0;
		int tempDigit3 = 0;

		// A price of 45 takes the middle branch and yields digits 4 and 5; a price of 7 uses only
		// the first sprite.
		if(thePrice < 10)
		{
			tempDigit1 = thePrice;
		}
		else if(thePrice < 100)
		{
			theDigits = GetTheDigits(thePrice, 2);
			tempDigit1 = theDigits[0];
			tempDigit2 = theDigits[1];
		}
		else if(thePrice >= 100)
		{
			theDigits = GetTheDigits(thePrice, 3);
			tempDigit1 = theDigits[0];
			tempDigit2 = theDigits[1];
			tempDigit3 = theDigits[2];
		}

		digit1 = (GameObject)Instantiate(TheMoneyTextObject, transform.position, TheMoneyTextObject.transform.rotation);
		if(thePrice >= 10)
		{
			digit2 = (GameObject)Instantiate(TheMoneyTextObject, transform.position, TheMoneyTextObject.transform.rotation);
		}
		if(thePrice >= 100)
		{
			digit3 = (GameObject)Instantiate(TheMoneyTextObject, transform.position, TheMoneyTextObject.transform.rotation);
		}

		digit1.transform.localScale = digit1.transform.localScale * 0.6f;
		// Later digits copy the already reduced scale of the first, so all of them match.
		if(thePrice >= 10){digit2.transform.localScale = digit1.transform.localScale;}
		if(thePrice >= 100){digit3.transform.localScale = digit1.transform.localScale;}

		digit1.transform.position = theObject.transform.position;
		Vector3 digit1Position = digit1.transform.position;
		// Offsetting by half the orb's scale reaches its lower-left corner, and the digit sits 0.3
		// lower on z than the orb.
		digit1Position.x = digit1Position.x - theObject.transform.localScale.x / 2;
		digit1Position.y = digit1Position.y - theObject.transform.localScale.y / 2;
		digit1Position.z = digit1Position.z - 0.3f;
		digit1.transform.position = digit1Position;
		digit1.transform.parent = theObject.transform;
		((animationControl)digit1.GetComponent(typeof(animationControl))).walkAnimationStart = tempDigit1;
		((animationControl)digit1.GetComponent(typeof(animationControl))).walkAnimationEnd = tempDigit1 + 1;

		if(thePrice >= 10)
		{
			digit2.transform.position = digit1.transform.position;
			Vector3 digit2Position = digit2.transform.position;
			digit2Position.x = digit2Position.x + (digit1.transform.localScale.x + 0.2f);
			digit2.transform.position = digit2Position;
			digit2.transform.parent = theObject.transform;
			((animationControl)digit2.GetComponent(typeof(animationControl))).walkAnimationStart = tempDigit2;
			((animationControl)digit2.GetComponent(typeof(animationControl))).walkAnimationEnd = tempDigit2 + 1;
		}

		if(thePrice >= 100)
		{
			digit3.transform.position = digit2.transform.position;
			Vector3 digit3Position = digit3.transform.position;
			digit3Position.x = digit3Position.x + (digit1.transform.localScale.x + 0.2f);
			digit3.transform.position = digit3Position;
			digit3.transform.parent = theObject.transform;
			((animationControl)digit3.GetComponent(typeof(animationControl))).walkAnimationStart = tempDigit3;
			((animationControl)digit3.GetComponent(typeof(animationControl))).walkAnimationEnd = tempDigit3 + 1;
		}
	}

	/// <summary>
	/// Clones one orb per unlocked defense in a fixed order, parents it to this object, scales it,
	/// and records its index in _activeDefensesIndexesList under the same slot. Walls go to row Y3
	/// as tiers 0 up to MaxBarricadeLevel - 1 (at most six), thorns and spells to Y2, summons to
	/// Y1. All start at x 0, and OrderTheOrbs spreads them. Example: MaxBarricadeLevel 2 and
	/// MaxFireSpell 3 give slot 0 index 0, slot 1 index 1, and slot 2 index 8 priced
	/// TheFireSpellPrice[2].
	/// </summary>
	public virtual void CreateTheOrbs()
	{
		int theOrbIndex = 0;
		float depth = -5.5f;
		int mult1;

		if(GUIControl.MaxBarricadeLevel > 0)
		{
			_activeDefensesList[theOrbIndex] = (GameObject)Instantiate(BarricadeImage, new Vector3(0, LocationY3, depth), BarricadeImage.transform.rotation);
			_activeDefensesList[theOrbIndex].transform.parent = transform;
			_activeDefensesIndexesList[theOrbIndex] = 0;
			if(_isSmaller){
				_activeDefensesList[theOrbIndex].transform.localScale = _activeDefensesList[theOrbIndex].transform.localScale * 0.6f;
			}else{
				_activeDefensesList[theOrbIndex].transform.localScale = _activeDefensesList[theOrbIndex].transform.localScale * 0.8f;
			}
			CreateTheTextAddition(_activeDefensesList[theOrbIndex], TheBarricadePrice);
			theOrbIndex += 1;
		}
		if(GUIControl.MaxBarricadeLevel > 1)
		{
			_activeDefensesList[theOrbIndex] = (GameObject)Instantiate(StoneWallImage, new Vector3(0, LocationY3, depth), StoneWallImage.transform.rotation);
			_activeDefensesList[theOrbIndex].transform.parent = transform;
			_activeDefensesIndexesList[theOrbIndex] = 1;
			if(_isSmaller){
				_activeDefensesList[theOrbIndex].transform.localScale = _activeDefensesList[theOrbIndex].transform.localScale * 0.6f;
			}else{
				_activeDefensesList[theOrbIndex].transform.localScale = _activeDefensesList[theOrbIndex].transform.localScale * 0.8f;
			}
			CreateTheTextAddition(_activeDefensesList[theOrbIndex], TheStoneWallPrice);
			theOrbIndex += 1;
		}
		if(GUIControl.MaxBarricadeLevel > 2)
		{
			_activeDefensesList[theOrbIndex] = (GameObject)Instantiate(NetWallImage, new Vector3(0, LocationY3, depth), NetWallImage.transform.rotation);
			_activeDefensesList[theOrbIndex].transform.parent = transform;
			_activeDefensesIndexesList[theOrbIndex] = 2;
			if(_isSmaller){
				_activeDefensesList[theOrbIndex].transform.localScale = _activeDefensesList[theOrbIndex].transform.localScale * 0.6f;
			}else{
				_activeDefensesList[theOrbIndex].transform.localScale = _activeDefensesList[theOrbIndex].transform.localScale * 0.8f;
			}
			CreateTheTextAddition(_activeDefensesList[theOrbIndex], TheNetWallPrice);
			theOrbIndex += 1;
		}
		if(GUIControl.MaxBarricadeLevel > 3)
		{
			_activeDefensesList[theOrbIndex] = (GameObject)Instantiate(BronzeWallImage, new Vector3(0, LocationY3, depth), BronzeWallImage.transform.rotation);
			_activeDefensesList[theOrbIndex].transform.parent = transform;
			_activeDefensesIndexesList[theOrbIndex] = 3;
			if(_isSmaller){
				_activeDefensesList[theOrbIndex].transform.localScale = _activeDefensesList[theOrbIndex].transform.localScale * 0.6f;
			}else{
				_activeDefensesList[theOrbIndex].transform.localScale = _activeDefensesList[theOrbIndex].transform.localScale * 0.8f;
			}
			CreateTheTextAddition(_activeDefensesList[theOrbIndex], TheBronzeWallPrice);
			theOrbIndex += 1;
		}
		if(GUIControl.MaxBarricadeLevel > 4)
		{
			_activeDefensesList[theOrbIndex] = (GameObject)Instantiate(GoldWallImage, new Vector3(0, LocationY3, depth), GoldWallImage.transform.rotation);
			_activeDefensesList[theOrbIndex].transform.parent = transform;
			_activeDefensesIndexesList[theOrbIndex] = 4;
			if(_isSmaller){
				_activeDefensesList[theOrbIndex].transform.localScale = _activeDefensesList[theOrbIndex].transform.localScale * 0.6f;
			}else{
				_activeDefensesList[theOrbIndex].transform.localScale = _activeDefensesList[theOrbIndex].transform.localScale * 0.8f;
			}
			CreateTheTextAddition(_activeDefensesList[theOrbIndex], TheGoldWallPrice);
			theOrbIndex += 1;
		}
		if(GUIControl.MaxBarricadeLevel > 5)
		{
			_activeDefensesList[theOrbIndex] = (GameObject)Instantiate(FortifiedWallImage, new Vector3(0, LocationY3, depth), FortifiedWallImage.transform.rotation);
			_activeDefensesList[theOrbIndex].transform.parent = transform;
			_activeDefensesIndexesList[theOrbIndex] = 5;
			if(_isSmaller){
				_activeDefensesList[theOrbIndex].transform.localScale = _activeDefensesList[theOrbIndex].transform.localScale * 0.6f;
			}else{
				_activeDefensesList[theOrbIndex].transform.localScale = _activeDefensesList[theOrbIndex].transform.localScale * 0.8f;
			}
			CreateTheTextAddition(_activeDefensesList[theOrbIndex], TheFortifiedWallPrice);
			theOrbIndex += 1;
		}
		// Thorns and spells are priced by their unlocked level, read from the matching array at
		// level minus one.
		if(GUIControl.MaxThornLevel > 0)
		{
			mult1 = GUIControl.MaxThornLevel - 1;

			_activeDefensesList[theOrbIndex] = (GameObject)Instantiate(ThornsOfNatureImage, new Vector3(0, LocationY2, depth), ThornsOfNatureImage.transform.rotation);
			_activeDefensesList[theOrbIndex].transform.parent = transform;
			_activeDefensesIndexesList[theOrbIndex] = 6;
			if(_isSmaller){
				_activeDefensesList[theOrbIndex].transform.localScale = _activeDefensesList[theOrbIndex].transform.localScale * 0.6f;
			}else{
				_activeDefensesList[theOrbIndex].transform.localScale = _activeDefensesList[theOrbIndex].transform.localScale * 0.8f;
			}
			CreateTheTextAddition(_activeDefensesList[theOrbIndex], TheThornsOfNaturePrice[mult1]);
			theOrbIndex += 1;
		}
		if(GUIControl.MaxBloodyThornLevel > 0)
		{
			mult1 = GUIControl.MaxBloodyThornLevel - 1;
			
			_activeDefensesList[theOrbIndex] = (GameObject)Instantiate(BloodyThornsImage, new Vector3(0, LocationY2, depth), BloodyThornsImage.transform.rotation);
			_activeDefensesList[theOrbIndex].transform.parent = transform;
			_activeDefensesIndexesList[theOrbIndex] = 7;
			if(_isSmaller){
				_activeDefensesList[theOrbIndex].transform.localScale = _activeDefensesList[theOrbIndex].transform.localScale * 0.6f;
			}else{
				_activeDefensesList[theOrbIndex].transform.localScale = _activeDefensesList[theOrbIndex].transform.localScale * 0.8f;
			}
			CreateTheTextAddition(_activeDefensesList[theOrbIndex], TheBloodyThornsPrice[mult1]);
			theOrbIndex += 1;
		}
		if(GUIControl.MaxFireSpell > 0)
		{
			mult1 = GUIControl.MaxFireSpell - 1;
			
			_activeDefensesList[theOrbIndex] = (GameObject)Instantiate(FireSpellImage, new Vector3(0, LocationY2, depth), FireSpellImage.transform.rotation);
			_activeDefensesList[theOrbIndex].transform.parent = transform;
			_activeDefensesIndexesList[theOrbIndex] = 8;
			if(_isSmaller){
				_activeDefensesList[theOrbIndex].transform.localScale = _activeDefensesList[theOrbIndex].transform.localScale * 0.6f;
			}else{
				_activeDefensesList[theOrbIndex].transform.localScale = _activeDefensesList[theOrbIndex].transform.localScale * 0.8f;
			}
			CreateTheTextAddition(_activeDefensesList[theOrbIndex], TheFireSpellPrice[mult1]);
			theOrbIndex += 1;
		}
		if(GUIControl.MaxIceSpell > 0)
		{
			mult1 = GUIControl.MaxIceSpell - 1;
			
			_activeDefensesList[theOrbIndex] = (GameObject)Instantiate(IceSpellImage, new Vector3(0, LocationY2, depth), IceSpellImage.transform.rotation);
			_activeDefensesList[theOrbIndex].transform.parent = transform;
			_activeDefensesIndexesList[theOrbIndex] = 9;
			if(_isSmaller){
				_activeDefensesList[theOrbIndex].transform.localScale = _activeDefensesList[theOrbIndex].transform.localScale * 0.6f;
			}else{
				_activeDefensesList[theOrbIndex].transform.localScale = _activeDefensesList[theOrbIndex].transform.localScale * 0.8f;
			}
			CreateTheTextAddition(_activeDefensesList[theOrbIndex], TheIceSpellPrice[mult1]);
			theOrbIndex += 1;
		}
		if(GUIControl.MaxLightningSpell > 0)
		{
			mult1 = GUIControl.MaxLightningSpell - 1;
			
			_activeDefensesList[theOrbIndex] = (GameObject)Instantiate(LightningSpellImage, new Vector3(0, LocationY2, depth), LightningSpellImage.transform.rotation);
			_activeDefensesList[theOrbIndex].transform.parent = transform;
			_activeDefensesIndexesList[theOrbIndex] = 10;
			if(_isSmaller){
				_activeDefensesList[theOrbIndex].transform.localScale = _activeDefensesList[theOrbIndex].transform.localScale * 0.6f;
			}else{
				_activeDefensesList[theOrbIndex].transform.localScale = _activeDefensesList[theOrbIndex].transform.localScale * 0.8f;
			}
			CreateTheTextAddition(_activeDefensesList[theOrbIndex], TheLightningSpellPrice[mult1]);
			theOrbIndex += 1;
		}
		if(GUIControl.MaxCharmSpell > 0)
		{
			mult1 = GUIControl.MaxCharmSpell - 1;
			
			_activeDefensesList[theOrbIndex] = (GameObject)Instantiate(CharmSpellImage, new Vector3(0, LocationY2, depth), CharmSpellImage.transform.rotation);
			_activeDefensesList[theOrbIndex].transform.parent = transform;
			_activeDefensesIndexesList[theOrbIndex] = 11;
			if(_isSmaller){
				_activeDefensesList[theOrbIndex].transform.localScale = _activeDefensesList[theOrbIndex].transform.localScale * 0.6f;
			}else{
				_activeDefensesList[theOrbIndex].transform.localScale = _activeDefensesList[theOrbIndex].transform.localScale * 0.8f;
			}
			CreateTheTextAddition(_activeDefensesList[theOrbIndex], TheCharmSpellPrice[mult1]);
			theOrbIndex += 1;
		}
		// Summons carry no price label. The tiger and dragon also appear on levels 6 and 16 while
		// not yet found, matching the slots SetStartValues forces for them.
		if(GUIControl.MaxTigerLevel > 0 || (GUIControl.levelToLoad == 6 && GUIControl.TigerFound == false))
		{
			_activeDefensesList[theOrbIndex] = (GameObject)Instantiate(TigerSummonImage, new Vector3(0, LocationY1, depth), TigerSummonImage.transform.rotation);
			_activeDefensesList[theOrbIndex].transform.parent = transform;
			_activeDefensesIndexesList[theOrbIndex] = 12;
			if(_isSmaller){
				_activeDefensesList[theOrbIndex].transform.localScale = _activeDefensesList[theOrbIndex].transform.localScale * 0.6f;
			}else{
				_activeDefensesList[theOrbIndex].transform.localScale = _activeDefensesList[theOrbIndex].transform.localScale * 0.8f;
			}
			theOrbIndex += 1;
		}
		if(GUIControl.MaxDragonLevel > 0 || (GUIControl.levelToLoad == 16 && GUIControl.DragonFound == false))
		{
			_activeDefensesList[theOrbIndex] = (GameObject)Instantiate(DragonSummonImage, new Vector3(0, LocationY1, depth), DragonSummonImage.transform.rotation);
			_activeDefensesList[theOrbIndex].transform.parent = transform;
			_activeDefensesIndexesList[theOrbIndex] = 13;
			if(_isSmaller){
				_activeDefensesList[theOrbIndex].transform.localScale = _activeDefensesList[theOrbIndex].transform.localScale * 0.6f;
			}else{
				_activeDefensesList[theOrbIndex].transform.localScale = _activeDefensesList[theOrbIndex].transform.localScale * 0.8f;
			}
			theOrbIndex += 1;
		}
		if(GUIControl.MaxFairyLevel > 0)
		{
			_activeDefensesList[theOrbIndex] = (GameObject)Instantiate(FairySummonImage, new Vector3(0, LocationY1, depth), FairySummonImage.transform.rotation);
			_activeDefensesList[theOrbIndex].transform.parent = transform;
			_activeDefensesIndexesList[theOrbIndex] = 14;
			if(_isSmaller){
				_activeDefensesList[theOrbIndex].transform.localScale = _activeDefensesList[theOrbIndex].transform.localScale * 0.6f;
			}else{
				_activeDefensesList[theOrbIndex].transform.localScale = _activeDefensesList[theOrbIndex].transform.localScale * 0.8f;
			}
			theOrbIndex += 1;
		}
	}
	/// <summary>
	/// Lays out every orb from the tray selection. It reloads the selection from
	/// GUIControl.LastUsedDefenses and applies MakeSummonCheck. It then moves each unselected orb
	/// to its row, packs the tray to the front, moves the selected orbs onto the tray slots, and
	/// rebuilds the unavailable overlays. Edits made by MoveToList, MoveToTray and MoveToEmptyTray
	/// reach the next layout through this reload. They persist only if LastUsedDefenses hands back
	/// the same array the selection was loaded from.
	/// </summary>
	public virtual void OrderTheOrbs()
	{
		_selectedDefensesIndexesList = GUIControl.LastUsedDefenses;

		int transformIndex = 0;
		int listIndex1 = 0;
		int listIndex2 = 0;
		int listIndex3 = 0;
		Vector3[] orbPositionList1;
		Vector3[] orbPositionList2;
		Vector3[] orbPositionList3;
		Vector3[] selectedPosition = new Vector3[3];
		Vector3 trayPosition = _theDefenses.defenseGUI.DefenseTray.position;
		// Tray slots sit to the left of DefenseTray, 3.5 units apart before scaling, or 2.1 in the
		// smaller layout. With the tray at x 5, the slots fall at x 2.9, 0.8 and -1.3.
		float offset = 3.5f;
		if(_isSmaller){
			offset *= 0.6f;
		}else{
			offset *= 0.8f;
		}

		selectedPosition[0] = trayPosition;
		selectedPosition[0].x = selectedPosition[0].x - offset;
		selectedPosition[0].z = -5.5f;
		selectedPosition[1] = selectedPosition[0];
		selectedPosition[1].x = selectedPosition[1].x - offset;
		selectedPosition[1].z = -5.5f;
		selectedPosition[2] = selectedPosition[1];
		selectedPosition[2].x = selectedPosition[2].x - offset;
		selectedPosition[2].z = -5.5f;

		int[] transformActiveIndex = new int[]{-1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1};
		int[] selectedListIndex = new int[]{-1, -1, -1};
		bool tempIncludedChecker;
		_activeDefensesInList = new int[]{-1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1};

		MakeSummonCheck();

		// Splits the orbs into two groups. An orb whose index is in the tray records its slot in
		// selectedListIndex under that tray position. Any other orb is counted for its row, and
		// its slot and index are appended, packed, to transformActiveIndex and
		// _activeDefensesInList.
		for(int a = 0; a < _activeDefensesIndexesList.Length; a++)
		{
			tempIncludedChecker = true;
			if(_activeDefensesIndexesList[a] != -1)
			{
				for(int b = 0; b < _selectedDefensesIndexesList.Length; b++)
				{
					if(_selectedDefensesIndexesList[b] == _activeDefensesIndexesList[a])
					{
						tempIncludedChecker = false;
						selectedListIndex[b] = a;
					}
				}
			}
			else{tempIncludedChecker = false;}

			if(tempIncludedChecker == true)
			{
				if(_activeDefensesIndexesList[a] < 6){listIndex3 += 1;}
				else if(_activeDefensesIndexesList[a] < 12){listIndex2 += 1;}
				else{listIndex1 += 1;}

				transformActiveIndex[transformIndex] = a;
				_activeDefensesInList[transformIndex] = _activeDefensesIndexesList[a];
				transformIndex += 1;
			}
		}
		// Each row is centred on its own count. A row with no orbs gets null, which is never
		// indexed because no orb is placed in it.
		orbPositionList1 = GetOrbListPositions(listIndex1, LocationY1);
		orbPositionList2 = GetOrbListPositions(listIndex2, LocationY2);
		orbPositionList3 = GetOrbListPositions(listIndex3, LocationY3);

		int listPos1 = 0;
		int listPos2 = 0;
		int listPos3 = 0;
		// Orbs take their row positions in creation order, so with a positive Separation walls run
		// from low tier on the left to high tier on the right.
		for(int a = 0; a < _activeDefensesInList.Length; a++)
		{
			if(_activeDefensesInList[a] != -1)
			{
				if(_activeDefensesInList[a] < 6)
				{
					_activeDefensesList[transformActiveIndex[a]].transform.position = orbPositionList3[listPos3];
					listPos3 += 1;
				}
				else if(_activeDefensesInList[a] < 12)
				{
					_activeDefensesList[transformActiveIndex[a]].transform.position = orbPositionList2[listPos2];
					listPos2 += 1;
				}
				else
				{
					_activeDefensesList[transformActiveIndex[a]].transform.position = orbPositionList1[listPos1];
					listPos1 += 1;
				}
			}
		}

		// Fills tray gaps by pulling the next entry, or the one after it, into an empty slot,
		// moving the orb-slot mapping along with it. Selected orbs are then placed on consecutive
		// tray positions. Example: {-1, -1, 9} becomes {9, -1, -1}, and the orb for 9 goes to the
		// first tray position. Every filled tray entry must belong to a created orb, since its
		// slot comes from the first loop.
		int position = 0;
		for(int a = 0; a < _selectedDefensesIndexesList.Length; a++)
		{
			// Correct list placement if there is no first defense
			if(_selectedDefensesIndexesList[a] == -1 && a + 1 < _selectedDefensesIndexesList.Length)
			{
				_selectedDefensesIndexesList[a] = _selectedDefensesIndexesList[a + 1];
				_selectedDefensesIndexesList[a + 1] = -1;
				selectedListIndex[a] = selectedListIndex[a + 1];
				selectedListIndex[a + 1] = -1;
			}
			if(_selectedDefensesIndexesList[a] == -1 && a + 2 < _selectedDefensesIndexesList.Length)
			{
				_selectedDefensesIndexesList[a] = _selectedDefensesIndexesList[a + 2];
				_selectedDefensesIndexesList[a + 2] = -1;
				selectedListIndex[a] = selectedListIndex[a + 2];
				selectedListIndex[a + 2] = -1;
			}
			if(_selectedDefensesIndexesList[a] != -1)
			{
				_activeDefensesList[selectedListIndex[a]].transform.position = selectedPosition[position];
				position += 1;
			}
		}

		// Overlays depend on both the rows and the tray, so they are rebuilt after each layout.
		CreateUnavailableIcons();
	}
	/// <summary>
	/// Returns centred x positions for a row, Separation apart, at the given height and depth -5.5.
	/// Counts 1 to 6 are handled, and any other count returns null. With 4 orbs and Separation 2
	/// the x values are -3, -1, 1 and 3. Rows never exceed six orbs, since each index group has at
	/// most six members and CreateTheOrbs makes each index once.
	/// </summary>
	public virtual Vector3[] GetOrbListPositions(int numberOfOrbs, float locationY)
	{
		Vector3[] returnList = null;
		float depth = -5.5f;

		if(numberOfOrbs == 1)
		{
			returnList = new Vector3[1];
			returnList[0] = new Vector3(0, locationY, depth);
		}
		else if(numberOfOrbs == 2)
		{
			returnList = new Vector3[2];
			returnList[0] = new Vector3(Separation * -0.5f, locationY, depth);
			returnList[1] = new Vector3(Separation * 0.5f, locationY, depth);
		}
		else if(numberOfOrbs == 3)
		{
			returnList = new Vector3[3];
			returnList[0] = new Vector3(Separation * -1.0f, locationY, depth);
			returnList[1] = new Vector3(Separation * 0, locationY, depth);
			returnList[2] = new Vector3(Separation * 1.0f, locationY, depth);
		}
		else if(numberOfOrbs == 4)
		{
			returnList = new Vector3[4];
			returnList[0] = new Vector3(Separation * -1.5f, locationY, depth);
			returnList[1] = new Vector3(Separation * -0.5f, locationY, depth);
			returnList[2] = new Vector3(Separation * 0.5f, locationY, depth);
			returnList[3] = new Vector3(Separation * 1.5f, locationY, depth);
		}
		else if(numberOfOrbs == 5)
		{
			returnList = new Vector3[5];
			returnList[0] = new Vector3(Separation * -2.0f, locationY, depth);
			returnList[1] = new Vector3(Separation * -1.0f, locationY, depth);
			returnList[2] = new Vector3(Separation * 0, locationY, depth);
			returnList[3] = new Vector3(Separation * 1.0f, locationY, depth);
			returnList[4] = new Vector3(Separation * 2.0f, locationY, depth);
		}
		else if(numberOfOrbs == 6)
		{
			returnList = new Vector3[6];
			returnList[0] = new Vector3(Separation * -2.5f, locationY, depth);
			returnList[1] = new Vector3(Separation * -1.5f, locationY, depth);
			returnList[2] = new Vector3(Separation * -0.5f, locationY, depth);
			returnList[3] = new Vector3(Separation * 0.5f, locationY, depth);
			returnList[4] = new Vector3(Separation * 1.5f, locationY, depth);
			returnList[5] = new Vector3(Separation * 2.5f, locationY, depth);
		}
		return returnList;
	}
	/// <summary>
	/// Turns a clicked object into an orb slot. It scans _activeDefensesList for the object and
	/// returns its slot only if ItemCanBeSelected allows it. Anything else, including a locked orb,
	/// gives -1.
	/// </summary>
	public virtual int GetSelectedDefenses(GameObject theSelectedObject)
	{
		int theSelectedOrb = -1;

		for(int a = 0; a < _activeDefensesList.Length; a++)
		{
			if(theSelectedObject == _activeDefensesList[a])
			{
				if(ItemCanBeSelected(a))
				{
					theSelectedOrb = a;
				}
				break;
			}
		}

		return theSelectedOrb;
	}
	/// <summary>
	/// Decides whether the orb in a slot may be picked up. Thorns and spells (6–11) always can. On
	/// levels 21–30 only the net wall (2) is allowed among walls, and the tiger is refused;
	/// elsewhere the net wall is refused. Otherwise a wall or summon is allowed only when it is the
	/// one already in the tray, or when the tray holds none of its group. Example on level 5 with
	/// tray {0, 8, -1}: wall 1 is refused until wall 0 leaves the tray, while wall 0 itself can be
	/// moved.
	/// </summary>
	public virtual bool ItemCanBeSelected(int theIndex)
	{
		bool itemSelectable = false;

		int theActiveIndex = _activeDefensesIndexesList[theIndex];

		if(theActiveIndex <= 5)
		{
			if(theActiveIndex == 2)
			{
				if(GUIControl.levelToLoad > 20 && GUIControl.levelToLoad <= 30)
				{
					itemSelectable = true;
				}
			}
			else
			{
				if(!(GUIControl.levelToLoad > 20 && GUIControl.levelToLoad <= 30))
				{
					// Only the first tray slot holding a wall is compared, through the else-if
					// chain.
					if(_selectedDefensesIndexesList[0] >= 0 && _selectedDefensesIndexesList[0] <= 5)
					{
						if(theActiveIndex == _selectedDefensesIndexesList[0])
						{
							itemSelectable = true;
						}
					}
					else if(_selectedDefensesIndexesList[1] >= 0 && _selectedDefensesIndexesList[1] <= 5)
					{
						if(_selectedDefensesIndexesList[1] == theActiveIndex)
						{
							itemSelectable = true;
						}
					}
					else if(_selectedDefensesIndexesList[2] >= 0 && _selectedDefensesIndexesList[2] <= 5)
					{
						if(_selectedDefensesIndexesList[2] == theActiveIndex)
						{
							itemSelectable = true;
						}
					}
					else
					{
						itemSelectable = true;
					}
				}
			}
		}
		else if(theActiveIndex >= 12)
		{
			if(GUIControl.levelToLoad > 20 && GUIControl.levelToLoad <= 30 && theActiveIndex == 12)
			{
				itemSelectable = false;
			}
			else if(_selectedDefensesIndexesList[0] >= 12)
			{
				if(_selectedDefensesIndexesList[0] == theActiveIndex)
				{
					itemSelectable = true;
				}
			}
			else if(_selectedDefensesIndexesList[1] >= 12)
			{
				if(_selectedDefensesIndexesList[1] == theActiveIndex)
				{
					itemSelectable = true;
				}
			}
			else if(_selectedDefensesIndexesList[2] >= 12)
			{
				if(_selectedDefensesIndexesList[2] == theActiveIndex)
				{
					itemSelectable = true;
				}
			}
			else
			{
				itemSelectable = true;
			}
		}
		else
		{
			itemSelectable = true;
		}

		return  itemSelectable;
	}
	/// <summary>
	/// Moves the held orb under the cursor, keeping its z. Pixels become fractions of the screen
	/// and then world units, with the origin at the centre. On a 1024 by 768 screen with a 20 by 15
	/// scene, pixel (768, 384) maps to (5, 0).
	/// </summary>
	public virtual void FollowMouse()
	{
		float mouseScreenX = Input.mousePosition.x / _screenWidth;
		float mouseScreenY = Input.mousePosition.y / _screenHeight;

		float mouseSceneX = (mouseScreenX * _sceneWidth) - (_sceneWidth / 2);
		float mouseSceneY = (mouseScreenY * _sceneHeight) - (_sceneHeight / 2);

		Vector3 orbPosition = _activeDefensesList[_selectedDefense].transform.position;
		orbPosition.x = mouseSceneX;
		orbPosition.y = mouseSceneY;
		_activeDefensesList[_selectedDefense].transform.position = orbPosition;
	}
	/// <summary>
	/// Only the height is tested. The held orb counts as dropped on the rows when its y lies
	/// between LocationY3 - 1.5 and LocationY1 + 1.5, wherever it is horizontally.
	/// </summary>
	public virtual bool OrbInList()
	{
		bool theOrbIsInList = false;

		if(_activeDefensesList[_selectedDefense].transform.position.y <= LocationY1 + 1.5f && _activeDefensesList[_selectedDefense].transform.position.y >= LocationY3 - 1.5f)
		{
			theOrbIsInList = true;
		}

		return theOrbIsInList;
	}
	/// <summary>
	/// True when the held orb lies within the hit radius of any of the three tray slot positions,
	/// computed as in OrderTheOrbs. The radius is 1.5 units scaled to 0.9 or 1.2.
	/// </summary>
	public virtual bool OrbInTray()
	{
		bool theOrbIsInTray = false;
		Vector3 trayPosition = _theDefenses.defenseGUI.DefenseTray.position;
		Vector3[] orbPostions = new Vector3[3];
		float offset = 3.5f;
		if(_isSmaller){
			offset *= 0.6f;
		}else{
			offset *= 0.8f;
		}
		
		orbPostions[0] = trayPosition;
		orbPostions[0].x = orbPostions[0].x - offset;
		orbPostions[0].z = -5.5f;
		orbPostions[1] = orbPostions[0];
		orbPostions[1].x = orbPostions[1].x - offset;
		orbPostions[1].z = -5.5f;
		orbPostions[2] = orbPostions[1];
		orbPostions[2].x = orbPostions[2].x - offset;
		orbPostions[2].z = -5.5f;

		float distance = Vector3.Distance(_activeDefensesList[_selectedDefense].transform.position, orbPostions[0]);
		float offsetDistance = 1.5f;
		if(_isSmaller){
			offsetDistance *= 0.6f;
		}else{
			offsetDistance *= 0.8f;
		}
		if(distance < offsetDistance)
		{
			theOrbIsInTray = true;
		}
		else
		{
			distance = Vector3.Distance(_activeDefensesList[_selectedDefense].transform.position, orbPostions[1]);
			if(distance < offsetDistance)
			{
				theOrbIsInTray = true;
			}
			else
			{
				distance = Vector3.Distance(_activeDefensesList[_selectedDefense].transform.position, orbPostions[2]);
				if(distance < offsetDistance)
				{
					theOrbIsInTray = true;
				}
			}
		}

		return theOrbIsInTray;
	}
	/// <summary>
	/// Returns the held orb from the tray to the rows. It acts only while at least two tray slots
	/// are filled, so the tray cannot be emptied this way. The first tray slot with the orb's index
	/// is cleared, and OrderTheOrbs lays everything out again either way.
	/// </summary>
	public virtual void MoveToList()
	{
		int count = 0;
		
		for(int a = 0; a < _selectedDefensesIndexesList.Length; a++)
		{
			if(_selectedDefensesIndexesList[a] != -1)
			{
				count += 1;
			}
		}

		int theSelectedOrb = _activeDefensesIndexesList[_selectedDefense];

		if(count > 1)
		{
			for(int a = 0; a < _activeDefensesInList.Length; a++)
			{
				if(_activeDefensesInList[a] == -1)
				{
					_activeDefensesInList[a] = theSelectedOrb;
					break;
				}
			}

			for(int b = 0; b < _selectedDefensesIndexesList.Length; b++)
			{
				if(_selectedDefensesIndexesList[b] == theSelectedOrb)
				{
					_selectedDefensesIndexesList[b] = -1;
					break;
				}
			}
		}
		else
		{
			Debug.Log("Did not work move to list");
		}

		OrderTheOrbs();
	}
	/// <summary>
	/// Drops the held orb onto the tray slot it is near: the last of the three within the hit
	/// radius, or slot 0 if none is. An empty slot takes the orb, clearing it from any other slot.
	/// A filled slot is swapped with the orb's old slot when the orb came from the tray. When the
	/// orb came from the rows, the filled slot is overwritten, and the old defense returns to the
	/// rows on the next layout. Example: with tray {0, 8, 9}, dragging 10 onto slot 1 gives {0, 10,
	/// 9}, and dragging 9 onto slot 0 gives {9, 8, 0}.
	/// </summary>
	public virtual void MoveToTray()
	{
		int count = 0;
		for(int a = 0; a < _selectedDefensesIndexesList.Length; a++)
		{
			if(_selectedDefensesIndexesList[a] != -1)
			{
				count += 1;
			}
		}
		
		int theSelectedOrb = _activeDefensesIndexesList[_selectedDefense];
		int theTrayPosition = 0;
		if(count <= 3)
		{
			for(int a = 0; a < _activeDefensesInList.Length; a++)
			{
				if(_activeDefensesInList[a] == theSelectedOrb)
				{
					_activeDefensesInList[a] = -1;
					break;
				}
			}

			// Find current tray location
			Vector3 trayPosition = _theDefenses.defenseGUI.DefenseTray.position;
			Vector3[] orbPostions = new Vector3[3];
			float offset = 3.5f;
			if(_isSmaller){
				offset *= 0.6f;
			}else{
				offset *= 0.8f;
			}
			
			orbPostions[0] = trayPosition;
			orbPostions[0].x = orbPostions[0].x - offset;
			orbPostions[0].z = -5.5f;
			orbPostions[1] = orbPostions[0];
			orbPostions[1].x = orbPostions[1].x - offset;
			orbPostions[1].z = -5.5f;
			orbPostions[2] = orbPostions[1];
			orbPostions[2].x = orbPostions[2].x - offset;
			orbPostions[2].z = -5.5f;
			
			float distance = Vector3.Distance(_activeDefensesList[_selectedDefense].transform.position, orbPostions[0]);
			// The radius here is 1.5, or 0.9 in the smaller layout.
			float offsetDistance = 1.5f;
			if(_isSmaller){offsetDistance *= 0.6f;}
			if(distance < offsetDistance)
			{
				theTrayPosition = 0;
			}
			distance = Vector3.Distance(_activeDefensesList[_selectedDefense].transform.position, orbPostions[1]);
			if(distance < offsetDistance)
			{
				theTrayPosition = 1;
			}
			distance = Vector3.Distance(_activeDefensesList[_selectedDefense].transform.position, orbPostions[2]);
			if(distance < offsetDistance)
			{
				theTrayPosition = 2;
			}

			for(int a = 0; a < _selectedDefensesIndexesList.Length; a++)
			{
				if(a == theTrayPosition)
				{
					// Empty spot between selection
					if(_selectedDefensesIndexesList[a] == -1)
					{
						for(int b = 0; b < _selectedDefensesIndexesList.Length; b++)
						{
							if(_selectedDefensesIndexesList[b] == theSelectedOrb)
							{
								_selectedDefensesIndexesList[b] = -1;
							}
						}
						_selectedDefensesIndexesList[a] = theSelectedOrb;
						break;
					}
					else
					{
						for(int b = 0; b < _selectedDefensesIndexesList.Length; b++)
						{
							if(_selectedDefensesIndexesList[b] == theSelectedOrb)
							{
								_selectedDefensesIndexesList[b] = _selectedDefensesIndexesList[a];
								_selectedDefensesIndexesList[a] = theSelectedOrb;
								break;
							}
						}

						for(int b = 0; b < _activeDefensesInList.Length; b++)
						{
							if(_activeDefensesInList[b] == -1)
							{
								_activeDefensesInList[b] = _selectedDefensesIndexesList[a];
								break;
							}
						}
						_selectedDefensesIndexesList[a] = theSelectedOrb;
					}
				}
			}
		}
		else
		{
			Debug.Log("Did not work move to tray");
		}
		
		OrderTheOrbs();
	}
	/// <summary>
	/// Handles a tap on a row orb. It puts the orb in the first empty tray slot when fewer than
	/// three are filled. With a full tray, the layout is just redone, snapping the orb back.
	/// </summary>
	public virtual void MoveToEmptyTray()
	{
		int count = 0;
		for(int a = 0; a < _selectedDefensesIndexesList.Length; a++)
		{
			if(_selectedDefensesIndexesList[a] != -1)
			{
				count += 1;
			}
		}
		
		int theSelectedOrb = _activeDefensesIndexesList[_selectedDefense];
		
		if(count < 3)
		{
			for(int a = 0; a < _activeDefensesInList.Length; a++)
			{
				if(_activeDefensesInList[a] == theSelectedOrb)
				{
					_activeDefensesInList[a] = -1;
					break;
				}
			}

			// Find empty space in preselected tray
			for(int a = 0; a < _selectedDefensesIndexesList.Length; a++)
			{
				if(_selectedDefensesIndexesList[a] == -1)
				{
					_selectedDefensesIndexesList[a] = theSelectedOrb;
					break;
				}
			}
		}
		else
		{
			Debug.Log("Did not work move to tray");
		}
		
		OrderTheOrbs();
	}
	/// <summary>
	/// Handles one frame of pointer input. A press raycasts up to 20 units and either grabs a
	/// selectable orb or flags one of the two buttons. While the button is held, the orb follows
	/// the cursor. On release, a held orb is resolved as a drag or a tap; otherwise a flagged
	/// button starts the close.
	/// </summary>
	public virtual void ManageClicks()
	{
		if(Input.GetMouseButtonDown(0))
		{
			Ray theCamera = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit theClick = new RaycastHit();
			if(Physics.Raycast(theCamera.origin, theCamera.direction, out theClick, 20.0f))
			{
				_selectedDefense = GetSelectedDefenses(theClick.collider.gameObject);
				_startClickPosition = Input.mousePosition;

				if(_selectedDefense == -1)
				{
					if(theClick.collider.gameObject == ReturnButton)
					{
						_clickedReturnButton = true;
					}
					else if(theClick.collider.gameObject == _magicOrbButton && _canOpenElementals)
					{
						_clickedMagicOrbButton = true;
					}
				}
			}
			else
			{
				Vector3 mousePosition = Input.mousePosition;
				Vector3 mouseScreenLocation = new Vector3();
				mouseScreenLocation.x = mousePosition.x / _screenWidth;
				mouseScreenLocation.y = mousePosition.y / _screenHeight;
				
				Vector3 mouseSceneLocation = new Vector3();
				mouseSceneLocation.x = (mouseScreenLocation.x * _sceneWidth) - (_sceneWidth / 2);
				mouseSceneLocation.y = (mouseScreenLocation.y * _sceneHeight) - (_sceneHeight / 2);

				// A press that hits nothing, beyond 9.5 world units left or right of centre and
				// above y -6.5, counts as the return button and removes the pointers at once.
				if((mouseSceneLocation.x < -9.5f || mouseSceneLocation.x > 9.5f) && mouseSceneLocation.y > -6.5f)
				{
					_clickedReturnButton = true;
					DestroyPointers();
				}
			}
		}

		// Follow mouse
		if(Input.GetMouseButton(0) && _selectedDefense != -1)
		{
			FollowMouse();
		}

		if(Input.GetMouseButtonUp(0) && _selectedDefense != -1)
		{
			float positionDistance = Vector3.Distance(_startClickPosition, Input.mousePosition);
			
			// A move of over 16 pixels counts as a drag and drops the orb where it now is: on the
			// rows, on a tray slot, or back to its old place. A shorter move counts as a tap and
			// toggles the orb. An orb lying in the row band goes to the first free tray slot, and
			// one on a tray slot goes back to the rows. The row test runs first in both cases.
			if(positionDistance > 16)
			{
				if(OrbInList())
				{
					// Move the orb back to the list
					MoveToList();
				}
				else if(OrbInTray())
				{
					// Stop following and go back to the Tray of Defenses
					MoveToTray();
				}
				else
				{
					// Return to starting position
					OrderTheOrbs();
				}
			}
			else
			{
				if(OrbInList())
				{
					// Set the orb to the first empty slot in preselection slot
					MoveToEmptyTray();
				}
				else if(OrbInTray())
				{
					// Move the orb back to the list
					MoveToList();
				}
				else
				{
					// Return to starting position
					OrderTheOrbs();
				}
			}

			// Cleared after every release of a held orb, so the next press starts fresh.
			_selectedDefense = -1;
		}
		else if(Input.GetMouseButtonUp(0) && _clickedReturnButton == true)
		{
			// Either button starts the same close. Update later tells them apart by which flag is
			// still set.
			AudioSource.PlayClipAtPoint(_closeAudio, transform.position);
			_isClosing = true;
			((OrbSelector)TheOrbSelector.GetComponent(typeof(OrbSelector))).ChangeChestAnimation(2);
			_chestTimer = 0;
		}
		else if(Input.GetMouseButtonUp(0) && _clickedMagicOrbButton == true)
		{
			AudioSource.PlayClipAtPoint(_closeAudio, transform.position);
			_isClosing = true;
			((OrbSelector)TheOrbSelector.GetComponent(typeof(OrbSelector))).ChangeChestAnimation(2);
			_chestTimer = 0;
		}
	}
	/// <summary>
	/// Commits the tray. It copies the three slots into TheDefense1–3 and destroys every orb, whose
	/// price digits go with them as children. It then hides both buttons and passes the result to
	/// DefenseTraysGUI. Destroying the orbs leaves slot 0 empty, so the next MakeActive rebuilds
	/// them.
	/// </summary>
	public virtual void SetSelectionToDefenses()
	{
		if(_selectedDefensesIndexesList[0] != -1){TheDefense1 = _selectedDefensesIndexesList[0];}
		else{TheDefense1 = -1;}

		if(_selectedDefensesIndexesList[1] != -1){TheDefense2 = _selectedDefensesIndexesList[1];}
		else{TheDefense2 = -1;}

		if(_selectedDefensesIndexesList[2] != -1){TheDefense3 = _selectedDefensesIndexesList[2];}
		else{TheDefense3 = -1;}

		Debug.Log("defenses are: " + TheDefense1.ToString() + ", " + TheDefense2.ToString() + ", " + TheDefense3.ToString());

		for(int a = 0; a < _activeDefensesList.Length; a++)
		{
			Destroy(_activeDefensesList[a]);
		}
		if(ReturnButton.activeInHierarchy == true){ReturnButton.SetActive(false);}
		if(_magicOrbButton.activeInHierarchy == true){_magicOrbButton.SetActive(false);}

		SetTheDefenses();
		Debug.Log(TheDefense1);
	}
	/// <summary>
	/// Cleans the remembered picks in GUIControl.LastUsedDefenses through four steps in order:
	/// per-entry level rules, one wall, one summon, then duplicates and gaps. Filled entries are
	/// counted before filtering, and that count goes to every ManageConstraints call. Example on
	/// level 25, tray {0, 8, 12}, dragon not found: wall 0 becomes 2 and spell 8 stays. The tiger
	/// is dropped because three entries were filled, so the result is {2, 8, -1}.
	/// </summary>
	public virtual void ManageSelectionToLimits()
	{
		int theLevel = GUIControl.levelToLoad;
		int highestLevel = GUIControl.highestLevelLoaded;
		int[] thePreselectedLevels = GUIControl.LastUsedDefenses;
		int theAmounts = 0;
		if(thePreselectedLevels[0] >= 0){theAmounts += 1;}
		if(thePreselectedLevels[1] >= 0){theAmounts += 1;}
		if(thePreselectedLevels[2] >= 0){theAmounts += 1;}

		Debug.Log("Start: " + thePreselectedLevels[0].ToString() + ", " + thePreselectedLevels[1].ToString() + ", " + thePreselectedLevels[2].ToString());
		thePreselectedLevels[0] = ManageConstraints(thePreselectedLevels[0], theLevel, highestLevel, theAmounts);
		thePreselectedLevels[1] = ManageConstraints(thePreselectedLevels[1], theLevel, highestLevel, theAmounts);
		thePreselectedLevels[2] = ManageConstraints(thePreselectedLevels[2], theLevel, highestLevel, theAmounts);
		Debug.Log("Filter1: " + thePreselectedLevels[0].ToString() + ", " + thePreselectedLevels[1].ToString() + ", " + thePreselectedLevels[2].ToString());

		thePreselectedLevels = AvoidManyWalls(thePreselectedLevels[0], thePreselectedLevels[1], thePreselectedLevels[2]);
		Debug.Log("Filter2: " + thePreselectedLevels[0].ToString() + ", " + thePreselectedLevels[1].ToString() + ", " + thePreselectedLevels[2].ToString());

		thePreselectedLevels = AvoidManySummons(thePreselectedLevels[0], thePreselectedLevels[1], thePreselectedLevels[2]);
		Debug.Log("Filter3: " + thePreselectedLevels[0].ToString() + ", " + thePreselectedLevels[1].ToString() + ", " + thePreselectedLevels[2].ToString());

		thePreselectedLevels = AvoidRepetition(thePreselectedLevels[0], thePreselectedLevels[1], thePreselectedLevels[2]);
		Debug.Log("Filter4: " + thePreselectedLevels[0].ToString() + ", " + thePreselectedLevels[1].ToString() + ", " + thePreselectedLevels[2].ToString());

		GUIControl.LastUsedDefenses = thePreselectedLevels;
		Debug.Log("End Result: " + thePreselectedLevels[0].ToString() + ", " + thePreselectedLevels[1].ToString() + ", " + thePreselectedLevels[2].ToString());
	}
	/// <summary>
	/// Keeps only the first wall (0–5). A wall in slot 0 clears walls in slots 1 and 2; otherwise a
	/// wall in slot 2 is cleared when slot 1 also holds one. {1, 3, 8} becomes {1, -1, 8}.
	/// </summary>
	public virtual int[] AvoidManyWalls(int value1, int value2, int value3)
	{
		if((value1 >= 0 && value1 <= 5))
		{
			if((value2 >= 0 && value2 <= 5))
			{
				value2 = -1;
			}
			if((value3 >= 0 && value3 <= 5))
			{
				value3 = -1;
			}
		}
		else if((value2 >= 0 && value2 <= 5) && (value3 >= 0 && value3 <= 5))
		{
			value3 = -1;
		}
		int[] theReturn = new int[3];
		theReturn[0] = value1;
		theReturn[1] = value2;
		theReturn[2] = value3;
		
		return theReturn;
	}
	/// <summary>
	/// Keeps only the first summon (12 and up). A summon in slot 0 clears later ones; then a summon
	/// in slot 2 is cleared if slot 1 still holds one. {8, 12, 13} becomes {8, 12, -1}.
	/// </summary>
	public virtual int[] AvoidManySummons(int value1, int value2, int value3)
	{
		if((value1 >= 12))
		{
			if((value2 >= 12))
			{
				value2 = -1;
			}
			if((value3 >= 12))
			{
				value3 = -1;
			}
		}
		if((value2 >= 12) && (value3 >= 12))
		{
			value3 = -1;
		}

		int[] theReturn = new int[3];
		theReturn[0] = value1;
		theReturn[1] = value2;
		theReturn[2] = value3;
		
		return theReturn;
	}
	/// <summary>
	/// Applies level and unlock rules to one remembered index, returning the replacement or -1.
	/// Outside levels 21–30, the net wall (2) is dropped unless it is the only pick. In that case
	/// it becomes a tier chosen by the highest level reached: below 30 gives 1, below 40 gives 3,
	/// otherwise 4. On levels 21–30, every other wall becomes 2. The tiger there becomes the dragon
	/// if found; otherwise it is dropped, or becomes the net wall when it was the only pick. The
	/// tiger is dropped on level 16 without the dragon, and the dragon on level 6 without the
	/// tiger.
	/// </summary>
	public virtual int ManageConstraints(int theIndex, int theLevel, int maxLevel, int selectedAmounts)
	{
		if(theIndex >= 0 && theIndex <= 5)
		{
			if(theIndex == 2)
			{
				if(!(theLevel > 20 && theLevel <= 30))
				{
					if(selectedAmounts == 1)
					{
						if(maxLevel < 30)
						{
							theIndex = 1;
						}
						else if(maxLevel < 40)
						{
							theIndex = 3;
						}
						else
						{
							theIndex = 4;
						}
					}
					else
					{
						theIndex = -1;
					}
				}
			}
			else
			{
				if(theLevel > 20 && theLevel <= 30)
				{
					theIndex = 2;
				}
			}
		}
		else if(theIndex >= 12)
		{
			if(theIndex == 12)
			{
				if(theLevel > 20 && theLevel <= 30)
				{
					if(GUIControl.DragonFound)
					{
						theIndex = 13;
					}
					else
					{
						if(selectedAmounts > 1)
						{
							theIndex = -1;
						}
						else
						{
							theIndex = 2;
						}
					}
				}
				else if(theLevel == 16 && GUIControl.DragonFound == false)
				{
					theIndex = -1;
				}
			}
			else if(theIndex == 13)
			{
				if(theLevel == 6 && GUIControl.TigerFound == false)
				{
					theIndex = -1;
				}
			}
		}

		return theIndex;
	}
	/// <summary>
	/// Clears later copies of a repeated index, then shifts filled entries left. When all three are
	/// empty, 6 goes into slot 0. {8, 8, -1} becomes {8, -1, -1}, {-1, -1, 9} becomes {9, -1, -1},
	/// and {-1, -1, -1} becomes {6, -1, -1}.
	/// </summary>
	public virtual int[] AvoidRepetition(int value1, int value2, int value3)
	{
		if(value1 == value2)
		{
			value2 = -1;
		}
		if(value1 == value3)
		{
			value3 = -1;
		}
		if(value2 == value3)
		{
			value3 = -1;
		}

		if(value1 < 0 && value2 >= 0)
		{
			value1 = value2;
			value2 = -1;
		}
		if(value1 < 0 && value3 >= 0)
		{
			value1 = value3;
			value3 = -1;
		}
		if(value2 < 0 && value3 >= 0)
		{
			value2 = value3;
			value3 = -1;
		}

		if(value1 < 0 && value2 < 0 && value3 < 0)
		{
			value1 = 6;
		}

		int[] theReturn = new int[3];
		theReturn[0] = value1;
		theReturn[1] = value2;
		theReturn[2] = value3;
		
		return theReturn; 
	}
	/// <summary>
	/// Destroys the overlays from the last CreateUnavailableIcons call; the array itself is
	/// replaced on the next rebuild.
	/// </summary>
	public virtual void DestroyUnavailableIcons()
	{
		if(_unavailableIcons != null && _unavailableIcons.Length > 0)
		{
			for(int a = 0; a < _unavailableIcons.Length; a++)
			{
				Destroy(_unavailableIcons[a]);
			}
		}
	}
	/// <summary>
	/// Rebuilds overlays on row orbs that cannot be picked up now. On levels 21–30, every wall
	/// except the net wall is marked, and so is the tiger. Elsewhere the net wall is always marked,
	/// and other walls or summons are marked when the tray already holds one of their group. Marked
	/// indexes are then matched to orb slots, and each overlay sits at its orb, 0.5 lower on z.
	/// </summary>
	public virtual void CreateUnavailableIcons()
	{
		int theIndex = 0;

		DestroyUnavailableIcons();

		int count = 0;
		// At most nine indexes can be marked, six walls and three summons, so ten entries are
		// enough.
		int[] theIndexes = new int[]{-1, -1, -1, -1, -1, -1, -1, -1, -1, -1};
		int[] theTransformIndexes = new int[]{-1, -1, -1, -1, -1, -1, -1, -1, -1, -1};

		for(int a = 0; a < _activeDefensesInList.Length; a++)
		{
			theIndex = _activeDefensesInList[a];
			if(theIndex >= 0 && theIndex <= 5)
			{
				if(GUIControl.levelToLoad > 20 && GUIControl.levelToLoad <= 30)
				{
					if(theIndex != 2)
					{
						theIndexes[count] = theIndex;
						count += 1;
					}
				}
				else
				{
					if(theIndex == 2)
					{
						theIndexes[count] = theIndex;
						count += 1;
					}
					else
					{
						for(int b = 0; b < 3; b++)
						{
							if(_selectedDefensesIndexesList[b] >= 0 && _selectedDefensesIndexesList[b] <= 5)
							{
								theIndexes[count] = theIndex;
								count += 1;
								break;
							}
						}
					}
				}
			}
			else if(theIndex >= 12)
			{
				if(GUIControl.levelToLoad > 20 && GUIControl.levelToLoad <= 30)
				{
					if(theIndex == 12)
					{
						theIndexes[count] = theIndex;
						count += 1;
					}
				}
				else
				{
					for(int b = 0; b < 3; b++)
					{
						if(_selectedDefensesIndexesList[b] >= 12)
						{
							theIndexes[count] = theIndex;
							count += 1;
							break;
						}
					}
				}
			}
		}

		int count2 = 0;
		for(int a = 0; a < _activeDefensesIndexesList.Length; a++)
		{
			for(int b = 0; b < count; b++)
			{
				if(_activeDefensesIndexesList[a] == theIndexes[b])
				{
					theTransformIndexes[count2] = a;
					count2 += 1;
				}
			}
		}

		_unavailableIcons = new GameObject[count];
		for(int a = 0; a < count; a++)
		{
			_unavailableIcons[a] = (GameObject)Instantiate(UnavailableIcon, transform.position, UnavailableIcon.transform.rotation);

			Vector3 performerPosition = _activeDefensesList[theTransformIndexes[a]].transform.position;
			_unavailableIcons[a].transform.position = performerPosition;
			Vector3 iconPosition = _unavailableIcons[a].transform.position;
			iconPosition.z = iconPosition.z - 0.5f;
			_unavailableIcons[a].transform.position = iconPosition;
		}
	}

	/// <summary>
	/// Places a pointer on each of the three tray slots, at the same x offsets as OrderTheOrbs but
	/// at z -3. A fourth pointer goes beside the magic orb button, shifted 0.5 right and up. Update
	/// calls this whenever it rebuilds the orbs; closing removes the pointers, and so does a press
	/// outside the play area.
	/// </summary>
	public virtual void CreatePointers()
	{
		Vector3 trayPosition = _theDefenses.defenseGUI.DefenseTray.position;
		Vector3[] orbPostions = new Vector3[3];
		float offset = 3.5f;
		if(_isSmaller){
			offset *= 0.6f;
		}else{
			offset *= 0.8f;
		}
		
		orbPostions[0] = trayPosition;
		orbPostions[0].x = orbPostions[0].x - offset;
		orbPostions[0].z = -3;
		orbPostions[1] = orbPostions[0];
		orbPostions[1].x = orbPostions[1].x - offset;
		orbPostions[1].z = -3;
		orbPostions[2] = orbPostions[1];
		orbPostions[2].x = orbPostions[2].x - offset;
		orbPostions[2].z = -3;

		GameObject tempElementalPointer = null;
		tempElementalPointer = ElementalPointer;

		_pointer1 = (GameObject)Instantiate(DefensesPointer, orbPostions[0], DefensesPointer.transform.rotation);
		_pointer2 = (GameObject)Instantiate(DefensesPointer, orbPostions[1], DefensesPointer.transform.rotation);
		_pointer3 = (GameObject)Instantiate(DefensesPointer, orbPostions[2], DefensesPointer.transform.rotation);
		_pointer4 = (GameObject)Instantiate(tempElementalPointer, _magicOrbButton.transform.position, tempElementalPointer.transform.rotation);
		Vector3 pointerPosition = _pointer4.transform.position;
		pointerPosition.z = -3;
		pointerPosition.x = pointerPosition.x + 0.5f;
		pointerPosition.y = pointerPosition.y + 0.5f;
		_pointer4.transform.position = pointerPosition;
	}
	public virtual void DestroyPointers()
	{
		if(_pointer1 != null){Destroy(_pointer1);}
		if(_pointer2 != null){Destroy(_pointer2);}
		if(_pointer3 != null){Destroy(_pointer3);}
		if(_pointer4 != null){Destroy(_pointer4);}
	}

	/// <summary>
	/// Runs SetStartValues, then shrinks ReturnButton to 0.6 scale and anchors it in the
	/// bottom-right corner. It clones that button into the magic orb button in the bottom-left
	/// corner and hides both until MakeActive. With fewer than four orbs, every available defense
	/// is written into GUIControl.LastUsedDefenses for the first layout.
	/// </summary>
	public virtual void Awake()
	{
		SetStartValues();

		if(ReturnButton.activeInHierarchy == true){ReturnButton.SetActive(true);}

		Vector3 buttonScale = ReturnButton.transform.localScale;
		buttonScale.x = buttonScale.x * 0.6f;
		buttonScale.y = buttonScale.y * 0.6f;
		buttonScale.z = buttonScale.z * 0.6f;
		ReturnButton.transform.localScale = buttonScale;
		Vector3 buttonPosition = ReturnButton.transform.position;
		// Half the scene size minus half the button size puts the button flush with the corner. A
		// 20-unit-wide scene and a button 2 units wide give x 9.
		buttonPosition.x = 0 + (_sceneWidth / 2 - ReturnButton.transform.localScale.x / 2);
		buttonPosition.y = 0 - (_sceneHeight / 2 - ReturnButton.transform.localScale.y / 2);
		buttonPosition.z = -5.5f;
		ReturnButton.transform.position = buttonPosition;

		_magicOrbButton = (GameObject)Instantiate(ReturnButton, ReturnButton.transform.position, ReturnButton.transform.rotation);
		Vector3 magicOrbButtonPosition = _magicOrbButton.transform.position;
		magicOrbButtonPosition.x = 0 - (_sceneWidth / 2 - _magicOrbButton.transform.localScale.x / 2);
		_magicOrbButton.transform.position = magicOrbButtonPosition;

		ReturnButton.SetActive(false);
		_magicOrbButton.SetActive(false);

		// SetStartValues left the tray empty in this case, so OrderTheOrbs relies on this fill.
		if(CountOrbs() < 4)
		{
			SetAvailableAsLastUsed();
		}
	}

	// Update is called once per frame
	public virtual void Update()
	{
		// Work happens only while the picker is open. An empty first orb slot means the orbs do
		// not exist yet, so the pointers, orbs and layout are built on this frame.
		if(_isActivated)
		{
			if(_activeDefensesList[0] == null)
			{
				CreatePointers();
				CreateTheOrbs();
				OrderTheOrbs();
			}
			ShowTheCurtain();

			if(_isClosing == false)
			{
				ManageClicks();
			}
			else
			{
				// The close waits 0.7 seconds after release, then removes overlays and pointers
				// and commits the tray. The return button hands control back to OrbSelector. The
				// magic orb button also shows the preview, asks OrbSelector to open the magic orb
				// view, plays the open clip and starts chest animation 1.
				_chestTimer += Time.deltaTime;
				if(_chestTimer > 0.7f)
				{
					DestroyUnavailableIcons();
					DestroyPointers();

					if(_clickedReturnButton)
					{
						_isClosing = false;
						_chestTimer = 0;
						_clickedReturnButton = false;
						SetSelectionToDefenses();
						_isActivated = false;
						((OrbSelector)TheOrbSelector.GetComponent(typeof(OrbSelector))).ReactivateSelf();
					}
					else if(_clickedMagicOrbButton)
					{
						_isClosing = false;
						_chestTimer = 0;
						_clickedMagicOrbButton = false;
						SetSelectionToDefenses();
						_isActivated = false;

						ShowSelectedDefenses();
						
						((OrbSelector)TheOrbSelector.GetComponent(typeof(OrbSelector))).ForceMagicOrbActivation();
						AudioSource.PlayClipAtPoint(_openAudio, transform.position);
						((OrbSelector)TheOrbSelector.GetComponent(typeof(OrbSelector))).ChangeChestAnimation(1);
					}
				}
			}
		}
	}

	public virtual void Main()
	{}
}
