using System;
using UnityEngine;

public abstract class LevelQuadrants
{
	[NonSerialized]
	public static float x_center;

	[NonSerialized]
	public static float y_center;

	[NonSerialized]
	public static float z_center = -2f;

	[NonSerialized]
	public static float rect_innerDistance = 9.2f;

	[NonSerialized]
	public static float rect_middleDistance = 15.3f;

	[NonSerialized]
	public static float rect_outerDistance = 21.6f;

	[NonSerialized]
	public static float diag_innerDistance = 6.5f;

	[NonSerialized]
	public static float diag_middleDistance = 10.9f;

	[NonSerialized]
	public static float diag_outerDistance = 15.3f;

	[NonSerialized]
	public static float rect_middleDistance_L = 17.5f;

	[NonSerialized]
	public static float rect_outerDistance_L = 23.6f;

	[NonSerialized]
	public static float diag_middleDistance_L = 12.9f;

	[NonSerialized]
	public static float diag_outerDistance_L = 17.3f;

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

	public static string getOrientation(Vector3 theCoordinates)
	{
		return (!(theCoordinates == N_innerQuadrant) && !(theCoordinates == N_middleQuadrant) && !(theCoordinates == N_outerQuadrant)) ? ((!(theCoordinates == NE_innerQuadrant) && !(theCoordinates == NE_middleQuadrant) && !(theCoordinates == NE_outerQuadrant)) ? ((!(theCoordinates == E_innerQuadrant) && !(theCoordinates == E_middleQuadrant) && !(theCoordinates == E_outerQuadrant)) ? ((!(theCoordinates == SE_innerQuadrant) && !(theCoordinates == SE_middleQuadrant) && !(theCoordinates == SE_outerQuadrant)) ? ((!(theCoordinates == S_innerQuadrant) && !(theCoordinates == S_middleQuadrant) && !(theCoordinates == S_outerQuadrant)) ? ((!(theCoordinates == SW_innerQuadrant) && !(theCoordinates == SW_middleQuadrant) && !(theCoordinates == SW_outerQuadrant)) ? ((!(theCoordinates == W_innerQuadrant) && !(theCoordinates == W_middleQuadrant) && !(theCoordinates == W_outerQuadrant)) ? ((!(theCoordinates == NW_innerQuadrant) && !(theCoordinates == NW_middleQuadrant) && !(theCoordinates == NW_outerQuadrant)) ? "N" : "NW") : "W") : "SW") : "S") : "SE") : "E") : "NE") : "N";
	}

	public static int getPosition(Vector3 theCoordinates)
	{
		return (!(theCoordinates == N_innerQuadrant) && !(theCoordinates == NE_innerQuadrant) && !(theCoordinates == E_innerQuadrant) && !(theCoordinates == SE_innerQuadrant) && !(theCoordinates == S_innerQuadrant) && !(theCoordinates == SW_innerQuadrant) && !(theCoordinates == W_innerQuadrant) && !(theCoordinates == NW_innerQuadrant)) ? ((!(theCoordinates == N_middleQuadrant) && !(theCoordinates == NE_middleQuadrant) && !(theCoordinates == E_middleQuadrant) && !(theCoordinates == SE_middleQuadrant) && !(theCoordinates == S_middleQuadrant) && !(theCoordinates == SW_middleQuadrant) && !(theCoordinates == W_middleQuadrant) && !(theCoordinates == NW_middleQuadrant)) ? ((!(theCoordinates == N_outerQuadrant) && !(theCoordinates == NE_outerQuadrant) && !(theCoordinates == E_outerQuadrant) && !(theCoordinates == SE_outerQuadrant) && !(theCoordinates == S_outerQuadrant) && !(theCoordinates == SW_outerQuadrant) && !(theCoordinates == W_outerQuadrant) && !(theCoordinates == NW_outerQuadrant)) ? 0 : 3) : 2) : 1;
	}

