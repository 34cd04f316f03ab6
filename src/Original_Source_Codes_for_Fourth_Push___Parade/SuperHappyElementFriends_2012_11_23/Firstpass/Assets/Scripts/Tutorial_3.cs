/*
 * Runs a scripted tutorial that shows coloured banners with text, then demonstrates moving a fire
 * orb icon onto an orb and hands control back once done. Start builds everything once:
 * SetStartValues measures the visible world area and finds the controllers, CreateTheObjects
 * replaces each prefab field with a clone, SetObjectsPositions lays the clones out, and
 * HideObjects hides them. Update then calls ManageAnimations every frame, which advances
 * _animationState from 0 to 8, each step calling one helper that returns true when its movement is
 * finished. While this component exists GUIControl.currentState is held at -1; the last step sets
 * it to 1, sets GUIControl.FireFound and destroys the clones and this component.
 */
using System;
using UnityEngine;
using UnityObject = UnityEngine.Object;

[Serializable]
public class Tutorial_3 : MonoBehaviour
{
	public GameObject GUICamera;
	public GameObject ArrowPointerIcon;
	public GameObject ElementalsIcon;
	public GameObject FireOrbIcon;
	public GameObject FireOrbCreatorObject;
	public GameObject HorizontalBanner;
	public GameObject VerticalBanner;
	public GameObject TextObject;	
	public Color BannerColor;
	
	
	/// <summary>
	/// Step of the sequence run by ManageAnimations, from 0 to 8; starts at 0 by default.
	/// </summary>
	int _animationState;
	bool _justStarted;
	/// <summary>
	/// Seconds since the last reset; states 6, 7 and 8 each wait until it passes 1.
	/// </summary>
	float _animationTimer;
	float _horizontalBannerDestination;
	/// <summary>
	/// Speed factor: AnimateBannerIn moves the banner by deltaTime * 2 times this value each frame.
	/// </summary>
	float _horizontalBannerDistance;
	float _verticalBannerDestination;
	float _verticalBannerDistance;
	/// <summary>
	/// World x where MoveFireOrbToSlot stops the orb icon, and where state 7 puts it back.
	/// </summary>
	float _fireOrbSlotPosition;
	Vector3 _fireOrbLocation;
	int _screenWidth;
	int _screenHeight;
	float _sceneWidth;
	float _sceneHeight;
	/// <summary>
	/// True when the screen is exactly 1024 or 2048 pixels wide; CreateTheObjects then scales the
	/// icons to 60%.
	/// </summary>
	bool _isSmaller;
	GameObject _orbController;
	ElementalTraysGUI _elementalsController;
	
	
	public Tutorial_3()
	{
		_justStarted = true;
	}
	
	/// <summary>
	/// Called once per frame; each banner slides toward its destination, and the method returns
	/// true only on the frame both are clamped there, which also shows the text. With the values
	/// from SetObjectsPositions the horizontal banner goes from x -30 to 2.5 at 2 * 48.75 = 97.5
	/// units per second, so in about a third of a second.
	/// </summary>
	public virtual bool AnimateBannerIn()
	{
		bool isDone;
		isDone = false;
		int stillAnimating;
		stillAnimating = 0;
		float movement;
		movement = Time.deltaTime * 2 * _horizontalBannerDistance;//twice the speed of the x
		float pos;
		pos = HorizontalBanner.transform.position.x + movement;
		if (!HorizontalBanner.activeInHierarchy)
		{
			HorizontalBanner.SetActive(true);
		}
		if (!VerticalBanner.activeInHierarchy)
		{
			VerticalBanner.SetActive(true);
		}
		
		// The test uses the position before this frame's move, so the last step can pass the
		// destination; the next frame's else branch snaps it back and counts it as finished.
		if (HorizontalBanner.transform.position.x < _horizontalBannerDestination)
		{
			HorizontalBanner.transform.position = new Vector3(pos, HorizontalBanner.transform.position.y, HorizontalBanner.transform.position.z);
		}
		else
		{
			HorizontalBanner.transform.position = new Vector3(_horizontalBannerDestination, HorizontalBanner.transform.position.y, HorizontalBanner.transform.position.z);
			stillAnimating++;
		}
		movement = Time.deltaTime * 2 * _verticalBannerDistance;//twice the speed of the y
		pos = VerticalBanner.transform.position.y - movement;
		if (VerticalBanner.transform.position.y > _verticalBannerDestination)
		{
			VerticalBanner.transform.position = new Vector3(VerticalBanner.transform.position.x, pos, VerticalBanner.transform.position.z);
		}
		else
		{
			VerticalBanner.transform.position = new Vector3(VerticalBanner.transform.position.x, _verticalBannerDestination, VerticalBanner.transform.position.z);
			stillAnimating++;
		}
		if (stillAnimating == 2)
		{
			isDone = true;
			TextObject.SetActive(true);
		}
		return isDone;
	}
	
