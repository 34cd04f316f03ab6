/*
 * Keeps the layout data for one element tray and its three buttons: transforms, game objects,
 * positions, Vector4 areas and cooldowns. Index 0 addresses the tray and indexes 1 to 3 address
 * the buttons. setPosition derives the three button positions from the tray's position, and the
 * get and set methods read or write the slot chosen by index.
 */
using UnityEngine;

[System.Serializable]
public class ElementGUI
{
    public Transform elementTray;
    public Transform elementButton1;
    public Transform elementButton2;
    public Transform elementButton3;

    public GameObject elementObject1;
    public GameObject elementObject2;
    public GameObject elementObject3;

    private Vector3 elementPosition;
    private Vector3 position1;
    private Vector3 position2;
    private Vector3 position3;

    private Vector4 trayArea;
    private Vector4 button1_Area;
    private Vector4 button2_Area;
    private Vector4 button3_Area;

    public float button1Cooldown;
    public float button2Cooldown;
    public float button3Cooldown;

    /// <summary>
    /// All three button cooldowns start at 20.
    /// </summary>
    public ElementGUI()
    {
        button1Cooldown = 20;
        button2Cooldown = 20;
        button3Cooldown = 20;
    }

    /// <summary>
    /// Each button sits one incrementor further along x than the one before, keeping y and z; for
    /// example, location.x 10 and incrementor 2 give button x values of 12, 14 and 16.
    /// </summary>
    public virtual void setPosition(Vector3 location, float incrementor)
    {
        elementPosition = location;
        position1.x = elementPosition.x + incrementor;
        position1.y = elementPosition.y;
        position1.z = elementPosition.z;

        position2.x = position1.x + incrementor;
        position2.y = position1.y;
        position2.z = position1.z;

        position3.x = position2.x + incrementor;
        position3.y = position2.y;
        position3.z = position2.z;

    }
    /// <summary>
    /// Any index outside 0 to 3 falls back to the tray position.
    /// </summary>
    public virtual Vector3 getPosition(int index)
    {
        if (index == 0)
            return elementPosition;
        else if (index == 1)
            return position1;
        else if (index == 2)
            return position2;
        else if (index == 3)
            return position3;
        else
            return elementPosition;
    }

    /// <summary>
    /// Indexes outside 0 to 3 match no branch, so the call stores nothing.
    /// </summary>
    public virtual void setArea(int index, Vector4 newArea)
    {
        if (index == 0)
            trayArea = newArea;
        else if (index == 1)
            button1_Area = newArea;
        else if (index == 2)
            button2_Area = newArea;
        else if (index == 3)
            button3_Area = newArea;
    }
    public virtual Vector4 getArea(int index)
    {
        if (index == 0)
            return trayArea;
        else if (index == 1)
            return button1_Area;
        else if (index == 2)
            return button2_Area;
        else if (index == 3)
            return button3_Area;
        else
            return trayArea;
    }
    /// <summary>
    /// The tray has no cooldown field, so index 0 and any index outside 1 to 3 return button 1's
    /// cooldown.
    /// </summary>
    public virtual float getDuration(int index)
    {
        if (index == 1)
            return button1Cooldown;
        else if (index == 2)
            return button2Cooldown;
        else if (index == 3)
            return button3Cooldown;
        else
            return button1Cooldown;

    }
}
