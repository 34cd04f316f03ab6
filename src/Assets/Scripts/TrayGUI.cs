using System;
using UnityEngine;

[Serializable]
public class TrayGUI
{
    /// <summary>
    /// Bounds slot read and written through index 0 of setBounds and getBounds, which is also the
    /// fallback for any index those methods don't recognise.
    /// </summary>
    private Vector4 defenseButtonBounds;

    /// <summary>
    /// Bounds slot reached through index 7 of setBounds and getBounds.
    /// </summary>
    private Vector4 elementButtonBounds;

    private bool defenseOpenState;

    private bool elementOpenState;

    /// <summary>
    /// Anchor for the defense row, returned by getPosition for index 0 and for any unknown index;
    /// position1 to position3 are derived from it in setDefensePositions.
    /// </summary>
    private Vector3 basePosition;

    private Vector3 position1;

    private Vector3 position2;

    private Vector3 position3;

    /// <summary>
    /// Anchor for the element row, returned by getPosition for index 7; position4 to position6 are
    /// derived from it in setElementPositions.
    /// </summary>
    private Vector3 topPosition;

    private Vector3 position4;

    private Vector3 position5;

    private Vector3 position6;

    /// <summary>
    /// Each defense object is paired with the button of the same number, and isAvailable reports
    /// slot 1 to 3 usable only when both are assigned.
    /// </summary>
    public GameObject defenseObject1;

    public GameObject defenseObject2;

    public GameObject defenseObject3;

    public Transform defenseButton1;

    public Transform defenseButton2;

    public Transform defenseButton3;

    public bool separation;

    public GameObject elementObject4;

    public GameObject elementObject5;

    public GameObject elementObject6;

    public Transform elementButton4;

    public Transform elementButton5;

    public Transform elementButton6;

    /// <summary>
    /// These bounds fill indices 1 to 6 of setBounds and getBounds, in the same order as the
    /// positions.
    /// </summary>
    private Vector4 defenseButtonBounds1;

    private Vector4 defenseButtonBounds2;

    private Vector4 defenseButtonBounds3;

    private Vector4 elementButtonBounds4;

    private Vector4 elementButtonBounds5;

    private Vector4 elementButtonBounds6;

    /// <summary>
    /// Index 0 and 7 reach the two unnumbered bounds, and 1 to 6 reach the numbered ones; any other
    /// index changes nothing.
    /// </summary>
    public virtual void setBounds(int buttonIndex, Vector4 newBounds)
    {
        if (buttonIndex == 0)
        {
            defenseButtonBounds = newBounds;
        }
        else if (buttonIndex == 1)
        {
            defenseButtonBounds1 = newBounds;
        }
        else if (buttonIndex == 2)
        {
            defenseButtonBounds2 = newBounds;
        }
        else if (buttonIndex == 3)
        {
            defenseButtonBounds3 = newBounds;
        }
        else if (buttonIndex == 4)
        {
            elementButtonBounds4 = newBounds;
        }
        else if (buttonIndex == 5)
        {
            elementButtonBounds5 = newBounds;
        }
        else if (buttonIndex == 6)
        {
            elementButtonBounds6 = newBounds;
        }
        else if (buttonIndex == 7)
        {
            elementButtonBounds = newBounds;
        }
    }

    /// <summary>
    /// Indices 0 to 7 follow the same layout as getBounds, so a button's position and bounds share
    /// one index; anything else returns basePosition.
    /// </summary>
    public virtual Vector3 getPosition(int thePosition)
    {
        return (thePosition == 0) ? basePosition : ((thePosition == 1) ? position1 : ((thePosition == 2) ? position2 : ((thePosition == 3) ? position3 : ((thePosition == 4) ? position4 : ((thePosition == 5) ? position5 : ((thePosition == 6) ? position6 : ((thePosition == 7) ? topPosition : basePosition)))))));
    }

    /// <summary>
    /// An out-of-range index quietly returns defenseButtonBounds rather than failing.
    /// </summary>
    public virtual Vector4 getBounds(int thePosition)
    {
        return (thePosition == 0) ? defenseButtonBounds : ((thePosition == 1) ? defenseButtonBounds1 : ((thePosition == 2) ? defenseButtonBounds2 : ((thePosition == 3) ? defenseButtonBounds3 : ((thePosition == 4) ? elementButtonBounds4 : ((thePosition == 5) ? elementButtonBounds5 : ((thePosition == 6) ? elementButtonBounds6 : ((thePosition == 7) ? elementButtonBounds : defenseButtonBounds)))))));
    }

    /// <summary>
    /// Index 1 flips the defense tray and 2 flips the element tray; other values do nothing, so
    /// calling twice restores the original state.
    /// </summary>
    public virtual void switchState(int index)
    {
        if (index == 1)
        {
            defenseOpenState = !defenseOpenState;
        }
        else if (index == 2)
        {
            elementOpenState = !elementOpenState;
        }
    }

    public virtual bool getState(int index)
    {
        // Any index other than 1 or 2 yields false.
        return (index == 1) ? defenseOpenState : (index == 2 && elementOpenState);
    }

    /// <summary>
    /// The row steps 3.5 units toward negative x, so a base at x = 10 gives slots at 6.5, 3 and
    /// -0.5 with y and z unchanged.
    /// </summary>
    public virtual void setDefensePositions(Vector3 location)
    {
        basePosition = location;
        position1 = new Vector3(basePosition.x - 3.5f, basePosition.y, basePosition.z);
        position2 = new Vector3(position1.x - 3.5f, position1.y, position1.z);
        position3 = new Vector3(position2.x - 3.5f, position2.y, position2.z);
    }

    /// <summary>
    /// This row mirrors the defense row toward positive x: a top at x = 0 gives 3.5, 7 and 10.5.
    /// </summary>
    public virtual void setElementPositions(Vector3 location)
    {
        topPosition = location;
        position4 = new Vector3(topPosition.x + 3.5f, topPosition.y, topPosition.z);
        position5 = new Vector3(position4.x + 3.5f, position4.y, position4.z);
        position6 = new Vector3(position5.x + 3.5f, position5.y, position5.z);
    }

    /// <summary>
    /// Both the object and its button must be assigned. Unity's null comparison also treats
    /// destroyed objects as missing, and indices 0, 7 or out of range always give false.
    /// </summary>
    public virtual bool isAvailable(int buttonIndex)
    {
        if (buttonIndex == 1)
        {
            if (defenseObject1 != null && defenseButton1 != null)
            {
                return true;
            }
        }
        else if (buttonIndex == 2)
        {
            if (defenseObject2 != null && defenseButton2 != null)
            {
                return true;
            }
        }
        else if (buttonIndex == 3)
        {
            if (defenseObject3 != null && defenseButton3 != null)
            {
                return true;
            }
        }
        else if (buttonIndex == 4)
        {
            if (elementObject4 != null && elementButton4 != null)
            {
                return true;
            }
        }
        else if (buttonIndex == 5)
        {
            if (elementObject5 != null && elementButton5 != null)
            {
                return true;
            }
        }
        else if (buttonIndex == 6 && elementObject6 != null && elementButton6 != null)
        {
            return true;
        }
        return false;
    }
}