	/// <summary>
	/// Mirrors AnimateBannerIn at a fixed 200 units per second, sending the horizontal banner on to
	/// x 100 and the vertical one on down to y -100, then destroys both.
	/// </summary>
	public virtual bool AnimateBannerOut()
	{
		bool isDone;
		isDone = false;
		int stillAnimating;
		stillAnimating = 0;
		float movement;
		movement = Time.deltaTime * 2 * 100;//twice the speed of the x
		float pos;
		pos = HorizontalBanner.transform.position.x + movement;
		if (HorizontalBanner.transform.position.x < 100)
		{
			HorizontalBanner.transform.position = new Vector3(pos, HorizontalBanner.transform.position.y, HorizontalBanner.transform.position.z);
		}
		else
		{
			HorizontalBanner.transform.position = new Vector3(100, HorizontalBanner.transform.position.y, HorizontalBanner.transform.position.z);
			stillAnimating++;
		}
		movement = Time.deltaTime * 2 * 100;//twice the speed of the y
		pos = VerticalBanner.transform.position.y - movement;
		if (VerticalBanner.transform.position.y > -100)
		{
			VerticalBanner.transform.position = new Vector3(VerticalBanner.transform.position.x, pos, VerticalBanner.transform.position.z);
		}
		else
		{
			VerticalBanner.transform.position = new Vector3(VerticalBanner.transform.position.x, -100, VerticalBanner.transform.position.z);
			stillAnimating++;
		}
		if (stillAnimating == 2)
		{
			UnityObject.Destroy(VerticalBanner);
			UnityObject.Destroy(HorizontalBanner);
			isDone = true;
		}
		return isDone;
	}
	
	public virtual void PointIcon()
	{
		if (!ArrowPointerIcon.activeInHierarchy)
		{
			ArrowPointerIcon.SetActive(true);
		}
	}
	
	/// <summary>
	/// Moves the orb icon right at 20 units per second; the test uses the next position, so it
	/// never passes _fireOrbSlotPosition and snaps onto it on the final frame.
	/// </summary>
	public virtual bool MoveFireOrbToSlot()
	{
		bool isDone;
		isDone = false;
		float movement;
		movement = Time.deltaTime * 20;
		float pos;
		pos = FireOrbIcon.transform.position.x + movement;
		if (pos < _fireOrbSlotPosition)
		{
			FireOrbIcon.transform.position = new Vector3(pos, FireOrbIcon.transform.position.y, FireOrbIcon.transform.position.z);
		}
		else
		{
			FireOrbIcon.transform.position = new Vector3(_fireOrbSlotPosition, FireOrbIcon.transform.position.y, FireOrbIcon.transform.position.z);
			isDone = true;
		}
		return isDone;
	}
	
	/// <summary>
	/// Moves the arrow at 8 units per second toward a point half a unit lower in z than the orb
	/// icon; MoveTowards returns the target itself once it is within one step, so the equality
	/// check ends the step.
	/// </summary>
	public virtual bool PointArrowToFireOrbSlot()
	{
		bool isDone;
		isDone = false;
		float movement;
		movement = Time.deltaTime * 8;
		Vector3 destination;
		destination = FireOrbIcon.transform.position;
		destination.z -= 0.5f;
		ArrowPointerIcon.transform.position = Vector3.MoveTowards(ArrowPointerIcon.transform.position, destination, movement);
		if (ArrowPointerIcon.transform.position == destination)
		{
			isDone = true;
		}
		return isDone;
	}
	
