/*
 * Drives a pointer-following object and the main orthographic camera from mouse, wheel and touch
 * input. Update runs only while GUIControl.currentState is 1; it first plays an opening
 * pan-and-zoom, then each frame picks one mode: pinch zoom or camera panning when nothing is held,
 * an orb search after a press near the world origin, or dragging a held object. fromMouseToScreen
 * turns pixels into offsets from the camera centre, and callers add cameraPosition to reach world
 * coordinates. Zoom changes recompute Measurements, which also sets ManageLevel's static sizes.
 */
using UnityEngine;

[System.Serializable]
public class mouseControl : MonoBehaviour{
	////2D
	public GameObject TheGameControl;
	/// <summary>
	/// Set when a press lands within 2.55 world units of the origin; while set, Update searches for
	/// an orb every frame instead of panning.
	/// </summary>
	private bool _findingOrbs;
	private orbsControl _theOrbController;
	/// <summary>
	/// When set, a held button waits until _dragDelayTimer passes 0.7 seconds before camera panning
	/// starts; both are cleared on release.
	/// </summary>
	private bool _doDragDelay;
	private float _dragDelayTimer;
	private Vector3 _startMousePosition;

	public MainCameraControl mainCameraControl;
	public GameState gameState;
	public Measurements measurements;
	public GUIControl guiControl;

	/// <summary>
	/// Orthographic size last used to compute Measurements; changeZoom skips recomputing when the
	/// size is unchanged.
	/// </summary>
	private float currentZoom;
	/// <summary>
	/// True until firstZoom reaches _maxScale; until then Update does nothing but the opening
	/// animation.
	/// </summary>
	private bool _firstMovement = true;
	/// <summary>
	/// The object's starting z from Start, used as the z for pointer conversions unless the pointer
	/// is in the bottom band.
	/// </summary>
	private float mouseZ;
	/// <summary>
	/// Z the object takes while dragging and after release.
	/// </summary>
	private float draggingMouseZ = -10;
	private Vector3 sceneMousePosition;
	private bool isDraggingObject;
	/// <summary>
	/// What is being dragged: 0 for nothing or a non-orb, an orb's range truncated to int, or 4 for
	/// objects whose name contains Catapult.
	/// </summary>
	private int theDragger;
	/// <summary>
	/// Orthographic size at the start of a pinch or wheel step; zoomControl offsets from it rather
	/// than from the current size, so pinch zoom is relative to where the gesture began.
	/// </summary>
	private float _startZoom;
	private bool _isZooming;
	/// <summary>
	/// First and last active touch positions in pixels; with three or more fingers _touch2 holds
	/// the last one.
	/// </summary>
	private Vector3 _touch1;
	private Vector3 _touch2;
	/// <summary>
	/// Finger distance at pinch start; zero means no pinch is in progress.
	/// </summary>
	private float lastDistance;
	/// <summary>
	/// Zoom range, copied from the iPad limits in Start.
	/// </summary>
	private float _maxScale;
	private float _minScale;

	///////////interface

	public virtual Vector3 getLocation(){
		return transform.position;
	}

	//isDragging
	public virtual bool isDragging(){
		return isDraggingObject;
	}

	//dragging
	public virtual int dragging(){
		// Reset to 0 on button release in Update.
		return theDragger;
	}

	//setDragger
	public virtual void setDragger(int newValue){
		theDragger = newValue;
	}
    
    //setCurrentMeasure
    public virtual void setCurrentMeasure(){
        // Viewport (0,0) and (1,1) are the bottom-left and top-right of the view, so their world
        // difference is the visible area; an orthographic size of 15 on a 4:3 screen gives 30 high
        // by 40 wide.
        Vector3 startPoint = mainCameraControl.mainCamera.ViewportToWorldPoint(new Vector3(0,0,0));
        Vector3 endPoint = mainCameraControl.mainCamera.ViewportToWorldPoint(new Vector3(1,1,0));
        
        measurements.sceneWidth = endPoint.x - startPoint.x;
        measurements.sceneHeight = endPoint.y - startPoint.y;
        
        measurements.halfSceneWidth = measurements.sceneWidth/2;
        measurements.halfSceneHeight = measurements.sceneHeight/2;
        
        // The window sizes are those cached in Start; they are copied with the new scene sizes
        // into ManageLevel's static fields.
        ManageLevel.windowWidth = measurements.windowWidth;
        ManageLevel.windowHeight = measurements.windowHeight;
        ManageLevel.sceneWidth = measurements.sceneWidth;
        ManageLevel.sceneHeight = measurements.sceneHeight;
    }
    
