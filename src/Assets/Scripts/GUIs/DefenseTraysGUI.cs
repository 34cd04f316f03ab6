/*
 * Builds a tray of up to three defense buttons on this object's camera. It slides the buttons out
 * of and back into the tray, and turns a press-and-hold on a button into buying and dragging a new
 * defense. Start scales and places the tray, then setDefenses instantiates each button from
 * defenseGUI's prefabs and stores screen rectangles in defenseGUI, which Update hit-tests with
 * mouseInArea. Update runs only in GUI state 1 with time running: it steps the tray open or closed
 * each frame, records the pressed slot, starts a purchase after 0.3 s of holding, and on release
 * either cancels inside the slot or calls CreateSelected. Affordability is shown by enabling each
 * button's Button_asset renderer and also decides which slots can be pressed.
 */
using UnityEngine;

[System.Serializable]
public class DefenseTraysGUI : MonoBehaviour {
 //mkes a gui box that conttains thhe deffense on the left
    public DefenseGUI defenseGUI;

    /// <summary>
    /// Mirrors defenseGUI's open state after each tray click; Update opens or closes the buttons
    /// every frame from it.
    /// </summary>
    private bool getDefenseOpen = true;
    /// <summary>
    /// Object tagged GameController; its mouseControl and transform give the pointer position used
    /// for creating and dragging. It is looked up in Start and SetDefenseStart, so one of those
    /// must run before Update.
    /// </summary>
    private GameObject mousePosition;

    public MoneyControl moneyControl;

    /// <summary>
    /// Slot number (1 to 3) whose icon follows the pointer in dragIcon; 0 means none. Cleared on
    /// every release and when spending money fails.
    /// </summary>
    private int dragging = 0;
    /// <summary>
    /// World size of this object's camera view, stored at setup; dragIcon divides it by the main
    /// camera's current view size to scale pointer offsets.
    /// </summary>
    private Vector2 effectGUI;
    public GUIControl guiControl;
    /// <summary>
    /// Copy of getDefenseOpen taken at the start of each Update, used to decide whether slot
    /// presses are tested.
    /// </summary>
    private bool _isOpen = true;
    /// <summary>
    /// Set by resizeUI; makes setDefenses pass the 2.1 spacing instead of 3.5 and shrink each new
    /// button by 0.6.
    /// </summary>
    private bool _isSmaller = false;
    /// <summary>
    /// Slot pressed last (1 to 3), 0 for none. A short tap leaves it set, so the slot stays
    /// selected for the next hold.
    /// </summary>
    private int _pressedButton = 0;
    /// <summary>
    /// Timer to make the difference between drag a tile and just press it
    /// </summary>
    private float _dragTimer = 0;
    /// <summary>
    /// Lets one hold call applyDefenseObjectFunction only once; reset on every release.
    /// </summary>
    private bool _canCreate = true;

    /// <summary>
    /// Marker shown over the pressed slot; hidden at start, placed by Update and also handed to
    /// seal spell icons as their bubble.
    /// </summary>
    public GameObject DropIconImage;
    /// <summary>
    /// Defense instantiated by the last successful createDefenseObject, built by CreateSelected on
    /// release.
    /// </summary>
    private GameObject _lastCreated;

    /// <summary>
    /// Instantiated button copies; the _A child is the visible icon that is dragged and shows
    /// affordability, the _D child marks where the drop icon goes when the slot is pressed.
    /// </summary>
    private Transform defenseButton1;
    private Transform defenseButton1_A;
    private Transform defenseButton1_D;
    private Transform defenseButton2;
    private Transform defenseButton2_A;
    private Transform defenseButton2_D;
    private Transform defenseButton3;
    private Transform defenseButton3_A;
    private Transform defenseButton3_D;


    /// <summary>
    /// Puts the tray in the bottom-right corner of this camera's view, 0.5 world units in from each
    /// edge, measured from world x and y 0, so it fits the corner only when the view is centred
    /// there; z is kept. It reads renderer bounds, so it sees the reduced size when called after
    /// resizeUI as Start does. Example: a 16 by 10 view and a 4 by 2 tray give x = 8 - 2 - 0.5 =
    /// 5.5 and y = -(5 - 1) + 0.5 = -3.5.
    /// </summary>
    public virtual void SetDefensePositions()
    {
        Vector3 pos1 = GetComponent<Camera>().ViewportToWorldPoint(new Vector3(0, 0, 0)); // bottom left
        Vector3 pos2 = GetComponent<Camera>().ViewportToWorldPoint(new Vector3(1, 1, 0));//top right

        float widthInWorldSpace = pos2.x - pos1.x;
        float heightInWorldSpace = pos2.y - pos1.y;

        Vector3 scaledefenseUI = defenseGUI.DefenseTray.GetComponent<Renderer>().bounds.size;

        float totalPositionX = 0 + (widthInWorldSpace / 2 - scaledefenseUI.x / 2);
        totalPositionX -= .5f;
        var positionX = totalPositionX;
        Vector3 v31 = defenseGUI.DefenseTray.transform.position;
        v31.x = positionX;
        defenseGUI.DefenseTray.transform.position = v31;


        float totalPositionY =
            0 - (heightInWorldSpace / 2 - scaledefenseUI.y / 2); // makes the y postition the correct height.
        totalPositionY += .5f;

        var positionY = totalPositionY;
        Vector3 v3 = defenseGUI.DefenseTray.transform.position;
        v3.y = positionY;
        defenseGUI.DefenseTray.transform.position = v3;



    }