	/// <summary>
	/// The orb icon follows the arrow each frame, kept half a unit higher in z, so it looks dragged
	/// until the arrow reaches _fireOrbLocation.
	/// </summary>
	public virtual bool DragArrowToFireOrbPlace()
	{
		bool isDone;
		isDone = false;
		float movement;
		movement = Time.deltaTime * 8;
		ArrowPointerIcon.transform.position = Vector3.MoveTowards(ArrowPointerIcon.transform.position, _fireOrbLocation, movement);
		FireOrbIcon.transform.position = ArrowPointerIcon.transform.position;
		float tempZ;
		tempZ = FireOrbIcon.transform.position.z + 0.5f;
		FireOrbIcon.transform.position = new Vector3(FireOrbIcon.transform.position.x, FireOrbIcon.transform.position.y, tempZ);
		if (ArrowPointerIcon.transform.position == _fireOrbLocation)
		{
			isDone = true;
		}
		return isDone;
	}
	
	/// <summary>
	/// Measures the world width and height the main camera shows and looks up the two controllers.
	/// Must run before CreateTheObjects, which reads _isSmaller, and before SetObjectsPositions,
	/// which reads the scene size and _orbController.
	/// </summary>
	public virtual void SetStartValues()
	{
		_screenWidth = Screen.width;
		_screenHeight = Screen.height;
		Vector3 topRight;
		topRight = Camera.main.ScreenToWorldPoint(new Vector3(_screenWidth, _screenHeight, 0));
		Vector3 bottomLeft;
		bottomLeft = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
		_sceneWidth = topRight.x - bottomLeft.x;
		_sceneHeight = topRight.y - bottomLeft.y;
		if (_screenWidth == 1024 || _screenWidth == 2048)
		{
			_isSmaller = true;
		}
		else
		{
			_isSmaller = false;
		}
		_orbController = GameObject.Find("_GameControl");
		_elementalsController = (ElementalTraysGUI)GUICamera.GetComponent(typeof(ElementalTraysGUI));
	}
	
	/// <summary>
	/// Each prefab field is overwritten by its clone, so later methods and DestroyEverything work
	/// on the clones; calling it again would clone the clones. The orb icon's cooldown visuals
	/// start hidden and both banners are tinted with BannerColor.
	/// </summary>
	public virtual void CreateTheObjects()
	{
		ArrowPointerIcon = (GameObject)UnityObject.Instantiate(ArrowPointerIcon, transform.position, ArrowPointerIcon.transform.rotation);
		ElementalsIcon = (GameObject)UnityObject.Instantiate(ElementalsIcon, transform.position, ElementalsIcon.transform.rotation);
		FireOrbIcon = (GameObject)UnityObject.Instantiate(FireOrbIcon, transform.position, FireOrbIcon.transform.rotation);
		((ElementalButtonControl)FireOrbIcon.GetComponent(typeof(ElementalButtonControl))).CooldownMesh.SetActive(false);
		((ElementalButtonControl)FireOrbIcon.GetComponent(typeof(ElementalButtonControl))).CooldownIndicator.SetActive(false);
		if (_isSmaller)
		{
			ElementalsIcon.transform.localScale = new Vector3(ElementalsIcon.transform.localScale.x * 0.6f, ElementalsIcon.transform.localScale.y * 0.6f, ElementalsIcon.transform.localScale.z);
			FireOrbIcon.transform.localScale = new Vector3(FireOrbIcon.transform.localScale.x * 0.6f, FireOrbIcon.transform.localScale.y * 0.6f, FireOrbIcon.transform.localScale.z);
		}
		HorizontalBanner = (GameObject)UnityObject.Instantiate(HorizontalBanner, transform.position, HorizontalBanner.transform.rotation);
		((BannerColorChanger)HorizontalBanner.GetComponent(typeof(BannerColorChanger))).TheColor = BannerColor;
		((BannerColorChanger)HorizontalBanner.GetComponent(typeof(BannerColorChanger))).ChangeToColor();
		VerticalBanner = (GameObject)UnityObject.Instantiate(VerticalBanner, transform.position, VerticalBanner.transform.rotation);
		((BannerColorChanger)VerticalBanner.GetComponent(typeof(BannerColorChanger))).TheColor = BannerColor;
		((BannerColorChanger)VerticalBanner.GetComponent(typeof(BannerColorChanger))).ChangeToColor();
	}
	