    //changeZoom 
    public virtual void changeZoom(float newValue){
        mainCameraControl.cameraZoom = newValue;
        mainCameraControl.mainCamera.orthographicSize = newValue;
        // Measurements depend on orthographic size, so they are recomputed only when it differs
        // from the last measured value.
        if(newValue != currentZoom){
            setCurrentMeasure();
            currentZoom = newValue;
        }
    }
    
    //zoomOut
    public virtual void zoomOut(float increaser){
        
        // Called every frame with the wheel axis; zero means no scroll, and returning early keeps
        // _startZoom untouched during a pinch.
        if(increaser == 0){
            return;
        }
        _startZoom=mainCameraControl.mainCamera.orthographicSize;
        // The wheel value adds straight to the size, so scrolling one way enlarges the view; size
        // 20 with 0.1 gives 20.1, then clamped to the range.
        float newValue = _startZoom + increaser;
        
        if (newValue > _maxScale) {
            newValue = _maxScale;
        }
        else if (newValue < _minScale) {
            newValue = _minScale;
        }
        changeZoom (newValue);
    }
    
    //ManageCloseToCastle
    public virtual void ManageCloseToCastle(){
        // Only xy counts; a press within 2.55 world units of the origin starts the orb search that
        // Update runs on the following frames.
        Vector3 newPosition = transform.position;
        newPosition.z = 0;
        float distance = Vector3.Distance (newPosition, new Vector3 (0, 0, 0));
        
        if (distance < 2.55f) {
            _findingOrbs = true;
        }		
    }
    
    //FindClosestOrb
    public virtual void FindClosestOrb(){
        GameObject foundOrb = null;
        Vector3 foundPosition;
        float foundPositionDistance;
        float positionX = Input.mousePosition.x;
        float positionY = Input.mousePosition.y;
        
        sceneMousePosition = fromMouseToScreen (positionX, positionY, mouseZ);
        
        // Camera-relative offset plus cameraPosition gives the pointer's world xy, with z
        // flattened to compare against orbs.
        Vector3 thePosition = new Vector3 (sceneMousePosition.x + mainCameraControl.cameraPosition.x, sceneMousePosition.y + mainCameraControl.cameraPosition.y, 0);
        
        // Checks orb indices 1 to 4 and takes the first non-null one within 1.6 units, in index
        // order; without a match the flag stays set and the search repeats next frame until
        // release.
        for (int i = 1; i < 5; i++) {
            
            foundOrb = _theOrbController.GetTheOrb(i);
            
            if(foundOrb != null){
                
                foundPosition = foundOrb.transform.position;
                foundPosition.z = 0;
                
                foundPositionDistance = Vector3.Distance (foundPosition,thePosition);
                
                if(foundPositionDistance < 1.6f){
                    // The object jumps to the pointer before SelectTheCurrentOrb reads and moves
                    // its z.
                    transform.position = thePosition;
                    SelectTheCurrentOrb(foundOrb);
                    _findingOrbs = false;
                    break;
                }
            }
        }
    }
    
