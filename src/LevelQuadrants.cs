/*
 * Holds a fixed layout of anchor points at depth z_center around a center point: eight compass
 * directions, each with an inner, middle and outer point, plus a second _L set of middle and outer
 * points. assignQuadrantValues computes every point from the center and distance fields and must
 * run before any lookup, because until then every point is (0,0,0). getClosestQuadrant snaps a
 * position to one of the 24 base points and returns that stored vector, so getOrientation and
 * getPosition can recover its direction name and ring by equality. getFromQuadrant maps such a
 * pair back to the point. All state is static and shared.
 */
using System;
using UnityEngine;

public abstract class LevelQuadrants
{
	/// <summary>
	/// Center of the layout on x and y; both start at 0. The points are copied from these fields
	/// only when assignQuadrantValues runs, so a new center changes no lookup until it is called
	/// again.
	/// </summary>
	[NonSerialized]
	public static float x_center;

	[NonSerialized]
	public static float y_center;

	/// <summary>
	/// Depth of every point. Because all points share it, the z of a position passed to
	/// getClosestQuadrant adds the same amount under the square root for every candidate and never
	/// changes which one is nearest.
	/// </summary>
	[NonSerialized]
	public static float z_center = -2f;

	[NonSerialized]
	public static float rect_innerDistance = 9.2f;

	[NonSerialized]
	public static float rect_middleDistance = 15.3f;

	[NonSerialized]
	public static float rect_outerDistance = 21.6f;

	/// <summary>
	/// Applied to both x and y for the diagonal points, so their real distance from the center is
	/// about 1.414 times the value: 6.5 gives about 9.19, 10.9 about 15.41 and 15.3 about 21.64.
	/// That is close to the 9.2, 15.3 and 21.6 of the straight points, keeping the diagonals on
	/// roughly the same rings.
	/// </summary>
	[NonSerialized]
	public static float diag_innerDistance = 6.5f;

	[NonSerialized]
	public static float diag_middleDistance = 10.9f;

	[NonSerialized]
	public static float diag_outerDistance = 15.3f;

	/// <summary>
	/// Middle and outer distances for the _L point set, which has no inner ring.
	/// </summary>
	[NonSerialized]
	public static float rect_middleDistance_L = 17.5f;

	[NonSerialized]
	public static float rect_outerDistance_L = 23.6f;

	[NonSerialized]
	public static float diag_middleDistance_L = 12.9f;

	[NonSerialized]
	public static float diag_outerDistance_L = 17.3f;

	/// <summary>
	/// Computed points, three per direction, written only by assignQuadrantValues; these 24 are the
	/// points every lookup method tests against.
	/// </summary>
	[NonSerialized]
	public static Vector3 N_innerQuadrant;

	[NonSerialized]
	public static Vector3 N_middleQuadrant;

	[NonSerialized]
	public static Vector3 N_outerQuadrant;

	[NonSerialized]
	public static Vector3 NE_innerQuadrant;

	[NonSerialized]
	public static Vector3 NE_middleQuadrant;

	[NonSerialized]
	public static Vector3 NE_outerQuadrant;

	[NonSerialized]
	public static Vector3 E_innerQuadrant;

	[NonSerialized]
	public static Vector3 E_middleQuadrant;

	[NonSerialized]
	public static Vector3 E_outerQuadrant;

	[NonSerialized]
	public static Vector3 SE_innerQuadrant;

	[NonSerialized]
	public static Vector3 SE_middleQuadrant;

	[NonSerialized]
	public static Vector3 SE_outerQuadrant;

	[NonSerialized]
	public static Vector3 S_innerQuadrant;

	[NonSerialized]
	public static Vector3 S_middleQuadrant;

	[NonSerialized]
	public static Vector3 S_outerQuadrant;

	[NonSerialized]
	public static Vector3 SW_innerQuadrant;

	[NonSerialized]
	public static Vector3 SW_middleQuadrant;

	[NonSerialized]
	public static Vector3 SW_outerQuadrant;

	[NonSerialized]
	public static Vector3 W_innerQuadrant;

	[NonSerialized]
	public static Vector3 W_middleQuadrant;

	[NonSerialized]
	public static Vector3 W_outerQuadrant;

	[NonSerialized]
	public static Vector3 NW_innerQuadrant;

	[NonSerialized]
	public static Vector3 NW_middleQuadrant;

	[NonSerialized]
	public static Vector3 NW_outerQuadrant;

	[NonSerialized]
	public static Vector3 N_middleQuadrant_L;

	[NonSerialized]
	public static Vector3 N_outerQuadrant_L;

	[NonSerialized]
	public static Vector3 NE_middleQuadrant_L;

