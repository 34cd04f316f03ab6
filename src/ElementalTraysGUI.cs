/*
 * Runs a tray of three draggable element buttons over the game view. Start scales and places the
 * tray, then SetStartValues instantiates each slot's button and stores screen rectangles in
 * elementGUI. Update, only while in game and unpaused, hit-tests a left press to toggle the tray
 * or pick a slot, slides the buttons open or shut, and makes the picked button follow the pointer
 * while dragIcon looks for an orb under it. On release, CreateDraggedEffect spawns the element at
 * that orb and starts the slot's cooldown, which cooldownControl then plays out by elapsed time.
 */
using UnityEngine;

[System.Serializable]
public class ElementalTraysGUI : MonoBehaviour {

    /// <summary>
    /// Shared with other code: holds the tray, button and element prefabs, slot positions, hit
    /// rectangles, durations and per-button cooldowns. This class both reads and writes it.
    /// </summary>
    public ElementGUI elementGUI;
    public WeaponOrbs weaponPositions;
    public GUIControl guiControl;

    /// <summary>
    /// The tray's world position, captured once in SetStartValues. Every button is instantiated
    /// here, and it is the base handed to elementGUI.setPosition.
    /// </summary>
    private Vector3 startPosition;
    /// <summary>
    /// 0 means no drag; 1 to 3 is the slot being dragged. It is set in checkMousePosition and reset
    /// to 0 on mouse-up, after CreateDraggedEffect has read it.
    /// </summary>
    private int dragging;

    /// <summary>
    /// Object tagged "GameController", found in Start. Its transform is the drag pointer's world
    /// position, and its mouseControl component receives the dragger state.
    /// </summary>
    private GameObject mousePosition;

    /// <summary>
    /// Each slot keeps a group of fields. elementButtonN is the instantiated root, and the _A, _C,
    /// _D and _O fields are the parts returned by ElementalButtonControl's GetButtonMesh,
    /// GetCooldownIndicator, GetEffectParticles and GetCooldownMesh. An active _C marks a running
    /// cooldown.
    /// </summary>
    private Transform elementButton1;
    private Transform elementButton_A1;
    private Transform elementButton_C1;
    private GameObject elementButton_D1;
    private Transform elementButton_O1;
    /// <summary>
    /// Time.time when the slot's cooldown began. Because Time.time is scaled game time, elapsed
    /// cooldown does not grow while timeScale is 0.
    /// </summary>
    private float elementStart1;
    private float elementDelay1;
    /// <summary>
    /// The orb's orbEffectTime. It is the first phase of cooldownControl, during which the
    /// indicator stays at its minimum scale.
    /// </summary>
    private float elementOrbDuration1;

    private Transform elementButton2;
    private Transform elementButton_A2;
    private Transform elementButton_C2;
    private GameObject elementButton_D2;
    private Transform elementButton_O2;
    private float elementStart2;
    private float elementDelay2;
    private float elementOrbDuration2;

    private Transform elementButton3;
    private Transform elementButton_A3;
    private Transform elementButton_C3;
    private GameObject elementButton_D3;
    private Transform elementButton_O3;
    private float elementStart3;
    private float elementDelay3;
    private float elementOrbDuration3;


    /// <summary>
    /// Follows isOpen one frame behind, because Update sets it after the open/close step.
    /// checkMousePosition requires it before a drag can start.
    /// </summary>
    private bool _isActive;
    /// <summary>
    /// Set by resizeUI. It selects the 0.6 scale for buttons and particle size, and the 2.1 rather
    /// than 3.5 spacing, in SetStartValues.
    /// </summary>
    private bool _isSmaller;
	private int _isEnabled;

	private float _dragTimer;
	bool _canCreate = true;
    /// <summary>
    /// Starts open. It is flipped by a press inside area 0, the tray's own rectangle.
    /// </summary>
    bool isOpen = true;
	/// <summary>
	/// World-space size of this object's camera view, captured in SetStartValues. dragIcon divides
	/// it by the main camera's view size to map the pointer into this GUI.
	/// </summary>
	Vector2 effectGUI;

    /// <summary>
    /// The "_GameControl" object. Its orbsControl component supplies the four orb slots that
    /// dragIcon matches against.
    /// </summary>
    private GameObject orbControl;
    /// <summary>
    /// The orb under the pointer as of the last dragIcon call, or null. dragIcon assigns it on
    /// every path, so a release always sees the latest result.
    /// </summary>
    private GameObject orbToActivate;
	/// <summary>
	/// Slot number whose drag is refused. Only the values 1 to 3 block anything.
	/// </summary>
	private int _deniedOrb;

	/// <summary>
	/// Returns the root GameObject of slot 1, 2 or 3. It returns null for any other index, or
	/// before SetStartValues has instantiated that slot.
	/// </summary>
	public virtual GameObject GetTheButton(int theIndex){

		GameObject _theButton = null;

		if (theIndex == 1) {

			if(elementButton1 != null)
				_theButton = elementButton1.gameObject;

		}

		if (theIndex == 2) {
			
			if(elementButton2 != null)
				_theButton = elementButton2.gameObject;
			
		}

		if (theIndex == 3) {
			
			if(elementButton3 != null)
				_theButton = elementButton3.gameObject;
			
		}

		return _theButton;

	}

	/// <summary>
	/// For example, SetDeny(2) stops slot 2 from being picked in checkMousePosition while slots 1
	/// and 3 stay draggable. SetDeny(0) blocks none.
	/// </summary>
	public virtual void SetDeny(int newValue){

		_deniedOrb = newValue;

	}

    //------------------------------------------------------

    public virtual void SetTrayInvisible()
    {

        // Only the tray object is deactivated. The instantiated buttons are parented to this
        // object, not to the tray, and are left as they are.
        if (elementGUI.elementTray.gameObject.activeInHierarchy)
        {

            elementGUI.elementTray.gameObject.SetActive(false);

        }
    }