    //SelectTheCurrentOrb
    public virtual void SelectTheCurrentOrb(GameObject theSelectedOrb){
        
        isDraggingObject = true;
        // The range is truncated to int for theDragger; a name containing Catapult overrides it
        // with 4.
        theDragger = (int)theSelectedOrb.GetComponent<weaponOrb>().getRange();
        
        if(theSelectedOrb.name.Contains("Catapult")){
            theDragger = 4;
        }
        theSelectedOrb.GetComponent<weaponOrb>().makeDraggable(true);
        theSelectedOrb.GetComponent<weaponOrb>().makeActive(false);
        theSelectedOrb.GetComponent<weaponOrb>().setMouseObject(gameObject);
        
        // Pushing z to draggingMouseZ matters because dragObjectToMousePosition keeps whatever z
        // the object already has.
        Vector3 newPosition = transform.position;
        newPosition.z = draggingMouseZ;
        transform.position = newPosition;
    }
    
    //zoomControl
    public virtual void zoomControl(float amount){
        // Pixels to size: 80 pixels of finger travel change the size by 1. A pinch starting 200 px
        // apart and now 280 apart gives -80, so the size becomes _startZoom - 1, clamped; pinching
        // together enlarges it.
        float increaser = amount / 80;
        
        float newValue = _startZoom + increaser;
        if (newValue > _maxScale) {
            newValue = _maxScale;
        }
        else if (newValue < _minScale) {
            newValue = _minScale;
        }
        changeZoom (newValue);
    }
    
    //avoidCorners
    public virtual void avoidCorners(){
        // Both corners are read once before any move; the aim is to keep the view inside -25 to 25
        // world units on each axis.
        Vector3 rightUpCorner = mainCameraControl.mainCamera.ViewportToWorldPoint (new Vector3 (1, 1, 0));
        Vector3 leftDownCorner = mainCameraControl.mainCamera.ViewportToWorldPoint (new Vector3 (0, 0, 0));
        
        // A view at least 50 wide cannot fit, so it is centred on x = 0; otherwise only one
        // overshooting edge is corrected per frame.
        if(rightUpCorner.x - leftDownCorner.x  >= 50){
            int newCameraX = 0;
            Vector3 positionNULL = mainCameraControl.mainCamera.transform.position;
            positionNULL.x = newCameraX;
            mainCameraControl.mainCamera.transform.position = positionNULL;
            mainCameraControl.cameraPosition.x = 0;
        }else if(rightUpCorner.x > 25){
            // Shift left by the overshoot: a right edge at 27 moves the camera and cameraPosition
            // x down by 2.
            float newCameraX = mainCameraControl.mainCamera.transform.position.x - (rightUpCorner.x - 25);
            Vector3 positionRight = mainCameraControl.mainCamera.transform.position;
            positionRight.x = newCameraX;
            mainCameraControl.mainCamera.transform.position = positionRight;
            mainCameraControl.cameraPosition.x = mainCameraControl.cameraPosition.x - (rightUpCorner.x - 25);
        }
        else if(leftDownCorner.x < -25){
            // leftDownCorner.x + 25 is negative here, so subtracting it moves right; a left edge
            // at -26 shifts x up by 1.
            float newCameraX = mainCameraControl.mainCamera.transform.position.x - (leftDownCorner.x + 25);
            Vector3 positionLeft = mainCameraControl.mainCamera.transform.position;
            positionLeft.x = newCameraX;
            mainCameraControl.mainCamera.transform.position = positionLeft;
            mainCameraControl.cameraPosition.x = mainCameraControl.cameraPosition.x - (leftDownCorner.x + 25);
        }
        
        // Same rules for y, using the corners read before the x correction; an x shift does not
        // change the y extents.
        if(rightUpCorner.y - leftDownCorner.y  >= 50){
            int newCameraY = 0;
            Vector3 positionNULL = mainCameraControl.mainCamera.transform.position;
            positionNULL.y = newCameraY;
            mainCameraControl.mainCamera.transform.position = positionNULL; 
            mainCameraControl.cameraPosition.y = 0;
        }else if(rightUpCorner.y > 25){
            float newCameraY = mainCameraControl.mainCamera.transform.position.y - (rightUpCorner.y - 25);
            Vector3 positionUp = mainCameraControl.mainCamera.transform.position;
            positionUp.y = newCameraY;
            mainCameraControl.mainCamera.transform.position = positionUp; 
            mainCameraControl.cameraPosition.y = mainCameraControl.cameraPosition.y - (rightUpCorner.y - 25);
        }
        else if(leftDownCorner.y < -25){
            float newCameraY = mainCameraControl.mainCamera.transform.position.y - (leftDownCorner.y + 25);
            Vector3 positionDown = mainCameraControl.mainCamera.transform.position;
            positionDown.y = newCameraY;
            mainCameraControl.mainCamera.transform.position = positionDown; 
            mainCameraControl.cameraPosition.y = mainCameraControl.cameraPosition.y - (leftDownCorner.y + 25);
        }
    }
	