	public virtual void SetObjectsPositions()
	{
		float posX;
		// Places the elementals icon in the bottom-left corner only if the camera view is centred
		// on world 0: with a scene width of 20 and an icon x scale of 2, x = -10 + 1 = -9.
		posX = 0 - _sceneWidth / 2 + ElementalsIcon.transform.localScale.x / 2;
		ElementalsIcon.transform.position = new Vector3(posX, ElementalsIcon.transform.position.y, ElementalsIcon.transform.position.z);
		float posY;
		posY = 0 - (_sceneHeight / 2 - ElementalsIcon.transform.localScale.y / 2);
		ElementalsIcon.transform.position = new Vector3(ElementalsIcon.transform.position.x, posY, ElementalsIcon.transform.position.z);
		float posZ;
		posZ = -5.5f;
		ElementalsIcon.transform.position = new Vector3(ElementalsIcon.transform.position.x, ElementalsIcon.transform.position.y, posZ);
		// The arrow and orb icon start on top of the elementals icon, offset half a unit either
		// way in z so they sit at different depths.
		ArrowPointerIcon.transform.position = ElementalsIcon.transform.position;
		posZ = ArrowPointerIcon.transform.position.z - 0.5f;
		ArrowPointerIcon.transform.position = new Vector3(ArrowPointerIcon.transform.position.x, ArrowPointerIcon.transform.position.y, posZ);
		FireOrbIcon.transform.position = ElementalsIcon.transform.position;
		posZ = FireOrbIcon.transform.position.z + 0.5f;
		FireOrbIcon.transform.position = new Vector3(FireOrbIcon.transform.position.x, FireOrbIcon.transform.position.y, posZ);
		// The slot lies one elementals-icon width to the right of the orb's start, measured before
		// state 2 doubles that icon's scale.
		_fireOrbSlotPosition = FireOrbIcon.transform.position.x;
		_fireOrbSlotPosition += ElementalsIcon.transform.localScale.x;
		_fireOrbLocation = ((orbsControl)_orbController.GetComponent(typeof(orbsControl))).orbCount.getPosition(1);
		HorizontalBanner.transform.position = new Vector3(-30, -11, -9);
		_horizontalBannerDestination = 2.5f;
		// Start and end differ only in x, by 32.5; times 1.5 gives 48.75, which AnimateBannerIn
		// doubles to 97.5 units per second.
		_horizontalBannerDistance = Vector3.Distance(HorizontalBanner.transform.position, new Vector3(2.5f, -11, -9));
		_horizontalBannerDistance *= 1.5f;
		VerticalBanner.transform.position = new Vector3(1, 30, -13);
		_verticalBannerDestination = -7;
		// The measured distance includes a z difference of 3.5 besides the 37 in y: about 37.17,
		// times 1.5 = 55.75, so the 37-unit drop also takes about a third of a second.
		_verticalBannerDistance = Vector3.Distance(VerticalBanner.transform.position, new Vector3(1, -7, -9.5f));
		_verticalBannerDistance *= 1.5f;
		TextObject.transform.position = new Vector3(0, -5.5f, -11);
		// The text stays hidden until AnimateBannerIn finishes.
		TextObject.SetActive(false);
	}
	
	public virtual void HideObjects()
	{
		if (ArrowPointerIcon.activeInHierarchy)
		{
			ArrowPointerIcon.SetActive(false);
		}
		if (FireOrbIcon.activeInHierarchy)
		{
			FireOrbIcon.SetActive(false);
		}
		if (HorizontalBanner.activeInHierarchy)
		{
			HorizontalBanner.SetActive(false);
		}
		if (VerticalBanner.activeInHierarchy)
		{
			VerticalBanner.SetActive(false);
		}
	}
	