    /// <summary>
    /// Puts the tray in the bottom-left of this object's camera view with a 0.5 unit margin. The
    /// maths treats world (0,0) as the view centre. Example: a view 20 wide and a tray 4 wide give
    /// m_X = -(10 - 2) + 0.5 = -7.5, so the tray's left edge sits at -9.5. Start calls resizeUI
    /// first, so the bounds used here are already scaled.
    /// </summary>
    public virtual void SetElementalPositions()
    {
        // The two viewport corners give the world width and height that the camera shows.
        Vector3 rb0 = camera.ViewportToWorldPoint(new Vector3(0, 0, 0));
        Vector3 rb1 = camera.ViewportToWorldPoint(new Vector3(1, 1, 0));

        float m_Width = rb1.x - rb0.x;
        float m_Height = rb1.y - rb0.y;

        Vector3 trayBounds = elementGUI.elementTray.renderer.bounds.size;

        float m_X = 0 - (m_Width / 2 - trayBounds.x / 2);
        m_X += 0.5f;

        // Only x changes here; y and z are kept. The y line below then keeps the new x.
        elementGUI.elementTray.transform.position =  new Vector3( m_X, (
                                                    elementGUI.elementTray.transform.position.y),
                                                    elementGUI.elementTray.transform.position.z);

        float m_Y = 0 - (m_Height / 2 - trayBounds.y / 2);
        m_Y += 0.5f;

        elementGUI.elementTray.transform.position = new Vector3(elementGUI.elementTray.transform.position.x, m_Y, elementGUI.elementTray.transform.position.z);
        

    }

    /// <summary>
    /// Multiplies the tray's current scale, so each call compounds: two calls leave 0.36. It must
    /// run before SetStartValues, which reads _isSmaller.
    /// </summary>
    public virtual void resizeUI()
    {

        elementGUI.elementTray.transform.localScale = elementGUI.elementTray.transform.localScale * 0.6f;
        _isSmaller = true;

    }


    /// <summary>
    /// Starts slot 1's cooldown without a drag. It records the start time, activates _C1 so
    /// cooldownControl begins tracking, copies the times from the orb's weaponAttack, and takes the
    /// button cooldown from theFireObject's FireOrbControl. Both objects must carry those
    /// components, and slots 2 and 3 are not affected.
    /// </summary>
    public virtual void ForceCooldown(GameObject theFireObject, GameObject theOrbObject)
    {
        elementStart1 = Time.time;
        elementButton_C1.gameObject.SetActive(true);
        elementDelay1 = ((weaponOrb)theOrbObject.GetComponent(typeof(weaponOrb))).weaponAttack.effectTime;
        elementOrbDuration1 = ((weaponOrb)theOrbObject.GetComponent(typeof(weaponOrb))).weaponAttack.orbEffectTime;
        elementGUI.button1Cooldown = ((FireOrbControl)theFireObject.GetComponent(typeof(FireOrbControl))).GetCooldownFromOrb();

        if (elementDelay1 == 0)
        {

            elementDelay1 = ((weaponOrb)theOrbObject.GetComponent(typeof(weaponOrb))).weaponAttack.effectTime;
            elementOrbDuration1 = ((weaponOrb)theOrbObject.GetComponent(typeof(weaponOrb))).weaponAttack.orbEffectTime;

        }

    }

    /// <summary>
    /// Returns a screen rectangle (left, top, right, bottom) centred on the object's position. The
    /// pixels per world unit come from projecting world (0,0) and (1,1) through the main camera.
    /// Example: with 50 pixels per unit, bounds of 2 by 1 and a centre at (400,300), the half-sizes
    /// are 50 and 25, giving (350, 325, 450, 275). That order is what mouseInArea expects.
    /// </summary>
    public virtual Vector4 getShapeArea(Transform objectShape)
    {

        Vector3 leftBottom = Camera.main.WorldToScreenPoint(objectShape.position);
        Vector3 rb0 = Camera.main.WorldToScreenPoint(new Vector3(0, 0, 0));
        Vector3 rb1 = Camera.main.WorldToScreenPoint(new Vector3(1, 1, 0));

        Vector3 objBounds = objectShape.renderer.bounds.size;

        float m_Width = rb1.x - rb0.x;
        float m_Height = rb1.y - rb0.y;

        float shapeWidth = objBounds.x * m_Width / 2;
        float shapeHeight = objBounds.y * m_Height / 2;

        // y holds the larger screen y, because screen y grows upward.
        return new Vector4(leftBottom.x - shapeWidth, leftBottom.y + shapeHeight, leftBottom.x + shapeWidth, leftBottom.y - shapeHeight);
    }


    /// <summary>
    /// Called on the press frame. The else-if chain takes only the first match, so a press inside
    /// the tray rectangle toggles the tray even if it also lies over a button. A slot starts
    /// dragging only if its mesh renderer is enabled, the tray is active, no cooldown is running
    /// and the slot is not denied.
    /// </summary>
    public virtual void checkMousePosition()
    {

        if (mouseInArea(elementGUI.getArea(0)))
        {

            isOpen = !isOpen;


        }
        else if (mouseInArea(elementGUI.getArea(1)) && elementButton_A1.renderer.enabled == true && _isActive == true)
        {
			// An active cooldown indicator means the slot is still recovering, so it cannot be
			// dragged again until cooldownControl hides it.
			if (elementButton_C1.gameObject.activeInHierarchy == false && _deniedOrb != 1)
				dragging = 1;

        }
        else if (mouseInArea(elementGUI.getArea(2)) && elementButton_A2.renderer.enabled == true && _isActive == true)
        {

			if (elementButton_C2.gameObject.activeInHierarchy == false && _deniedOrb != 2)
				dragging = 2;

        }
        else if (mouseInArea(elementGUI.getArea(3)) && elementButton_A3.renderer.enabled == true && _isActive == true)
        {

			if (elementButton_C3.gameObject.activeInHierarchy == false && _deniedOrb != 3)
				dragging = 3;

        }

    }