	//fromMouseToScreen
	public virtual Vector3 fromMouseToScreen(float positionX, float positionY, float positionZ){
		// Pixels are clamped to the window first so offsets never pass the view edges.
		if (positionX > measurements.windowWidth) {
			positionX = measurements.windowWidth;
		} else if (positionX < 0) {
			positionX = 0;
		}
		
		if (positionY > measurements.windowHeight) {
			positionY = measurements.windowHeight;
		} else if (positionY < 0) {
			positionY = 0;
		}
		
		// Maps pixels to offsets from the camera centre: with a 1024-pixel window and a 40-unit
		// scene, x = 768 gives 768*40/1024 - 20 = 10.
		float sceneX = positionX * measurements.sceneWidth / measurements.windowWidth - measurements.halfSceneWidth;
		float sceneY =  positionY * measurements.sceneHeight / measurements.windowHeight - measurements.halfSceneHeight;
		
		// Pointers in the bottom 17% of the window get z = -10 regardless of positionZ.
		if(positionY < measurements.windowHeight*0.17f){
			positionZ = -10;
		}
		return new Vector3 (sceneX, sceneY, positionZ);
	}
	
	//moveToMousePosition
	public virtual void moveToMousePosition(){
		float positionX = Input.mousePosition.x;
		float positionY = Input.mousePosition.y;
		
		sceneMousePosition = fromMouseToScreen (positionX, positionY, mouseZ);
		
		// Unlike the drag methods, this keeps the computed z, so the bottom band can set -10.
		Vector3 thePosition = new Vector3 (sceneMousePosition.x + mainCameraControl.cameraPosition.x, sceneMousePosition.y + mainCameraControl.cameraPosition.y, sceneMousePosition.z);
		transform.position = thePosition;
		
		// Runs on each press and decides whether Update starts an orb search.
		ManageCloseToCastle ();
	}
	
	//dragCameraToMousePosition
	public virtual void dragCameraToMousePosition(){
		float positionX = Input.mousePosition.x;
		float positionY = Input.mousePosition.y;
		
		sceneMousePosition = fromMouseToScreen (positionX, positionY, mouseZ);
		// The object holds the world point grabbed on press; placing the camera at that point
		// minus the pointer's offset keeps it under the finger. A grab at (5,3) with offset (2,1)
		// puts the camera at (3,2).
		float lastPositionX = transform.position.x - sceneMousePosition.x;
		float lastPositionY = transform.position.y - sceneMousePosition.y;
		float lastPositionZ = mainCameraControl.cameraPosition.z;
		
		Vector3 finalCameraPositon = new Vector3 (lastPositionX, lastPositionY, lastPositionZ);
		mainCameraControl.mainCamera.transform.position = finalCameraPositon;
		
		// cameraPosition mirrors the camera so later conversions add the right offset.
		mainCameraControl.cameraPosition = finalCameraPositon;
	}
	
	//DragCameraToMouseDirection
	public virtual void DragCameraToMouseDirection(){
		float positionX = Input.mousePosition.x;
		float positionY = Input.mousePosition.y;
		
		sceneMousePosition = fromMouseToScreen (positionX, positionY, mouseZ);
		Vector3 newMakingDirection = new Vector3 (sceneMousePosition.x, sceneMousePosition.y, 0);
		// Moves 10 world units per second toward the pointer's side of the view centre; Translate
		// works in the camera's local axes, and a zero offset normalizes to zero so nothing moves.
		Vector3 moveCombination = newMakingDirection.normalized * (Time.deltaTime*10);
		mainCameraControl.mainCamera.transform.Translate(moveCombination);
		mainCameraControl.cameraPosition = mainCameraControl.mainCamera.transform.position;
	}
	
