/*
 * Places DefenseTray in the bottom-right corner of the view of this object's camera when the
 * object starts.
 */
using System;
using UnityEngine;

[Serializable]
public class PruebaTray : MonoBehaviour
{
    public GameObject DefenseTray;

    public GameObject defenseObject1;

    public GameObject defenseObject2;

    public GameObject defenseObject3;

    public Transform defenseButton1;

    public Transform defenseButton2;

    public Transform defenseButton3;

    /// <summary>
    /// Width and height are the camera's visible world size, taken from the viewport corners. The
    /// tray's centre is placed half its own size inside the right and bottom edges, measured from
    /// world zero. For width 10 and tray width 2, x = 5 - 1 = 4.
    /// </summary>
    public virtual void SetDefensePositions()
    {
        Vector3 origin = ((Component)this).camera.ViewportToWorldPoint(new Vector3((float)0, (float)0, (float)0));
        Vector3 screenSize = ((Component)this).camera.ViewportToWorldPoint(new Vector3((float)1, (float)1, (float)0));
        float width = screenSize.x - origin.x;
        float height = screenSize.y - origin.y;
        Vector3 size = DefenseTray.renderer.bounds.size;
        float trayX = 0 + (width / 2 - size.x / 2);
        Vector3 position = DefenseTray.transform.position;
        position.x = trayX;
        DefenseTray.transform.position = position;
        float trayY = 0 - (height / 2 - size.y / 2);
        position = DefenseTray.transform.position;
        position.y = trayY;
        DefenseTray.transform.position = position;
    }

    public virtual void Start()
    {
        SetDefensePositions();
    }

    public virtual void Main()
    {
    }
}
