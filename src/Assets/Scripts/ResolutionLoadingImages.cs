/*
 * Shows one random loading image. Start picks the iPhone or iPad list from the screen width, then
 * applyFunction bounds a random index by the allowance for GUIControl.highestLevelLoaded, and
 * useImage clones that image at this object's position.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ResolutionLoadingImages : MonoBehaviour
{
    //for the iphone
    public GameObject[] IphoneImagesList;
    //for the ipad
    public GameObject[] IpadImagesList;

    /// <summary>
    /// Per level band, the highest image index allowed.
    /// </summary>
    public int[] KingdomAllowedImages = new int[6];

    private bool _isIphone;

    /// <summary>
    /// An index past the end of the chosen list shows nothing.
    /// </summary>
    public virtual void useImage(int theIndex)
    {
        int NumberOfImages;

        GameObject AuxreturnedImage = null;

        if (_isIphone)
        {
            NumberOfImages = IphoneImagesList.Length;

            if (theIndex < NumberOfImages)
                AuxreturnedImage = Instantiate(IphoneImagesList[theIndex], transform.position, transform.rotation) as GameObject;
        }
        else
        {
            NumberOfImages = IpadImagesList.Length;

            if (theIndex < NumberOfImages)
                AuxreturnedImage = Instantiate(IpadImagesList[theIndex], transform.position, transform.rotation) as GameObject;
        }

        if (AuxreturnedImage == null)
            return;

        // Sets an absolute z of 30, regardless of this object's z.
        int negativeZPosition = 30;

        AuxreturnedImage.transform.position = new Vector3(AuxreturnedImage.transform.position.x,
                                                       AuxreturnedImage.transform.position.y,
                                                           negativeZPosition);

    }

    public virtual void applyFunction()
    {
        //read the allowed images for the reached level

        int imagesForThisLevel;

        imagesForThisLevel = 0;

        int myLevel = GUIControl.highestLevelLoaded;

        // Levels up to 2 use entry 0, level 3 uses entry 1, and so on up to level 7 with entry 5;
        // above level 7 the allowance stays 0, so only index 0 is shown.
        if (myLevel <= 2)
            imagesForThisLevel = KingdomAllowedImages[0];
        else
            if (myLevel <= 3)
            imagesForThisLevel = KingdomAllowedImages[1];
        else
                if (myLevel <= 4)
            imagesForThisLevel = KingdomAllowedImages[2];
        else
            if (myLevel <= 5)
            imagesForThisLevel = KingdomAllowedImages[3];
        else
            if (myLevel <= 6)
            imagesForThisLevel = KingdomAllowedImages[4];
        else
            if (myLevel <= 7)
            imagesForThisLevel = KingdomAllowedImages[5];

        // Integer Range excludes its upper bound, so the +1 makes the allowance inclusive: an
        // allowance of 3 gives an index from 0 to 3.
        int theIndex = UnityEngine.Random.Range(0, imagesForThisLevel + 1);

        useImage(theIndex);
    }

    // Use this for initialization
    public virtual void Start()
    {
        // Widths 1024 and 2048 choose the iPad list; any other width chooses the iPhone list.
        if (Screen.width != 1024 && Screen.width != 2048)
            _isIphone = true;
        else
        if (Screen.width == 1024 || Screen.width == 2048)
            _isIphone = false;

        applyFunction();
    }
}