    /// <summary>
    /// Order matters: resizeUI must come first because SetDefensePositions and setDefenses read the
    /// shrunk sizes and _isSmaller, and setDefenses needs the tray placed because buttons spawn at
    /// its position and slot bounds are measured from it.
    /// </summary>
    public virtual void Start()
    {

        if (DropIconImage.activeInHierarchy) DropIconImage.SetActive(false);
        resizeUI();
        SetDefensePositions();
        setDefenses();
        mousePosition = GameObject.FindWithTag("GameController");
        Vector3 pos1 = transform.camera.ViewportToWorldPoint(new Vector3(1, 1, 0)); // top right
        Vector3 pos2 = transform.camera.ViewportToWorldPoint(new Vector3(0, 0, 0));// bot left
        effectGUI = new Vector2(pos1.x - pos2.x, pos1.y - pos2.y);

        if (DropIconImage.activeInHierarchy) DropIconImage.SetActive(false);

    }

    /// <summary>
    /// Resizes the UI. making it more useable
    /// </summary>
    public virtual void resizeUI()
    {
        // Each call multiplies the scales by 0.6 again, so two calls leave 0.36 of the original
        // size.
        DropIconImage.transform.localScale = DropIconImage.transform.localScale * 0.6f;
        defenseGUI.DefenseTray.transform.localScale = defenseGUI.DefenseTray.transform.localScale * 0.6f;

        _isSmaller = true;
    }

    /// <summary>
    /// Repeats Start's setup without resizing. Each call runs setDefenses again, which instantiates
    /// fresh button copies and overwrites the button fields with them.
    /// </summary>
    public virtual void SetDefenseStart()
    {
        SetDefensePositions();
        setDefenses();
        mousePosition = GameObject.FindWithTag("GameController");
        Vector3 pos1 = transform.camera.ViewportToWorldPoint(new Vector3(1, 1, 0)); // top right
        Vector3 pos2 = transform.camera.ViewportToWorldPoint(new Vector3(0, 0, 0));// bot left
        effectGUI = new Vector2(pos1.x - pos2.x, pos1.y - pos2.y);
        if (DropIconImage.activeInHierarchy) DropIconImage.SetActive(false);
    }

    /// <summary>
    /// Returns the instantiated button for slots 1 to 3; null for any other index or for a slot
    /// whose prefab was not set.
    /// </summary>
    public virtual GameObject GetTheButton(int theIndex)
    {
        GameObject thePushedButton = null;
        if (theIndex == 1)
        {
            if (defenseButton1 != null) thePushedButton = defenseButton1.gameObject;
        }
        else if (theIndex == 2)
        {
            if (defenseButton2 != null) thePushedButton = defenseButton2.gameObject;
        }
        else if (theIndex == 3)
        {
            if (defenseButton3 != null) thePushedButton = defenseButton3.gameObject;
        }

        return thePushedButton;
    }


    /// <summary>
    /// Slot whose presses Update ignores; 0 denies none since slots are numbered 1 to 3.
    /// </summary>
    private int _deniedDefense = 0;
    public virtual void SetDeny(int theValue)
    {
        _deniedDefense = theValue;
    }