	[NonSerialized]
	public static Vector3 NE_outerQuadrant_L;

	[NonSerialized]
	public static Vector3 E_middleQuadrant_L;

	[NonSerialized]
	public static Vector3 E_outerQuadrant_L;

	[NonSerialized]
	public static Vector3 SE_middleQuadrant_L;

	[NonSerialized]
	public static Vector3 SE_outerQuadrant_L;

	[NonSerialized]
	public static Vector3 S_middleQuadrant_L;

	[NonSerialized]
	public static Vector3 S_outerQuadrant_L;

	[NonSerialized]
	public static Vector3 SW_middleQuadrant_L;

	[NonSerialized]
	public static Vector3 SW_outerQuadrant_L;

	[NonSerialized]
	public static Vector3 W_middleQuadrant_L;

	[NonSerialized]
	public static Vector3 W_outerQuadrant_L;

	[NonSerialized]
	public static Vector3 NW_middleQuadrant_L;

	[NonSerialized]
	public static Vector3 NW_outerQuadrant_L;

	/// <summary>
	/// Builds all 40 points. Straight directions offset one axis by a rect distance, and diagonals
	/// offset both axes by the same diag distance, with N as +y and E as +x. With the default
	/// center and z, NE_middleQuadrant becomes (10.9, 10.9, -2) and S_outerQuadrant becomes (0,
	/// -21.6, -2).
	/// </summary>
	public static void assignQuadrantValues()
	{
		N_innerQuadrant = new Vector3(x_center, y_center + rect_innerDistance, z_center);
		N_middleQuadrant = new Vector3(x_center, y_center + rect_middleDistance, z_center);
		N_outerQuadrant = new Vector3(x_center, y_center + rect_outerDistance, z_center);
		NE_innerQuadrant = new Vector3(x_center + diag_innerDistance, y_center + diag_innerDistance, z_center);
		NE_middleQuadrant = new Vector3(x_center + diag_middleDistance, y_center + diag_middleDistance, z_center);
		NE_outerQuadrant = new Vector3(x_center + diag_outerDistance, y_center + diag_outerDistance, z_center);
		E_innerQuadrant = new Vector3(x_center + rect_innerDistance, y_center, z_center);
		E_middleQuadrant = new Vector3(x_center + rect_middleDistance, y_center, z_center);
		E_outerQuadrant = new Vector3(x_center + rect_outerDistance, y_center, z_center);
		SE_innerQuadrant = new Vector3(x_center + diag_innerDistance, y_center - diag_innerDistance, z_center);
		SE_middleQuadrant = new Vector3(x_center + diag_middleDistance, y_center - diag_middleDistance, z_center);
		SE_outerQuadrant = new Vector3(x_center + diag_outerDistance, y_center - diag_outerDistance, z_center);
		S_innerQuadrant = new Vector3(x_center, y_center - rect_innerDistance, z_center);
		S_middleQuadrant = new Vector3(x_center, y_center - rect_middleDistance, z_center);
		S_outerQuadrant = new Vector3(x_center, y_center - rect_outerDistance, z_center);
		SW_innerQuadrant = new Vector3(x_center - diag_innerDistance, y_center - diag_innerDistance, z_center);
		SW_middleQuadrant = new Vector3(x_center - diag_middleDistance, y_center - diag_middleDistance, z_center);
		SW_outerQuadrant = new Vector3(x_center - diag_outerDistance, y_center - diag_outerDistance, z_center);
		W_innerQuadrant = new Vector3(x_center - rect_innerDistance, y_center, z_center);
		W_middleQuadrant = new Vector3(x_center - rect_middleDistance, y_center, z_center);
		W_outerQuadrant = new Vector3(x_center - rect_outerDistance, y_center, z_center);
		NW_innerQuadrant = new Vector3(x_center - diag_innerDistance, y_center + diag_innerDistance, z_center);
		NW_middleQuadrant = new Vector3(x_center - diag_middleDistance, y_center + diag_middleDistance, z_center);
		NW_outerQuadrant = new Vector3(x_center - diag_outerDistance, y_center + diag_outerDistance, z_center);
		N_middleQuadrant_L = new Vector3(x_center, y_center + rect_middleDistance_L, z_center);
		N_outerQuadrant_L = new Vector3(x_center, y_center + rect_outerDistance_L, z_center);
		NE_middleQuadrant_L = new Vector3(x_center + diag_middleDistance_L, y_center + diag_middleDistance_L, z_center);
		NE_outerQuadrant_L = new Vector3(x_center + diag_outerDistance_L, y_center + diag_outerDistance_L, z_center);
		E_middleQuadrant_L = new Vector3(x_center + rect_middleDistance_L, y_center, z_center);
		E_outerQuadrant_L = new Vector3(x_center + rect_outerDistance_L, y_center, z_center);
		SE_middleQuadrant_L = new Vector3(x_center + diag_middleDistance_L, y_center - diag_middleDistance_L, z_center);
		SE_outerQuadrant_L = new Vector3(x_center + diag_outerDistance_L, y_center - diag_outerDistance_L, z_center);
		S_middleQuadrant_L = new Vector3(x_center, y_center - rect_middleDistance_L, z_center);
		S_outerQuadrant_L = new Vector3(x_center, y_center - rect_outerDistance_L, z_center);
		SW_middleQuadrant_L = new Vector3(x_center - diag_middleDistance_L, y_center - diag_middleDistance_L, z_center);
		SW_outerQuadrant_L = new Vector3(x_center - diag_outerDistance_L, y_center - diag_outerDistance_L, z_center);
		W_middleQuadrant_L = new Vector3(x_center - rect_middleDistance_L, y_center, z_center);
		W_outerQuadrant_L = new Vector3(x_center - rect_outerDistance_L, y_center, z_center);
		NW_middleQuadrant_L = new Vector3(x_center - diag_middleDistance_L, y_center + diag_middleDistance_L, z_center);
		NW_outerQuadrant_L = new Vector3(x_center - diag_outerDistance_L, y_center + diag_outerDistance_L, z_center);
	}

