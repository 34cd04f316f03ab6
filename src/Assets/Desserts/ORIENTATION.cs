/*
 * Locks the screen to landscape when the component starts, letting it auto-rotate between left and
 * right landscape while both portrait orientations stay disabled.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ORIENTATION : MonoBehaviour
{
    public ORIENTATION()
    {
    }

    public virtual void Start()
    {
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        // Set last, so auto-rotation follows the flags set above.
        Screen.orientation = ScreenOrientation.AutoRotation;
    }

    public virtual void Main()
    {
    }
}