	/// <summary>
	/// Each frame runs only the current state's branch, so at most one transition per frame: 0
	/// banners in, 1 wait for a click, 2 banners out, 3 show the arrow until a click, 4 slide the
	/// orb icon to its slot, 5 move the arrow onto it, 6 drag it to the orb after a second, 7 place
	/// the orb after another second, 8 finish after a third.
	/// </summary>
	public virtual void ManageAnimations()
	{
		_animationTimer += Time.deltaTime;
		if (_animationState == 0)
		{
			bool bannerInIsDone;
			bannerInIsDone = AnimateBannerIn();
			if (bannerInIsDone)
			{
				_animationState = 1;
			}
		}
		else if (_animationState == 1)
		{
			// GetMouseButtonUp is true only on the release frame, so one click advances one state.
			if (Input.GetMouseButtonUp(0))
			{
				TextObject.SetActive(false);
				_animationState = 2;
			}
		}
		else if (_animationState == 2)
		{
			bool bannerOutIsDone;
			bannerOutIsDone = AnimateBannerOut();
			if (bannerOutIsDone)
			{
				UnityObject.Destroy(HorizontalBanner);
				UnityObject.Destroy(VerticalBanner);
				_animationState = 3;
				_animationTimer = 0;
				ElementalsIcon.transform.localScale = ElementalsIcon.transform.localScale * 2;
			}
		}
		else if (_animationState == 3)
		{
			PointIcon();
			if (Input.GetMouseButtonUp(0))
			{
				_animationState = 4;
				if (ArrowPointerIcon.activeInHierarchy)
				{
					ArrowPointerIcon.SetActive(false);
				}
				if (!FireOrbIcon.activeInHierarchy)
				{
					FireOrbIcon.SetActive(true);
				}
			}
		}
		else if (_animationState == 4)
		{
			bool orbIsDone;
			orbIsDone = MoveFireOrbToSlot();
			if (orbIsDone)
			{
				_animationState = 5;
				int newPosZ;
				newPosZ = -4;
				// Puts the arrow at x -4, y 0 before it moves toward the orb icon, and sets the
				// child AnimateBackAndForth to play indices 1 to 2.
				ArrowPointerIcon.transform.position = new Vector3(newPosZ, ArrowPointerIcon.transform.position.y, ArrowPointerIcon.transform.position.z);
				int newPosY;
				newPosY = 0;
				ArrowPointerIcon.transform.position = new Vector3(ArrowPointerIcon.transform.position.x, newPosY, ArrowPointerIcon.transform.position.z);
				if (!ArrowPointerIcon.activeInHierarchy)
				{
					ArrowPointerIcon.SetActive(true);
				}
				((AnimateBackAndForth)ArrowPointerIcon.GetComponentInChildren(typeof(AnimateBackAndForth))).AnimationStartIndex = 1;
				((AnimateBackAndForth)ArrowPointerIcon.GetComponentInChildren(typeof(AnimateBackAndForth))).AnimationEndIndex = 2;
			}
		}
		else if (_animationState == 5)
		{
			bool pointIsDone;
			pointIsDone = PointArrowToFireOrbSlot();
			if (pointIsDone)
			{
				_animationState = 6;
				_animationTimer = 0;
			}
		}
		else if (_animationState == 6)
		{
			// Waits one second after the arrow reached the orb icon; the timer was reset on
			// entering this state.
			if (_animationTimer > 1)
			{
				bool dragIsDone;
				dragIsDone = DragArrowToFireOrbPlace();
				if (dragIsDone)
				{
					_animationState = 7;
					_animationTimer = 0;
				}
			}
		}
		else if (_animationState == 7)
		{
			if (_animationTimer > 1)
			{
				PlaceFireOrb();
				if (ArrowPointerIcon.activeInHierarchy)
				{
					ArrowPointerIcon.SetActive(false);
				}
				// After placing, the orb icon returns to its slot: the elementals icon's position
				// with x replaced by _fireOrbSlotPosition.
				FireOrbIcon.transform.position = ElementalsIcon.transform.position;
				float newX;
				newX = _fireOrbSlotPosition;
				FireOrbIcon.transform.position = new Vector3(newX, FireOrbIcon.transform.position.y, FireOrbIcon.transform.position.z);
				_animationState = 8;
				_animationTimer = 0;
			}
		}
		else if (_animationState == 8)
		{
			if (_animationTimer > 1)
			{
				// Flags are set and clones destroyed before currentState becomes 1; destroying
				// this component stops Update in later frames, so it no longer forces the state
				// back to -1.
				GUIControl.FireFound = true;
				DestroyEverything();
				GUIControl.currentState = 1;
				UnityObject.Destroy(this);
			}
		}
	}
	
