/*
 * Runs a slide-out tray of defense buttons on a GUI camera. Start clones the button prefabs held
 * by trayGUI under this object, measures each one's screen rectangle and stores those rectangles
 * back into trayGUI as numbered bounds. Each Update slides the buttons toward their open slots or
 * back to slot 0, and hides buttons whose defense costs more than the current money. A click
 * inside a shown button's bounds spends the cost and spawns that defense at the pointer; the
 * dragging field links that press, the per-frame icon drag and the release, which snaps the icon
 * back to its slot. Element buttons are created and measured the same way, but Update drives only
 * the three defense buttons.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PruebaTray2 : MonoBehaviour
{
    public TrayGUI trayGUI;
    public MoneyControl moneyControl;
    /// <summary>
    /// Mirrors trayGUI state 1 after each toggle; Update reads it every frame to choose between
    /// opening and closing the tray, and it gates every drag start.
    /// </summary>
    bool getDefenseOpen = false;
    bool getElementalOpen = false;
    /// <summary>
    /// Object tagged GameController, found in Start; its transform gives the pointer's world
    /// position and it carries the mouseControl component used when a drag starts.
    /// </summary>
    GameObject mousePosition;

    /// <summary>
    /// Set on mouse press before the purchase, and cleared on release or when the purchase fails.
    /// </summary>
    int dragging = 0;
    // 0 --object-- nothing, 1 --object-- button1, 2 --object-- button2, 3 --object-- button3

    Vector2 effectGUI;

    GUIControl guiControl;                 /**< Reference to the GUIControl.cs script */

    /// <summary>
    /// Each button group holds the cloned root, its _A part (name containing Button_asset), whose
    /// renderer shows affordability and which is dragged as the icon, and its _D part (name
    /// containing Button_down); elements 4 to 6 follow the same layout.
    /// </summary>
    Transform defenseButton1;
    Transform defenseButton1_A;
    Transform defenseButton1_D;

    Transform defenseButton2;
    Transform defenseButton2_A;
    Transform defenseButton2_D;

    Transform defenseButton3;
    Transform defenseButton3_A;
    Transform defenseButton3_D;

    Transform elementButton4;
    Transform elementButton4_A;
    Transform elementButton4_D;

    Transform elementButton5;
    Transform elementButton5_A;
    Transform elementButton5_D;

    Transform elementButton6;
    Transform elementButton6_A;
    Transform elementButton6_D;

    /// <summary>
    /// Returns the object's screen rectangle as (left, top, right, bottom) in pixels, with y
    /// growing upward as in Input.mousePosition. Pixels per world unit come from projecting world
    /// (0,0,0) and (1,1,0), then multiply half the renderer's bounds size: with 50 pixels per unit
    /// and a 2 by 1 bound centred at screen (400,300), the result is (350,325,450,275). The object
    /// needs a Renderer.
    /// </summary>
    public virtual Vector4 getShapeArea(Transform objectShape)
    {
        Vector3 objScreenPos = Camera.main.WorldToScreenPoint(objectShape.position);

        Vector3 centerScreenZero = Camera.main.WorldToScreenPoint(new Vector3(0.0f, 0.0f, 0.0f));
        Vector3 centerScreenOne = Camera.main.WorldToScreenPoint(new Vector3(1.0f, 1.0f, 0.0f));
        Vector3 objSize = objectShape.renderer.bounds.size;

        float xScreen = centerScreenOne.x - centerScreenZero.x;
        float yScreen = centerScreenOne.y - centerScreenZero.y;

        float xSize = objSize.x * xScreen / 2.0f;
        float ySize = objSize.y * yScreen / 2.0f;

        Vector4 result = new Vector4(objScreenPos.x - xSize, objScreenPos.y + ySize, objScreenPos.x + xSize, objScreenPos.y - ySize);

        return result;
    }

    /// <summary>
    /// Tests the pointer against a rectangle laid out as getShapeArea returns it: x must lie within
    /// [x, z] and y within [w, y], so y is the top edge and w the bottom. Edges count as inside,
    /// and a rectangle whose y is below its w never matches.
    /// </summary>
    public virtual bool mouseInArea(Vector4 theArea)
    {
        bool xInArea = false;
        bool yInArea = false;

        if (!(Input.mousePosition.x < theArea.x))
            if (!(Input.mousePosition.x > theArea.z))
                xInArea = true;

        if (!(Input.mousePosition.y > theArea.y))
            if (!(Input.mousePosition.y < theArea.w))
                yInArea = true;

        // True only when both axes matched.
        if (xInArea && yInArea != false)
            return true;
        else return false;
    }

    /// <summary>
    /// Flips trayGUI state 1 and copies the resulting state into getDefenseOpen, so this and later
    /// Updates open or close the tray.
    /// </summary>
    public virtual void defenseButtonFunctions()
    {
        trayGUI.switchState(1);

        if (trayGUI.getState(1))
            getDefenseOpen = true;
        else getDefenseOpen = false;
    }

    /// <summary>
    /// Moves one defense button (position 1 to 3; any other value does nothing) one frame's step
    /// along x toward destination at 20 units per second, snapping exactly onto destination when
    /// the step overshoots. Example: at x 4.9 with destination 5 and deltaTime 0.02 the step is
    /// 0.4, giving 5.3, which is set back to 5. Translate moves along the button's own x axis while
    /// the checks read world x.
    /// </summary>
    public virtual void moveButtonToPosition(int position, float destination)
    {
        float speed = 20.0f;

        if (position == 1 && defenseButton1 != null)
        {
            if (destination > defenseButton1.position.x)
            {
                defenseButton1.Translate(Time.deltaTime * speed, 0.0f, 0.0f);
                // Overshoot check; the exact snap is what lets closeDefenseTray compare positions
                // with equality.
                if (destination < defenseButton1.position.x)
                {
                    defenseButton1.position = new Vector3(destination, defenseButton1.position.y, defenseButton1.position.z);
                }
            }
            else
                if (destination < defenseButton1.position.x)
            {
                defenseButton1.Translate(Time.deltaTime * -speed, 0.0f, 0.0f);
                if (destination > defenseButton1.position.x)
                {
                    defenseButton1.position = new Vector3(destination, defenseButton1.position.y, defenseButton1.position.z);
                }
            }

        }

        if (position == 2 && defenseButton2 != null)
        {
            if (destination > defenseButton2.position.x)
            {
                defenseButton2.Translate(Time.deltaTime * speed, 0.0f, 0.0f);
                if (destination < defenseButton2.position.x)
                {
                    defenseButton2.position = new Vector3(destination, defenseButton2.position.y, defenseButton2.position.z);
                }
            }
            else
                if (destination < defenseButton2.position.x)
            {
                defenseButton2.Translate(Time.deltaTime * -speed, 0.0f, 0.0f);
                if (destination > defenseButton2.position.x)
                {
                    defenseButton2.position = new Vector3(destination, defenseButton2.position.y, defenseButton2.position.z);
                }
            }
        }

        if (position == 3 && defenseButton3 != null)
        {
            if (destination > defenseButton3.position.x)
            {
                defenseButton3.Translate(Time.deltaTime * speed, 0.0f, 0.0f);
                if (destination < defenseButton3.position.x)
                {
                    defenseButton3.position = new Vector3(destination, defenseButton3.position.y, defenseButton3.position.z);
                }
            }
            else
                if (destination < defenseButton3.position.x)
            {
                defenseButton3.Translate(Time.deltaTime * -speed, 0.0f, 0.0f);
                if (destination > defenseButton3.position.x)
                {
                    defenseButton3.position = new Vector3(destination, defenseButton3.position.y, defenseButton3.position.z);
                }
            }
        }
    }

    /// <summary>
    /// Called every frame while the tray is open: re-activates each cloned button and steps it
    /// toward its slot position 1 to 3, so sliding out takes several frames.
    /// </summary>
    public virtual void openDefenseTray()
    {
        if (defenseButton1 != null)
        {
            if (!defenseButton1.gameObject.activeInHierarchy)
                defenseButton1.gameObject.SetActive(true);

            moveButtonToPosition(1, trayGUI.getPosition(1).x);
        }

        if (defenseButton2 != null)
        {
            if (!defenseButton2.gameObject.activeInHierarchy)
                defenseButton2.gameObject.SetActive(true);

            moveButtonToPosition(2, trayGUI.getPosition(2).x);
        }

        if (defenseButton3 != null)
        {
            if (!defenseButton3.gameObject.activeInHierarchy)
                defenseButton3.gameObject.SetActive(true);

            moveButtonToPosition(3, trayGUI.getPosition(3).x);
        }
    }

    /// <summary>
    /// Steps each button toward slot 0 and deactivates it only once its x equals that slot's x,
    /// which happens after enough frames because of the snap in moveButtonToPosition.
    /// </summary>
    public virtual void closeDefenseTray()
    {
        if (defenseButton1 != null)
        {
            moveButtonToPosition(1, trayGUI.getPosition(0).x);
            // Exact float comparison holds here only because moveButtonToPosition assigns
            // destination itself on arrival.
            if (defenseButton1.position.x == trayGUI.getPosition(0).x && defenseButton1.gameObject.activeInHierarchy)
                defenseButton1.gameObject.SetActive(false);
        }

        if (defenseButton2 != null)
        {
            moveButtonToPosition(2, trayGUI.getPosition(0).x);
            if (defenseButton2.position.x == trayGUI.getPosition(0).x && defenseButton2.gameObject.activeInHierarchy)
                defenseButton2.gameObject.SetActive(false);
        }

        if (defenseButton3 != null)
        {
            moveButtonToPosition(3, trayGUI.getPosition(0).x);
            if (defenseButton3.position.x == trayGUI.getPosition(0).x && defenseButton3.gameObject.activeInHierarchy)
                defenseButton3.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Builds both trays from this object's children named GUI_Defense_Tray_Button and
    /// GUI_Elemental_Tray_Button. Bounds slots used: 0 for the defense tray button, 1 to 3 for
    /// defense buttons, 7 for the elemental tray button, 4 to 6 for element buttons. Every
    /// rectangle is computed once here, so it stops matching if the camera or screen size changes
    /// later.
    /// </summary>
    public virtual void setDefenses()
    {
        foreach (Transform child in transform)
        {
            if (child.name == "GUI_Defense_Tray_Button")
            {
                // The tray button's own rectangle becomes the click area that toggles the tray.
                trayGUI.setBounds(0, getShapeArea(child));
                // Handed the tray button's position before getPosition(1..3) is read below.
                trayGUI.setDefensePositions(child.position);

                if (trayGUI.defenseButton1 != null)
                {
                    // The clone starts at the tray button and hidden; openDefenseTray later slides
                    // it out.
                    defenseButton1 = Transform.Instantiate(trayGUI.defenseButton1, child.position, trayGUI.defenseButton1.rotation) as Transform;
                    defenseButton1.parent = this.transform;
                    // Pushed 0.3 further along z than the tray button.
                    defenseButton1.position = new Vector3(defenseButton1.position.x, defenseButton1.position.y, defenseButton1.position.z + 0.3f);
                    defenseButton1.gameObject.layer = 1;

                    // Picks the parts by name fragment; a part matching both fragments counts as
                    // the asset. The prefab must contain a Button_asset part, since getShapeArea
                    // is called on it next.
                    foreach (Transform button_parts in defenseButton1)
                    {
                        if (button_parts.name.Contains("Button_asset"))
                            defenseButton1_A = button_parts;
                        else
                            if (button_parts.name.Contains("Button_down"))
                            defenseButton1_D = button_parts;
                    }

                    Vector4 buttonSize = getShapeArea(defenseButton1_A);

                    // yButtonSize comes out negative because getShapeArea puts the top edge in y,
                    // so the rectangle below keeps top in y and bottom in w as mouseInArea needs.
                    // Example: asset edges top 120 and bottom 80 give -40; a slot projected to
                    // screen y 300 yields y 320 and w 280.
                    float xButtonSize = buttonSize.z - buttonSize.x;
                    float yButtonSize = buttonSize.w - buttonSize.y;

                    Vector3 getScreenLocation = Camera.main.WorldToScreenPoint(trayGUI.getPosition(1));

                    // The clickable area is the asset's size centred on the slot's open position,
                    // not where the button sits now, so it only fits while the tray is open;
                    // Update also checks getDefenseOpen.
                    Vector4 objArea = new Vector4(getScreenLocation.x - xButtonSize / 2,
                                                       getScreenLocation.y - yButtonSize / 2,
                                                       getScreenLocation.x + xButtonSize / 2,
                                                       getScreenLocation.y + yButtonSize / 2);
                    trayGUI.setBounds(1, objArea);
                    defenseButton1.gameObject.SetActive(false);
                }

                if (trayGUI.defenseButton2 != null)
                {
                    defenseButton2 = Transform.Instantiate(trayGUI.defenseButton2, child.position, trayGUI.defenseButton2.rotation) as Transform;
                    defenseButton2.parent = this.transform;
                    defenseButton2.position = new Vector3(defenseButton2.position.x, defenseButton2.position.y, defenseButton2.position.z + 0.3f);
                    defenseButton2.gameObject.layer = 1;

                    foreach (Transform button_parts in defenseButton2)
                    {
                        if (button_parts.name.Contains("Button_asset"))
                            defenseButton2_A = button_parts;
                        else
                            if (button_parts.name.Contains("Button_down"))
                            defenseButton2_D = button_parts;
                    }

                    Vector4 buttonSize = getShapeArea(defenseButton2_A);

                    float xButtonSize = buttonSize.z - buttonSize.x;
                    float yButtonSize = buttonSize.w - buttonSize.y;

                    Vector3 getScreenLocation = Camera.main.WorldToScreenPoint(trayGUI.getPosition(2));

                    Vector4 objArea = new Vector4(getScreenLocation.x - xButtonSize / 2,
                                                       getScreenLocation.y - yButtonSize / 2,
                                                       getScreenLocation.x + xButtonSize / 2,
                                                       getScreenLocation.y + yButtonSize / 2);
                    trayGUI.setBounds(2, objArea);
                    defenseButton2.gameObject.SetActive(false);
                }

                if (trayGUI.defenseButton3 != null)
                {
                    defenseButton3 = Transform.Instantiate(trayGUI.defenseButton3, child.position, trayGUI.defenseButton3.rotation) as Transform;
                    defenseButton3.parent = this.transform;
                    defenseButton3.position = new Vector3(defenseButton3.position.x, defenseButton3.position.y, defenseButton3.position.z + 0.3f);
                    defenseButton3.gameObject.layer = 1;

                    foreach (Transform button_parts in defenseButton3)
                    {
                        if (button_parts.name.Contains("Button_asset"))
                            defenseButton3_A = button_parts;
                        else
                            if (button_parts.name.Contains("Button_down"))
                            defenseButton3_D = button_parts;
                    }

                    Vector4 buttonSize = getShapeArea(defenseButton3_A);

                    float xButtonSize = buttonSize.z - buttonSize.x;
                    float yButtonSize = buttonSize.w - buttonSize.y;

                    Vector3 getScreenLocation = Camera.main.WorldToScreenPoint(trayGUI.getPosition(3));

                    Vector4 objArea = new Vector4(getScreenLocation.x - xButtonSize / 2,
                                                       getScreenLocation.y - yButtonSize / 2,
                                                       getScreenLocation.x + xButtonSize / 2,
                                                       getScreenLocation.y + yButtonSize / 2);
                    trayGUI.setBounds(3, objArea);
                    defenseButton3.gameObject.SetActive(false);
                }
            }
            else if (child.name == "GUI_Elemental_Tray_Button")
            {
                // The elemental tray repeats the same steps, with bounds 7 for its tray button and
                // 4 to 6 for its buttons.
                trayGUI.setBounds(7, getShapeArea(child));
                trayGUI.setElementPositions(child.position);

                if (trayGUI.elementButton4 != null)
                {
                    elementButton4 = Transform.Instantiate(trayGUI.elementButton4, child.position, trayGUI.elementButton4.rotation) as Transform;
                    elementButton4.parent = this.transform;
                    elementButton4.position = new Vector3(elementButton4.position.x, elementButton4.position.y, elementButton4.position.z + 0.3f);
                    elementButton4.gameObject.layer = 1;

                    foreach (Transform button_parts in elementButton4)
                    {
                        if (button_parts.name.Contains("Button_asset"))
                            elementButton4_A = button_parts;
                        else
                            if (button_parts.name.Contains("Button_down"))
                            elementButton4_D = button_parts;
                    }

                    Vector4 buttonSize = getShapeArea(elementButton4_A);

                    float xButtonSize = buttonSize.z - buttonSize.x;
                    float yButtonSize = buttonSize.w - buttonSize.y;

                    Vector3 getScreenLocation = Camera.main.WorldToScreenPoint(trayGUI.getPosition(4));

                    Vector4 objArea = new Vector4(getScreenLocation.x - xButtonSize / 2,
                                                       getScreenLocation.y - yButtonSize / 2,
                                                       getScreenLocation.x + xButtonSize / 2,
                                                       getScreenLocation.y + yButtonSize / 2);
                    trayGUI.setBounds(4, objArea);
                    elementButton4.gameObject.SetActive(false);
                }

                if (trayGUI.elementButton5 != null)
                {
                    elementButton5 = Transform.Instantiate(trayGUI.elementButton5, child.position, trayGUI.elementButton5.rotation) as Transform;
                    elementButton5.parent = this.transform;
                    elementButton5.position = new Vector3(elementButton5.position.x, elementButton5.position.y, elementButton5.position.z + 0.3f);
                    elementButton5.gameObject.layer = 1;

                    foreach (Transform button_parts in elementButton5)
                    {
                        if (button_parts.name.Contains("Button_asset"))
                            elementButton5_A = button_parts;
                        else
                            if (button_parts.name.Contains("Button_down"))
                            elementButton5_D = button_parts;
                    }

                    Vector4 buttonSize = getShapeArea(elementButton5_A);

                    float xButtonSize = buttonSize.z - buttonSize.x;
                    float yButtonSize = buttonSize.w - buttonSize.y;

                    Vector3 getScreenLocation = Camera.main.WorldToScreenPoint(trayGUI.getPosition(5));

                    Vector4 objArea = new Vector4(getScreenLocation.x - xButtonSize / 2,
                                                       getScreenLocation.y - yButtonSize / 2,
                                                       getScreenLocation.x + xButtonSize / 2,
                                                       getScreenLocation.y + yButtonSize / 2);
                    trayGUI.setBounds(5, objArea);
                    elementButton5.gameObject.SetActive(false);
                }

                if (trayGUI.elementButton6 != null)
                {
                    elementButton6 = Transform.Instantiate(trayGUI.elementButton6, child.position, trayGUI.elementButton6.rotation) as Transform;
                    elementButton6.parent = this.transform;
                    elementButton6.position = new Vector3(elementButton6.position.x, elementButton6.position.y, elementButton6.position.z + 0.3f);
                    elementButton6.gameObject.layer = 1;

                    foreach (Transform button_parts in elementButton6)
                    {
                        if (button_parts.name.Contains("Button_asset"))
                            elementButton6_A = button_parts;
                        else
                            if (button_parts.name.Contains("Button_down"))
                            elementButton6_D = button_parts;
                    }

                    Vector4 buttonSize = getShapeArea(elementButton6_A);

                    float xButtonSize = buttonSize.z - buttonSize.x;
                    float yButtonSize = buttonSize.w - buttonSize.y;

                    Vector3 getScreenLocation = Camera.main.WorldToScreenPoint(trayGUI.getPosition(6));

                    Vector4 objArea = new Vector4(getScreenLocation.x - xButtonSize / 2,
                                                       getScreenLocation.y - yButtonSize / 2,
                                                       getScreenLocation.x + xButtonSize / 2,
                                                       getScreenLocation.y + yButtonSize / 2);
                    trayGUI.setBounds(6, objArea);
                    elementButton6.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Puts the mouseControl into its dragging mode, then tries to buy and spawn the defense.
    /// </summary>
    public virtual void applyDefenseObjectFunction(GameObject theObject)
    {
        (mousePosition.GetComponent(typeof(mouseControl)) as mouseControl).setDraggingObject();
        createDefenseObject(theObject);
    }

    /// <summary>
    /// Shows each asset part only when the money reported by MoneyControl covers its defense's
    /// cost; Update treats a hidden asset as not clickable. Example: with 90 money, a defense
    /// costing 100 is hidden and a click on it is ignored.
    /// </summary>
    public virtual void showAffordable()
    {
        if (defenseButton1_A != null)
        {
            // defenseObject1 must carry a defenseControl for its cost to be read.
            if (MoneyControl.getMoney() >= (trayGUI.defenseObject1.GetComponent(typeof(defenseControl)) as defenseControl).cost)
                defenseButton1_A.renderer.enabled = true;
            else defenseButton1_A.renderer.enabled = false;
        }

        if (defenseButton2_A != null)
        {
            if (MoneyControl.getMoney() >= (trayGUI.defenseObject2.GetComponent(typeof(defenseControl)) as defenseControl).cost)
                defenseButton2_A.renderer.enabled = true;
            else defenseButton2_A.renderer.enabled = false;
        }

        if (defenseButton3_A != null)
        {
            if (MoneyControl.getMoney() >= (trayGUI.defenseObject3.GetComponent(typeof(defenseControl)) as defenseControl).cost)
                defenseButton3_A.renderer.enabled = true;
            else defenseButton3_A.renderer.enabled = false;
        }
    }

    /// <summary>
    /// spendMoney decides the purchase. On success the defense is cloned at the pointer's world
    /// position, handed the pointer, put into its dragging state and sent to its closest quadrant.
    /// On failure dragging is cleared, so the icon is not dragged and the release snaps nothing
    /// back.
    /// </summary>
    public virtual void createDefenseObject(GameObject usedObject)
    {
        int cost = (usedObject.GetComponent(typeof(defenseControl)) as defenseControl).cost;

        if (MoneyControl.spendMoney(cost))
        {
            Vector3 locationShift = (mousePosition.GetComponent(typeof(mouseControl)) as mouseControl).getLocation();

            // Cloned with the prefab's own rotation.
            GameObject newDefense = Instantiate(usedObject, mousePosition.transform.position, usedObject.transform.rotation) as GameObject;
            (newDefense.GetComponent(typeof(defenseControl)) as defenseControl).setMousePointer(mousePosition);
            (newDefense.GetComponent(typeof(defenseControl)) as defenseControl).setDraggingState(true);
            (newDefense.GetComponent(typeof(defenseControl)) as defenseControl).goToClosestQuadrant();
        }
        else dragging = 0;
    }

    /// <summary>
    /// Maps the pointer's offset from the main camera into this GUI camera's view, scaled by the
    /// ratio of the two cameras' visible widths and heights, and moves the dragged asset there.
    /// Example: GUI view 10 wide, main view 20 wide, pointer 8 right of the main camera gives
    /// xEffect 0.5 and an icon x of 4. Called every frame; with dragging 0 nothing moves.
    /// </summary>
    public virtual void dragIcon()
    {
        float xPos = mousePosition.transform.position.x - Camera.main.transform.position.x;
        float yPos = mousePosition.transform.position.y - Camera.main.transform.position.y;
        float zPos = mousePosition.transform.position.z;

        // The main camera's viewport corners at depth 0 give its visible world size, recomputed
        // each frame.
        Vector3 localRightTop = Camera.main.ViewportToWorldPoint(new Vector3(1.0f, 1.0f, 0.0f));
        Vector3 localLeftBottom = Camera.main.ViewportToWorldPoint(new Vector3(0.0f, 0.0f, 0.0f));

        Vector2 localDistance = new Vector2(localRightTop.x - localLeftBottom.x, localRightTop.y - localLeftBottom.y);

        float xEffect = effectGUI.x / localDistance.x;
        float yEffect = effectGUI.y / localDistance.y;

        // z stays the pointer's own z.
        Vector3 defensePosition = new Vector3(xPos * xEffect, yPos * yEffect, zPos);

        if (dragging == 1) defenseButton1_A.position = defensePosition;
        else if (dragging == 2) defenseButton2_A.position = defensePosition;
        else if (dragging == 3) defenseButton3_A.position = defensePosition;
    }

    // Use this for initialization
    public virtual void Start()
    {
        // setDefenses runs first; it relies on Camera.main but on neither mousePosition nor
        // effectGUI.
        setDefenses();
        // The pointer object must exist with this tag by Start, or every later use of
        // mousePosition fails.
        mousePosition = GameObject.FindWithTag("GameController");

        // Visible world size of the camera attached to this object, the GUI camera whose scale
        // dragIcon converts into.
        Vector3 localRightTop = camera.ViewportToWorldPoint(new Vector3(1.0f, 1.0f, 0.0f));
        Vector3 localLeftBottom = camera.ViewportToWorldPoint(new Vector3(0.0f, 0.0f, 0.0f));
        effectGUI = new Vector2(localRightTop.x - localLeftBottom.x, localRightTop.y - localLeftBottom.y);
    }

    // Update is called once per frame
    public virtual void Update()
    {
        // GUIControl state 0 pauses the tray entirely: no sliding, no affordability update, no
        // clicks.
        if (GUIControl.currentState == 0) return;

        // Open or close runs every frame so the slide is animated.
        if (getDefenseOpen)
            openDefenseTray();
        else closeDefenseTray();

        // Runs before the click checks so the renderer gates below reflect this frame's money.
        showAffordable();

        if (Input.GetMouseButtonDown(0))
        {
            // A click on the tray button toggles it; getDefenseOpen changes at once, so the checks
            // below see the new state in the same frame.
            if (mouseInArea(trayGUI.getBounds(0))) defenseButtonFunctions();
            // A press starts a drag only on an open tray over a shown, affordable button. dragging
            // is set before the purchase because createDefenseObject clears it on failure.
            if (getDefenseOpen && mouseInArea(trayGUI.getBounds(1)) && defenseButton1_A.renderer.enabled) { dragging = 1; applyDefenseObjectFunction(trayGUI.defenseObject1); }
            if (getDefenseOpen && mouseInArea(trayGUI.getBounds(2)) && defenseButton2_A.renderer.enabled) { dragging = 2; applyDefenseObjectFunction(trayGUI.defenseObject2); }
            if (getDefenseOpen && mouseInArea(trayGUI.getBounds(3)) && defenseButton3_A.renderer.enabled) { dragging = 3; applyDefenseObjectFunction(trayGUI.defenseObject3); }
        }

        // Also runs on the press frame, so the icon jumps to the pointer at once.
        dragIcon();

        if (Input.GetMouseButtonUp(0))
        {
            // Release returns the dragged asset to its slot position and ends the drag.
            if (dragging == 1) defenseButton1_A.position = trayGUI.getPosition(1);
            else if (dragging == 2) defenseButton2_A.position = trayGUI.getPosition(2);
            else if (dragging == 3) defenseButton3_A.position = trayGUI.getPosition(3);
            dragging = 0;
        }
    }
}
