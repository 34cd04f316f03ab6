/*
 * Tracks thorn objects placed around a center. Each of the eight compass orientations has three
 * position slots, and every placed thorn is also entered into one of two four-entry rings, chosen
 * by its ThornsOfNature.IsPercentageDamage flag. AddThorns fills an empty slot and registers the
 * thorn; when a ring already holds four, the oldest is told to MakeDie and is overwritten.
 * DropThorns clears a slot holding the given object, then removes it from its ring and compacts
 * the ring so the oldest survivor sits at index 0. All state is static and persists until
 * InitArrays resets it.
 */
using System;
using UnityEngine;

public static class ThornsInLevel
{
	/// <summary>
	/// Next ring slot to write in ActiveThorns, 0–3. After compaction it equals the number of kept
	/// thorns; once the ring is full it also points at the oldest entry. LastBloodyThornIndex plays
	/// the same role for ActiveBloodyThorns.
	/// </summary>
	[NonSerialized]
	private static int LastThornIndex;

	[NonSerialized]
	private static int LastBloodyThornIndex;

	/// <summary>
	/// Slots for positions 0–2 in one orientation; any other position index throws
	/// IndexOutOfRangeException in AddThorns, DropThorns and GetThornsFrom.
	/// </summary>
	[NonSerialized]
	private static GameObject[] Thorns_N = new GameObject[3];

	[NonSerialized]
	private static GameObject[] Thorns_NE = new GameObject[3];

	[NonSerialized]
	private static GameObject[] Thorns_E = new GameObject[3];

	[NonSerialized]
	private static GameObject[] Thorns_SE = new GameObject[3];

	[NonSerialized]
	private static GameObject[] Thorns_S = new GameObject[3];

	[NonSerialized]
	private static GameObject[] Thorns_SW = new GameObject[3];

	[NonSerialized]
	private static GameObject[] Thorns_W = new GameObject[3];

	[NonSerialized]
	private static GameObject[] Thorns_NW = new GameObject[3];

	/// <summary>
	/// Ring of at most four thorns without IsPercentageDamage; ActiveBloodyThorns is the same for
	/// thorns with it.
	/// </summary>
	[NonSerialized]
	private static GameObject[] ActiveThorns = new GameObject[4];

	[NonSerialized]
	private static GameObject[] ActiveBloodyThorns = new GameObject[4];

	/// <summary>
	/// Replaces every array rather than clearing entries, so references held from earlier play are
	/// dropped and both write indices restart at 0.
	/// </summary>
	public static void InitArrays()
	{
		ThornsInLevel.Thorns_N = new GameObject[3];
		ThornsInLevel.Thorns_NE = new GameObject[3];
		ThornsInLevel.Thorns_E = new GameObject[3];
		ThornsInLevel.Thorns_SE = new GameObject[3];
		ThornsInLevel.Thorns_S = new GameObject[3];
		ThornsInLevel.Thorns_SW = new GameObject[3];
		ThornsInLevel.Thorns_W = new GameObject[3];
		ThornsInLevel.Thorns_NW = new GameObject[3];
		ThornsInLevel.ActiveThorns = new GameObject[4];
		ThornsInLevel.ActiveBloodyThorns = new GameObject[4];
		ThornsInLevel.LastThornIndex = 0;
		ThornsInLevel.LastBloodyThornIndex = 0;
	}