    /// <summary>
    /// Bounds are inclusive on all sides. x and z are the left and right edges, y is the top and w
    /// the bottom, matching the rectangles built by getShapeArea and SetStartValues.
    /// </summary>
    public virtual bool mouseInArea(Vector4 theArea)
    {
        bool isInRangeX = false;
        bool isInRangeY = false;
        if (Input.mousePosition.x >= theArea.x)
            if (Input.mousePosition.x <= theArea.z)
                isInRangeX = true;
        if (Input.mousePosition.y <= theArea.y)
            if (Input.mousePosition.y >= theArea.w)
                isInRangeY = true;

        return (isInRangeX && isInRangeY) ? true : false;

    }


    /// <summary>
    /// Moves one slot's root toward the x value destination at 20 units per second and clamps it
    /// when it passes. Example: at 60 frames per second each step is about 0.333, so from x = 0 to
    /// 1 the third step reaches about 1.0 and is clamped to exactly 1. Translate uses the object's
    /// own axes while the checks use world x. Slots other than 1 to 3, or missing roots, are
    /// ignored.
    /// </summary>
    public virtual void moveButtonToPosition(int position, float destination)
    {

        float m_openSpeed = 20;

        if (position == 1 && elementButton1 != null)
        {

            if (destination > elementButton1.position.x)
            {

                elementButton1.Translate(Time.deltaTime * m_openSpeed, 0, 0);

                // Clamping to exactly destination is what lets closeElementTray test for equality.
                if (destination <= elementButton1.position.x)
                    elementButton1.position = new Vector3(destination, elementButton1.position.y, elementButton1.position.z);

            }
            else if (destination < elementButton1.position.x)
            {

                elementButton1.Translate(Time.deltaTime * -m_openSpeed, 0, 0);

                if (destination >= elementButton1.position.x)
                    elementButton1.position = new Vector3(destination, elementButton1.position.y, elementButton1.position.z);

            }

        }
        else if (position == 2 && elementButton2 != null)
        {

            if (destination > elementButton2.position.x)
            {

                elementButton2.Translate(Time.deltaTime * m_openSpeed, 0, 0);

                if (destination <= elementButton2.position.x)
                    elementButton2.position = new Vector3(destination, elementButton2.position.y, elementButton2.position.z);

            }
            else if (destination < elementButton2.position.x)
            {

                elementButton2.Translate(Time.deltaTime * -m_openSpeed, 0, 0);

                if (destination >= elementButton2.position.x)
                    elementButton2.position = new Vector3(destination, elementButton2.position.y, elementButton2.position.z);

            }

        }
        else if (position == 3 && elementButton3 != null)
        {

            if (destination > elementButton3.position.x)
            {

                elementButton3.Translate(Time.deltaTime * m_openSpeed, 0, 0);

                if (destination <= elementButton3.position.x)
                    elementButton3.position = new Vector3(destination, elementButton3.position.y, elementButton3.position.z);

            }
            else if (destination < elementButton3.position.x)
            {

                elementButton3.Translate(Time.deltaTime * -m_openSpeed, 0, 0);

                if (destination >= elementButton3.position.x)
                    elementButton3.position = new Vector3(destination, elementButton3.position.y, elementButton3.position.z);

            }

        }

    }

    /// <summary>
    /// Called every frame while open. Each call activates any slot root and moves it one step, so
    /// the slide spans many frames. Only x moves toward the slot's position; y and z stay where
    /// they were.
    /// </summary>
    public virtual void openElementTray()
    {

        if (elementButton1 != null)
        {

            if (!elementButton1.gameObject.activeInHierarchy)
                elementButton1.gameObject.SetActive(true);

            moveButtonToPosition(1, elementGUI.getPosition(1).x);

        }

        if (elementButton2 != null)
        {

            if (!elementButton2.gameObject.activeInHierarchy)
                elementButton2.gameObject.SetActive(true);

            moveButtonToPosition(2, elementGUI.getPosition(2).x);

        }

        if (elementButton3 != null)
        {

            if (!elementButton3.gameObject.activeInHierarchy)
                elementButton3.gameObject.SetActive(true);

            moveButtonToPosition(3, elementGUI.getPosition(3).x);

        }

    }

    /// <summary>
    /// Slides every root back toward the x of position 0 and deactivates it once it sits exactly
    /// there. Deactivating a root also makes its cooldown indicator inactive in the hierarchy,
    /// which pauses cooldownControl's updates for that slot until it reopens.
    /// </summary>
    public virtual void closeElementTray()
    {

        if (elementButton1 != null)
        {

            moveButtonToPosition(1, elementGUI.getPosition(0).x);

            if (elementButton1.position.x == elementGUI.getPosition(0).x && elementButton1.gameObject.activeInHierarchy)
                elementButton1.gameObject.SetActive(false);

        }

        if (elementButton2 != null)
        {

            moveButtonToPosition(2, elementGUI.getPosition(0).x);

            if (elementButton2.position.x == elementGUI.getPosition(0).x && elementButton2.gameObject.activeInHierarchy)
                elementButton2.gameObject.SetActive(false);

        }

        if (elementButton3 != null)
        {

            moveButtonToPosition(3, elementGUI.getPosition(0).x);

            if (elementButton3.position.x == elementGUI.getPosition(0).x && elementButton3.gameObject.activeInHierarchy)
                elementButton3.gameObject.SetActive(false);

        }

    }

