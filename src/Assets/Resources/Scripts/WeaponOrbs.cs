/*
 * Holds eight compass anchor points around a center, plus helpers that map between world points,
 * orientation strings, rotation angles and ring distances. setOrbPositions computes the anchors;
 * until it runs, every anchor is the zero vector. getOrbPosition snaps a point to the nearest
 * anchor in its quadrant, and getTheDirection turns that anchor back into its orientation string.
 * getPositionAngle and getDistanceFromPosition give a rotation for an orientation and a radius for
 * a position 1–3.
 */
using System;
using UnityEngine;

public abstract class WeaponOrbs
{
    [NonSerialized]
    private static Vector3 N_position;

    [NonSerialized]
    private static Vector3 NE_position;

    [NonSerialized]
    private static Vector3 E_position;

    [NonSerialized]
    private static Vector3 SE_position;

    [NonSerialized]
    private static Vector3 S_position;

    [NonSerialized]
    private static Vector3 SW_position;

    [NonSerialized]
    private static Vector3 W_position;

    [NonSerialized]
    private static Vector3 NW_position;

    /// <summary>
    /// Offset of the N, E, S and W anchors from the center. Changing it or diagonalDistance affects
    /// the anchors only on the next setOrbPositions call.
    /// </summary>
    [NonSerialized]
    public static float extremeDistance = 4.5f;

    /// <summary>
    /// Applied to both axes, so diagonal anchors lie about 4.38 from the center (3.1 × √2), close
    /// to the 4.5 of the straight ones.
    /// </summary>
    [NonSerialized]
    public static float diagonalDistance = 3.1f;

    /// <summary>
    /// z value shared by every anchor. getOrbPosition measures full 3D distance, so a point at
    /// another z is farther from every anchor by the same z term.
    /// </summary>
    [NonSerialized]
    public static float depth = -5.5f;

    /// <summary>
    /// Radii for positions 1, 2 and 3, returned by getDistanceFromPosition.
    /// </summary>
    [NonSerialized]
    private static float innerDistance = 4.5f;

    [NonSerialized]
    private static float middleDistance = 10.7f;

    [NonSerialized]
    private static float outerDistance = 17f;

    [NonSerialized]
    private static Vector3[] usedPositions = new Vector3[4];

    public static void setOrbPositions(Vector2 theCenter)
    {
        WeaponOrbs.N_position = new Vector3(theCenter.x, theCenter.y + WeaponOrbs.extremeDistance, WeaponOrbs.depth);
        WeaponOrbs.NE_position = new Vector3(theCenter.x + WeaponOrbs.diagonalDistance, theCenter.y + WeaponOrbs.diagonalDistance, WeaponOrbs.depth);
        WeaponOrbs.E_position = new Vector3(theCenter.x + WeaponOrbs.extremeDistance, theCenter.y, WeaponOrbs.depth);
        WeaponOrbs.SE_position = new Vector3(theCenter.x + WeaponOrbs.diagonalDistance, theCenter.y - WeaponOrbs.diagonalDistance, WeaponOrbs.depth);
        WeaponOrbs.S_position = new Vector3(theCenter.x, theCenter.y - WeaponOrbs.extremeDistance, WeaponOrbs.depth);
        WeaponOrbs.SW_position = new Vector3(theCenter.x - WeaponOrbs.diagonalDistance, theCenter.y - WeaponOrbs.diagonalDistance, WeaponOrbs.depth);
        WeaponOrbs.W_position = new Vector3(theCenter.x - WeaponOrbs.extremeDistance, theCenter.y, WeaponOrbs.depth);
        WeaponOrbs.NW_position = new Vector3(theCenter.x - WeaponOrbs.diagonalDistance, theCenter.y + WeaponOrbs.diagonalDistance, WeaponOrbs.depth);
    }

    /// <summary>
    /// Unknown orientation strings give the zero vector.
    /// </summary>
    public static Vector3 GetOrbFromOrientation(string theOrientation)
    {
        Vector3 result = default(Vector3);
        if (theOrientation == "N")
        {
            result = WeaponOrbs.N_position;
        }
        else if (theOrientation == "NE")
        {
            result = WeaponOrbs.NE_position;
        }
        else if (theOrientation == "E")
        {
            result = WeaponOrbs.E_position;
        }
        else if (theOrientation == "SE")
        {
            result = WeaponOrbs.SE_position;
        }
        else if (theOrientation == "S")
        {
            result = WeaponOrbs.S_position;
        }
        else if (theOrientation == "SW")
        {
            result = WeaponOrbs.SW_position;
        }
        else if (theOrientation == "W")
        {
            result = WeaponOrbs.W_position;
        }
        else if (theOrientation == "NW")
        {
            result = WeaponOrbs.NW_position;
        }
        return result;
    }

