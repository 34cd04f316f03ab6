/*
 * Runs an intro in which a sprite is dragged horizontally with the mouse over background layers
 * whose alpha is faded. Start finds the camera, measures the visible scene and the sprite in world
 * units, makes some layers transparent when every required reference is set, and places the sprite
 * at the left edge. Update then steps through the stages held in menuState, from -2 up to 3, with
 * timed fades. The drag is enabled in stages -1 and 0. Once the sprite passes 70% of the scene
 * width, the layers fade in, the scene is swapped for the slot control and music, and finally the
 * parent object is switched off.
 */
using System;
using UnityEngine;

[Serializable]
public class introSword : MonoBehaviour
{
    public GameObject logoBG;
    public GameObject blackBG;
    public GameObject lightBG;
    public GameObject whiteBG;
    public GameObject normalBG;
    public GameObject slotControl;
    public GameObject musicContainer;
    private Camera theCamera;
    /// <summary>
    /// Set only when a press begins inside the sprite, so a drag that starts elsewhere never moves
    /// it.
    /// </summary>
    private bool isMoving;
    private float windowWidth;
    private float windowHeight;
    private float sceneWidth;
    private float sceneHeight;
    private Vector2 newSwordLocation;
    private Vector3 swordSize;
    /// <summary>
    /// Stays 0 when Start skips its setup, so the intro fades are skipped and dragging is available
    /// at once.
    /// </summary>
    private int menuState;
    /// <summary>
    /// Seconds since the first Update, compared against 3 and 4 to delay the black fade in and out.
    /// </summary>
    private float timePassed;

    /// <summary>
    /// Must run after theCamera is assigned, because every position method reads these world-space
    /// sizes.
    /// </summary>
    public virtual void setSizes()
    {
        windowWidth = Screen.width;
        windowHeight = Screen.height;
        Vector3 viewOrigin = theCamera.ViewportToWorldPoint(new Vector3(0, 0, 0));
        Vector3 viewSize = theCamera.ViewportToWorldPoint(new Vector3(1, 1, 0));
        this.sceneWidth = (viewSize.x - viewOrigin.x);
        this.sceneHeight = (viewSize.y - viewOrigin.y);
        swordSize = transform.renderer.bounds.size;
    }
    
    /// <summary>
    /// Packs the sprite's world rectangle as (minX, minY, maxX, maxY) for mouseInSword.
    /// </summary>
    public virtual Vector4 getShapeArea()
    {
        Vector3 theLocation = transform.position;

        return new Vector4(theLocation.x - swordSize.x / 2, theLocation.y - swordSize.y / 2, theLocation.x + swordSize.x / 2, theLocation.y + swordSize.y / 2);
    }
    
    /// <summary>
    /// Converts the mouse into a world point relative to the view centre, keeping it inside the
    /// scene and at least half a sprite from each edge. With an 800 px window, a scene 16 units
    /// wide and a sprite 2 wide, a mouse x of 50 gives 1.0, which stays 1.0 after the clamp and
    /// ends at -7 after centring.
    /// </summary>
    public virtual void swordMovement()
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
        float newX = (mousePos.x * (this.sceneWidth / windowWidth));
        float newY = (mousePos.y * (this.sceneHeight / windowHeight));

        if (newX < swordSize.x / 2)
            newX = swordSize.x / 2;
        else if (newX > this.sceneWidth - swordSize.x / 2)
            newX = this.sceneWidth - swordSize.x / 2;

        if (newY < swordSize.y / 2)
            newY = swordSize.y / 2;
        else if (newY > this.sceneHeight - swordSize.y / 2)
            newY = this.sceneHeight - swordSize.y / 2;

        // Shifting by half the scene treats the camera as centred on the world origin.
        newX = newX - this.sceneWidth / 2;
        newY = newY - this.sceneHeight / 2;

