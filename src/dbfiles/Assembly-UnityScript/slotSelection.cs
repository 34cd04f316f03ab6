/*
 * Runs a three-slot selection screen: the player drags one of three orbs rightward with the mouse,
 * releasing it past a line selects that slot, a name is entered, and the screen fades to black
 * before the next scene loads. Update is a state machine on currentState (0 dragging, 1–3 slot
 * chosen and naming, 4 fading, 5 loading), with isMoving tracking the orbs (0 none held, 1–3 orb
 * being dragged, 4 chosen orb flying off). Start must run first: it caches the camera and the
 * world-space view and orb sizes that the mouse mapping, hit tests and text placement rely on.
 */
#pragma warning disable 109
using System;
using UnityEngine;

[Serializable]
public class slotSelection : MonoBehaviour
{
    private Camera theCamera;
    private Vector2 newMouseLocation;
    private float windowWidth;
    private float windowHeight;
    private float sceneWidth;
    private float sceneHeight;
    private Vector3 orbSize_1;
    private Vector3 orbSize_2;
    private Vector3 orbSize_3;
    public Transform orb_1;
    public Transform orb_2;
    public Transform orb_3;
    public Transform text_1;
    public Transform text_2;
    public Transform text_3;
    public Transform textBase;
    public Transform blackScreen;
    public Transform messageText;
    /// <summary>
    /// Drag limits on X: basePosition is orb_1's starting x and finalPosition its mirror across 0,
    /// both set in Start.
    /// </summary>
    private float basePosition;
    private float finalPosition;
    private int isMoving;
    private int currentState;
    /// <summary>
    /// Text typed into the OnGUI field; only slot 1 takes it as the confirmed name.
    /// </summary>
    private string stringToEdit = string.Empty;
    /// <summary>
    /// Click count and elapsed time for the slot 1 double-click confirm; both reset once more than
    /// 1 second passes.
    /// </summary>
    private int enterCounter;
    private float enterTimer;
    private GUIControl guiControl;