	public static Vector3 getClosestQuadrant(Vector3 theCoordinates)
	{
		Vector3 vector = default(Vector3);
		Vector3 vector2 = default(Vector3);
		Vector3 vector3 = default(Vector3);
		string text = null;
		if (!(theCoordinates.x < 0f) && !(theCoordinates.y < 0f))
		{
			vector = N_innerQuadrant;
			vector2 = NE_innerQuadrant;
			vector3 = E_innerQuadrant;
			text = "NE";
		}
		else if (!(theCoordinates.x < 0f) && !(theCoordinates.y > 0f))
		{
			vector = E_innerQuadrant;
			vector2 = SE_innerQuadrant;
			vector3 = S_innerQuadrant;
			text = "SE";
		}
		else if (!(theCoordinates.x > 0f) && !(theCoordinates.y > 0f))
		{
			vector = S_innerQuadrant;
			vector2 = SW_innerQuadrant;
			vector3 = W_innerQuadrant;
			text = "SW";
		}
		else if (!(theCoordinates.x > 0f) && !(theCoordinates.y < 0f))
		{
			vector = W_innerQuadrant;
			vector2 = NW_innerQuadrant;
			vector3 = N_innerQuadrant;
			text = "NW";
		}
		float num = Vector3.Distance(theCoordinates, vector);
		float num2 = Vector3.Distance(theCoordinates, vector2);
		float num3 = Vector3.Distance(theCoordinates, vector3);
		if (!(num > num2) && !(num > num3))
		{
			if (text == "NE")
			{
				vector = N_innerQuadrant;
				vector2 = N_middleQuadrant;
				vector3 = N_outerQuadrant;
			}
			else if (text == "SE")
			{
				vector = E_innerQuadrant;
				vector2 = E_middleQuadrant;
				vector3 = E_outerQuadrant;
			}
			else if (text == "SW")
			{
				vector = S_innerQuadrant;
				vector2 = S_middleQuadrant;
				vector3 = S_outerQuadrant;
			}
			else if (text == "NW")
			{
				vector = W_innerQuadrant;
				vector2 = W_middleQuadrant;
				vector3 = W_outerQuadrant;
			}
		}
		else if (!(num2 > num) && !(num2 > num3))
		{
			if (text == "NE")
			{
				vector = NE_innerQuadrant;
				vector2 = NE_middleQuadrant;
				vector3 = NE_outerQuadrant;
			}
			else if (text == "SE")
			{
				vector = SE_innerQuadrant;
				vector2 = SE_middleQuadrant;
				vector3 = SE_outerQuadrant;
			}
			else if (text == "SW")
			{
				vector = SW_innerQuadrant;
				vector2 = SW_middleQuadrant;
				vector3 = SW_outerQuadrant;
			}
			else if (text == "NW")
			{
				vector = NW_innerQuadrant;
				vector2 = NW_middleQuadrant;
				vector3 = NW_outerQuadrant;
			}
		}
		else if (!(num3 > num) && !(num3 > num2))
		{
			if (text == "NE")
			{
				vector = E_innerQuadrant;
				vector2 = E_middleQuadrant;
				vector3 = E_outerQuadrant;
			}
			else if (text == "SE")
			{
				vector = S_innerQuadrant;
				vector2 = S_middleQuadrant;
				vector3 = S_outerQuadrant;
			}
			else if (text == "SW")
			{
				vector = W_innerQuadrant;
				vector2 = W_middleQuadrant;
				vector3 = W_outerQuadrant;
			}
			else if (text == "NW")
			{
				vector = N_innerQuadrant;
				vector2 = N_middleQuadrant;
				vector3 = N_outerQuadrant;
			}
		}
		else
		{
			return vector;
		}
		num = Vector3.Distance(theCoordinates, vector);
		num2 = Vector3.Distance(theCoordinates, vector2);
		num3 = Vector3.Distance(theCoordinates, vector3);
		return (!(num > num2) && !(num > num3)) ? vector : ((!(num2 > num) && !(num2 > num3)) ? vector2 : ((!(num3 > num) && !(num3 > num2)) ? vector3 : vector));
	}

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
		return N_innerQuadrant;
	}
}