	/// <summary>
	/// Tests N, NE, E, SE, S, SW, W, NW in that order with Unity's approximate Vector3 equality and
	/// returns the first direction that owns a matching point. A position matching none of the 24
	/// points also returns "N", so "N" alone does not prove a match.
	/// </summary>
	public static string getOrientation(Vector3 theCoordinates)
	{
		return (!(theCoordinates == N_innerQuadrant) && !(theCoordinates == N_middleQuadrant) && !(theCoordinates == N_outerQuadrant)) ? ((!(theCoordinates == NE_innerQuadrant) && !(theCoordinates == NE_middleQuadrant) && !(theCoordinates == NE_outerQuadrant)) ? ((!(theCoordinates == E_innerQuadrant) && !(theCoordinates == E_middleQuadrant) && !(theCoordinates == E_outerQuadrant)) ? ((!(theCoordinates == SE_innerQuadrant) && !(theCoordinates == SE_middleQuadrant) && !(theCoordinates == SE_outerQuadrant)) ? ((!(theCoordinates == S_innerQuadrant) && !(theCoordinates == S_middleQuadrant) && !(theCoordinates == S_outerQuadrant)) ? ((!(theCoordinates == SW_innerQuadrant) && !(theCoordinates == SW_middleQuadrant) && !(theCoordinates == SW_outerQuadrant)) ? ((!(theCoordinates == W_innerQuadrant) && !(theCoordinates == W_middleQuadrant) && !(theCoordinates == W_outerQuadrant)) ? ((!(theCoordinates == NW_innerQuadrant) && !(theCoordinates == NW_middleQuadrant) && !(theCoordinates == NW_outerQuadrant)) ? "N" : "NW") : "W") : "SW") : "S") : "SE") : "E") : "NE") : "N";
	}

	/// <summary>
	/// Tests the inner ring first, then middle, then outer, returning 1, 2 or 3; 0 means no match.
	/// A value returned by getClosestQuadrant is one of the stored points, so it always gets 1, 2
	/// or 3.
	/// </summary>
	public static int getPosition(Vector3 theCoordinates)
	{
		return (!(theCoordinates == N_innerQuadrant) && !(theCoordinates == NE_innerQuadrant) && !(theCoordinates == E_innerQuadrant) && !(theCoordinates == SE_innerQuadrant) && !(theCoordinates == S_innerQuadrant) && !(theCoordinates == SW_innerQuadrant) && !(theCoordinates == W_innerQuadrant) && !(theCoordinates == NW_innerQuadrant)) ? ((!(theCoordinates == N_middleQuadrant) && !(theCoordinates == NE_middleQuadrant) && !(theCoordinates == E_middleQuadrant) && !(theCoordinates == SE_middleQuadrant) && !(theCoordinates == S_middleQuadrant) && !(theCoordinates == SW_middleQuadrant) && !(theCoordinates == W_middleQuadrant) && !(theCoordinates == NW_middleQuadrant)) ? ((!(theCoordinates == N_outerQuadrant) && !(theCoordinates == NE_outerQuadrant) && !(theCoordinates == E_outerQuadrant) && !(theCoordinates == SE_outerQuadrant) && !(theCoordinates == S_outerQuadrant) && !(theCoordinates == SW_outerQuadrant) && !(theCoordinates == W_outerQuadrant) && !(theCoordinates == NW_outerQuadrant)) ? 0 : 3) : 2) : 1;
	}

