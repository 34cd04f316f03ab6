using System;
using System.Collections.Generic;
using UnityEngine;

// The objects on the field that monsters attack (barricades, mountains, the summoned tiger and dragon) by orientation
// and position (1 inner to 3 outer, as in LevelQuadrants), and the castle in the center.
public abstract class ObjectsInLevel
{
	private static string[] _orientations = new string[] { "N", "NE", "E", "SE", "S", "SW", "W", "NW" };

	private static List<GameObject>[] _objects = new List<GameObject>[24];

	private static GameObject _castle;

	private static float _castleRadius;

	static ObjectsInLevel()
	{
		InitArrays();
	}

	public static void InitArrays()
	{
		for (int i = 0; i < _objects.Length; i++)
		{
			_objects[i] = new List<GameObject>();
		}
	}

	private static List<GameObject> getObjectsList(string orientation, int position)
	{
		int index = Array.IndexOf(_orientations, orientation);
		return (index < 0 || position < 1 || position > 3) ? null : _objects[index * 3 + position - 1];
	}

	public static void AddObject(GameObject newObject, string orientation, int position)
	{
		List<GameObject> list = getObjectsList(orientation, position);
		if (list != null && !list.Contains(newObject))
		{
			list.Add(newObject);
		}
	}

	public static void DropObject(GameObject oldObject, string orientation, int position)
	{
		List<GameObject> list = getObjectsList(orientation, position);
		if (list != null)
		{
			list.Remove(oldObject);
		}
	}

	public static GameObject[] GetAllObjectsFrom(string orientation, int position)
	{
		List<GameObject> list = getObjectsList(orientation, position);
		return (list == null) ? new GameObject[0] : list.ToArray();
	}

	public static void AddCastle(GameObject castle)
	{
		_castle = castle;
	}

	public static void SetCastleRadius(float radius)
	{
		_castleRadius = radius;
	}

	public static GameObject GetCastle()
	{
		return _castle;
	}

	// The closest object in the way from a point to the castle along an orientation (at the point's position or nearer
	// to the castle, and no farther from the centre than the point: what it has passed, such as a tiger come up behind
	// it, is not in its way), null when there is none; the castle when nothing is and the point has come to it (within
	// its radius, on the field's plane).
	public static GameObject GetRawClosestObjectFrom(Vector3 from, string orientation)
	{
		GameObject closest = null;
		float closestDistance = float.MaxValue;
		int fromPosition = LevelQuadrants.getPosition(LevelQuadrants.getClosestQuadrant(from));
		Vector2 centre = new Vector2(LevelQuadrants.x_center, LevelQuadrants.y_center);
		float fromCentre = ((Vector2)from - centre).magnitude;
		for (int position = 1; position <= fromPosition; position++)
		{
			GameObject[] objects = GetAllObjectsFrom(orientation, position);
			for (int i = 0; i < objects.Length; i++)
			{
				float distance = GetDistanceFromObject(from, objects[i], orientation);
				if (distance < closestDistance && ((Vector2)GetPositionFromObject(objects[i], orientation) - centre).magnitude <= fromCentre)
				{
					closest = objects[i];
					closestDistance = distance;
				}
			}
		}
		// A spell that moves to the centre and attacks whatever is there (monsterProjectile.MoveToCenterAndAttackWhatever)
		// meets the castle there; the bosses, the meteors and the monsters ask from their quadrants, outside it.
		if (closest == null && _castle != null && ((Vector2)(from - _castle.transform.position)).magnitude <= _castleRadius)
		{
			return _castle;
		}
		return closest;
	}

	// The same, or the castle when nothing is in the way.
	public static GameObject GetClosestObjectFrom(Vector3 from, string orientation)
	{
		GameObject closest = GetRawClosestObjectFrom(from, orientation);
		return (closest != null) ? closest : _castle;
	}

	// Where an attack coming along the orientation hits the object: the castle's edge on that side, or the object itself.
	public static Vector3 GetPositionFromObject(GameObject theObject, string orientation)
	{
		if (theObject == null)
		{
			return Vector3.zero;
		}
		Vector3 position = theObject.transform.position;
		if (theObject == _castle && Array.IndexOf(_orientations, orientation) >= 0)
		{
			float x = orientation.Contains("E") ? 1f : (orientation.Contains("W") ? -1f : 0f);
			float y = orientation.Contains("N") ? 1f : (orientation.Contains("S") ? -1f : 0f);
			position += new Vector3(x, y, 0f).normalized * _castleRadius;
		}
		else if (position.x == LevelQuadrants.x_center && position.y == LevelQuadrants.y_center)
		{
			// A barricade is made at the centre and turned to its side (BarricadeCreator): it stands on the quadrant it was added at.
			for (int i = 0; i < _objects.Length; i++)
			{
				if (_objects[i].Contains(theObject))
				{
					position = LevelQuadrants.getFromQuadrant(_orientations[i / 3], i % 3 + 1);
				}
			}
		}
		return position;
	}

	// Measured on the field: a monster walks at its side's depth (MonsterPosition's end depths), the castle stands at 0.
	public static float GetDistanceFromObject(Vector3 from, GameObject theObject, string orientation)
	{
		return (theObject == null) ? float.MaxValue : ((Vector2)from - (Vector2)GetPositionFromObject(theObject, orientation)).magnitude;
	}
}