	public static void AddThornsToUsableList(GameObject theThorn)
	{
		// A full ring evicts the entry at the write index, which is the oldest. With four thorns
		// in slots 0–3 and the index back at 0, a fifth thorn makes the one in slot 0 call
		// MakeDie, takes its place and moves the index to 1.
		if (((ThornsOfNature)theThorn.GetComponent(typeof(ThornsOfNature))).IsPercentageDamage)
		{
			if (ThornsInLevel.ActiveBloodyThorns[ThornsInLevel.LastBloodyThornIndex] != null)
			{
				((ThornsOfNature)ThornsInLevel.ActiveBloodyThorns[ThornsInLevel.LastBloodyThornIndex].GetComponent(typeof(ThornsOfNature))).MakeDie();
			}
			ThornsInLevel.ActiveBloodyThorns[ThornsInLevel.LastBloodyThornIndex] = theThorn;
			ThornsInLevel.LastBloodyThornIndex++;
			// Wraps the index after slot 3 to keep it inside the four-entry ring.
			if (ThornsInLevel.LastBloodyThornIndex > 3)
			{
				ThornsInLevel.LastBloodyThornIndex = 0;
			}
		}
		else
		{
			if (ThornsInLevel.ActiveThorns[ThornsInLevel.LastThornIndex] != null)
			{
				((ThornsOfNature)ThornsInLevel.ActiveThorns[ThornsInLevel.LastThornIndex].GetComponent(typeof(ThornsOfNature))).MakeDie();
			}
			ThornsInLevel.ActiveThorns[ThornsInLevel.LastThornIndex] = theThorn;
			ThornsInLevel.LastThornIndex++;
			if (ThornsInLevel.LastThornIndex > 3)
			{
				ThornsInLevel.LastThornIndex = 0;
			}
		}
	}

	/// <summary>
	/// Removes theThorn from its ring and, unless the removed entry sat at the write index,
	/// rebuilds the ring oldest-first into a new array. A thorn not found in the ring leaves
	/// everything unchanged.
	/// </summary>
	public static void DropFromThornList(GameObject theThorn)
	{
		bool found = false;
		int droppedIndex = 0;
		int sourceIndex = 0;
		bool isBloody = false;
		if (((ThornsOfNature)theThorn.GetComponent(typeof(ThornsOfNature))).IsPercentageDamage)
		{
			isBloody = true;
			for (int i = 0; i < ThornsInLevel.ActiveBloodyThorns.Length; i++)
			{
				if (ThornsInLevel.ActiveBloodyThorns[i] != null && ThornsInLevel.ActiveBloodyThorns[i] == theThorn)
				{
					ThornsInLevel.ActiveBloodyThorns[i] = null;
					droppedIndex = i;
					found = true;
					break;
				}
			}
		}
		else
		{
			isBloody = false;
			for (int i = 0; i < ThornsInLevel.ActiveThorns.Length; i++)
			{
				if (ThornsInLevel.ActiveThorns[i] != null && ThornsInLevel.ActiveThorns[i] == theThorn)
				{
					ThornsInLevel.ActiveThorns[i] = null;
					droppedIndex = i;
					found = true;
					break;
				}
			}
		}
		GameObject[] compactedThorns = new GameObject[4];
		int keptCount = 0;
		if (found && isBloody == true)
		{
			// Starting at the write index and stepping forward past empty slots, for at most four
			// steps, finds the oldest remaining thorn.
			sourceIndex = ThornsInLevel.LastBloodyThornIndex;
			for (int j = 0; j < 4 && ThornsInLevel.ActiveBloodyThorns[sourceIndex] == null; j++)
			{
				sourceIndex = (sourceIndex + 1) % 4;
			}
			// When the removed slot is the write index, no rebuild is needed: the gap is exactly
			// where the next AddThornsToUsableList call writes.
			if (droppedIndex != ThornsInLevel.LastBloodyThornIndex)
			{
				// At most three entries are copied, since one was just removed, and copying stops
				// at the first empty slot. For example, ring A,B,C,D with index 0 and C dropped
				// from slot 2: A and B are copied, slot 2 is skipped and D is copied, giving
				// A,B,D,null with index 3.
				for (int i = 0; i < ThornsInLevel.ActiveBloodyThorns.Length - 1; i++)
				{
					compactedThorns[i] = ThornsInLevel.ActiveBloodyThorns[sourceIndex];
					if (compactedThorns[i] != null)
					{
						keptCount++;
						sourceIndex++;
						if (sourceIndex > 3)
						{
							sourceIndex = 0;
						}
						// Skips the slot just emptied so the walk does not stop at that gap.
						if (sourceIndex == droppedIndex)
						{
							sourceIndex++;
						}
						if (sourceIndex > 3)
						{
							sourceIndex = 0;
						}
					}
					else
					{
						break;
					}
				}
				ThornsInLevel.ActiveBloodyThorns = compactedThorns;
				// The next write goes right after the kept thorns, so the oldest stays at 0 and
				// new thorns append in order.
				ThornsInLevel.LastBloodyThornIndex = keptCount;
			}
		}
		else if (found && !isBloody)
		{
			// Same compaction as the bloody branch, applied to ActiveThorns and LastThornIndex.
			sourceIndex = ThornsInLevel.LastThornIndex;
			for (int j = 0; j < 4 && ThornsInLevel.ActiveThorns[sourceIndex] == null; j++)
			{
				sourceIndex = (sourceIndex + 1) % 4;
			}
			if (droppedIndex != ThornsInLevel.LastThornIndex)
			{
				for (int i = 0; i < ThornsInLevel.ActiveThorns.Length - 1; i++)
				{
					compactedThorns[i] = ThornsInLevel.ActiveThorns[sourceIndex];
					if (compactedThorns[i] != null)
					{
						keptCount++;
						sourceIndex++;
						if (sourceIndex > 3)
						{
							sourceIndex = 0;
						}
						if (sourceIndex == droppedIndex)
						{
							sourceIndex++;
						}
						if (sourceIndex > 3)
						{
							sourceIndex = 0;
						}
					}
					else
					{
						break;
					}
				}
				ThornsInLevel.ActiveThorns = compactedThorns;
				ThornsInLevel.LastThornIndex = keptCount;
			}
		}
	}