    /// <summary>
    /// Only deactivates the tray; nothing in this class re-enables it.
    /// </summary>
    public virtual void SetTrayInvisible()
    {
        if (defenseGUI.DefenseTray.gameObject.activeInHierarchy)
        {
            defenseGUI.DefenseTray.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the object's screen rectangle as (left, top, right, bottom) in pixels, the layout
    /// mouseInArea expects. Pixels per world unit come from where world (0,0) and (1,1) land on the
    /// main camera's screen. Example: 50 pixels per unit, bounds 2 by 1.2 and centre (400, 300)
    /// give (350, 330, 450, 270).
    /// </summary>
    public virtual Vector4 getShapeArea(Transform objectShape)
    {
        Vector3 theObjectPosition = Camera.main.WorldToScreenPoint(objectShape.position);

        Vector3 pos1 = Camera.main.WorldToScreenPoint(new Vector3(0, 0, 0));
        Vector3 pos2 = Camera.main.WorldToScreenPoint(new Vector3(1, 1, 0));
        Vector3 scaledObject = objectShape.GetComponent<Renderer>().bounds.size;

        float SHWidth = pos2.x - pos1.x;
        float SHHeight = pos2.y - pos1.y;

        float objectHalfWidth = scaledObject.x * SHWidth / 2;
        float objectHalfHeight = scaledObject.y * SHHeight / 2;

        Vector4 theScreenArea = new Vector4(theObjectPosition.x - objectHalfWidth,
            theObjectPosition.y + objectHalfHeight, theObjectPosition.x + objectHalfWidth,
            theObjectPosition.y - objectHalfHeight);

        return theScreenArea;

    }



    /// <summary>
    /// Inclusive test of the pointer against x..z horizontally and w..y vertically, so the
    /// rectangle's .y must be its top and .w its bottom, as getShapeArea and setDefenses build
    /// them.
    /// </summary>
    public virtual bool mouseInArea(Vector4 theArea)
    {


        bool theMouseIsInWidth = false;
        bool theMouseIsInHeight = false;


        if (Input.mousePosition.x >= theArea.x)
            if (Input.mousePosition.x <= theArea.z)
                theMouseIsInWidth = true;

        if (Input.mousePosition.y <= theArea.y)
            if (Input.mousePosition.y >= theArea.w)
                theMouseIsInHeight = true;





        if (theMouseIsInWidth && theMouseIsInHeight != false)
        {

            return true;
        }

        return false;


    }


    /// <summary>
    /// Defenses the button functions.
    /// Does the actual open and close after something was pressed
    /// </summary>
    public virtual void defenseButtonFunctions()
    {
        // The flip in defenseGUI is copied into getDefenseOpen; the sliding itself happens over
        // later Update calls.
        defenseGUI.switchState();

        if (defenseGUI.getState()) getDefenseOpen = true;
        else getDefenseOpen = false;
    }


    /// <summary>
    /// Steps one button 20 units per second toward the destination x and snaps to it on overshoot,
    /// so the button ends exactly on the destination, which closeDefenseTray's equality test needs.
    /// Example: at x 1.0, destination 1.2, a 0.02 s frame steps 0.4 to 1.4, which is snapped back
    /// to 1.2. Translate moves along the button's own x axis while the tests read world x. Other
    /// positions or missing buttons do nothing.
    /// </summary>
    public virtual void moveButtonToPosition(int position, float destination)
    {
        float speed = 20;


        if (position == 1 && defenseButton1 != null)
        {
            if (destination > defenseButton1.position.x)
            {
                defenseButton1.Translate(Time.deltaTime * speed, 0, 0);
                if (destination < defenseButton1.position.x)
                {
                    var positionX = destination;
                    Vector3 v3 = defenseButton1.position;
                    v3.x = positionX;
                    defenseButton1.position = v3;
                }
            }
            else if (destination < defenseButton1.position.x)
            {
                defenseButton1.Translate(Time.deltaTime * -speed, 0, 0);
                if (destination > defenseButton1.position.x)
                {
                    var positionX = destination;
                    Vector3 v3 = defenseButton1.position;
                    v3.x = positionX;
                    defenseButton1.position = v3;
                }
            }
        }
        else if (position == 2 && defenseButton2 != null)
        {
            if (destination > defenseButton2.position.x)
            {
                defenseButton2.Translate(Time.deltaTime * speed, 0, 0);
                if (destination < defenseButton2.position.x)
                {
                    var positionX = destination;
                    Vector3 v3 = defenseButton2.position;
                    v3.x = positionX;
                    defenseButton2.position = v3;
                }
            }

            else if (destination < defenseButton2.position.x)
            {
                defenseButton2.Translate(Time.deltaTime * -speed, 0, 0);
                if (destination > defenseButton2.position.x)
                {
                    var positionX = destination;
                    Vector3 v3 = defenseButton2.position;
                    v3.x = positionX;
                    defenseButton2.position = v3;
                }
            }
        }
        else if (position == 3 && defenseButton3 != null)
        {
            if (destination > defenseButton3.position.x)
            {
                defenseButton3.Translate(Time.deltaTime * speed, 0, 0);
                if (destination < defenseButton3.position.x)
                {
                    var positionX = destination;
                    Vector3 v3 = defenseButton3.position;
                    v3.x = positionX;
                    defenseButton3.position = v3;
                }
            }
            else if (destination < defenseButton3.position.x)
            {
                defenseButton3.Translate(Time.deltaTime * -speed, 0, 0);
                if (destination > defenseButton3.position.x)
                {
                    var positionX = destination;
                    Vector3 v3 = defenseButton3.position;
                    v3.x = positionX;
                    defenseButton3.position = v3;
                }
            }
        }

    }

    /// <summary>
    /// Called every frame while open: reactivates each existing button and moves it one step toward
    /// its slot position getPosition(1..3).
    /// </summary>
    public virtual void openDefenseTray()
    {

        if (defenseButton1 != null)
        {
            if (!defenseButton1.gameObject.activeInHierarchy) defenseButton1.gameObject.SetActive(true);
            moveButtonToPosition(1, defenseGUI.getPosition(1).x);

        }

        if (defenseButton2 != null)
        {
            if (!defenseButton2.gameObject.activeInHierarchy) defenseButton2.gameObject.SetActive(true);
            moveButtonToPosition(2, defenseGUI.getPosition(2).x);
        }

        if (defenseButton3 != null)
        {
            if (!defenseButton3.gameObject.activeInHierarchy) defenseButton3.gameObject.SetActive(true);
            moveButtonToPosition(3, defenseGUI.getPosition(3).x);
        }
    }



    /// <summary>
    /// Slides each button toward slot 0's x and deactivates it only once it sits exactly there,
    /// which the snap in moveButtonToPosition makes reachable.
    /// </summary>
    public virtual void closeDefenseTray()
    {

        if (defenseButton1 != null)
        {
            moveButtonToPosition(1, defenseGUI.getPosition(0).x);
            if (defenseButton1.position.x == defenseGUI.getPosition(0).x)
            {
                if (defenseButton1.gameObject.activeInHierarchy) defenseButton1.gameObject.SetActive(false);
            }
        }

        if (defenseButton2 != null)
        {
            moveButtonToPosition(2, defenseGUI.getPosition(0).x);
            if (defenseButton2.position.x == defenseGUI.getPosition(0).x)
            {
                if (defenseButton2.gameObject.activeInHierarchy) defenseButton2.gameObject.SetActive(false);
            }
        }

        if (defenseButton3 != null)
        {
            moveButtonToPosition(3, defenseGUI.getPosition(0).x);

            if (defenseButton3.position.x == defenseGUI.getPosition(0).x)
            {
                if (defenseButton3.gameObject.activeInHierarchy) defenseButton3.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Gives the first matching icon type a reference to this GUI camera; the checks are exclusive,
    /// so an object with several of these components gets it only on the first in this order.
    /// </summary>
    public virtual void SetCameraIfNeeded(GameObject theObject)
    {
        if (theObject.GetComponent<TigerSummonIcon>())
        {
            theObject.GetComponent<TigerSummonIcon>().GUICamera = this.camera;

        }
        else if (theObject.GetComponent<DragonSummonIcon>())
        {
            theObject.GetComponent<DragonSummonIcon>().GUICamera = this.camera;

        }
        else if (theObject.GetComponent<LightningSpellIcon>())
        {
            theObject.GetComponent<LightningSpellIcon>().GUICamera = this.camera;

        }
        else if (theObject.GetComponent<SealSpellIcon>())
        {
            theObject.GetComponent<SealSpellIcon>().GUICamera = this.camera;

        }


    }


    /// <summary>
    /// Only seal spell icons get a default position, the slot position passed in.
    /// </summary>
    public virtual void SetPositionIfNeeded(GameObject theObject, Vector3 thePosition)
    {
        if (theObject.GetComponent<SealSpellIcon>())
        {
            theObject.GetComponent<SealSpellIcon>().SetDefaultPosition(thePosition);

        }
    }

    /// <summary>
    /// theDependency is the defense object behind the button. Seal spell icons get DropIconImage as
    /// their bubble. A price display shows the button's own level cost when there is no dependency,
    /// otherwise the dependency's level cost, else its tray button Cost, else 0.
    /// </summary>
    public virtual void SetBubbleIfNeeded(GameObject theObject, GameObject theDependency)
    {
        if (theObject.GetComponent<SealSpellIcon>())
        {
            theObject.GetComponent<SealSpellIcon>().SetTheBubble(DropIconImage);
        }

        if (theObject.GetComponent<DefensePriceShowingControl>())
        {
            int levelCost = 0;
            if (theDependency == null)
            {
                if (theObject.GetComponent<DefensesCostControl>())
                    levelCost = theObject.GetComponent<DefensesCostControl>().GetLevelCost();
            }
            else if (theDependency.GetComponent<DefensesCostControl>())
                levelCost = theDependency.GetComponent<DefensesCostControl>().GetLevelCost();
            else if (theDependency.GetComponent<DraggableTrayButton>()) levelCost = theDependency.GetComponent<DraggableTrayButton>().Cost;

            theObject.GetComponent<DefensePriceShowingControl>().SetTheCost(levelCost);
        }
    }
    /// <summary>
    /// Runs only when the tray's name contains "Def_Tray". Slot 0's bounds are the tray's own
    /// screen rectangle, which Update treats as the open/close toggle. setPositions receives the
    /// tray position and a spacing of 2.1 when shrunk, else 3.5; getPosition is read afterwards for
    /// slot positions.
    /// </summary>
    public virtual void setDefenses()
    {
        Transform theTray = defenseGUI.DefenseTray;
        if (theTray.name.Contains("Def_Tray"))
        {
            defenseGUI.setDefenseBounds(0, getShapeArea(theTray));
            if (_isSmaller) defenseGUI.setPositions(theTray.position, 2.1f);
            else defenseGUI.setPositions(theTray.position, 3.5f);




            if (defenseGUI.defenseButton1 != null)
            {

                // Buttons start at the tray's position and inactive; openDefenseTray reactivates
                // them and slides them out. z is pushed by 0.3 and the layer set to 1.
                defenseButton1 = (Transform)Instantiate(defenseGUI.defenseButton1, theTray.position, defenseGUI.defenseButton1.rotation);
                defenseButton1.parent = transform;
                Vector3 v31 = defenseButton1.position;
                var positionZ1 = defenseButton1.position.z + 0.3f;
                v31.z = positionZ1;
                defenseButton1.position = v31;
                defenseButton1.gameObject.layer = 1;

                if (_isSmaller) defenseButton1.localScale = defenseButton1.localScale * 0.6f;

                // Children are matched by name fragment; without a Button_asset child,
                // setDefenseBounds(1) is not called and showAffordable skips this slot.
                foreach (Transform child in defenseButton1)
                {
                    if (child.name.Contains("Button_asset"))
                        defenseButton1_A = child;
                    else if (child.name.Contains("Button_down"))
                        defenseButton1_D = child;
                }

                if (defenseButton1_A != null)
                {


                    // The size comes from the Button_asset measured where it spawned, but the
                    // rectangle is centred on the slot position, where the button ends up once
                    // open. defBHeight is bottom minus top and so negative, which puts the top in
                    // .y and the bottom in .w. Example: top 330 and bottom 270 give -60; with
                    // centre y 300 this yields .y = 330 and .w = 270.
                    Vector4 theButtonPosition = getShapeArea(defenseButton1_A);
                    float defBWidth = theButtonPosition.z - theButtonPosition.x;
                    float defBHeight = theButtonPosition.w - theButtonPosition.y;
                    Vector3 objScreenPostion = Camera.main.WorldToScreenPoint(defenseGUI.getPosition(1));


                    Vector4 defenseArea = new Vector4(
                        objScreenPostion.x - (defBWidth / 2), objScreenPostion.y - (defBHeight / 2),
                        objScreenPostion.x + (defBWidth / 2), objScreenPostion.y + (defBHeight / 2));
                    defenseGUI.setDefenseBounds(1, defenseArea);

                }
                SetCameraIfNeeded(defenseButton1.gameObject);
                SetPositionIfNeeded(defenseButton1.gameObject, defenseGUI.getPosition(1));
                SetBubbleIfNeeded(defenseButton1.gameObject, defenseGUI.defenseObject1);


                // Hidden until the first open; the same steps repeat below for slots 2 and 3.
                defenseButton1.gameObject.SetActive(false);


            }

            if (defenseGUI.defenseButton2 != null)
            {

                defenseButton2 = (Transform)Instantiate(defenseGUI.defenseButton2, theTray.position, defenseGUI.defenseButton2.rotation);
                defenseButton2.parent = transform;

                Vector3 v31 = defenseButton2.position;
                var positionZ = defenseButton2.position.z + 0.3f;
                v31.z = positionZ;
                defenseButton2.position = v31;
                defenseButton2.gameObject.layer = 1;

                if (_isSmaller) defenseButton2.localScale = defenseButton2.localScale * 0.6f;

                foreach (Transform child in defenseButton2)
                {
                    if (child.name.Contains("Button_asset"))
                        defenseButton2_A = child;
                    else if (child.name.Contains("Button_down"))
                        defenseButton2_D = child;
                }
                if (defenseButton2_A != null)
                {

                    Vector4 theButtonPosition = getShapeArea(defenseButton2_A);
                    float defBWidth = theButtonPosition.z - theButtonPosition.x;
                    float defBHeight = theButtonPosition.w - theButtonPosition.y;
                    Vector3 objScreenPostion = Camera.main.WorldToScreenPoint(defenseGUI.getPosition(2));


                    Vector4 defenseArea = new Vector4(
                        objScreenPostion.x - (defBWidth / 2), objScreenPostion.y - (defBHeight / 2),
                        objScreenPostion.x + (defBWidth / 2), objScreenPostion.y + (defBHeight / 2));
                    defenseGUI.setDefenseBounds(2, defenseArea);

                }

                SetCameraIfNeeded(defenseButton2.gameObject);
                SetPositionIfNeeded(defenseButton2.gameObject, defenseGUI.getPosition(2));
                SetBubbleIfNeeded(defenseButton2.gameObject, defenseGUI.defenseObject2);

                defenseButton2.gameObject.SetActive(false);

            }

            if (defenseGUI.defenseButton3 != null)
            {

                defenseButton3 = (Transform)Instantiate(defenseGUI.defenseButton3, theTray.position, defenseGUI.defenseButton3.rotation);
                defenseButton3.parent = transform;

                Vector3 v31 = defenseButton3.position;
                var positionZ = defenseButton3.position.z + 0.3f;
                v31.z = positionZ;
                defenseButton3.position = v31;
                defenseButton3.gameObject.layer = 1;

                if (_isSmaller) defenseButton3.localScale = defenseButton3.localScale * 0.6f;

                foreach (Transform child in defenseButton3)
                {
                    if (child.name.Contains("Button_asset"))
                        defenseButton3_A = child;
                    else if (child.name.Contains("Button_down"))
                        defenseButton3_D = child;
                }
                if (defenseButton3_A != null)
                {

                    Vector4 theButtonPosition = getShapeArea(defenseButton3_A);
                    float defBWidth = theButtonPosition.z - theButtonPosition.x;
                    float defBHeight = theButtonPosition.w - theButtonPosition.y;
                    Vector3 objScreenPostion = Camera.main.WorldToScreenPoint(defenseGUI.getPosition(3));


                    Vector4 defenseArea = new Vector4(
                        objScreenPostion.x - (defBWidth / 2), objScreenPostion.y - (defBHeight / 2),
                        objScreenPostion.x + (defBWidth / 2), objScreenPostion.y + (defBHeight / 2));
                    defenseGUI.setDefenseBounds(3, defenseArea);

                }

                SetCameraIfNeeded(defenseButton3.gameObject);
                SetPositionIfNeeded(defenseButton3.gameObject, defenseGUI.getPosition(3));
                SetBubbleIfNeeded(defenseButton3.gameObject, defenseGUI.defenseObject3);

                defenseButton3.gameObject.SetActive(false);

            }
        }

    }

    /// <summary>
    /// Marks the controller as dragging before the purchase; createDefenseObject may still fail for
    /// lack of money.
    /// </summary>
    public virtual void applyDefenseObjectFunction(GameObject theObject)
    {
        mousePosition.GetComponent<mouseControl>().setDraggingObject();
        createDefenseObject(theObject);
    }

    /// <summary>
    /// Enables each Button_asset renderer when money covers the cost: the level cost if the defense
    /// has DefensesCostControl, else its tray button Cost. Slots on cooldown are left as they are.
    /// A disabled renderer also blocks presses in Update.
    /// </summary>
    public virtual void showAffordable()
    {

        if (defenseButton1_A != null && defenseGUI.defenseObject1.GetComponent<DraggableTrayButton>().Cooldown == 0)
        {
            if (defenseGUI.defenseObject1.GetComponent<DefensesCostControl>() &&
                MoneyControl.getMoney() >= defenseGUI.defenseObject1.GetComponent<DefensesCostControl>().GetLevelCost())
                defenseButton1_A.GetComponent<Renderer>().enabled = true;
            else if (!defenseGUI.defenseObject1.GetComponent<DefensesCostControl>() &&
                MoneyControl.getMoney() >= defenseGUI.defenseObject1.GetComponent<DraggableTrayButton>().Cost)
                defenseButton1_A.GetComponent<Renderer>().enabled = true;
            else defenseButton1_A.GetComponent<Renderer>().enabled = false;
        }

        if (defenseButton2_A != null && defenseGUI.defenseObject2.GetComponent<DraggableTrayButton>().Cooldown == 0)
        {
            if (defenseGUI.defenseObject2.GetComponent<DefensesCostControl>() &&
                MoneyControl.getMoney() >= defenseGUI.defenseObject2.GetComponent<DefensesCostControl>().GetLevelCost())
                defenseButton2_A.GetComponent<Renderer>().enabled = true;
            else if (!defenseGUI.defenseObject2.GetComponent<DefensesCostControl>() &&
                MoneyControl.getMoney() >= defenseGUI.defenseObject2.GetComponent<DraggableTrayButton>().Cost)
                defenseButton2_A.GetComponent<Renderer>().enabled = true;
            else defenseButton2_A.GetComponent<Renderer>().enabled = false;
        }

        if (defenseButton3_A != null && defenseGUI.defenseObject3.GetComponent<DraggableTrayButton>().Cooldown == 0)
        {
            if (defenseGUI.defenseObject3.GetComponent<DefensesCostControl>() &&
                MoneyControl.getMoney() >= defenseGUI.defenseObject3.GetComponent<DefensesCostControl>().GetLevelCost())
                defenseButton3_A.GetComponent<Renderer>().enabled = true;
            else if (!defenseGUI.defenseObject3.GetComponent<DefensesCostControl>() &&
                MoneyControl.getMoney() >= defenseGUI.defenseObject3.GetComponent<DraggableTrayButton>().Cost)
                defenseButton3_A.GetComponent<Renderer>().enabled = true;
            else defenseButton3_A.GetComponent<Renderer>().enabled = false;
        }



    }

    /// <summary>
    /// Cost is chosen as in showAffordable. spendMoney decides the outcome: on success a copy of
    /// the defense is instantiated at the controller's position, linked to the pointer, put in
    /// dragging state and kept in _lastCreated; on failure dragging is cleared so dragIcon stops
    /// moving the icon.
    /// </summary>
    public virtual void createDefenseObject(GameObject usedObject)
    {


        int levelCost;


        if (usedObject.GetComponent<DefensesCostControl>())
            levelCost = usedObject.GetComponent<DefensesCostControl>().GetLevelCost();
        else
            levelCost = usedObject.GetComponent<DraggableTrayButton>().Cost;

        if(MoneyControl.spendMoney(levelCost)){

        Vector3 thePosition = mousePosition.GetComponent<mouseControl>().getLocation();
        GameObject Make = (GameObject)Instantiate(usedObject, mousePosition.transform.position,
            usedObject.transform.rotation);
        Make.GetComponent<DraggableTrayButton>().SetMousePointer(mousePosition);
        Make.GetComponent<DraggableTrayButton>().SetDraggingState(true);

        _lastCreated = Make;

        }else dragging = 0;
    }


    /// <summary>
    /// Places the dragged slot's icon at the pointer's offset from the main camera, scaled by the
    /// ratio of this camera's stored view size to the main camera's current one. Example: views 10
    /// and 20 units wide and a pointer 6 units right of the main camera put the icon at x 3. Slots
    /// on cooldown do not move.
    /// </summary>
    public virtual void dragIcon()
    {
        float thePositionX = mousePosition.transform.position.x - Camera.main.transform.position.x;
        float thePositionY = mousePosition.transform.position.y - Camera.main.transform.position.y;
        float thePositionZ = mousePosition.transform.position.z;

        Vector3 pos1 = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, 0)); // top right
        Vector3 pos2 = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 0));// bot left
        Vector2 fullGUI = new Vector2(pos1.x - pos2.x, pos1.y - pos2.y);
        float percentageGUIX = effectGUI.x / fullGUI.x;
        float percentageGUIY = effectGUI.y / fullGUI.y;

        Vector3 thePosition = new Vector3(thePositionX * percentageGUIX, thePositionY * percentageGUIY, thePositionZ);

        if (dragging == 1 && defenseGUI.defenseObject1.GetComponent<DraggableTrayButton>().Cooldown == 0)
            defenseButton1_A.position = thePosition;
        else if (dragging == 2 && defenseGUI.defenseObject2.GetComponent<DraggableTrayButton>().Cooldown == 0)
            defenseButton2_A.position = thePosition;
        else if (dragging == 3 && defenseGUI.defenseObject3.GetComponent<DraggableTrayButton>().Cooldown == 0)
            defenseButton3_A.position = thePosition;
    }

    /// <summary>
    /// Snaps the last created defense to its closest quadrant and builds it; barricades are checked
    /// first, then thorns, and other kinds get nothing.
    /// </summary>
    public virtual void CreateSelected()
    {
        if (_lastCreated.GetComponent<BarricadeCreator>())
        {
            _lastCreated.GetComponent<BarricadeCreator>().GoToClosestQuadrant();
            _lastCreated.GetComponent<BarricadeCreator>().CreateBarricade();
        }
        else if (_lastCreated.GetComponent<ThornCreator>())
        {
            _lastCreated.GetComponent<ThornCreator>().GoToClosestQuadrant();
            _lastCreated.GetComponent<ThornCreator>().CreateThorns();
        }

    }

    public virtual void Update()
    {

        // Nothing runs outside GUI state 1 or while time is paused, including the tray animation.
        if (GUIControl.currentState != 1 || Time.timeScale == 0) return;

        // The tray is stepped every frame, so buttons keep moving until they arrive.
        if (getDefenseOpen)
        {
            openDefenseTray();
            if (!_isOpen) _isOpen = true;
        }
        else
        {
            closeDefenseTray();
            if (_isOpen) _isOpen = false;
        }


        if (Input.GetMouseButtonDown(0))
        {



            // Slot 0 is the tray itself; a click on it flips the tray. _isOpen still holds this
            // frame's value, so the slot tests below run even on the click that closes it.
            if (mouseInArea(defenseGUI.getDefenseBounds(0)))
            {
                defenseButtonFunctions();
            }

            if (_isOpen)
            {
                // A press counts only if the icon is shown as affordable and the slot isn't
                // denied. The drop icon moves to the button's Button_down child, 0.5 lower in z.
                // If rectangles overlap, the last matching slot wins.
                if (mouseInArea(defenseGUI.getDefenseBounds(1)))
                    if (defenseButton1_A != null)
                        if (defenseButton1_A.GetComponent<Renderer>().enabled && _deniedDefense != 1) {
                            _pressedButton = 1;
                            if (!DropIconImage.activeInHierarchy) DropIconImage.SetActive(true);
                            DropIconImage.transform.position = defenseButton1_D.position;
                            Vector3 v3 = DropIconImage.transform.position;
                            var positionZ = DropIconImage.transform.position.z - 0.5f;
                            v3.z = positionZ;
                            DropIconImage.transform.position = v3;
                        }





                if (mouseInArea(defenseGUI.getDefenseBounds(2)))
                    if (defenseButton2_A != null)
                        if (defenseButton2_A.GetComponent<Renderer>().enabled && _deniedDefense != 2) {
                            _pressedButton = 2;
                            if (!DropIconImage.activeInHierarchy) DropIconImage.SetActive(true);
                            DropIconImage.transform.position = defenseButton2_D.position;
                            Vector3 v3 = DropIconImage.transform.position;
                            var positionZ = DropIconImage.transform.position.z - 0.5f;
                            v3.z = positionZ;
                            DropIconImage.transform.position = v3;
                        }


                if (mouseInArea(defenseGUI.getDefenseBounds(3)))
                    if (defenseButton3_A != null)
                        if (defenseButton3_A.GetComponent<Renderer>().enabled && _deniedDefense != 3) {
                            _pressedButton = 3;
                            if (!DropIconImage.activeInHierarchy) DropIconImage.SetActive(true);
                            DropIconImage.transform.position = defenseButton3_D.position;
                            Vector3 v3 = DropIconImage.transform.position;
                            var positionZ =  DropIconImage.transform.position.z - 0.5f;
                            v3.z = positionZ;
                            DropIconImage.transform.position = v3;
                        }



            }
        }




        // Holding longer than 0.3 s turns the press into a drag; _canCreate keeps the purchase to
        // one per hold. After a tap the timer is already 1, so the next hold anywhere starts
        // dragging on its first frame.
        if (_pressedButton > 0 && Input.GetMouseButton(0))
        {
            _dragTimer += Time.deltaTime;

            if (_dragTimer > 0.3f)
            {

                dragging = _pressedButton;

                if (_canCreate) {
                    if (dragging == 1)
                        applyDefenseObjectFunction(defenseGUI.defenseObject1);
                    else if (dragging == 2)
                        applyDefenseObjectFunction(defenseGUI.defenseObject2);
                    else if (dragging == 3)
                        applyDefenseObjectFunction(defenseGUI.defenseObject3);

                    _canCreate = false;
                }
            }


        }


        // Called every frame; it moves an icon only while dragging is set.
        dragIcon();




        // On release after a drag, the icon returns to its slot; releasing inside the slot's
        // rectangle cancels, releasing elsewhere calls CreateSelected. A tap shorter than 0.3 s
        // sets the timer to 1 and keeps the slot pressed.
        if (Input.GetMouseButtonUp(0))
        {
            var isThereSomethingToCreate = false;
            _canCreate = true;

            if (_pressedButton == 1)
                if (mouseInArea(defenseGUI.getDefenseBounds(1)) && _dragTimer >= 0.3f)
                {
                    _dragTimer = 0;
                    _pressedButton = 0;
                    defenseButton1_A.position = defenseGUI.getPosition(1);

                }
                else if (_dragTimer >= 0.3f)
                {
                    defenseButton1_A.position = defenseGUI.getPosition(1);
                    _dragTimer = 0;
                    _pressedButton = 0;
                    isThereSomethingToCreate = true;
                }
                else _dragTimer = 1;
            else if (_pressedButton == 2)
                if (mouseInArea(defenseGUI.getDefenseBounds(2)) && _dragTimer >= 0.3f)
                {
                    _dragTimer = 0;
                    _pressedButton = 0;
                    defenseButton2_A.position = defenseGUI.getPosition(2);
                }
                else if (_dragTimer >= 0.3f)
                {
                    defenseButton2_A.position = defenseGUI.getPosition(2);
                    _dragTimer = 0;
                    _pressedButton = 0;
                    isThereSomethingToCreate = true;
                }
                else _dragTimer = 1;



            else if (_pressedButton == 3)
                if (mouseInArea(defenseGUI.getDefenseBounds(3)) && _dragTimer >= 0.3f)
                {
                    _dragTimer = 0;
                    _pressedButton = 0;
                    defenseButton3_A.position = defenseGUI.getPosition(3);

                }
                else if (_dragTimer >= 0.3f)
                {
                    defenseButton3_A.position = defenseGUI.getPosition(3);
                    _dragTimer = 0;
                    _pressedButton = 0;
                    isThereSomethingToCreate = true;
                }
                else _dragTimer = 1;


            // The drop icon hides only after a finished drag has reset the timer to 0; after a tap
            // it stays shown.
            if (_dragTimer == 0 && DropIconImage.activeInHierarchy) DropIconImage.SetActive(false);
            dragging = 0;
            if (isThereSomethingToCreate) CreateSelected();



        }

        // Affordability is refreshed only while the button is up, so icon state can't change
        // mid-press or mid-drag.
        if (!Input.GetMouseButton(0)) showAffordable();


    }

}
