/*
 * Runs a scripted level 2 tutorial the first time that level is reached. Start clones the icon and
 * banner prefabs, shrinks them for certain screens, places them from the camera's world extents
 * and hides them, and Update then steps ManageAnimations once per frame. ManageAnimations is a
 * state machine in _animationState: banners slide in with text, wait for a click and slide out,
 * and an arrow points at the defenses icon until a click. Then a barricade icon moves to its slot
 * and is dragged to quadrant E 1, and a real barricade is built and paid for. SetStartValues must
 * run before CreateTheObjects, which reads _isSmaller, and both must run before
 * SetObjectsPositions.
 */
using UnityEngine;

[System.Serializable]
public class Tutorial_2 : MonoBehaviour {
	public GameObject ArrowPointerIcon;
	public GameObject DefensesIcon;
	public GameObject BarricadeIcon;
	public GameObject BarricadeCreatorObject;
	public GameObject HorizontalBanner;
	public GameObject VerticalBanner;
	public GameObject TextObject                  ;
	public Color      BannerColor       ;
	
	/// <summary>
	/// Current tutorial step, 0 to 8, advanced only by ManageAnimations.
	/// </summary>
	private int      _animationState    ;
	private bool     _justStarted       = true;
	/// <summary>
	/// Seconds since the last reset; ManageAnimations resets it on entering steps 3, 6, 7 and 8 so
	/// those waits count from step entry.
	/// </summary>
	private float    _animationTimer    ;
	private float    _horizontalBannerDestination;
	/// <summary>
	/// Not a per-frame distance but a speed factor: AnimateBannerIn moves the banner by twice this
	/// many units per second.
	/// </summary>
	private float    _horizontalBannerDistance;
	private float    _verticalBannerDestination;
	private float    _verticalBannerDistance;
	/// <summary>
	/// World x at which the barricade icon stops, one DefensesIcon width left of where it starts.
	/// </summary>
	private float    _barricadeSlotPosition;
	private Vector3  _barricadeLocation;
	
	private int      	_screenWidth;
	private int      	_screenHeight;
	private float    	_sceneWidth;
	private float    	_sceneHeight;
	private bool		_isSmaller;
//-----------------------------------------------------------------------------
// The next block of function handles the two banners animations
	
	public virtual bool AnimateBannerIn(){
		// Called every frame of step 0; it reactivates both banners on each call and returns true
		// once both sit at their destinations, showing TextObject at that moment.
		bool result = false;
		int counter = 0;
		
		// Horizontal banner animation
		float shiftX = Time.deltaTime*2*_horizontalBannerDistance;
		float theX   = HorizontalBanner.transform.position.x + shiftX;
		
		if(!HorizontalBanner.activeInHierarchy)
			HorizontalBanner.SetActive(true);
			if(!VerticalBanner.activeInHierarchy)
			VerticalBanner.SetActive(true);

		// A frame may overshoot the destination; the next call then fails this test, snaps the
		// banner back to it and counts it as arrived. Example: from x=-30 with speed factor 48.75
		// the banner moves 97.5 units per second and covers the 32.5 units in about a third of a
		// second.
		if(HorizontalBanner.transform.position.x < _horizontalBannerDestination){
			HorizontalBanner.transform.position = new Vector3(theX, HorizontalBanner.transform.position.y,HorizontalBanner.transform.position.z);
		}
		else {
			HorizontalBanner.transform.position = new Vector3(_horizontalBannerDestination, HorizontalBanner.transform.position.y,HorizontalBanner.transform.position.z);
			counter++;
		}

		// Vertical banner animation
		shiftX = Time.deltaTime*2*_verticalBannerDistance;
		theX   = VerticalBanner.transform.position.y - shiftX;
		
		// The vertical banner moves down from y=30 to -7 with speed factor about 55.75 (1.5 times
		// the 37.17 distance from (1,30,-13) to (1,-7,-9.5)), so it falls about 111.5 units per
		// second.
		if(VerticalBanner.transform.position.y > _verticalBannerDestination){
			VerticalBanner.transform.position = new Vector3(VerticalBanner.transform.position.x, theX,VerticalBanner.transform.position.z);
		}
		else {
			VerticalBanner.transform.position = new Vector3(VerticalBanner.transform.position.x, _verticalBannerDestination,VerticalBanner.transform.position.z);
			counter++;
		}
		
		// Counter reaches 2 only in a call where both banners were already at their destinations.
		if(counter == 2){
			result = true;
			
			TextObject.SetActive(true);
		}
		
		return result;
	}
//-----------------------------------------------------------------------------
// The next block of function handles the banners animation