    /// <summary>
    /// Maps the pointer's offset from the main camera into this GUI's space. Each axis is scaled by
    /// effectGUI over the main view size. Example: effectGUI 20 by 10 over a main view of 40 by 20
    /// gives 0.5 on both axes, so an offset of (8,4) becomes (4,2). The pointer's own z is kept.
    /// </summary>
    public virtual void dragIcon()
    {

        float posX = mousePosition.transform.position.x - Camera.main.transform.position.x;
        float posY = mousePosition.transform.position.y - Camera.main.transform.position.y;
        float posZ = mousePosition.transform.position.z;

        Vector3 rb1 = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, 0));
        Vector3 rb0 = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 0));

        Vector2 effectBounds = new Vector2(rb1.x - rb0.x, rb1.y - rb0.y);

        float percentX = effectGUI.x / effectBounds.x;
        float percentY = effectGUI.y / effectBounds.y;

        Vector3 newPosition = new Vector3(posX * percentX, posY * percentY, posZ);

        Vector3 mousePos = mousePosition.transform.position;
        Vector3 orbPos = new Vector3();


        if (dragging == 1)
        {
            elementButton_A1.position = newPosition;

            orbPos = WeaponOrbs.getOrbPosition(mousePos);

        }
        else if (dragging == 2)
        {

            elementButton_A2.position = newPosition;

            
		}
		else if (dragging == 3)
		{
			
			elementButton_A3.position = newPosition;

        }
        orbPos = WeaponOrbs.getOrbPosition(mousePos);

        // An orb counts only when the nearest orb position is within 20 world units of the
        // pointer. Otherwise the target is cleared and the dragger is set to -1.
        if (Vector3.Distance(mousePos, orbPos) < 20)
        {
            bool isInRange = false;

            // The slots are tried in order 1 to 4, and the first non-null orb whose reported
            // position equals orbPos wins. Vector3 == allows only a tiny tolerance, so orbPos must
            // be the very position the orb slot reports.
            if (orbControl.GetComponent<orbsControl>().orbCount.orb1 != null && orbPos == orbControl.GetComponent<orbsControl>().orbCount.getPosition(1)) 
            {

                isInRange = true;
                orbToActivate = orbControl.GetComponent<orbsControl>().getOrb(1);

            }
            else if (orbControl.GetComponent<orbsControl>().orbCount.orb2 != null && orbPos == orbControl.GetComponent<orbsControl>().orbCount.getPosition(2)) 
            {

                isInRange = true;
                orbToActivate = orbControl.GetComponent<orbsControl>().getOrb(2);
                
            }
            else if (orbControl.GetComponent<orbsControl>().orbCount.orb3 != null && orbPos == orbControl.GetComponent<orbsControl>().orbCount.getPosition(3)) 
            {

                isInRange = true;
                orbToActivate = orbControl.GetComponent<orbsControl>().getOrb(3);
                
            }
            else if (orbControl.GetComponent<orbsControl>().orbCount.orb4 != null && orbPos == orbControl.GetComponent<orbsControl>().orbCount.getPosition(4)) 
            {

                isInRange = true;
                orbToActivate = orbControl.GetComponent<orbsControl>().getOrb(4);
                
            }
            else
            {

                orbToActivate = null;
            }

            // 10 is sent when an orb is targeted and -1 when none is.
            if (isInRange)
            mousePosition.GetComponent<mouseControl>().setDragger(10);
            else
               mousePosition.GetComponent<mouseControl>().setDragger(-1);
        }
            else
            {
                orbToActivate = null;
                mousePosition.GetComponent<mouseControl>().setDragger(-1);
            }

        // Runs on every drag frame, whatever the orb result.
        mousePosition.GetComponent<mouseControl>().setDraggingObject();
    }

    public virtual void addEffect(){

    }

    /// <summary>
    /// For each slot with an active indicator, t = Time.time minus the slot's start time. While t
    /// is at most the orb duration, the indicator stays at 0.01 scale, the particles are off, the
    /// cooldown mesh is on and the button mesh is off. Until t reaches the orb duration plus
    /// getDuration(n), the indicator grows linearly. After that, the slot returns to its ready
    /// state, which also ends tracking because _C is then inactive.
    /// </summary>
    public virtual void cooldownControl()
    {

        float m_timeCounter = new float();
        float m_percent = new float();
        // Multiplier on the indicator's growth. At 1, the indicator reaches full scale exactly
        // when the cooldown ends.
        int m_scale = 1;

        if (elementButton_C1 != null && elementButton_C1.gameObject.activeInHierarchy)
        {

            m_timeCounter = Time.time - elementStart1;

            if (m_timeCounter < elementGUI.getDuration(1) + elementOrbDuration1)
            {
                if (m_timeCounter > elementOrbDuration1)
                {
                    // Example: orb duration 2, getDuration(1) = 5 and t = 4.5 give (4.5 - 2) / 5 =
                    // 0.5. A duration of 0 can never reach this line, because t would have to be
                    // both above and below the orb duration.
                    m_percent = (m_timeCounter - elementOrbDuration1) / (elementGUI.getDuration(1));

                    elementButton_C1.localScale = new Vector3(m_percent * m_scale, m_percent * m_scale, 1);
                    if (elementButton_D1.activeInHierarchy)
                        elementButton_D1.SetActive(false);

                    if (!elementButton_O1.gameObject.activeInHierarchy)
                        elementButton_O1.gameObject.SetActive(true);

                    if (elementButton_A1.gameObject.activeInHierarchy)
                        elementButton_A1.gameObject.SetActive(false);

                }
                else
                {
                    // During the orb phase the indicator is kept barely visible instead of at zero
                    // scale.
                    elementButton_C1.localScale = new Vector3(0.01f, 0.01f, 1);
                    if (elementButton_D1.activeInHierarchy)
                        elementButton_D1.SetActive(false);

                    if (!elementButton_O1.gameObject.activeInHierarchy)
                        elementButton_O1.gameObject.SetActive(true);

                    if (elementButton_A1.gameObject.activeInHierarchy)
                        elementButton_A1.gameObject.SetActive(false);

                }
            }
            else
            {
                // Ready state: the indicator is hidden, the particles and button mesh are shown
                // again, and the cooldown mesh is hidden. From then on checkMousePosition lets the
                // slot be dragged.
                if (elementButton_C1.gameObject.activeInHierarchy)
                    elementButton_C1.gameObject.SetActive(false);

                if (!elementButton_D1.activeInHierarchy)
                    elementButton_D1.SetActive(true);

                if (elementButton_O1.gameObject.activeInHierarchy)
                    elementButton_O1.gameObject.SetActive(false);

                if (!elementButton_A1.gameObject.activeInHierarchy)
                    elementButton_A1.gameObject.SetActive(true);
            }

        }

        if (elementButton_C2 != null && elementButton_C2.gameObject.activeInHierarchy)
        {

            // Slot 2 follows the same three phases as slot 1, using its own start time and orb
            // duration.
            m_timeCounter = Time.time - elementStart2;

            if (m_timeCounter < elementGUI.getDuration(2) + elementOrbDuration2)
            {

                if (m_timeCounter > elementOrbDuration2)
                {
                    m_percent = (m_timeCounter - elementOrbDuration2) / (elementGUI.getDuration(2));

                    elementButton_C2.localScale = new Vector3(m_percent * m_scale, m_percent * m_scale, 1);

                    if (elementButton_D2.activeInHierarchy)
                        elementButton_D2.SetActive(false);

                    if (!elementButton_O2.gameObject.activeInHierarchy)
                        elementButton_O2.gameObject.SetActive(true);

                    if (elementButton_A2.gameObject.activeInHierarchy)
                        elementButton_A2.gameObject.SetActive(false);

                }
                else
                {
                    elementButton_C2.localScale = new Vector3(0.01f, 0.01f, 1);

                    if (elementButton_D2.activeInHierarchy)
                        elementButton_D2.SetActive(false);

                    if (!elementButton_O2.gameObject.activeInHierarchy)
                        elementButton_O2.gameObject.SetActive(true);

                    if (elementButton_A2.gameObject.activeInHierarchy)
                        elementButton_A2.gameObject.SetActive(false);
                }
            }
            else
            {
                if (elementButton_C2.gameObject.activeInHierarchy)
                    elementButton_C2.gameObject.SetActive(false);

                if (!elementButton_D2.activeInHierarchy)
                    elementButton_D2.SetActive(true);

                if (elementButton_O2.gameObject.activeInHierarchy)
                    elementButton_O2.gameObject.SetActive(false);

                if (!elementButton_A2.gameObject.activeInHierarchy)
                    elementButton_A2.gameObject.SetActive(true);
            }
        }

        if (elementButton_C3 != null && elementButton_C3.gameObject.activeInHierarchy)
        {

            // Slot 3 follows the same three phases, using elementStart3, elementOrbDuration3 and
            // getDuration(3).
            m_timeCounter = Time.time - elementStart3;

            if (m_timeCounter < elementGUI.getDuration(3) + elementOrbDuration3)
            {

                if (m_timeCounter > elementOrbDuration3)
                {
                    m_percent = (m_timeCounter - elementOrbDuration3) / (elementGUI.getDuration(3));

                    elementButton_C3.localScale = new Vector3(m_percent * m_scale, m_percent * m_scale, 1);

                    if(elementButton_D3.activeInHierarchy)
                        elementButton_D3.SetActive(false);

                    if (!elementButton_O3.gameObject.activeInHierarchy)
                        elementButton_O3.gameObject.SetActive(true);

                    if (elementButton_A3.gameObject.activeInHierarchy)
                        elementButton_A3.gameObject.SetActive(false);

                }
                else
                {

                    elementButton_C3.localScale = new Vector3(0.01f, 0.01f, 1);
                    if (elementButton_D3.activeInHierarchy)
                        elementButton_D3.SetActive(false);

                    if (!elementButton_O3.gameObject.activeInHierarchy)
                        elementButton_O3.gameObject.SetActive(true);

                    if (elementButton_A3.gameObject.activeInHierarchy)
                        elementButton_A3.gameObject.SetActive(false);
                }
            }
            else
            {
                if (elementButton_C3.gameObject.activeInHierarchy)
                    elementButton_C3.gameObject.SetActive(false);

                if (!elementButton_D3.activeInHierarchy)
                    elementButton_D3.SetActive(true);

                if (elementButton_O3.gameObject.activeInHierarchy)
                    elementButton_O3.gameObject.SetActive(false);

                if (!elementButton_A3.gameObject.activeInHierarchy)
                    elementButton_A3.gameObject.SetActive(true);
            }
        }

    }

    /// <summary>
    /// Must run once, after resizeUI and SetElementalPositions, because it captures the placed tray
    /// and reads _isSmaller. The tray rectangle (area 0), startPosition and the slot positions are
    /// set only inside the first block. Slots 2 and 3 rely on elementButton1 being assigned so that
    /// those values exist.
    /// </summary>
    public virtual void SetStartValues()
    {

        Transform buttonObj = null;

        Vector3 rb1 = transform.camera.ViewportToWorldPoint(new Vector3(1, 1, 0));
        Vector3 rb0 = transform.camera.ViewportToWorldPoint(new Vector3(0, 0, 0));

        // Stored for dragIcon, which compares it with the main camera's view size on every drag
        // frame.
        effectGUI = new Vector2(rb1.x - rb0.x, rb1.y - rb0.y);

        if (elementGUI.elementTray != null && elementGUI.elementButton1 != null)
        {

            elementGUI.setArea(0, getShapeArea(elementGUI.elementTray));

            startPosition = elementGUI.elementTray.position;

            // The spacing is 2.1 when reduced and 3.5 otherwise. 2.1 / 3.5 = 0.6, the same factor
            // applied to the buttons.
            if(_isSmaller)
                elementGUI.setPosition(startPosition, 2.1f);
              else
                elementGUI.setPosition(startPosition , 3.5f);

            elementButton1 = (Transform)Instantiate(elementGUI.elementButton1, startPosition, elementGUI.elementButton1.rotation);

            elementButton_A1 = ((ElementalButtonControl)elementButton1.GetComponent(typeof(ElementalButtonControl))).GetButtonMesh();
            elementButton_C1 = ((ElementalButtonControl)elementButton1.GetComponent(typeof(ElementalButtonControl))).GetCooldownIndicator();
            elementButton_C1.gameObject.SetActive(false);
            elementButton_D1 = ((ElementalButtonControl)elementButton1.GetComponent(typeof(ElementalButtonControl))).GetEffectParticles();
            elementButton_O1 = ((ElementalButtonControl)elementButton1.GetComponent(typeof(ElementalButtonControl))).GetCooldownMesh();
            elementButton_O1.gameObject.SetActive(false);
            // Moves the button 0.3 units further along z than the tray.
            float m_ZValue = elementButton1.position.z + 0.3f;
            elementButton1.position = new Vector3(elementButton1.position.x, elementButton1.position.y, m_ZValue);
            elementButton1.parent = transform;
            // Applies the same 0.6 reduction as resizeUI, to this button's scale and to its
            // particle start size.
            if (_isSmaller)
            {
                elementButton1.localScale = elementButton1.localScale * 0.6f;
                elementButton_D1.particleSystem.startSize = elementButton_D1.particleSystem.startSize * 0.6f;
                
            }

            if (elementButton_A1 != null)
            {

                buttonObj = elementButton_A1;
                Vector4 shapeArea = getShapeArea(buttonObj);

                // width is right minus left and comes out positive. height is bottom minus top,
                // which is negative in this layout.
                float width = shapeArea.z - shapeArea.x;
                float height = shapeArea.w - shapeArea.y;

                Vector3 buttonPos = Camera.main.WorldToScreenPoint(elementGUI.getPosition(1));

                // Example: a mesh rectangle of (350, 325, 450, 275) gives width 100 and height
                // -50. With the slot at screen (200,100), the new rectangle is (150, 125, 250,
                // 75). The negative height puts the top in y and the bottom in w, as mouseInArea
                // expects.
                Vector4 newShapeArea = new Vector4(buttonPos.x - width / 2, buttonPos.y - height / 2, buttonPos.x + width / 2, buttonPos.y + height / 2);

                elementGUI.setArea(1, newShapeArea);
            }

            // Every root starts inactive. openElementTray activates it on the first open frame,
            // and isOpen starts true.
            elementButton1.gameObject.SetActive(false);
        }

        if (elementGUI.elementTray != null && elementGUI.elementButton2 != null)
        {

            // Slot 2 is set up the same way as slot 1, with the rectangle centred on
            // getPosition(2).
            elementButton2 = (Transform)Instantiate(elementGUI.elementButton2, startPosition, elementGUI.elementButton2.rotation);
            elementButton_A2 = ((ElementalButtonControl)elementButton2.GetComponent(typeof(ElementalButtonControl))).GetButtonMesh();
            elementButton_C2 = ((ElementalButtonControl)elementButton2.GetComponent(typeof(ElementalButtonControl))).GetCooldownIndicator();
            elementButton_C2.gameObject.SetActive(false);
            elementButton_D2 = ((ElementalButtonControl)elementButton2.GetComponent(typeof(ElementalButtonControl))).GetEffectParticles();
            elementButton_O2 = ((ElementalButtonControl)elementButton2.GetComponent(typeof(ElementalButtonControl))).GetCooldownMesh();
            elementButton_O2.gameObject.SetActive(false);

            float m_ZValue = elementButton2.position.z + 0.3f;
            elementButton2.position = new Vector3(elementButton2.position.x, elementButton2.position.y, m_ZValue);
            elementButton2.parent = transform;

            if (_isSmaller)
            {
                elementButton2.localScale = elementButton2.localScale * 0.6f;
                elementButton_D2.particleSystem.startSize = elementButton_D2.particleSystem.startSize * 0.6f;

            }

            if (elementButton_A2 != null)
            {

                buttonObj = elementButton_A2;
                Vector4 shapeArea = getShapeArea(buttonObj);

                float width = shapeArea.z - shapeArea.x;
                float height = shapeArea.w - shapeArea.y;

                Vector3 buttonPos = Camera.main.WorldToScreenPoint(elementGUI.getPosition(2));

                Vector4 newShapeArea = new Vector4(buttonPos.x - width / 2, buttonPos.y - height / 2, buttonPos.x + width / 2, buttonPos.y + height / 2);

                elementGUI.setArea(2, newShapeArea);

            }

            elementButton2.gameObject.SetActive(false);
        }

        if (elementGUI.elementTray != null && elementGUI.elementButton3 != null)
        {

            // Slot 3 is set up the same way, with its rectangle stored as area 3.
            elementButton3 = (Transform)Instantiate(elementGUI.elementButton3, startPosition, elementGUI.elementButton3.rotation);
            elementButton_A3 = ((ElementalButtonControl)elementButton3.GetComponent(typeof(ElementalButtonControl))).GetButtonMesh();
            elementButton_C3 = ((ElementalButtonControl)elementButton3.GetComponent(typeof(ElementalButtonControl))).GetCooldownIndicator();
            elementButton_C3.gameObject.SetActive(false);
            elementButton_D3 = ((ElementalButtonControl)elementButton3.GetComponent(typeof(ElementalButtonControl))).GetEffectParticles();
            elementButton_O3 = ((ElementalButtonControl)elementButton3.GetComponent(typeof(ElementalButtonControl))).GetCooldownMesh();
            elementButton_O3.gameObject.SetActive(false);
            float m_ZValue = elementButton3.position.z + 0.3f;
            elementButton3.position = new Vector3(elementButton3.position.x, elementButton3.position.y, m_ZValue);
            elementButton3.parent = transform;

            if (_isSmaller)
            {
                elementButton3.localScale = elementButton3.localScale * 0.6f;
                elementButton_D3.particleSystem.startSize = elementButton_D3.particleSystem.startSize * 0.6f;

            }

            if (elementButton_A3 != null)
            {

                buttonObj = elementButton_A3;
                Vector4 shapeArea = getShapeArea(buttonObj);

                float width = shapeArea.z - shapeArea.x;
                float height = shapeArea.w - shapeArea.y;

                Vector3 buttonPos = Camera.main.WorldToScreenPoint(elementGUI.getPosition(3));

                Vector4 newShapeArea = new Vector4(buttonPos.x - width / 2, buttonPos.y - height / 2, buttonPos.x + width / 2, buttonPos.y + height / 2);

                elementGUI.setArea(3, newShapeArea);

            }
            elementButton3.gameObject.SetActive(false);
        }

    }



    /// <summary>
    /// Called on mouse-up while dragging is still set. If an orb was targeted, it spawns the slot's
    /// element prefab at the orb with this object's rotation, then starts that slot's cooldown.
    /// Whether or not an orb was hit, the dragged mesh snaps back to its slot.
    /// </summary>
    public virtual void CreateDraggedEffect(){

        GameObject newObject = null;

        if (orbToActivate != null)
        {

            if (dragging == 1)
            {

                newObject = (GameObject)Instantiate(elementGUI.elementObject1, orbToActivate.transform.position, transform.rotation);

                elementStart1 = Time.time;
                // Activating the indicator is what makes cooldownControl start timing this slot.
                // It also blocks dragging the slot again.
                elementButton_C1.gameObject.SetActive(true);
                elementDelay1 = ((weaponOrb)orbToActivate.GetComponent(typeof(weaponOrb))).weaponAttack.effectTime;
                elementOrbDuration1 = ((weaponOrb)orbToActivate.GetComponent(typeof(weaponOrb))).weaponAttack.orbEffectTime;

                // Unity components test true when present. If the spawned object has several of
                // these controls, the last match sets button1Cooldown.
                if ((FireOrbControl)newObject.GetComponent(typeof(FireOrbControl)))
                    elementGUI.button1Cooldown = ((FireOrbControl)newObject.GetComponent(typeof(FireOrbControl))).GetCooldownFromOrb();

                if ((IceOrbControl)newObject.GetComponent(typeof(IceOrbControl)))
                    elementGUI.button1Cooldown = ((IceOrbControl)newObject.GetComponent(typeof(IceOrbControl))).GetCooldownFromOrb();

                if ((WindOrbControl)newObject.GetComponent(typeof(WindOrbControl)))
                    elementGUI.button1Cooldown = ((WindOrbControl)newObject.GetComponent(typeof(WindOrbControl))).GetCooldownFromOrb();

                if ((EarthOrbControl)newObject.GetComponent(typeof(EarthOrbControl)))
                    elementGUI.button1Cooldown = ((EarthOrbControl)newObject.GetComponent(typeof(EarthOrbControl))).GetCooldownFromOrb();

                if ((ShadowOrbControl)newObject.GetComponent(typeof(ShadowOrbControl)))
                    elementGUI.button1Cooldown = ((ShadowOrbControl)newObject.GetComponent(typeof(ShadowOrbControl))).GetCooldownFromOrb();

                if ((LightOrbControl)newObject.GetComponent(typeof(LightOrbControl)))
                    elementGUI.button1Cooldown = ((LightOrbControl)newObject.GetComponent(typeof(LightOrbControl))).GetCooldownFromOrb();

            }
            else if (dragging == 2)
            {

                newObject = (GameObject)Instantiate(elementGUI.elementObject2, orbToActivate.transform.position, transform.rotation);

                elementStart2 = Time.time;
                elementButton_C2.gameObject.SetActive(true);
                elementDelay2 = ((weaponOrb)orbToActivate.GetComponent(typeof(weaponOrb))).weaponAttack.effectTime;
                elementOrbDuration2 = ((weaponOrb)orbToActivate.GetComponent(typeof(weaponOrb))).weaponAttack.orbEffectTime;

                if ((FireOrbControl)newObject.GetComponent(typeof(FireOrbControl)))
                    elementGUI.button2Cooldown = ((FireOrbControl)newObject.GetComponent(typeof(FireOrbControl))).GetCooldownFromOrb();

                if ((IceOrbControl)newObject.GetComponent(typeof(IceOrbControl)))
                    elementGUI.button2Cooldown = ((IceOrbControl)newObject.GetComponent(typeof(IceOrbControl))).GetCooldownFromOrb();

                if ((WindOrbControl)newObject.GetComponent(typeof(WindOrbControl)))
                    elementGUI.button2Cooldown = ((WindOrbControl)newObject.GetComponent(typeof(WindOrbControl))).GetCooldownFromOrb();

                if ((EarthOrbControl)newObject.GetComponent(typeof(EarthOrbControl)))
                    elementGUI.button2Cooldown = ((EarthOrbControl)newObject.GetComponent(typeof(EarthOrbControl))).GetCooldownFromOrb();

                if ((ShadowOrbControl)newObject.GetComponent(typeof(ShadowOrbControl)))
                    elementGUI.button2Cooldown = ((ShadowOrbControl)newObject.GetComponent(typeof(ShadowOrbControl))).GetCooldownFromOrb();

                if ((LightOrbControl)newObject.GetComponent(typeof(LightOrbControl)))
                    elementGUI.button2Cooldown = ((LightOrbControl)newObject.GetComponent(typeof(LightOrbControl))).GetCooldownFromOrb();

            }
            else if (dragging == 3)
            {

                newObject = (GameObject)Instantiate(elementGUI.elementObject3, orbToActivate.transform.position, transform.rotation);

                elementStart3 = Time.time;
                elementButton_C3.gameObject.SetActive(true);
                elementDelay3 = ((weaponOrb)orbToActivate.GetComponent(typeof(weaponOrb))).weaponAttack.effectTime;
                elementOrbDuration3 = ((weaponOrb)orbToActivate.GetComponent(typeof(weaponOrb))).weaponAttack.orbEffectTime;

   
                if ((FireOrbControl)newObject.GetComponent(typeof(FireOrbControl)))
                    elementGUI.button3Cooldown = ((FireOrbControl)newObject.GetComponent(typeof(FireOrbControl))).GetCooldownFromOrb();

                if ((IceOrbControl)newObject.GetComponent(typeof(IceOrbControl)))
                    elementGUI.button3Cooldown = ((IceOrbControl)newObject.GetComponent(typeof(IceOrbControl))).GetCooldownFromOrb();

                if ((WindOrbControl)newObject.GetComponent(typeof(WindOrbControl)))
                    elementGUI.button3Cooldown = ((WindOrbControl)newObject.GetComponent(typeof(WindOrbControl))).GetCooldownFromOrb();

                if ((EarthOrbControl)newObject.GetComponent(typeof(EarthOrbControl)))
                    elementGUI.button3Cooldown = ((EarthOrbControl)newObject.GetComponent(typeof(EarthOrbControl))).GetCooldownFromOrb();

                if ((ShadowOrbControl)newObject.GetComponent(typeof(ShadowOrbControl)))
                    elementGUI.button3Cooldown = ((ShadowOrbControl)newObject.GetComponent(typeof(ShadowOrbControl))).GetCooldownFromOrb();

                if ((LightOrbControl)newObject.GetComponent(typeof(LightOrbControl)))
                    elementGUI.button3Cooldown = ((LightOrbControl)newObject.GetComponent(typeof(LightOrbControl))).GetCooldownFromOrb();

            }

            // Each control present on the spawned object applies its effect to the targeted orb.
            if ((FireOrbControl)newObject.GetComponent(typeof(FireOrbControl)))
                ((FireOrbControl)newObject.GetComponent(typeof(FireOrbControl))).AddEffectToOrb(orbToActivate);

            if ((IceOrbControl)newObject.GetComponent(typeof(IceOrbControl)))
                ((IceOrbControl)newObject.GetComponent(typeof(IceOrbControl))).AddEffectToOrb(orbToActivate);

            if ((WindOrbControl)newObject.GetComponent(typeof(WindOrbControl)))
                ((WindOrbControl)newObject.GetComponent(typeof(WindOrbControl))).AddEffectToOrb(orbToActivate);

            if ((EarthOrbControl)newObject.GetComponent(typeof(EarthOrbControl)))
                ((EarthOrbControl)newObject.GetComponent(typeof(EarthOrbControl))).AddEffectToOrb(orbToActivate);

            if ((ShadowOrbControl)newObject.GetComponent(typeof(ShadowOrbControl)))
                ((ShadowOrbControl)newObject.GetComponent(typeof(ShadowOrbControl))).AddEffectToOrb(orbToActivate);

            if ((LightOrbControl)newObject.GetComponent(typeof(LightOrbControl)))
                ((LightOrbControl)newObject.GetComponent(typeof(LightOrbControl))).AddEffectToOrb(orbToActivate);

            if (dragging == 1 && elementDelay1 == 0)
            {

                elementDelay1 = ((weaponOrb)orbToActivate.GetComponent(typeof(weaponOrb))).weaponAttack.effectTime;
                elementOrbDuration1 = ((weaponOrb)orbToActivate.GetComponent(typeof(weaponOrb))).weaponAttack.orbEffectTime;

            }

            if (dragging == 2 && elementDelay2 == 0)
            {

                elementDelay2 = ((weaponOrb)orbToActivate.GetComponent(typeof(weaponOrb))).weaponAttack.effectTime;
                elementOrbDuration2 = ((weaponOrb)orbToActivate.GetComponent(typeof(weaponOrb))).weaponAttack.orbEffectTime;

            }

            if (dragging == 3 && elementDelay3 == 0)
            {

                elementDelay3 = ((weaponOrb)orbToActivate.GetComponent(typeof(weaponOrb))).weaponAttack.effectTime;
                elementOrbDuration3 = ((weaponOrb)orbToActivate.GetComponent(typeof(weaponOrb))).weaponAttack.orbEffectTime;

            }
        }

        // Returns the mesh from the pointer to its slot position, so a drop away from any orb
        // simply puts it back.
        if (dragging == 1)
        {

            elementButton_A1.position = elementGUI.getPosition(1);


        }
        else if (dragging == 2)
        {

            elementButton_A2.position = elementGUI.getPosition(2);
            
            
        }else if (dragging == 3)
        {

            elementButton_A3.position = elementGUI.getPosition(3);
            
        }

    }




    public virtual void Start()
    {

        // resizeUI runs before SetElementalPositions so that the tray bounds used for placement
        // are already reduced.
        resizeUI();
        SetElementalPositions();
        mousePosition = GameObject.FindWithTag("GameController");
        orbControl = GameObject.Find("_GameControl");

        // Runs last, because it needs the reduced and placed tray and the _isSmaller flag.
        SetStartValues();


    }



    public virtual void Update()
    {

        // Nothing runs outside the in-game state or while timeScale is 0, so cooldown visuals
        // freeze too.
        if (GUIControl.currentState != GUIControl.GameState.InGame || Time.timeScale == 0)
            return;


        if (Input.GetMouseButtonDown(0))
        {

            // Hit-testing runs before the open/close step, so it sees _isActive as it was at the
            // end of the previous frame.
            checkMousePosition();

        }

        if (isOpen)
        {

            openElementTray();

            if (!_isActive)
                _isActive = true;

        }
        else
        {

            closeElementTray();

            if (_isActive)
                _isActive = false;

        }

        if (Input.GetMouseButtonUp(0))
        {

            // CreateDraggedEffect reads dragging, so it must run before the reset below.
            if (dragging != 0)
                CreateDraggedEffect();


            dragging = 0;

        }


        // Also runs on the press frame itself, so orbToActivate is fresh before any release.
        if (dragging != 0)
            dragIcon();

        // Runs last, so a cooldown started by a release this frame is drawn in the same frame.
        cooldownControl();

    }
}