	/// <summary>
	/// Returns true only when the orientation is one of the eight known strings and the slot is
	/// empty. An occupied slot is left untouched, and theObject is then not registered in any ring.
	/// </summary>
	public static bool AddThorns(GameObject theObject, string theOrientation, int thePosition)
	{
		bool added = false;
		if (theOrientation == "N")
		{
			if (ThornsInLevel.Thorns_N[thePosition] == null)
			{
				ThornsInLevel.Thorns_N[thePosition] = theObject;
				ThornsInLevel.AddThornsToUsableList(theObject);
				added = true;
			}
		}
		else if (theOrientation == "NE")
		{
			if (ThornsInLevel.Thorns_NE[thePosition] == null)
			{
				ThornsInLevel.Thorns_NE[thePosition] = theObject;
				ThornsInLevel.AddThornsToUsableList(theObject);
				added = true;
			}
		}
		else if (theOrientation == "E")
		{
			if (ThornsInLevel.Thorns_E[thePosition] == null)
			{
				ThornsInLevel.Thorns_E[thePosition] = theObject;
				ThornsInLevel.AddThornsToUsableList(theObject);
				added = true;
			}
		}
		else if (theOrientation == "SE")
		{
			if (ThornsInLevel.Thorns_SE[thePosition] == null)
			{
				ThornsInLevel.Thorns_SE[thePosition] = theObject;
				ThornsInLevel.AddThornsToUsableList(theObject);
				added = true;
			}
		}
		else if (theOrientation == "S")
		{
			if (ThornsInLevel.Thorns_S[thePosition] == null)
			{
				ThornsInLevel.Thorns_S[thePosition] = theObject;
				ThornsInLevel.AddThornsToUsableList(theObject);
				added = true;
			}
		}
		else if (theOrientation == "SW")
		{
			if (ThornsInLevel.Thorns_SW[thePosition] == null)
			{
				ThornsInLevel.Thorns_SW[thePosition] = theObject;
				ThornsInLevel.AddThornsToUsableList(theObject);
				added = true;
			}
		}
		else if (theOrientation == "W")
		{
			if (ThornsInLevel.Thorns_W[thePosition] == null)
			{
				ThornsInLevel.Thorns_W[thePosition] = theObject;
				ThornsInLevel.AddThornsToUsableList(theObject);
				added = true;
			}
		}
		else if (theOrientation == "NW" && ThornsInLevel.Thorns_NW[thePosition] == null)
		{
			ThornsInLevel.Thorns_NW[thePosition] = theObject;
			ThornsInLevel.AddThornsToUsableList(theObject);
			added = true;
		}
		return added;
	}