    public static Vector3 getOrbPosition(Vector3 theCoordinates)
    {
        Vector3 firstCandidate = default(Vector3);
        Vector3 secondCandidate = default(Vector3);
        Vector3 thirdCandidate = default(Vector3);
        // The quadrant is picked from the signs of theCoordinates' own x and y. A point on an axis
        // goes to the first branch that matches; for example, x = 0, y = 5 uses N, NE and E.
        if (theCoordinates.x >= 0f && theCoordinates.y >= 0f)
        {
            firstCandidate = WeaponOrbs.N_position;
            secondCandidate = WeaponOrbs.NE_position;
            thirdCandidate = WeaponOrbs.E_position;
        }
        else if (theCoordinates.x >= 0f && theCoordinates.y <= 0f)
        {
            firstCandidate = WeaponOrbs.E_position;
            secondCandidate = WeaponOrbs.SE_position;
            thirdCandidate = WeaponOrbs.S_position;
        }
        else if (theCoordinates.x <= 0f && theCoordinates.y <= 0f)
        {
            firstCandidate = WeaponOrbs.S_position;
            secondCandidate = WeaponOrbs.SW_position;
            thirdCandidate = WeaponOrbs.W_position;
        }
        else if (theCoordinates.x <= 0f && theCoordinates.y >= 0f)
        {
            firstCandidate = WeaponOrbs.W_position;
            secondCandidate = WeaponOrbs.NW_position;
            thirdCandidate = WeaponOrbs.N_position;
        }
        float firstDistance = Vector3.Distance(theCoordinates, firstCandidate);
        float secondDistance = Vector3.Distance(theCoordinates, secondCandidate);
        float thirdDistance = Vector3.Distance(theCoordinates, thirdCandidate);
        // Ties go to the earlier candidate. With center (0,0) and point (2,4,-5.5), N is 2.06
        // away, NE 1.42 and E 4.72, so NE is returned.
        if (firstDistance <= secondDistance && firstDistance <= thirdDistance)
        {
            return firstCandidate;
        }
        if (secondDistance <= firstDistance && secondDistance <= thirdDistance)
        {
            return secondCandidate;
        }
        if (thirdDistance <= firstDistance && thirdDistance <= secondDistance)
        {
            return thirdCandidate;
        }
        // Reached only when every distance comparison fails, as with NaN coordinates.
        return firstCandidate;
    }

    /// <summary>
    /// Relies on Unity's Vector3 ==, which compares approximately, so an anchor returned by
    /// getOrbPosition or GetOrbFromOrientation maps back to its string. Any other point yields an
    /// empty string.
    /// </summary>
    public static string getTheDirection(Vector3 theCoordinates)
    {
        if (theCoordinates == WeaponOrbs.N_position)
        {
            return "N";
        }
        if (theCoordinates == WeaponOrbs.NE_position)
        {
            return "NE";
        }
        if (theCoordinates == WeaponOrbs.E_position)
        {
            return "E";
        }
        if (theCoordinates == WeaponOrbs.SE_position)
        {
            return "SE";
        }
        if (theCoordinates == WeaponOrbs.S_position)
        {
            return "S";
        }
        if (theCoordinates == WeaponOrbs.SW_position)
        {
            return "SW";
        }
        if (theCoordinates == WeaponOrbs.W_position)
        {
            return "W";
        }
        if (theCoordinates == WeaponOrbs.NW_position)
        {
            return "NW";
        }
        return string.Empty;
    }

    /// <summary>
    /// Angles drop by 45 per step clockwise around the compass (N 0, NE 315, E 270, down to NW 45),
    /// so each is the counterclockwise angle from N. An unknown string also gives 0, the same as N.
    /// </summary>
    public static float getPositionAngle(string usedPosition)
    {
        float angleStep = 45f;
        if (usedPosition == "N")
        {
            return 0f;
        }
        if (usedPosition == "NE")
        {
            return 360f - angleStep;
        }
        if (usedPosition == "E")
        {
            return 360f - angleStep * 2f;
        }
        if (usedPosition == "SE")
        {
            return 360f - angleStep * 3f;
        }
        if (usedPosition == "S")
        {
            return 360f - angleStep * 4f;
        }
        if (usedPosition == "SW")
        {
            return 360f - angleStep * 5f;
        }
        if (usedPosition == "W")
        {
            return 360f - angleStep * 6f;
        }
        if (usedPosition == "NW")
        {
            return 360f - angleStep * 7f;
        }
        return 0f;
    }

    /// <summary>
    /// Positions other than 1, 2 or 3 give 0.
    /// </summary>
    public static float getDistanceFromPosition(int position)
    {
        if (position == 1)
        {
            return WeaponOrbs.innerDistance;
        }
        if (position == 2)
        {
            return WeaponOrbs.middleDistance;
        }
        if (position == 3)
        {
            return WeaponOrbs.outerDistance;
        }
        return 0f;
    }
}