	/// <summary>
	/// Spawns the creator clone at the arrow, applies its effect to the orb orbsControl returns for
	/// index 1, then forces the cooldown and swaps the icon's button mesh for its cooldown mesh.
	/// </summary>
	public virtual void PlaceFireOrb()
	{
		// The field now holds the clone, which DestroyEverything removes.
		FireOrbCreatorObject = (GameObject)UnityObject.Instantiate(FireOrbCreatorObject, ArrowPointerIcon.transform.position, FireOrbCreatorObject.transform.rotation);
		GameObject orb;
		orb = ((orbsControl)_orbController.GetComponent(typeof(orbsControl))).getOrb(1);
		// A Unity object converts to false when missing, so this only checks that the component
		// exists.
		if ((FireOrbControl)FireOrbCreatorObject.GetComponent(typeof(FireOrbControl)))
		{
			((FireOrbControl)FireOrbCreatorObject.GetComponent(typeof(FireOrbControl))).AddEffectToOrb(orb);
		}
		_elementalsController.ForceCooldown(FireOrbCreatorObject, orb);
		((ElementalButtonControl)FireOrbIcon.GetComponent(typeof(ElementalButtonControl))).CooldownMesh.SetActive(true);
		((ElementalButtonControl)FireOrbIcon.GetComponent(typeof(ElementalButtonControl))).ButtonMesh.SetActive(false);
	}
	
	/// <summary>
	/// Unity's == null is also true for destroyed objects, such as the banners removed in state 2,
	/// so those are skipped. TextObject is never cloned, so the scene object itself is destroyed.
	/// </summary>
	public virtual void DestroyEverything()
	{
		if (ArrowPointerIcon != null)
		{
			UnityObject.Destroy(ArrowPointerIcon);
		}
		if (ElementalsIcon != null)
		{
			UnityObject.Destroy(ElementalsIcon);
		}
		if (FireOrbIcon != null)
		{
			UnityObject.Destroy(FireOrbIcon);
		}
		if (FireOrbCreatorObject != null)
		{
			UnityObject.Destroy(FireOrbCreatorObject);
		}
		if (HorizontalBanner != null)
		{
			UnityObject.Destroy(HorizontalBanner);
		}
		if (VerticalBanner != null)
		{
			UnityObject.Destroy(VerticalBanner);
		}
		if (TextObject != null)
		{
			UnityObject.Destroy(TextObject);
		}
	}
	
	public virtual void Start()
	{
		// The tutorial runs only when both level values are 3; otherwise the component hides the
		// text and removes itself, setting currentState to 1 if level 3 is being loaded. The four
		// calls must keep their order, as each uses what the one before set.
		if (GUIControl.highestLevelLoaded == 3 && GUIControl.levelToLoad == 3)
		{
			SetStartValues();
			GUIControl.currentState = -1;
			CreateTheObjects();
			SetObjectsPositions();
			HideObjects();
		}
		else
		{
			if (GUIControl.levelToLoad == 3)
			{
				GUIControl.currentState = 1;
			}
			if (TextObject.activeInHierarchy)
			{
				TextObject.SetActive(false);
			}
			UnityObject.Destroy(this);
		}
	}
	
	public virtual void Update()
	{
		// Keeps the shared GUI state at -1 every frame while the tutorial runs.
		if (GUIControl.currentState != -1)
		{
			GUIControl.currentState = -1;
		}
		ManageAnimations();
	}

    public virtual void Main()
	{
	}
}