	public virtual bool AnimateBannerOut(){
		// Same pattern as AnimateBannerIn, but toward fixed points x=100 and y=-100 at a fixed 200
		// units per second, destroying both banners on arrival.
		bool result = false;
		int counter = 0;
		
		// Horizontal banner animation
		float shiftX = Time.deltaTime*2*100;
		float theX   = HorizontalBanner.transform.position.x + shiftX;
		
		if(HorizontalBanner.transform.position.x < 100){
			HorizontalBanner.transform.position = new Vector3(theX, HorizontalBanner.transform.position.y,HorizontalBanner.transform.position.z);
		}
		else {
			HorizontalBanner.transform.position = new Vector3(100, HorizontalBanner.transform.position.y,HorizontalBanner.transform.position.z);
			counter++;
		}

		// Vertical banner animation
		shiftX = Time.deltaTime*2*100;
		theX   = VerticalBanner.transform.position.y - shiftX;
		
		if(VerticalBanner.transform.position.y > -100){
			VerticalBanner.transform.position = new Vector3(VerticalBanner.transform.position.x, theX,VerticalBanner.transform.position.z);
		}
		else {
			VerticalBanner.transform.position = new Vector3(VerticalBanner.transform.position.x, -100,VerticalBanner.transform.position.z);
			counter++;
		}
		
		if(counter == 2){
			Destroy(VerticalBanner);
			Destroy(HorizontalBanner);
			result = true;
		}
		
		return result;
	}
//-----------------------------------------------------------------------------

	public virtual void PointIcon(){
		if(!ArrowPointerIcon.activeInHierarchy)
			ArrowPointerIcon.SetActive(true);
	}
//-----------------------------------------------------------------------------
// Moves the barricade icon to its slot

	public virtual bool MoveBarricadeToSlot(){
		bool result = false;
		
		// Slides the icon left at 20 units per second and clamps it at the slot, returning true on
		// the frame it lands.
		float distance = Time.deltaTime*20;
		
		float theX     = BarricadeIcon.transform.position.x - distance;
		
		if(theX > _barricadeSlotPosition){
			BarricadeIcon.transform.position = new Vector3(theX,BarricadeIcon.transform.position.y,BarricadeIcon.transform.position.z);
		}
		else {
			BarricadeIcon.transform.position = new Vector3(_barricadeSlotPosition,BarricadeIcon.transform.position.y,BarricadeIcon.transform.position.z);
			result = true;
		}
		
		return result;
	}
//-----------------------------------------------------------------------------
// Moves the pointer arrow to the barricade icon

	public virtual bool PointArrowToBarricadeSlot(){
		bool    result   = false;
		float   distance = Time.deltaTime*8;
		Vector3 location = BarricadeIcon.transform.position;
				// Aims 0.5 below the icon's z, so the arrow keeps a lower z than the icon it
				// reaches.
				location.z = location.z - 0.5f;
				
		// MoveTowards returns the target exactly once it is within this frame's step of 8 units
		// per second, so the equality test below does become true.
		ArrowPointerIcon.transform.position = Vector3.MoveTowards(ArrowPointerIcon.transform.position,location,distance);
		if( ArrowPointerIcon.transform.position == location)
			result = true;
	
		return   result;
	}
//-----------------------------------------------------------------------------
// Drags the pointer to the barricade location

	public virtual bool DragArrowToBarricadePlace(){
		bool    result   = false;
		float   distance = Time.deltaTime*8;
		
		ArrowPointerIcon.transform.position = Vector3.MoveTowards(ArrowPointerIcon.transform.position, _barricadeLocation, distance);
		// The barricade icon follows the arrow and is then pushed 0.5 up in z, keeping the arrow
		// at the lower z during the drag.
		BarricadeIcon.transform.position = ArrowPointerIcon.transform.position;
		
		float z = BarricadeIcon.transform.position.z + 0.5f;
		BarricadeIcon.transform.position = new Vector3(BarricadeIcon.transform.position.x, BarricadeIcon.transform.position.y, z);
				
		if( ArrowPointerIcon.transform.position == _barricadeLocation)
			result = true;
			
		return    result;
	}
//-----------------------------------------------------------------------------
// Initializes the object