	/// <summary>
	/// Snaps in two stages. First it picks the direction whose inner point is nearest among the
	/// three inner points of the position's quarter. Then it picks the nearest of that direction's
	/// inner, middle and outer points.
	/// </summary>
	public static Vector3 getClosestQuadrant(Vector3 theCoordinates)
	{
		Vector3 firstCandidate = default(Vector3);
		Vector3 secondCandidate = default(Vector3);
		Vector3 thirdCandidate = default(Vector3);
		string quarter = null;
		// The quarter comes from the signs of x and y about the world origin, and the four tests
		// cover every input. Points on an axis go to the first quarter that accepts them: (0,0)
		// and both positive axes give NE, the negative y axis SE and the negative x axis SW.
		if (!(theCoordinates.x < 0f) && !(theCoordinates.y < 0f))
		{
			firstCandidate = N_innerQuadrant;
			secondCandidate = NE_innerQuadrant;
			thirdCandidate = E_innerQuadrant;
			quarter = "NE";
		}
		else if (!(theCoordinates.x < 0f) && !(theCoordinates.y > 0f))
		{
			firstCandidate = E_innerQuadrant;
			secondCandidate = SE_innerQuadrant;
			thirdCandidate = S_innerQuadrant;
			quarter = "SE";
		}
		else if (!(theCoordinates.x > 0f) && !(theCoordinates.y > 0f))
		{
			firstCandidate = S_innerQuadrant;
			secondCandidate = SW_innerQuadrant;
			thirdCandidate = W_innerQuadrant;
			quarter = "SW";
		}
		else if (!(theCoordinates.x > 0f) && !(theCoordinates.y < 0f))
		{
			firstCandidate = W_innerQuadrant;
			secondCandidate = NW_innerQuadrant;
			thirdCandidate = N_innerQuadrant;
			quarter = "NW";
		}
		// Example with default values: for (3, 12, -2) in quarter NE, the distances to the N, NE
		// and E inner points are about 4.10, 6.52 and 13.5, so the N line is chosen. Its three
		// points are then about 4.10, 4.46 and 10.05 away, and the result is N_innerQuadrant, (0,
		// 9.2, -2).
		float firstDistance = Vector3.Distance(theCoordinates, firstCandidate);
		float secondDistance = Vector3.Distance(theCoordinates, secondCandidate);
		float thirdDistance = Vector3.Distance(theCoordinates, thirdCandidate);
		// A branch is taken only when no other distance is strictly smaller, so a tie goes to the
		// earlier candidate. The winning inner point's direction, found through quarter, supplies
		// the three ring points for the second stage.
		if (!(firstDistance > secondDistance) && !(firstDistance > thirdDistance))
		{
			if (quarter == "NE")
			{
				firstCandidate = N_innerQuadrant;
				secondCandidate = N_middleQuadrant;
				thirdCandidate = N_outerQuadrant;
			}
			else if (quarter == "SE")
			{
				firstCandidate = E_innerQuadrant;
				secondCandidate = E_middleQuadrant;
				thirdCandidate = E_outerQuadrant;
			}
			else if (quarter == "SW")
			{
				firstCandidate = S_innerQuadrant;
				secondCandidate = S_middleQuadrant;
				thirdCandidate = S_outerQuadrant;
			}
			else if (quarter == "NW")
			{
				firstCandidate = W_innerQuadrant;
				secondCandidate = W_middleQuadrant;
				thirdCandidate = W_outerQuadrant;
			}
		}
		else if (!(secondDistance > firstDistance) && !(secondDistance > thirdDistance))
		{
			if (quarter == "NE")
			{
				firstCandidate = NE_innerQuadrant;
				secondCandidate = NE_middleQuadrant;
				thirdCandidate = NE_outerQuadrant;
			}
			else if (quarter == "SE")
			{
				firstCandidate = SE_innerQuadrant;
				secondCandidate = SE_middleQuadrant;
				thirdCandidate = SE_outerQuadrant;
			}
			else if (quarter == "SW")
			{
				firstCandidate = SW_innerQuadrant;
				secondCandidate = SW_middleQuadrant;
				thirdCandidate = SW_outerQuadrant;
			}
			else if (quarter == "NW")
			{
				firstCandidate = NW_innerQuadrant;
				secondCandidate = NW_middleQuadrant;
				thirdCandidate = NW_outerQuadrant;
			}
		}
		else if (!(thirdDistance > firstDistance) && !(thirdDistance > secondDistance))
		{
			if (quarter == "NE")
			{
				firstCandidate = E_innerQuadrant;
				secondCandidate = E_middleQuadrant;
				thirdCandidate = E_outerQuadrant;
			}
			else if (quarter == "SE")
			{
				firstCandidate = S_innerQuadrant;
				secondCandidate = S_middleQuadrant;
				thirdCandidate = S_outerQuadrant;
			}
			else if (quarter == "SW")
			{
				firstCandidate = W_innerQuadrant;
				secondCandidate = W_middleQuadrant;
				thirdCandidate = W_outerQuadrant;
			}
			else if (quarter == "NW")
			{
				firstCandidate = N_innerQuadrant;
				secondCandidate = N_middleQuadrant;
				thirdCandidate = N_outerQuadrant;
			}
		}
		else
		{
			// With real distances one of the three tests above always holds, so this early return
			// only serves as a fallback.
			return firstCandidate;
		}
		// Ties in the second stage are resolved the same way, inner before middle before outer.
		// The returned value is always one of the stored base points, which lets getOrientation
		// and getPosition match it.
		firstDistance = Vector3.Distance(theCoordinates, firstCandidate);
		secondDistance = Vector3.Distance(theCoordinates, secondCandidate);
		thirdDistance = Vector3.Distance(theCoordinates, thirdCandidate);
		return (!(firstDistance > secondDistance) && !(firstDistance > thirdDistance)) ? firstCandidate : ((!(secondDistance > firstDistance) && !(secondDistance > thirdDistance)) ? secondCandidate : ((!(thirdDistance > firstDistance) && !(thirdDistance > secondDistance)) ? thirdCandidate : firstCandidate));
	}