    /// <summary>
    /// Measures the camera view in world units by projecting viewport corners (0,0) and (1,1), then
    /// hides the name texts and leaves textBase at half alpha and blackScreen at alpha 0 so it can
    /// fade in later.
    /// </summary>
    public virtual void setMainSizes()
    {
        windowWidth = Screen.width;
        windowHeight = Screen.height;
        Vector3 viewOrigin = theCamera.ViewportToWorldPoint(new Vector3(0, 0, 0));
        Vector3 viewSize = theCamera.ViewportToWorldPoint(new Vector3(1, 1, 0));
        this.sceneWidth = (viewSize.x - viewOrigin.x);
        this.sceneHeight = (viewSize.y - viewOrigin.y);
        if (text_1 != null)
            text_1.gameObject.SetActive(false);
        if (text_2 != null)
            text_2.gameObject.SetActive(false);
        if (text_3 != null)
            text_3.gameObject.SetActive(false);
        if (textBase != null)
        {
            float newCol = 0.5f;
            Color newColor = textBase.renderer.material.color;
            newColor.a = newCol;
            textBase.renderer.material.color = newColor;
            textBase.gameObject.SetActive(false);
        }
        if (blackScreen != null)
        {
            float newCol = 0;
            Color newColor = blackScreen.renderer.material.color;
            newColor.a = newCol;
            blackScreen.renderer.material.color = newColor;
            blackScreen.gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Caches each orb's world-space bounds once; later hit tests use these sizes, not the orbs'
    /// current bounds.
    /// </summary>
    public virtual void setOrbSize()
    {
        if (orb_1 != null)
            this.orbSize_1 = orb_1.renderer.bounds.size;
        if (orb_2 != null)
            this.orbSize_2 = orb_2.renderer.bounds.size;
        if (orb_3 != null)
            this.orbSize_3 = orb_3.renderer.bounds.size;
    }
    
    /// <summary>
    /// Returns the box as (minX, minY, maxX, maxY) centred on the object's position; a null object
    /// gives an all-zero box.
    /// </summary>
    public virtual Vector4 getShapeArea(Transform @object, Vector3 objectSize)
    {
        if (@object == null)
            return new Vector4(0, 0, 0, 0);
        else
        {
            Vector3 theLocation = @object.position;
            Vector4 multiObj = new Vector4(theLocation.x - objectSize.x / 2, theLocation.y - objectSize.y / 2, theLocation.x + objectSize.x / 2, theLocation.y + objectSize.y / 2);
            return multiObj;
        }
    }

    /// <summary>
    /// Maps the mouse position, clamped to the window, into world coordinates running from
    /// -sceneWidth/2 to +sceneWidth/2 and likewise for height.
    /// </summary>
    public virtual void mouseMovement()
    {
        Vector3 mousePos = Input.mousePosition;

        if (mousePos.x < 0)
            mousePos.x = 0;
        else if (mousePos.x > windowWidth)
            mousePos.x = windowWidth;
        if (mousePos.y < 0)
            mousePos.y = 0;
        else if (mousePos.y > windowHeight)
            mousePos.y = windowHeight;
        // Example: an 800-pixel window showing 16 world units maps mouse x 600 to 600 × 0.02 − 8 =
        // 4.
        float newX = ((mousePos.x * (this.sceneWidth / windowWidth)) - this.sceneWidth / 2);
        float newY = ((mousePos.y * (this.sceneHeight / windowHeight)) - this.sceneHeight / 2);

        // X is also clamped to the drag range so a dragged orb can't pass basePosition or
        // finalPosition.
        if (newX < basePosition)
            newX = basePosition;
        else if (newX > finalPosition)
            newX = finalPosition;
        newMouseLocation = new Vector2(newX, newY);
    }

    /// <summary>
    /// True when the last mapped mouse position lies inside the orb's cached box, edges included;
    /// mouseMovement must run first to refresh newMouseLocation.
    /// </summary>
    public virtual bool mouseInSword(Transform theOrb, Vector3 theSize)
    {
        var insideOrNot = true;
        var theShape = getShapeArea(theOrb, theSize);
        if (newMouseLocation.x < theShape.x || newMouseLocation.x > theShape.z)
            insideOrNot = false;
        if (newMouseLocation.y < theShape.y || newMouseLocation.y > theShape.w)
            insideOrNot = false;
        return insideOrNot;
    }
    
    /// <summary>
    /// Moves only the X coordinate of the dragged orb so it slides along its row; any index other
    /// than 1–3 does nothing.
    /// </summary>
    public virtual void moveToMouseX(int index)
    {
        if (index == 1)
        {
            Vector3 newPos = orb_1.position;
            newPos.x = newMouseLocation.x;
            orb_1.position = newPos;
        }
        else if (index == 2)
        {
            Vector3 newPos = orb_2.position;
            newPos.x = newMouseLocation.x;
            orb_2.position = newPos;
        }
        else if (index == 3)
        {
            Vector3 newPos = orb_3.position;
            newPos.x = newMouseLocation.x;
            orb_3.position = newPos;
        }
    }
    
    /// <summary>
    /// Called on mouse release: an orb released right of sceneWidth × 0.1 (60% of the width from
    /// the left edge, e.g. 1.6 in a 16-unit view) selects its slot, otherwise isMoving becomes 0 so
    /// the orbs drift back.
    /// </summary>
    public virtual void checkOrbPosition(int index)
    {
        if (index == 1)
        {
            if (orb_1 != null && !(orb_1.position.x <= this.sceneWidth * 0.6f - this.sceneWidth / 2))
                currentState = 1;
            else
                isMoving = 0;
        }
        else if (index == 2)
        {
            if (orb_2 != null && !(orb_2.position.x <= this.sceneWidth * 0.6f - this.sceneWidth / 2))
                currentState = 2;
            else
                isMoving = 0;
        }
        else if (index == 3)
        {
            if (orb_3 != null && !(orb_3.position.x <= this.sceneWidth * 0.6f - this.sceneWidth / 2))
                currentState = 3;
            else
                isMoving = 0;
        }
        // For any selected slot this shows the message and sets isMoving to 4, starting the chosen
        // orb's fly-off.
        if (currentState != 0)
        {
            if (!messageText.gameObject.activeInHierarchy)
                messageText.gameObject.SetActive(true);
            isMoving = 4;
        }
    }
    
    /// <summary>
    /// Eases an orb's x 10% of the remaining distance toward -6 each frame, e.g. 4 becomes 4 + (−6
    /// − 4) × 0.1 = 3, and snaps any x left of -6 back to -6; y and z are kept.
    /// </summary>
    public virtual void returnToBase(int index)
    {
        if (index == 1 && orb_1 != null)
        {
            if (!(orb_1.position.x <= -6))
            {
                float newLoc = (Vector3.Lerp(orb_1.position, new Vector3(-6, 0, 0), 0.1f)).x;
                Vector3 newPos = orb_1.position;
                newPos.x = newLoc;
                orb_1.position = newPos;
            }
            if (!(orb_1.position.x >= -6))
            {
                Vector3 newPos = orb_1.position;
                newPos.x = -6;
                orb_1.position = newPos;
            }
        }
        else if (index == 2 && orb_2 != null)
        {
            if (!(orb_2.position.x <= -6))
            {
                float newLoc = (Vector3.Lerp(orb_2.position, new Vector3(-6, 0, 0), 0.1f)).x;
                Vector3 newPos = orb_2.position;
                newPos.x = newLoc;
                orb_2.position = newPos;
            }
            if (!(orb_2.position.x >= -6))
            {
                Vector3 newPos = orb_2.position;
                newPos.x = -6;
                orb_2.position = newPos;
            }
        }
        else if (index == 3 && orb_3 != null)
        {
            if (!(orb_3.position.x <= -6))
            {
                float newLoc = (Vector3.Lerp(orb_3.position, new Vector3(-6, 0, 0), 0.1f)).x;
                Vector3 newPos = orb_3.position;
                newPos.x = newLoc;
                orb_3.position = newPos;
            }
            if (!(orb_3.position.x >= -6))
            {
                Vector3 newPos = orb_3.position;
                newPos.x = -6;
                orb_3.position = newPos;
            }
        }
    }

    /// <summary>
    /// Applies this frame's keystrokes to a GUIText in order: backspace deletes one character,
    /// Enter or Return stores the name in GUIControl.currentName and moves to state 4, and other
    /// characters are appended while the text is under 8 characters.
    /// </summary>
    public virtual void writeText(Transform textObject)
    {
        foreach (char letter in Input.inputString)
        {
            if (letter == "\b"[0])
            {
                // The placeholder "[name]" can't be erased by backspace, and deleting the last
                // real character restores it.
                if (textObject.guiText.text.Length != 0 && textObject.guiText.text != "[name]")
                {
                    textObject.guiText.text = textObject.guiText.text.Substring(0, textObject.guiText.text.Length - 1);
                    if (textObject.guiText.text.Length == 0)
                        textObject.guiText.text = "[name]";
                }
            }
            else if (letter == "\n"[0] || letter == "\r"[0])
            {
                GUIControl.currentName = textObject.guiText.text;
                currentState = 4;
            }
            else if (textObject.guiText.text.Length < 8)
            {
                // The placeholder is cleared before the first real character, so typing "a" over
                // "[name]" gives "a".
                if (textObject.guiText.text == "[name]")
                    textObject.guiText.text = string.Empty;
                textObject.guiText.text = textObject.guiText.text + letter;
            }
        }            
    }

    /// <summary>
    /// Returns the object's alpha raised by 1.5 × deltaTime × durationModifier and capped at 1;
    /// with modifier 1 a full fade-in takes about 0.67 s. The caller writes the value back.
    /// </summary>
    public virtual float makeColor(GameObject theObject, float durationModifier)
    {
        float tempColValA = theObject.renderer.material.color.a;
        if (tempColValA < 1)
        {
            tempColValA = tempColValA + Time.deltaTime * 1.5f * durationModifier;
            if (tempColValA > 1)
                tempColValA = 1;
        }
        return tempColValA;
    }
    
    /// <summary>
    /// Counterpart of makeColor: lowers alpha at the same rate and floors it at 0.
    /// </summary>
    public virtual float fadeColor(GameObject theObject, float durationModifier)
    {
        float tempColValA = theObject.renderer.material.color.a;
        if (tempColValA > 0)
        {
            tempColValA = tempColValA - Time.deltaTime * 1.5f * durationModifier;
            if (tempColValA < 0)
                tempColValA = 0;
        }
        return tempColValA;
    }
    
    /// <summary>
    /// setMainSizes needs theCamera, found through a GameObject named Main_Camera_MM; orb_1 must be
    /// assigned because its x sets the drag range.
    /// </summary>
    public virtual void Start()
    {
        theCamera = GameObject.Find("Main_Camera_MM").camera;
        setMainSizes();
        setOrbSize();
        if (messageText != null)
            messageText.gameObject.SetActive(false);
        basePosition = orb_1.position.x;
        finalPosition = -basePosition;
    }
    
    public virtual void Update()
    {
        // State 0: a press picks the first orb under the cursor in the order 1, 2, 3, holding
        // drags it, and release tests whether it crossed the selection line.
        if (currentState == 0)
        {
            if (Input.GetMouseButtonDown(0))
            {
                mouseMovement();
                if (mouseInSword(orb_1, orbSize_1))
                    isMoving = 1;
                else if (mouseInSword(orb_2, orbSize_2))
                    isMoving = 2;
                else if (mouseInSword(orb_3, orbSize_3))
                    isMoving = 3;
            }
            if (Input.GetMouseButton(0) && isMoving > 0)
            {
                mouseMovement();
                moveToMouseX(isMoving);
            }
            if (Input.GetMouseButtonUp(0))
                checkOrbPosition(isMoving);
            // With no orb held, every orb eases back toward x = -6 each frame.
            if (isMoving == 0)
            {
                returnToBase(1);
                returnToBase(2);
                returnToBase(3);
            }
        }

        // States 1–3: show name entry for the chosen slot, fade the chosen orb out and, while
        // isMoving is 4, slide it off screen.
        if (currentState > 0 && currentState <= 3)
        {
            if (text_1 != null && (currentState == 1))
            {
                // text_1 is never activated here, so this block reruns every frame, keeping
                // textBase shown at y = 50.
                if (!text_1.gameObject.activeInHierarchy)
                {
                    textBase.gameObject.SetActive(true);
                    float newLoc = 50;
                    Vector3 newPos = textBase.position;
                    newPos.y = newLoc;
                    textBase.position = newPos;
                }
                // The timer only advances after a first click has started it; past 1 second both
                // click count and timer reset.
                if (!(enterTimer <= 0))
                    enterTimer += Time.deltaTime;
                if (!(enterTimer <= 1))
                {
                    enterTimer = 0;
                    enterCounter = 0;
                }

                // Two clicks under a second apart confirm with the OnGUI field text, e.g. clicks
                // 0.4 s apart leave enterCounter at 2 and enterTimer near 0.4.
                if (Input.GetMouseButtonDown(0))
                {
                    enterCounter++;
                    enterTimer += Time.deltaTime;
                    if (enterCounter == 2 && !(enterTimer >= 1))
                    {
                        GUIControl.currentName = stringToEdit;
                        currentState = 4;
                    }
                }
            }
            else if (text_2 != null && (currentState == 2))
            {
                // Runs once on entering the state: shows the placeholder and converts text_2's
                // viewport position (0–1) to world units for textBase, e.g. x 0.5 in a 16-unit
                // view gives 0.
                if (!text_2.gameObject.activeInHierarchy)
                {
                    text_2.gameObject.SetActive(true);
                    text_2.guiText.text = "[name]";
                    textBase.gameObject.SetActive(true);
                    float newLoc = text_2.position.x * this.sceneWidth - this.sceneWidth / 2;
                    Vector3 newPos = textBase.position;
                    newPos.x = newLoc;
                    textBase.position = newPos;
                    newLoc = text_2.position.y * this.sceneHeight - this.sceneHeight / 2;
                    newPos = textBase.position;
                    newPos.y = newLoc;
                    textBase.position = newPos;
                }
                writeText(text_2);
            }
            else if (text_3 != null && (currentState == 3))
            {
                // Same one-time setup as slot 2, using text_3.
                if (!text_3.gameObject.activeInHierarchy)
                {
                    text_3.gameObject.SetActive(true);
                    text_3.guiText.text = "[name]";
                    textBase.gameObject.SetActive(true);
                    float newLoc = text_3.position.x * this.sceneWidth - this.sceneWidth / 2;
                    Vector3 newPos = textBase.position;
                    newPos.x = newLoc;
                    textBase.position = newPos;
                    newLoc = text_3.position.y * this.sceneHeight - this.sceneHeight / 2;
                    newPos = textBase.position;
                    newPos.y = newLoc;
                    textBase.position = newPos;
                }
                writeText(text_3);
            }
            // Only states 1–3 reach this line, so the final fallback stands for state 3.
            Transform chosenOrb = currentState == 1 ? orb_1 : (currentState == 2 ? orb_2 : orb_3);
            if (chosenOrb != null && (chosenOrb.gameObject.activeInHierarchy))
            {
                float tempCol = fadeColor(chosenOrb.gameObject, 1);
                float newCol = tempCol;
                Color newColor = chosenOrb.renderer.material.color;
                newColor.a = newCol;
                chosenOrb.renderer.material.color = newColor;
            }
            // The chosen orb moves right at 8 units per second until x 18, then at 1 unit per
            // second until x 20, where it is destroyed and isMoving returns to 0.
            if (isMoving == 4)
            {
                if (!(chosenOrb.position.x >= 18))
                {
                    float newLoc = chosenOrb.position.x + Time.deltaTime * 8;
                    Vector3 newPos = chosenOrb.position;
                    newPos.x = newLoc;
                    chosenOrb.position = newPos;
                }
                else if (!(chosenOrb.position.x >= 20))
                {
                    float newLoc = chosenOrb.position.x + Time.deltaTime;
                    Vector3 newPos = chosenOrb.position;
                    newPos.x = newLoc;
                    chosenOrb.position = newPos;
                }
                else
                {
                    UnityEngine.Object.Destroy(chosenOrb.gameObject);
                    isMoving = 0;
                }
            }
        }

        //choice made
        if (currentState == 4)
        {
            // On the first frame of state 4 the black screen is enabled, still at alpha 0 from
            // setMainSizes, and the name texts and message are hidden.
            if (!blackScreen.gameObject.activeInHierarchy)
            {
                blackScreen.gameObject.SetActive(true);
                if (text_1 != null)
                    text_1.gameObject.SetActive(false);
                if (text_2 != null)
                    text_2.gameObject.SetActive(false);
                if (text_3 != null)
                    text_3.gameObject.SetActive(false);
                if (messageText != null)
                    messageText.gameObject.SetActive(false);
            }
            float tempCol = makeColor(blackScreen.gameObject, 1);
            float newCol = tempCol;
            Color newColor = blackScreen.renderer.material.color;
            newColor.a = newCol;
            blackScreen.renderer.material.color = newColor;
            // makeColor caps alpha at exactly 1, so this equality is reached and the state
            // advances to 5.
            if (tempCol == 1)
                currentState = 5;
        }
        // Runs every frame in state 5 until the scene changes: levelToLoad 0 sets sceneToLoad to
        // StoryBoard, any other value to LevelSelect, then the LoadingScreen scene is loaded.
        if (currentState == 5)
        {
            if (GUIControl.levelToLoad == 0)
                GUIControl.sceneToLoad = "StoryBoard";
            else
                GUIControl.sceneToLoad = "LevelSelect";
            Application.LoadLevel("LoadingScreen");
        }
    }

    public virtual void OnGUI()
    {
        // Drawn whenever textBase is active, which covers every name-entry state: a 200 by 30
        // pixel field whose left edge sits 100 pixels left of screen centre at half height,
        // accepting up to 50 characters.
        if (textBase.gameObject.activeInHierarchy)
        {
            var startGameWidth = windowWidth / 2;
            var startGameHeight = windowHeight / 2;
            stringToEdit = GUI.TextField(new Rect(startGameWidth - 100, startGameHeight, 200, 30), stringToEdit, 50);
        }
    }

    public virtual void Main()
    {
    }
}