	public virtual void SetStartValues(){
		// Measures the world-space width and height the main camera shows by converting the
		// screen's top-right and bottom-left pixels to world points.
		_screenWidth      = Screen.width;
		_screenHeight     = Screen.height;
		Vector3 RT        = Camera.main.ScreenToWorldPoint(new Vector3(_screenWidth,_screenHeight,0));
		Vector3 LB        = Camera.main.ScreenToWorldPoint(new Vector3(0,0,0));
		_sceneWidth       = RT.x - LB.x;
		_sceneHeight      = RT.y - LB.y;
		// Only these two exact widths mark the screen as smaller, which makes CreateTheObjects
		// shrink the defenses and barricade icons to 60% in x and y.
		if(_screenWidth == 1024 || _screenWidth == 2048)
			_isSmaller = true;
		else
			_isSmaller = false;
	}
//-----------------------------------------------------------------------------
// Instantiates the objects

	public virtual void CreateTheObjects(){
		// Each prefab field is overwritten with its clone, so later code and DestroyEverything act
		// on the copies; TextObject is not cloned and is used as referenced.
		ArrowPointerIcon = (GameObject) Instantiate(ArrowPointerIcon,this.transform.position,ArrowPointerIcon.transform.rotation);
		DefensesIcon 	 = (GameObject) Instantiate(DefensesIcon, this.transform.position,   DefensesIcon.transform.rotation);
		BarricadeIcon 	 = (GameObject) Instantiate(BarricadeIcon,this.transform.position,   BarricadeIcon.transform.rotation);
		if(_isSmaller){
			float scale = DefensesIcon.transform.localScale.x*0.6f;
			DefensesIcon.transform.localScale = new Vector3(scale,DefensesIcon.transform.localScale.y,DefensesIcon.transform.localScale.z);
			scale = DefensesIcon.transform.localScale.y*0.6f;
			DefensesIcon.transform.localScale = new Vector3(DefensesIcon.transform.localScale.x,scale,DefensesIcon.transform.localScale.z);
			scale = BarricadeIcon.transform.localScale.x*0.6f;
			BarricadeIcon.transform.localScale = new Vector3(scale,BarricadeIcon.transform.localScale.y,BarricadeIcon.transform.localScale.z);
			scale = BarricadeIcon.transform.localScale.y*0.6f;
			BarricadeIcon.transform.localScale = new Vector3(BarricadeIcon.transform.localScale.x,scale,BarricadeIcon.transform.localScale.z);
		}
		HorizontalBanner = (GameObject) Instantiate(HorizontalBanner,this.transform.position,HorizontalBanner.transform.rotation);
		( (BannerColorChanger) HorizontalBanner.GetComponent(typeof(BannerColorChanger))).TheColor = BannerColor;
		( (BannerColorChanger) HorizontalBanner.GetComponent(typeof(BannerColorChanger))).ChangeToColor() 	   ;
		
		VerticalBanner	 = (GameObject) Instantiate(VerticalBanner,this.transform.position,VerticalBanner.transform.rotation);
		( (BannerColorChanger) VerticalBanner.GetComponent(typeof(BannerColorChanger))).TheColor = BannerColor;
		( (BannerColorChanger) VerticalBanner.GetComponent(typeof(BannerColorChanger))).ChangeToColor() 	 ;

	}
//-----------------------------------------------------------------------------
// Positions the objects based on the screens dimensions