	//dragObjectToMousePosition
	public virtual void dragObjectToMousePosition(){
		float positionX = Input.mousePosition.x;
		float positionY = Input.mousePosition.y;
		
		sceneMousePosition = fromMouseToScreen (positionX, positionY, mouseZ);
		
		float lastPositionX = sceneMousePosition.x + mainCameraControl.cameraPosition.x;
		float lastPositionY = sceneMousePosition.y + mainCameraControl.cameraPosition.y;
		// Z is kept from the object, as set by SelectTheCurrentOrb or OnTriggerEnter.
		float lastPositionZ = transform.position.z;
		
		Vector3 finalPositon = new Vector3 (lastPositionX, lastPositionY, lastPositionZ);
		transform.position = finalPositon;
        
        //if the object is near the edges of the window, drag the camera
		if (positionX > (measurements.windowWidth*0.8f) || positionX < (measurements.windowWidth*0.2f) || positionY > (measurements.windowHeight*0.8f) || positionY < (measurements.windowHeight*0.2f)) {
			DragCameraToMouseDirection();
		}
	}
	
	//////////////vital methods
	//setDraggingObject
	public virtual void setDraggingObject(){
		isDraggingObject = true;
	}
	
	//firstZoom
	public virtual void firstZoom(){
		float startingZoom = mainCameraControl.mainCamera.orthographicSize;
		float finalZoom;
		//ZOOM
		float zoomSpeedDistance = (_maxScale-_minScale)/2.5f;
		float tempDistanceSpeed = 6f;
		
		// MoveTowards steps toward (0,0,-20) at 6 units per second, but only x and y are copied
		// back, so the camera's z stays put; cameraPosition is not updated here.
		Vector3 nextPosition = Vector3.MoveTowards(mainCameraControl.mainCamera.transform.position, new Vector3(0,0,-20), Time.deltaTime*tempDistanceSpeed);
		
		float nextPositionX = nextPosition.x;
		Vector3 dsPosition =  mainCameraControl.mainCamera.transform.position;
		dsPosition.x = nextPositionX;
		mainCameraControl.mainCamera.transform.position = dsPosition;
		
		float nextPositionY = nextPosition.y;
		Vector3 dsPosition2 =  mainCameraControl.mainCamera.transform.position;
		dsPosition2.y = nextPositionY;
		mainCameraControl.mainCamera.transform.position = dsPosition2;
		
		finalZoom = startingZoom + (Time.deltaTime*zoomSpeedDistance);
		
		// Reaching _maxScale ends the intro; Update switches to input handling on the next frame.
		if (finalZoom >= _maxScale) {
			_firstMovement = false;
			finalZoom = _maxScale;
		}
		changeZoom (finalZoom);
	}
	
	//START
	public virtual void Start() {
		mainCameraControl.mainCamera = Camera.main;
		// Caches the starting size so the first changeZoom to a different size recomputes
		// measurements.
		mainCameraControl.cameraZoom = currentZoom = mainCameraControl.mainCamera.orthographicSize;
		mainCameraControl.cameraPosition = mainCameraControl.mainCamera.transform.position;
		
		// The window size is read only here.
		measurements.windowWidth = Screen.width;
		measurements.windowHeight = Screen.height;
		
		_maxScale = mainCameraControl.MaxIpadScale;
		_minScale = mainCameraControl.MinIpadScale;
        
        // Needs the window size set above.
        setCurrentMeasure();
        
		// mouseZ comes from the object's scene z.
		mouseZ = transform.position.z;
		transform.localScale = new Vector3(1,1,1);

		// FindClosestOrb calls into this component, so TheGameControl must carry an orbsControl.
		_theOrbController = (orbsControl) TheGameControl.GetComponent (typeof(orbsControl));
	}
	