	/// <summary>
	/// Inverse of getOrientation and getPosition: a direction name "N" to "NW" and a ring 1 to 3
	/// select the stored point. For example, ("SE", 2) gives SE_middleQuadrant, which is (10.9,
	/// -10.9, -2) with default values.
	/// </summary>
	public static Vector3 getFromQuadrant(string theOrientation, int thePosition)
	{
		if (theOrientation == "N")
		{
			if (thePosition == 1)
			{
				return N_innerQuadrant;
			}
			if (thePosition == 2)
			{
				return N_middleQuadrant;
			}
			if (thePosition == 3)
			{
				return N_outerQuadrant;
			}
		}
		else if (theOrientation == "NE")
		{
			if (thePosition == 1)
			{
				return NE_innerQuadrant;
			}
			if (thePosition == 2)
			{
				return NE_middleQuadrant;
			}
			if (thePosition == 3)
			{
				return NE_outerQuadrant;
			}
		}
		else if (theOrientation == "E")
		{
			if (thePosition == 1)
			{
				return E_innerQuadrant;
			}
			if (thePosition == 2)
			{
				return E_middleQuadrant;
			}
			if (thePosition == 3)
			{
				return E_outerQuadrant;
			}
		}
		else if (theOrientation == "SE")
		{
			if (thePosition == 1)
			{
				return SE_innerQuadrant;
			}
			if (thePosition == 2)
			{
				return SE_middleQuadrant;
			}
			if (thePosition == 3)
			{
				return SE_outerQuadrant;
			}
		}
		else if (theOrientation == "S")
		{
			if (thePosition == 1)
			{
				return S_innerQuadrant;
			}
			if (thePosition == 2)
			{
				return S_middleQuadrant;
			}
			if (thePosition == 3)
			{
				return S_outerQuadrant;
			}
		}
		else if (theOrientation == "SW")
		{
			if (thePosition == 1)
			{
				return SW_innerQuadrant;
			}
			if (thePosition == 2)
			{
				return SW_middleQuadrant;
			}
			if (thePosition == 3)
			{
				return SW_outerQuadrant;
			}
		}
		else if (theOrientation == "W")
		{
			if (thePosition == 1)
			{
				return W_innerQuadrant;
			}
			if (thePosition == 2)
			{
				return W_middleQuadrant;
			}
			if (thePosition == 3)
			{
				return W_outerQuadrant;
			}
		}
		else if (theOrientation == "NW")
		{
			if (thePosition == 1)
			{
				return NW_innerQuadrant;
			}
			if (thePosition == 2)
			{
				return NW_middleQuadrant;
			}
			if (thePosition == 3)
			{
				return NW_outerQuadrant;
			}
		}
		// Any other name, and any ring outside 1 to 3 for a known name, falls through to this
		// point. That includes the 0 that getPosition returns when nothing matches.
		return N_innerQuadrant;
	}
}