	public virtual void SetObjectsPositions(){
		// Puts the defenses icon's right edge on the view's right edge, and below its bottom edge
		// on the bottom edge. The scale is taken as its size and offsets are measured from 0,
		// which assumes the view is centred on the origin. Example: a 20-unit-wide view and scale
		// x of 2 give x = 10 - 1 = 9.
		float theX = 0 + ( (_sceneWidth/2) - (DefensesIcon.transform.localScale.x/2));
		DefensesIcon.transform.position = new Vector3(theX,DefensesIcon.transform.position.y,DefensesIcon.transform.position.z);
		float theY = 0 - ( (_sceneHeight/2) - (DefensesIcon.transform.localScale.y/2));
		DefensesIcon.transform.position = new Vector3(DefensesIcon.transform.position.x,theY,DefensesIcon.transform.position.z);
		// Depth order is fixed here: defenses icon at z=-5.5, arrow 0.5 lower at -6, barricade
		// icon 0.5 higher at -5.
		DefensesIcon.transform.position = new Vector3(DefensesIcon.transform.position.x,DefensesIcon.transform.position.y, -5.5f );
		
		ArrowPointerIcon.transform.position = DefensesIcon.transform.position;
		float z = ArrowPointerIcon.transform.position.z - 0.5f;
		ArrowPointerIcon.transform.position = new Vector3(ArrowPointerIcon.transform.position.x, ArrowPointerIcon.transform.position.y, z);
		
		BarricadeIcon.transform.position = DefensesIcon.transform.position;
		z = BarricadeIcon.transform.position.z + 0.5f;
		BarricadeIcon.transform.position = new Vector3(BarricadeIcon.transform.position.x, BarricadeIcon.transform.position.y, z);
		
		// The slot is one DefensesIcon width left of the icon's start, measured with the scale at
		// this point, before step 2 doubles it.
		_barricadeSlotPosition = BarricadeIcon.transform.position.x;
		_barricadeSlotPosition -= DefensesIcon.transform.localScale.x;
		
		// World point where the tutorial drags and builds the barricade, taken from LevelQuadrants
		// for quadrant "E", 1.
		_barricadeLocation     = LevelQuadrants.getFromQuadrant("E", 1);
		HorizontalBanner.transform.position = new Vector3(-30,-11,-9);
		_horizontalBannerDestination = 2.5f;
		// Speed factor is 1.5 times the 32.5-unit trip from x=-30 to 2.5, which gives 48.75.
		_horizontalBannerDistance    = Vector3.Distance(HorizontalBanner.transform.position, new Vector3(2.5f,-11,-9));
		_horizontalBannerDistance    = _horizontalBannerDistance*1.5f;
		
		VerticalBanner.transform.position = new Vector3(1,30,-13);
		_verticalBannerDestination = -7;
		_verticalBannerDistance = Vector3.Distance(VerticalBanner.transform.position, new Vector3(1,-7,-9.5f));
		_verticalBannerDistance = _verticalBannerDistance*1.5f;
		
		TextObject.transform.position = new Vector3(0,-5.5f,-11);
		// Text stays hidden until AnimateBannerIn reports both banners in place.
		TextObject.SetActive(false);
	}
//-----------------------------------------------------------------------------
// This function hides the objects at the beggining

	public virtual void HideObjects(){
		// DefensesIcon is not hidden, so it stays visible from the start.
		if(ArrowPointerIcon.activeInHierarchy)
			ArrowPointerIcon.SetActive(false);
		if(BarricadeIcon.activeInHierarchy)
			BarricadeIcon.SetActive(false);
		if(HorizontalBanner.activeInHierarchy)
			HorizontalBanner.SetActive(false);
		if(VerticalBanner.activeInHierarchy)
			VerticalBanner.SetActive(false);
	}
//-----------------------------------------------------------------------------
// Manages the animations

	public virtual void ManageAnimations(){
		// The timer advances in every step, but only steps 6 to 8 read it.
		_animationTimer+=Time.deltaTime;
		if(_animationState == 0){ // ------------------ Banners coming in
			if(AnimateBannerIn())
				_animationState = 1;
		}
		else if(_animationState == 1){ // -------------- Waiting for mouseclick
			// GetMouseButtonUp is true only on the frame the left button is released, so one click
			// advances one step.
			if(Input.GetMouseButtonUp(0)){
				TextObject.SetActive(false);
				_animationState = 2;
			}
		}
		else if(_animationState == 2){ // -------------- Banners coming out
			if(AnimateBannerOut()){
				Destroy(HorizontalBanner);
				Destroy(VerticalBanner);
				_animationState = 3;
				_animationTimer = 0;
				// The defenses icon is doubled in size once the banners are gone, before the arrow
				// points at it.
				DefensesIcon.transform.localScale = DefensesIcon.transform.localScale * 2;
			}
		}
		else if(_animationState == 3){ // -------------- Pointing the user to the defense tower
			PointIcon();
			if(Input.GetMouseButtonUp(0)) {
				_animationState = 4;
				if(ArrowPointerIcon.activeInHierarchy)
					ArrowPointerIcon.SetActive(false);
				if(!BarricadeIcon.activeInHierarchy)
					BarricadeIcon.SetActive(true);
			}
		}
		else if(_animationState == 4){ // -------------- Moving the barricade to its slot
			if(MoveBarricadeToSlot()){
				_animationState = 5;
				// The arrow jumps to (4,0) at its current z and becomes visible before it travels
				// to the barricade icon.
				ArrowPointerIcon.transform.position = new Vector3(4,0,ArrowPointerIcon.transform.position.z);
				if(!ArrowPointerIcon.activeInHierarchy)
					ArrowPointerIcon.SetActive(true);
				( (AnimateBackAndForth)ArrowPointerIcon.GetComponentInChildren(typeof(AnimateBackAndForth))).AnimationStartIndex = 1;
				( (AnimateBackAndForth)ArrowPointerIcon.GetComponentInChildren(typeof(AnimateBackAndForth))).AnimationEndIndex = 2;
			}
		}
		else if(_animationState == 5){ // -------------- Pointing the arrow to the barricade on the bar
			if(PointArrowToBarricadeSlot()){
				_animationState = 6;
				_animationTimer = 0;
			}
		}
		else if(_animationState == 6){ // -------------- Dragging arrow and icon to the quadrant
			// Waits over one second after the arrow reaches the icon before the drag starts.
			if(_animationTimer > 1){
				if(DragArrowToBarricadePlace()){
					_animationState = 7;
					_animationTimer = 0;
				}
			}
		}
		else if(_animationState == 7){ // -------------- Placing the barricade
			if(_animationTimer > 1){
				// PlaceBarricade reads the arrow's position, so it runs before the arrow is
				// hidden; the barricade icon then goes back to its slot.
				PlaceBarricade();
				if(ArrowPointerIcon.activeInHierarchy)
					ArrowPointerIcon.SetActive(false);
				BarricadeIcon.transform.position = DefensesIcon.transform.position;
				BarricadeIcon.transform.position = new Vector3(_barricadeSlotPosition, BarricadeIcon.transform.position.y, BarricadeIcon.transform.position.z);
				_animationState = 8;
				_animationTimer = 0;
			}
		}
		else if(_animationState == 8){ // -------------- Time for the user to explore.
			if(_animationTimer > 2){
				DestroyEverything();
				// Returns the game to PLAYING; Destroy(this) removes only this component, which
				// stops Update from forcing TUTORIAL again.
				GUIControl.currentState = (int)GUIControl.states.PLAYING ;
				Destroy(this);
			}
		}
		
	}
//-----------------------------------------------------------------------------
// Will place a barricade in the level