        newSwordLocation = new Vector2(newX, newY);
    }
    
    public virtual bool mouseInSword()
    {
        var insideOrNot = true;
        var theShape = getShapeArea();
        if (newSwordLocation.x < theShape.x || newSwordLocation.x > theShape.z)
            insideOrNot = false;
        if (newSwordLocation.y < theShape.y || newSwordLocation.y > theShape.w)
            insideOrNot = false;
        return insideOrNot;
    }
    
    /// <summary>
    /// Only x follows the mouse; y and z stay where they are.
    /// </summary>
    public virtual void moveToMouseX()
    {
        Vector3 newPos = transform.position;
        newPos.x = newSwordLocation.x;
        transform.position = newPos;
    }
    
    /// <summary>
    /// With a scene 16 wide, reaching x of 3.2 or more moves the stage to 1. Otherwise, if the
    /// sprite is more than 0.1 right of its resting spot, it moves 10% of the remaining gap each
    /// frame, so the easing speed depends on frame rate.
    /// </summary>
    public virtual void checkPosition()
    {
        if (!(transform.position.x < this.sceneWidth * 0.7f - this.sceneWidth / 2))
        {
            menuState = 1;
        }
        else if (transform.position.x > swordSize.x / 2 - this.sceneWidth / 2 + 0.1f)
        {
            float newLoc = (Vector3.Lerp(transform.position, new Vector3(swordSize.x / 2 - this.sceneWidth / 2, 0, 0), 0.1f)).x;
            Vector3 newPos = transform.position;
            newPos.x = newLoc;
            transform.position = newPos;
        }
    }
    
    public virtual void swordStartPosition()
    {
        float newLoc = (new Vector3(swordSize.x / 2 - this.sceneWidth / 2, 0, 0)).x;
        Vector3 newPos = transform.position;
        newPos.x = newLoc;
        transform.position = newPos;
    }
    
    /// <summary>
    /// Only returns the raised alpha, and the caller writes it back. The clamp to exactly 1 is what
    /// lets callers test for equality with 1. With a modifier of 1, going from 0 to 1 takes about
    /// 0.67 s.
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
    /// The mirror of makeColor, clamped to exactly 0. With a modifier of 0.2, a full fade takes
    /// about 3.3 s.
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
    
    public virtual void Start()
    {
        theCamera = GameObject.Find("Main_Camera_MM").camera;
        setSizes();
        // If any of these is unassigned, the fades are not reset and the intro stages are skipped.
        if (logoBG != null && blackBG != null && lightBG != null && whiteBG != null && normalBG != null && slotControl != null)
        {
            menuState = -2;
            float newCol = 0;
            Color newColor = blackBG.renderer.material.color;
            newColor.a = newCol;
            blackBG.renderer.material.color = newColor;
            newCol = 0;
            newColor = lightBG.renderer.material.color;
            newColor.a = newCol;
            lightBG.renderer.material.color = newColor;
            newCol = 0;
            newColor = normalBG.renderer.material.color;
            newColor.a = newCol;
            normalBG.renderer.material.color = newColor;
            if (slotControl.activeInHierarchy)
                slotControl.SetActive(false);
        }
        swordStartPosition();
    }
    
    public virtual void Update()
    {
        float tempCol = 0;
        timePassed += Time.deltaTime;

        // These blocks are separate ifs in stage order, so a stage set in one block also runs the
        // next block in the same frame.
        if (menuState == -2)
        {
            //logo displayed: 
            checkPosition();
            // After 3 seconds, black fades over the logo. Once it is opaque, the logo is hidden
            // and white is made transparent.
            if (!(timePassed <= 3))
            {
                tempCol = makeColor(blackBG, 1);
                float newCol = tempCol;
                Color newColor = blackBG.renderer.material.color;
                newColor.a = newCol;
                blackBG.renderer.material.color = newColor;
                if (tempCol == 1)
                {
                    logoBG.SetActive(false);
                    newCol = 0;
                    newColor = whiteBG.renderer.material.color;
                    newColor.a = newCol;
                    whiteBG.renderer.material.color = newColor;
                    menuState = -1;
                }
            }
        }

        if (menuState == -1)
        {
            checkPosition();
            // After 4 seconds, black fades out five times more slowly, and dragging is already
            // live.
            if (!(timePassed <= 4))
            {
                tempCol = fadeColor(blackBG, 0.2f);
                float newCol = tempCol;
                Color newColor = blackBG.renderer.material.color;
                newColor.a = newCol;
                blackBG.renderer.material.color = newColor;
                if (tempCol == 0)
                    menuState = 0;
            }
        }

        if (menuState == 0 || menuState == -1)
        {
            if (Input.GetMouseButtonDown(0))
            {
                swordMovement();
                if (mouseInSword())
                    isMoving = true;
            }
            if (Input.GetMouseButton(0) && isMoving)
            {
                swordMovement();
                moveToMouseX();
            }
            if (Input.GetMouseButtonUp(0) && isMoving)
                isMoving = false;
            // When the sprite is not held, it eases back left or triggers stage 1.
            if (!isMoving)
                checkPosition();
        }

        //back to menu
        if (menuState == 1)
        {
            tempCol = makeColor(lightBG, 1);
            float newCol = tempCol;
            Color newColor = lightBG.renderer.material.color;
            newColor.a = newCol;
            lightBG.renderer.material.color = newColor;
            if (tempCol == 1)
                menuState = 2;
        }
        // After light is opaque, white fades in. When it is opaque, the sprite and its children
        // are hidden and normalBG is shown at z 0. Every sibling except this object and whiteBG is
        // deactivated, then the slot control and music are turned on.
        if (menuState == 2)
        {
            tempCol = makeColor(whiteBG, 1);
            float newCol = tempCol;
            Color newColor = whiteBG.renderer.material.color;
            newColor.a = newCol;
            whiteBG.renderer.material.color = newColor;
            if (tempCol == 1)
            {
                menuState = 3;
                transform.renderer.enabled = false;
                foreach (Transform child in transform)
                    child.renderer.enabled = false;
                lightBG.renderer.enabled = false;
                newCol = 1;
                newColor = normalBG.renderer.material.color;
                newColor.a = newCol;
                normalBG.renderer.material.color = newColor;
                slotControl.SetActive(true);
                newCol = 0;
                Vector3 newLoc = normalBG.transform.position;
                newLoc.z = newCol;
                normalBG.transform.position = newLoc;
                foreach (var child in transform.parent)
                {
                    // Iterating a Transform yields its children as object, hence the cast.
                    var theChild = child as Transform;
                    if (theChild != transform && theChild != whiteBG.transform)
                        theChild.gameObject.SetActive(false);
                }
                musicContainer.SetActive(true);
            }
        }
        // Fades white out to reveal the new scene. Deactivating the parent also deactivates this
        // object, which ends these updates.
        if (menuState == 3)
        {
            tempCol = fadeColor(whiteBG, 1);
            float newCol = tempCol;
            Color newColor = whiteBG.renderer.material.color;
            newColor.a = newCol;
            whiteBG.renderer.material.color = newColor;
            if (tempCol == 0)
                transform.parent.gameObject.SetActive(false);
        }
    }

    public virtual void Main()
    {
    }
}