	/// <summary>
	/// Clears the slot only if it holds this same object. Returns false for an empty slot, a
	/// different object or an unknown orientation.
	/// </summary>
	public static bool DropThorns(GameObject theObject, string theOrientation, int thePosition)
	{
		bool dropped = false;
		if (theOrientation == "N")
		{
			if (ThornsInLevel.Thorns_N[thePosition] != null && ThornsInLevel.Thorns_N[thePosition] == theObject)
			{
				ThornsInLevel.Thorns_N[thePosition] = null;
				dropped = true;
			}
		}
		else if (theOrientation == "NE")
		{
			if (ThornsInLevel.Thorns_NE[thePosition] != null && ThornsInLevel.Thorns_NE[thePosition] == theObject)
			{
				ThornsInLevel.Thorns_NE[thePosition] = null;
				dropped = true;
			}
		}
		else if (theOrientation == "E")
		{
			if (ThornsInLevel.Thorns_E[thePosition] != null && ThornsInLevel.Thorns_E[thePosition] == theObject)
			{
				ThornsInLevel.Thorns_E[thePosition] = null;
				dropped = true;
			}
		}
		else if (theOrientation == "SE")
		{
			if (ThornsInLevel.Thorns_SE[thePosition] != null && ThornsInLevel.Thorns_SE[thePosition] == theObject)
			{
				ThornsInLevel.Thorns_SE[thePosition] = null;
				dropped = true;
			}
		}
		else if (theOrientation == "S")
		{
			if (ThornsInLevel.Thorns_S[thePosition] != null && ThornsInLevel.Thorns_S[thePosition] == theObject)
			{
				ThornsInLevel.Thorns_S[thePosition] = null;
				dropped = true;
			}
		}
		else if (theOrientation == "SW")
		{
			if (ThornsInLevel.Thorns_SW[thePosition] != null && ThornsInLevel.Thorns_SW[thePosition] == theObject)
			{
				ThornsInLevel.Thorns_SW[thePosition] = null;
				dropped = true;
			}
		}
		else if (theOrientation == "W")
		{
			if (ThornsInLevel.Thorns_W[thePosition] != null && ThornsInLevel.Thorns_W[thePosition] == theObject)
			{
				ThornsInLevel.Thorns_W[thePosition] = null;
				dropped = true;
			}
		}
		else if (theOrientation == "NW" && ThornsInLevel.Thorns_NW[thePosition] != null && ThornsInLevel.Thorns_NW[thePosition] == theObject)
		{
			ThornsInLevel.Thorns_NW[thePosition] = null;
			dropped = true;
		}
		// Ring removal is tied to a successful slot removal, keeping the slot arrays and the rings
		// in step.
		if (dropped)
		{
			ThornsInLevel.DropFromThornList(theObject);
		}
		return dropped;
	}

	/// <summary>
	/// Returns the object in that slot, or null for an empty slot or an unknown orientation;
	/// positions outside 0–2 throw.
	/// </summary>
	public static GameObject GetThornsFrom(string theOrientation, int thePosition)
	{
		GameObject result = null;
		if (theOrientation == "N")
		{
			result = ThornsInLevel.Thorns_N[thePosition];
		}
		else if (theOrientation == "NE")
		{
			result = ThornsInLevel.Thorns_NE[thePosition];
		}
		else if (theOrientation == "E")
		{
			result = ThornsInLevel.Thorns_E[thePosition];
		}
		else if (theOrientation == "SE")
		{
			result = ThornsInLevel.Thorns_SE[thePosition];
		}
		else if (theOrientation == "S")
		{
			result = ThornsInLevel.Thorns_S[thePosition];
		}
		else if (theOrientation == "SW")
		{
			result = ThornsInLevel.Thorns_SW[thePosition];
		}
		else if (theOrientation == "W")
		{
			result = ThornsInLevel.Thorns_W[thePosition];
		}
		else if (theOrientation == "NW")
		{
			result = ThornsInLevel.Thorns_NW[thePosition];
		}
		return result;
	}
}