	public virtual void PlaceBarricade(){
		// Clones the creator prefab at the arrow's position, snaps it to the closest quadrant and
		// builds the barricade there, then spends the Cost read from its DraggableTrayButton
		// component.
		BarricadeCreatorObject = (GameObject) Instantiate(BarricadeCreatorObject, ArrowPointerIcon.transform.position, BarricadeCreatorObject.transform.rotation);
		( (BarricadeCreator) BarricadeCreatorObject.GetComponent(typeof(BarricadeCreator))).GoToClosestQuadrant();
		( (BarricadeCreator) BarricadeCreatorObject.GetComponent(typeof(BarricadeCreator))).CreateBarricade	 ();
		int theCost = ((DraggableTrayButton)BarricadeCreatorObject.GetComponent(typeof(DraggableTrayButton))).Cost;
		MoneyControl.spendMoney(theCost);
	}
//-----------------------------------------------------------------------------
// Destroys all the objects created in this tutorial

	public virtual void DestroyEverything(){
		// Unity's equality treats destroyed objects as null, so objects already destroyed, such as
		// the banners, are skipped.
		if(ArrowPointerIcon    != null) Destroy(ArrowPointerIcon);
		if(DefensesIcon        != null) Destroy(DefensesIcon    );
		if(BarricadeIcon       != null) Destroy(BarricadeIcon   );
		if(BarricadeCreatorObject != null) Destroy(BarricadeCreatorObject);
		if(HorizontalBanner    != null) Destroy(HorizontalBanner);
		if(VerticalBanner      != null) Destroy(VerticalBanner  );
		if(TextObject          != null) Destroy(TextObject      );
	}
//-----------------------------------------------------------------------------
// Iniitialize the object

	public virtual void Start(){
		// The tutorial runs only when level 2 is loaded and is also the highest level reached;
		// TUTORIAL is set before the objects are built.
		if(GUIControl.highestLevelLoaded == 2 && GUIControl.levelToLoad == 2){ // Objects need to be shown
			SetStartValues();
			GUIControl.currentState = (int)GUIControl.states.TUTORIAL ;
			CreateTheObjects();
			SetObjectsPositions();
			HideObjects();
		}
		else { // Objects need not be shown
			// Otherwise, on level 2 the game goes straight to PLAYING, the text is hidden, and
			// only this component is removed, leaving its GameObject in place.
			if(GUIControl.levelToLoad == 2)
				GUIControl.currentState = (int)GUIControl.states.PLAYING ;
			if(TextObject.activeInHierarchy)
				TextObject.SetActive(false);
			Destroy(this);
		}
	}
//-----------------------------------------------------------------------------

	public virtual void Update(){
		// Reasserts TUTORIAL every frame while this component exists, so any other change to the
		// state is overridden until step 8 destroys it.
		if(GUIControl.currentState != (int) GUIControl.states.TUTORIAL)
			GUIControl.currentState = (int)GUIControl.states.TUTORIAL ;
		ManageAnimations();
	}
}