	public virtual void Update() {
        if(GUIControl.currentState != 1){
            return;
        }
		if (_firstMovement) {
			firstZoom();
			
		} else {
			if (Input.GetButtonDown ("Fire1")) {
				moveToMousePosition();
			}
			
			// Release ends every mode: the object returns to (0,0,draggingMouseZ), and dragging,
			// delay and orb search are cleared.
			if (Input.GetButtonUp ("Fire1")) {
				transform.position = new Vector3(0,0,draggingMouseZ);
				
				isDraggingObject = false;
				theDragger = 0;
				
				_dragDelayTimer = 0;
				_doDragDelay = false;

				_findingOrbs = false;
			}
			
			//nothing is currently dragging
			if (!isDraggingObject && !_findingOrbs) {
				
				// Counts fingers not ended or cancelled, filling _touch1 first and overwriting
				// _touch2 with each later one.
				int count = 0;
				
				foreach (Touch finger in Input.touches){
					if (finger.phase != TouchPhase.Ended && finger.phase != TouchPhase.Canceled) {
						if(count == 0){
							_touch1 = finger.position;
						}else{
							_touch2 = finger.position;
						}
						count++;
					}
				}
				
				if(count > 1){
					float distance = Vector3.Distance(_touch1,_touch2);
					
					if(distance < 0){
						distance *= -1;
					}
					// The first pinch frame records the finger gap and current size as the
					// baseline; lastDistance stays fixed until release, so zoom follows total
					// finger travel.
					if(lastDistance == 0){
						lastDistance = distance;
                        _startZoom=mainCameraControl.mainCamera.orthographicSize;
						_isZooming = true;
					}
					
					float zoomTouch = lastDistance - distance;
					
					zoomControl(zoomTouch);
					
					
				}else{
					// Single pointer: panning waits while a delay runs and stays blocked after a
					// pinch until release.
					if(!_isZooming && Input.GetButton ("Fire1")) {
						if(_doDragDelay){
							
							_dragDelayTimer += Time.deltaTime;
							if(_dragDelayTimer > 0.7f){
								_doDragDelay = false;
							}
						}else{
							dragCameraToMousePosition();
						}
					}
					// Release resets the pinch baseline so the next two-finger touch starts fresh.
					if (Input.GetButtonUp ("Fire1")) {
						lastDistance = 0;
						_isZooming = false;
					}
				}
			}else if(_findingOrbs){
				//iphone
				FindClosestOrb();
			}else if(isDraggingObject){
				if(Input.GetButton("Fire1")) {
					dragObjectToMousePosition();
				}else{
					// Once the button is no longer held, dragging stops even without a release
					// event this frame.
					isDraggingObject = false;
				}
			}
			
			// Wheel zoom and edge limits apply in every mode after the intro.
			zoomOut (Input.GetAxis ("Mouse ScrollWheel"));
			
			avoidCorners ();
		}
	}
	
	
	//OnTriggerEnter
	public virtual void OnTriggerEnter(Collider theCollider) {
		// Any trigger except the Player and mountain tags starts dragging; only weaponOrbCollider
		// sets a non-zero theDragger, read from the parent's weaponOrb.
		if (theCollider.tag != "Player" && theCollider.tag != "mountain") {
			isDraggingObject = true;
            if(theCollider.tag == "weaponOrbCollider"){
                
                //orb object is collider, the parent is the real one
				this.theDragger = (int)theCollider.transform.parent.GetComponent<weaponOrb>().getRange();
                
                if(theCollider.transform.parent.name.Contains("Catapult")){
                    this.theDragger = 4;
                }
            
            }else{
				this.theDragger = 0;
            }
			
			// As in SelectTheCurrentOrb, z moves to draggingMouseZ.
			Vector3 newPosition = transform.position;
			newPosition.z = draggingMouseZ;
			transform.position = newPosition;
		}
	}
}
