/*
 * Keeps a shared static registry of monster GameObjects, sorted by one of eight compass facings
 * and one of three rings: inner (1), middle (2) and outer (3). The registry is twenty-four
 * UnityScript arrays that every method here reads or changes. AddRawMonster files a monster into
 * the array picked by its facing and ring, and DropRawMonster and killMonsterFrom take it out
 * again. getClosestMonsterPosition, getMonstersFrom and GetAllMonstersFromOrientation read the
 * arrays back, and cleanArray swaps all of them for empty arrays at once. getPositionAngle turns a
 * facing into degrees, and GetMonsterName maps a GameObject name fragment to one of the stored
 * display names. Facings are matched as exact, case-sensitive strings, so any other text matches
 * no branch.
 */
using System;

/// <summary>
/// Declared abstract and holding only static members, so it can't be instantiated and is always
/// used through the type name; all state lives in the static fields below and is shared by every
/// caller.
/// </summary>
public abstract class MonsterPosition : object
{
	/// <summary>
	/// Display names that GetMonsterName hands back, one per name fragment it tests. They are
	/// public and not readonly, so any caller can replace one, and later lookups then return the
	/// new text.
	/// </summary>
	public static string pumpkinName = "Dudders";

	public static string plantName = "Plagiarissmo";

	public static string cornName = "Plantassus";

	public static string potatoName = "Rebbeca";

	public static string zombieName = "Marcus";

	public static string boss1Name = "Margaret";

	public static string goblinName = "Gobelins";

	public static string spiderName = "Frank";

	public static string harpieName = "Richard";

	public static string tntGoblinName = "Angouleme";

	public static string trollName = "Dandie";

	public static string boss2Name = "Sancho";

	public static string toadName = "Francoir";

	/// <summary>
	/// Public, mutable origin point (0, 0, 0), shared through the type like every other field here.
	/// </summary>
	public static UnityEngine.Vector3 centerPoint = new UnityEngine.Vector3(0f, 0f, 0f);

	/// <summary>
	/// Start depths keyed by facing prefixes used as they stand; the values run downward from -1
	/// for N through -1.2 and -1.4 to -2.8 and -3 for S.
	/// </summary>
	public static float N_startDepth = -1f;

	public static float NEW_startDepth = -1.2f;

	public static float EW_startDepth = -1.4f;

	public static float SEW_startDepth = -2.8f;

	public static float S_startDepth = -3f;

	/// <summary>
	/// End depths for the same prefixes fall in steps of 0.2, from -1.6 for N to -2.4 for S.
	/// </summary>
	public static float N_endDepth = -1.6f;

	public static float NEW_endDepth = -1.8f;

	public static float EW_endDepth = -2f;

	public static float SEW_endDepth = -2.2f;

	public static float S_endDepth = -2.4f;

	/// <summary>
	/// Twenty-four arrays, one per facing and ring; every method below treats position 1 as inner,
	/// 2 as middle and 3 as outer. They are private, so callers reach them only through these
	/// methods, though getMonstersFrom hands out the array objects themselves.
	/// </summary>
	private static UnityScript.Lang.Array N_innerMonsters = new UnityScript.Lang.Array();

	private static UnityScript.Lang.Array N_middleMonsters = new UnityScript.Lang.Array();

	private static UnityScript.Lang.Array N_outerMonsters = new UnityScript.Lang.Array();

	private static UnityScript.Lang.Array NE_innerMonsters = new UnityScript.Lang.Array();

	private static UnityScript.Lang.Array NE_middleMonsters = new UnityScript.Lang.Array();

	private static UnityScript.Lang.Array NE_outerMonsters = new UnityScript.Lang.Array();

	private static UnityScript.Lang.Array E_innerMonsters = new UnityScript.Lang.Array();

	private static UnityScript.Lang.Array E_middleMonsters = new UnityScript.Lang.Array();

	private static UnityScript.Lang.Array E_outerMonsters = new UnityScript.Lang.Array();

	private static UnityScript.Lang.Array SE_innerMonsters = new UnityScript.Lang.Array();

	private static UnityScript.Lang.Array SE_middleMonsters = new UnityScript.Lang.Array();

	private static UnityScript.Lang.Array SE_outerMonsters = new UnityScript.Lang.Array();

	private static UnityScript.Lang.Array S_innerMonsters = new UnityScript.Lang.Array();

	private static UnityScript.Lang.Array S_middleMonsters = new UnityScript.Lang.Array();

	private static UnityScript.Lang.Array S_outerMonsters = new UnityScript.Lang.Array();

	private static UnityScript.Lang.Array SW_innerMonsters = new UnityScript.Lang.Array();

	private static UnityScript.Lang.Array SW_middleMonsters = new UnityScript.Lang.Array();

	private static UnityScript.Lang.Array SW_outerMonsters = new UnityScript.Lang.Array();

	private static UnityScript.Lang.Array W_innerMonsters = new UnityScript.Lang.Array();

	private static UnityScript.Lang.Array W_middleMonsters = new UnityScript.Lang.Array();

	private static UnityScript.Lang.Array W_outerMonsters = new UnityScript.Lang.Array();

	private static UnityScript.Lang.Array NW_innerMonsters = new UnityScript.Lang.Array();

	private static UnityScript.Lang.Array NW_middleMonsters = new UnityScript.Lang.Array();

	private static UnityScript.Lang.Array NW_outerMonsters = new UnityScript.Lang.Array();

	/// <summary>
	/// Assigns a fresh empty array to every ring rather than emptying the old ones. After it runs,
	/// getClosestMonsterPosition returns 0 for every facing, while an array obtained earlier from
	/// getMonstersFrom keeps its old contents and is no longer part of the registry.
	/// </summary>
	public static void cleanArray()
	{
		MonsterPosition.N_innerMonsters = new UnityScript.Lang.Array();
		MonsterPosition.N_middleMonsters = new UnityScript.Lang.Array();
		MonsterPosition.N_outerMonsters = new UnityScript.Lang.Array();
		MonsterPosition.NE_innerMonsters = new UnityScript.Lang.Array();
		MonsterPosition.NE_middleMonsters = new UnityScript.Lang.Array();
		MonsterPosition.NE_outerMonsters = new UnityScript.Lang.Array();
		MonsterPosition.E_innerMonsters = new UnityScript.Lang.Array();
		MonsterPosition.E_middleMonsters = new UnityScript.Lang.Array();
		MonsterPosition.E_outerMonsters = new UnityScript.Lang.Array();
		MonsterPosition.SE_innerMonsters = new UnityScript.Lang.Array();
		MonsterPosition.SE_middleMonsters = new UnityScript.Lang.Array();
		MonsterPosition.SE_outerMonsters = new UnityScript.Lang.Array();
		MonsterPosition.S_innerMonsters = new UnityScript.Lang.Array();
		MonsterPosition.S_middleMonsters = new UnityScript.Lang.Array();
		MonsterPosition.S_outerMonsters = new UnityScript.Lang.Array();
		MonsterPosition.SW_innerMonsters = new UnityScript.Lang.Array();
		MonsterPosition.SW_middleMonsters = new UnityScript.Lang.Array();
		MonsterPosition.SW_outerMonsters = new UnityScript.Lang.Array();
		MonsterPosition.W_innerMonsters = new UnityScript.Lang.Array();
		MonsterPosition.W_middleMonsters = new UnityScript.Lang.Array();
		MonsterPosition.W_outerMonsters = new UnityScript.Lang.Array();
		MonsterPosition.NW_innerMonsters = new UnityScript.Lang.Array();
		MonsterPosition.NW_middleMonsters = new UnityScript.Lang.Array();
		MonsterPosition.NW_outerMonsters = new UnityScript.Lang.Array();
	}

	/// <summary>
	/// Turns a facing into an angle in degrees, with E at 0 and each compass step toward S, W and N
	/// subtracting 45 from 360. The result is always a whole multiple of 45 from 0 to 315, and 360
	/// itself never appears.
	/// </summary>
	public static float getPositionAngle(string usedPosition)
	{
		// One compass step is an eighth of a full turn, 360 / 8 = 45 degrees.
		float angleStep = 45f;
		float result;
		if (usedPosition == "E")
		{
			result = 0f;
		}
		else if (usedPosition == "SE")
		{
			// SE = 360 - 45 = 315, so the angles fall as the facing moves from E toward S.
			result = 360f - angleStep;
		}
		else if (usedPosition == "S")
		{
			// S = 360 - 2 × 45 = 270, a quarter turn from E in the opposite direction to N.
			result = 360f - angleStep * 2f;
		}
		else if (usedPosition == "SW")
		{
			result = 360f - angleStep * 3f;
		}
		else if (usedPosition == "W")
		{
			result = 360f - angleStep * 4f;
		}
		else if (usedPosition == "NW")
		{
			result = 360f - angleStep * 5f;
		}
		else if (usedPosition == "N")
		{
			// N = 360 - 6 × 45 = 90, which puts N a quarter turn from E and W at 180, opposite E.
			result = 360f - angleStep * 6f;
		}
		else if (usedPosition == "NE")
		{
			// NE = 360 - 7 × 45 = 45, the last step before the circle returns to E at 0.
			result = 360f - angleStep * 7f;
		}
		else
		{
			// Any unlisted string, including null or lowercase "e", gives 0, which callers can't
			// tell apart from E.
			result = 0f;
		}
		return result;
	}

	/// <summary>
	/// Reports whether this exact GameObject is already stored in list, scanning from the front and
	/// stopping at the first match; AddRawMonster uses it to keep each array free of repeats.
	/// </summary>
	public static bool findDuplicate(UnityEngine.GameObject monster, UnityScript.Lang.Array list)
	{
		// list must not be null, because its length is read before anything else. An empty list
		// returns false without entering the loop.
		for (int i = 0; i < list.length; i++)
		{
			// The as-cast turns any entry that isn't a GameObject into null instead of throwing.
			UnityEngine.GameObject listedMonster = list[i] as UnityEngine.GameObject;
			// Uses UnityEngine.Object's == overload, which compares object identity, so two
			// separate instances of the same prefab never count as duplicates.
			if (listedMonster == monster)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Pushes newMonster onto the one array chosen by orientation and position, unless
	/// findDuplicate already finds it there, so repeating a call changes nothing. Only that target
	/// array is checked. The same monster can therefore sit in two rings or two facings at once,
	/// and moving it means removing it from the old slot with DropRawMonster or killMonsterFrom
	/// first.
	/// </summary>
	public static void AddRawMonster(UnityEngine.GameObject newMonster, string orientation, int position)
	{
		if (orientation == "N")
		{
			if (position == 1)
			{
				if (!MonsterPosition.findDuplicate(newMonster, MonsterPosition.N_innerMonsters))
				{
					// Push appends at the end, so each array keeps arrival order and
					// getMonstersFrom returns its monsters oldest first.
					MonsterPosition.N_innerMonsters.Push(newMonster);
				}
			}
			else
			{
				// Each facing tests the ring in the order 1, 2, 3, and each ring is tied to its
				// own array; there is no fall-through between rings.
				if (position == 2)
				{
					if (!MonsterPosition.findDuplicate(newMonster, MonsterPosition.N_middleMonsters))
					{
						MonsterPosition.N_middleMonsters.Push(newMonster);
					}
				}
				else
				{
					// Position 3 and the duplicate check share one condition, so a position such
					// as 0 or 4 drops out here without touching any array.
					if (position == 3 && !MonsterPosition.findDuplicate(newMonster, MonsterPosition.N_outerMonsters))
					{
						MonsterPosition.N_outerMonsters.Push(newMonster);
					}
				}
			}
		}
		else
		{
			// NE repeats the N pattern against its own three arrays; every facing below does the
			// same, with only the field prefix changing.
			if (orientation == "NE")
			{
				if (position == 1)
				{
					if (!MonsterPosition.findDuplicate(newMonster, MonsterPosition.NE_innerMonsters))
					{
						MonsterPosition.NE_innerMonsters.Push(newMonster);
					}
				}
				else
				{
					if (position == 2)
					{
						if (!MonsterPosition.findDuplicate(newMonster, MonsterPosition.NE_middleMonsters))
						{
							MonsterPosition.NE_middleMonsters.Push(newMonster);
						}
					}
					else
					{
						if (position == 3 && !MonsterPosition.findDuplicate(newMonster, MonsterPosition.NE_outerMonsters))
						{
							MonsterPosition.NE_outerMonsters.Push(newMonster);
						}
					}
				}
			}
			else
			{
				// E is reached only after N and NE fail to match; the order of the facing tests
				// has no effect on the result, because each string matches at most one of them.
				if (orientation == "E")
				{
					if (position == 1)
					{
						if (!MonsterPosition.findDuplicate(newMonster, MonsterPosition.E_innerMonsters))
						{
							MonsterPosition.E_innerMonsters.Push(newMonster);
						}
					}
					else
					{
						if (position == 2)
						{
							if (!MonsterPosition.findDuplicate(newMonster, MonsterPosition.E_middleMonsters))
							{
								MonsterPosition.E_middleMonsters.Push(newMonster);
							}
						}
						else
						{
							if (position == 3 && !MonsterPosition.findDuplicate(newMonster, MonsterPosition.E_outerMonsters))
							{
								MonsterPosition.E_outerMonsters.Push(newMonster);
							}
						}
					}
				}
				else
				{
					if (orientation == "SE")
					{
						if (position == 1)
						{
							if (!MonsterPosition.findDuplicate(newMonster, MonsterPosition.SE_innerMonsters))
							{
								MonsterPosition.SE_innerMonsters.Push(newMonster);
							}
						}
						else
						{
							if (position == 2)
							{
								if (!MonsterPosition.findDuplicate(newMonster, MonsterPosition.SE_middleMonsters))
								{
									MonsterPosition.SE_middleMonsters.Push(newMonster);
								}
							}
							else
							{
								if (position == 3 && !MonsterPosition.findDuplicate(newMonster, MonsterPosition.SE_outerMonsters))
								{
									MonsterPosition.SE_outerMonsters.Push(newMonster);
								}
							}
						}
					}
					else
					{
						if (orientation == "S")
						{
							if (position == 1)
							{
								if (!MonsterPosition.findDuplicate(newMonster, MonsterPosition.S_innerMonsters))
								{
									MonsterPosition.S_innerMonsters.Push(newMonster);
								}
							}
							else
							{
								if (position == 2)
								{
									if (!MonsterPosition.findDuplicate(newMonster, MonsterPosition.S_middleMonsters))
									{
										MonsterPosition.S_middleMonsters.Push(newMonster);
									}
								}
								else
								{
									if (position == 3 && !MonsterPosition.findDuplicate(newMonster, MonsterPosition.S_outerMonsters))
									{
										MonsterPosition.S_outerMonsters.Push(newMonster);
									}
								}
							}
						}
						else
						{
							if (orientation == "SW")
							{
								if (position == 1)
								{
									if (!MonsterPosition.findDuplicate(newMonster, MonsterPosition.SW_innerMonsters))
									{
										MonsterPosition.SW_innerMonsters.Push(newMonster);
									}
								}
								else
								{
									if (position == 2)
									{
										if (!MonsterPosition.findDuplicate(newMonster, MonsterPosition.SW_middleMonsters))
										{
											MonsterPosition.SW_middleMonsters.Push(newMonster);
										}
									}
									else
									{
										if (position == 3 && !MonsterPosition.findDuplicate(newMonster, MonsterPosition.SW_outerMonsters))
										{
											MonsterPosition.SW_outerMonsters.Push(newMonster);
										}
									}
								}
							}
							else
							{
								if (orientation == "W")
								{
									if (position == 1)
									{
										if (!MonsterPosition.findDuplicate(newMonster, MonsterPosition.W_innerMonsters))
										{
											MonsterPosition.W_innerMonsters.Push(newMonster);
										}
									}
									else
									{
										if (position == 2)
										{
											if (!MonsterPosition.findDuplicate(newMonster, MonsterPosition.W_middleMonsters))
											{
												MonsterPosition.W_middleMonsters.Push(newMonster);
											}
										}
										else
										{
											if (position == 3 && !MonsterPosition.findDuplicate(newMonster, MonsterPosition.W_outerMonsters))
											{
												MonsterPosition.W_outerMonsters.Push(newMonster);
											}
										}
									}
								}
								else
								{
									// NW is the last facing tested; any orientation outside the
									// eight listed falls past this branch and the call adds
									// nothing.
									if (orientation == "NW")
									{
										if (position == 1)
										{
											if (!MonsterPosition.findDuplicate(newMonster, MonsterPosition.NW_innerMonsters))
											{
												MonsterPosition.NW_innerMonsters.Push(newMonster);
											}
										}
										else
										{
											if (position == 2)
											{
												if (!MonsterPosition.findDuplicate(newMonster, MonsterPosition.NW_middleMonsters))
												{
													MonsterPosition.NW_middleMonsters.Push(newMonster);
												}
											}
											else
											{
												if (position == 3 && !MonsterPosition.findDuplicate(newMonster, MonsterPosition.NW_outerMonsters))
												{
													MonsterPosition.NW_outerMonsters.Push(newMonster);
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Removes newMonster from the array chosen by orientation and position, scanning with an index
	/// and splicing out each entry the Boo runtime's EqualityOperator reports as equal. This is a
	/// different comparison path from the GameObject == used by findDuplicate and killMonsterFrom.
	/// Because AddRawMonster never stores a duplicate, one match per array is the usual case. An
	/// unknown facing or a position outside 1 to 3 removes nothing.
	/// </summary>
	public static void DropRawMonster(UnityEngine.GameObject newMonster, string orientation, int position)
	{
		// Declared once for the whole method and reset to 0 in whichever branch runs, since only
		// one array is ever scanned per call.
		int index;
		if (orientation == "N")
		{
			if (position == 1)
			{
				index = 0;
				while (index < MonsterPosition.N_innerMonsters.length)
				{
					// For example, with the N inner array holding [a, b, c] and newMonster equal
					// to b, index 1 matches and Splice(1, 1) leaves [a, c].
					if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MonsterPosition.N_innerMonsters[index], newMonster))
					{
						// Splice(index, 1) removes one element and shifts the later entries down
						// by one, so the array's length shrinks by one.
						MonsterPosition.N_innerMonsters.Splice(index, 1);
					}
					index++;
				}
			}
			else
			{
				if (position == 2)
				{
					index = 0;
					while (index < MonsterPosition.N_middleMonsters.length)
					{
						if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MonsterPosition.N_middleMonsters[index], newMonster))
						{
							MonsterPosition.N_middleMonsters.Splice(index, 1);
						}
						index++;
					}
				}
				else
				{
					// A position other than 1, 2 or 3 leaves every N array untouched.
					if (position == 3)
					{
						index = 0;
						while (index < MonsterPosition.N_outerMonsters.length)
						{
							if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MonsterPosition.N_outerMonsters[index], newMonster))
							{
								MonsterPosition.N_outerMonsters.Splice(index, 1);
							}
							index++;
						}
					}
				}
			}
		}
		else
		{
			if (orientation == "NE")
			{
				if (position == 1)
				{
					index = 0;
					while (index < MonsterPosition.NE_innerMonsters.length)
					{
						if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MonsterPosition.NE_innerMonsters[index], newMonster))
						{
							MonsterPosition.NE_innerMonsters.Splice(index, 1);
						}
						index++;
					}
				}
				else
				{
					if (position == 2)
					{
						index = 0;
						while (index < MonsterPosition.NE_middleMonsters.length)
						{
							if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MonsterPosition.NE_middleMonsters[index], newMonster))
							{
								MonsterPosition.NE_middleMonsters.Splice(index, 1);
							}
							index++;
						}
					}
					else
					{
						if (position == 3)
						{
							index = 0;
							while (index < MonsterPosition.NE_outerMonsters.length)
							{
								if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MonsterPosition.NE_outerMonsters[index], newMonster))
								{
									MonsterPosition.NE_outerMonsters.Splice(index, 1);
								}
								index++;
							}
						}
					}
				}
			}
			else
			{
				if (orientation == "E")
				{
					if (position == 1)
					{
						index = 0;
						while (index < MonsterPosition.E_innerMonsters.length)
						{
							if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MonsterPosition.E_innerMonsters[index], newMonster))
							{
								MonsterPosition.E_innerMonsters.Splice(index, 1);
							}
							index++;
						}
					}
					else
					{
						if (position == 2)
						{
							index = 0;
							while (index < MonsterPosition.E_middleMonsters.length)
							{
								if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MonsterPosition.E_middleMonsters[index], newMonster))
								{
									MonsterPosition.E_middleMonsters.Splice(index, 1);
								}
								index++;
							}
						}
						else
						{
							if (position == 3)
							{
								index = 0;
								while (index < MonsterPosition.E_outerMonsters.length)
								{
									if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MonsterPosition.E_outerMonsters[index], newMonster))
									{
										MonsterPosition.E_outerMonsters.Splice(index, 1);
									}
									index++;
								}
							}
						}
					}
				}
				else
				{
					if (orientation == "SE")
					{
						if (position == 1)
						{
							index = 0;
							while (index < MonsterPosition.SE_innerMonsters.length)
							{
								if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MonsterPosition.SE_innerMonsters[index], newMonster))
								{
									MonsterPosition.SE_innerMonsters.Splice(index, 1);
								}
								index++;
							}
						}
						else
						{
							if (position == 2)
							{
								index = 0;
								while (index < MonsterPosition.SE_middleMonsters.length)
								{
									if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MonsterPosition.SE_middleMonsters[index], newMonster))
									{
										MonsterPosition.SE_middleMonsters.Splice(index, 1);
									}
									index++;
								}
							}
							else
							{
								if (position == 3)
								{
									index = 0;
									while (index < MonsterPosition.SE_outerMonsters.length)
									{
										if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MonsterPosition.SE_outerMonsters[index], newMonster))
										{
											MonsterPosition.SE_outerMonsters.Splice(index, 1);
										}
										index++;
									}
								}
							}
						}
					}
					else
					{
						// The S branch uses the same scan as N; only the arrays differ.
						if (orientation == "S")
						{
							if (position == 1)
							{
								index = 0;
								while (index < MonsterPosition.S_innerMonsters.length)
								{
									if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MonsterPosition.S_innerMonsters[index], newMonster))
									{
										MonsterPosition.S_innerMonsters.Splice(index, 1);
									}
									index++;
								}
							}
							else
							{
								if (position == 2)
								{
									index = 0;
									while (index < MonsterPosition.S_middleMonsters.length)
									{
										if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MonsterPosition.S_middleMonsters[index], newMonster))
										{
											MonsterPosition.S_middleMonsters.Splice(index, 1);
										}
										index++;
									}
								}
								else
								{
									if (position == 3)
									{
										index = 0;
										while (index < MonsterPosition.S_outerMonsters.length)
										{
											if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MonsterPosition.S_outerMonsters[index], newMonster))
											{
												MonsterPosition.S_outerMonsters.Splice(index, 1);
											}
											index++;
										}
									}
								}
							}
						}
						else
						{
							if (orientation == "SW")
							{
								if (position == 1)
								{
									index = 0;
									while (index < MonsterPosition.SW_innerMonsters.length)
									{
										if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MonsterPosition.SW_innerMonsters[index], newMonster))
										{
											MonsterPosition.SW_innerMonsters.Splice(index, 1);
										}
										index++;
									}
								}
								else
								{
									if (position == 2)
									{
										index = 0;
										while (index < MonsterPosition.SW_middleMonsters.length)
										{
											if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MonsterPosition.SW_middleMonsters[index], newMonster))
											{
												MonsterPosition.SW_middleMonsters.Splice(index, 1);
											}
											index++;
										}
									}
									else
									{
										if (position == 3)
										{
											index = 0;
											while (index < MonsterPosition.SW_outerMonsters.length)
											{
												if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MonsterPosition.SW_outerMonsters[index], newMonster))
												{
													MonsterPosition.SW_outerMonsters.Splice(index, 1);
												}
												index++;
											}
										}
									}
								}
							}
							else
							{
								if (orientation == "W")
								{
									if (position == 1)
									{
										index = 0;
										while (index < MonsterPosition.W_innerMonsters.length)
										{
											if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MonsterPosition.W_innerMonsters[index], newMonster))
											{
												MonsterPosition.W_innerMonsters.Splice(index, 1);
											}
											index++;
										}
									}
									else
									{
										if (position == 2)
										{
											index = 0;
											while (index < MonsterPosition.W_middleMonsters.length)
											{
												if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MonsterPosition.W_middleMonsters[index], newMonster))
												{
													MonsterPosition.W_middleMonsters.Splice(index, 1);
												}
												index++;
											}
										}
										else
										{
											if (position == 3)
											{
												index = 0;
												while (index < MonsterPosition.W_outerMonsters.length)
												{
													if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MonsterPosition.W_outerMonsters[index], newMonster))
													{
														MonsterPosition.W_outerMonsters.Splice(index, 1);
													}
													index++;
												}
											}
										}
									}
								}
								else
								{
									// The last facing; orientations that reach past this test
									// change nothing.
									if (orientation == "NW")
									{
										if (position == 1)
										{
											index = 0;
											while (index < MonsterPosition.NW_innerMonsters.length)
											{
												if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MonsterPosition.NW_innerMonsters[index], newMonster))
												{
													MonsterPosition.NW_innerMonsters.Splice(index, 1);
												}
												index++;
											}
										}
										else
										{
											if (position == 2)
											{
												index = 0;
												while (index < MonsterPosition.NW_middleMonsters.length)
												{
													if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MonsterPosition.NW_middleMonsters[index], newMonster))
													{
														MonsterPosition.NW_middleMonsters.Splice(index, 1);
													}
													index++;
												}
											}
											else
											{
												if (position == 3)
												{
													index = 0;
													while (index < MonsterPosition.NW_outerMonsters.length)
													{
														if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MonsterPosition.NW_outerMonsters[index], newMonster))
														{
															MonsterPosition.NW_outerMonsters.Splice(index, 1);
														}
														index++;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns the lowest ring number whose array for the facing is non-empty, testing inner (1),
	/// then middle (2), then outer (3). It returns 0 when all three are empty or the facing is
	/// unknown. For example, with the NE inner array empty and the NE middle array holding one
	/// monster, the result is 2, however many monsters sit in the outer ring. Only the length of
	/// each array is checked; the monsters themselves are never read.
	/// </summary>
	public static int getClosestMonsterPosition(string orientation)
	{
		int result;
		if (orientation == "N")
		{
			if (MonsterPosition.N_innerMonsters.length > 0)
			{
				result = 1;
			}
			else
			{
				if (MonsterPosition.N_middleMonsters.length > 0)
				{
					result = 2;
				}
				else
				{
					if (MonsterPosition.N_outerMonsters.length > 0)
					{
						result = 3;
					}
					else
					{
						// 0 means the facing has no registered monster; it is not a valid ring for
						// getMonstersFrom, which returns null for it, so callers must test for 0
						// first.
						result = 0;
					}
				}
			}
		}
		else
		{
			if (orientation == "NE")
			{
				if (MonsterPosition.NE_innerMonsters.length > 0)
				{
					result = 1;
				}
				else
				{
					if (MonsterPosition.NE_middleMonsters.length > 0)
					{
						result = 2;
					}
					else
					{
						if (MonsterPosition.NE_outerMonsters.length > 0)
						{
							result = 3;
						}
						else
						{
							result = 0;
						}
					}
				}
			}
			else
			{
				// Same inner-to-outer priority as N, applied to the E arrays.
				if (orientation == "E")
				{
					if (MonsterPosition.E_innerMonsters.length > 0)
					{
						result = 1;
					}
					else
					{
						if (MonsterPosition.E_middleMonsters.length > 0)
						{
							result = 2;
						}
						else
						{
							if (MonsterPosition.E_outerMonsters.length > 0)
							{
								result = 3;
							}
							else
							{
								result = 0;
							}
						}
					}
				}
				else
				{
					if (orientation == "SE")
					{
						if (MonsterPosition.SE_innerMonsters.length > 0)
						{
							result = 1;
						}
						else
						{
							if (MonsterPosition.SE_middleMonsters.length > 0)
							{
								result = 2;
							}
							else
							{
								if (MonsterPosition.SE_outerMonsters.length > 0)
								{
									result = 3;
								}
								else
								{
									result = 0;
								}
							}
						}
					}
					else
					{
						if (orientation == "S")
						{
							if (MonsterPosition.S_innerMonsters.length > 0)
							{
								result = 1;
							}
							else
							{
								if (MonsterPosition.S_middleMonsters.length > 0)
								{
									result = 2;
								}
								else
								{
									if (MonsterPosition.S_outerMonsters.length > 0)
									{
										result = 3;
									}
									else
									{
										result = 0;
									}
								}
							}
						}
						else
						{
							if (orientation == "SW")
							{
								if (MonsterPosition.SW_innerMonsters.length > 0)
								{
									result = 1;
								}
								else
								{
									if (MonsterPosition.SW_middleMonsters.length > 0)
									{
										result = 2;
									}
									else
									{
										if (MonsterPosition.SW_outerMonsters.length > 0)
										{
											result = 3;
										}
										else
										{
											result = 0;
										}
									}
								}
							}
							else
							{
								if (orientation == "W")
								{
									if (MonsterPosition.W_innerMonsters.length > 0)
									{
										result = 1;
									}
									else
									{
										if (MonsterPosition.W_middleMonsters.length > 0)
										{
											result = 2;
										}
										else
										{
											if (MonsterPosition.W_outerMonsters.length > 0)
											{
												result = 3;
											}
											else
											{
												result = 0;
											}
										}
									}
								}
								else
								{
									if (orientation == "NW")
									{
										if (MonsterPosition.NW_innerMonsters.length > 0)
										{
											result = 1;
										}
										else
										{
											if (MonsterPosition.NW_middleMonsters.length > 0)
											{
												result = 2;
											}
											else
											{
												if (MonsterPosition.NW_outerMonsters.length > 0)
												{
													result = 3;
												}
												else
												{
													result = 0;
												}
											}
										}
									}
									else
									{
										// An unrecognised orientation also gives 0, the same
										// answer as a facing whose three rings are empty.
										result = 0;
									}
								}
							}
						}
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the stored array itself for the facing and ring, not a separate list. Pushing to or
	/// splicing the returned value changes the registry directly, and a later cleanArray swaps in
	/// new arrays, leaving the returned one outside the registry. Any position other than 1 to 3,
	/// or an unknown facing, gives null.
	/// </summary>
	public static UnityScript.Lang.Array getMonstersFrom(string orientation, int position)
	{
		UnityScript.Lang.Array result;
		// Only one branch assigns result, so exactly one of the twenty-four arrays, or null, is
		// returned.
		if (orientation == "N")
		{
			if (position == 1)
			{
				result = MonsterPosition.N_innerMonsters;
			}
			else
			{
				if (position == 2)
				{
					result = MonsterPosition.N_middleMonsters;
				}
				else
				{
					if (position == 3)
					{
						result = MonsterPosition.N_outerMonsters;
					}
					else
					{
						// An out-of-range position yields null rather than an empty array, so
						// callers that can pass 0 from getClosestMonsterPosition need a null
						// check.
						result = null;
					}
				}
			}
		}
		else
		{
			if (orientation == "NE")
			{
				if (position == 1)
				{
					result = MonsterPosition.NE_innerMonsters;
				}
				else
				{
					if (position == 2)
					{
						result = MonsterPosition.NE_middleMonsters;
					}
					else
					{
						if (position == 3)
						{
							result = MonsterPosition.NE_outerMonsters;
						}
						else
						{
							result = null;
						}
					}
				}
			}
			else
			{
				if (orientation == "E")
				{
					if (position == 1)
					{
						result = MonsterPosition.E_innerMonsters;
					}
					else
					{
						if (position == 2)
						{
							result = MonsterPosition.E_middleMonsters;
						}
						else
						{
							if (position == 3)
							{
								result = MonsterPosition.E_outerMonsters;
							}
							else
							{
								result = null;
							}
						}
					}
				}
				else
				{
					if (orientation == "SE")
					{
						if (position == 1)
						{
							result = MonsterPosition.SE_innerMonsters;
						}
						else
						{
							if (position == 2)
							{
								result = MonsterPosition.SE_middleMonsters;
							}
							else
							{
								if (position == 3)
								{
									result = MonsterPosition.SE_outerMonsters;
								}
								else
								{
									result = null;
								}
							}
						}
					}
					else
					{
						if (orientation == "S")
						{
							if (position == 1)
							{
								result = MonsterPosition.S_innerMonsters;
							}
							else
							{
								if (position == 2)
								{
									result = MonsterPosition.S_middleMonsters;
								}
								else
								{
									if (position == 3)
									{
										result = MonsterPosition.S_outerMonsters;
									}
									else
									{
										result = null;
									}
								}
							}
						}
						else
						{
							if (orientation == "SW")
							{
								if (position == 1)
								{
									result = MonsterPosition.SW_innerMonsters;
								}
								else
								{
									if (position == 2)
									{
										result = MonsterPosition.SW_middleMonsters;
									}
									else
									{
										if (position == 3)
										{
											result = MonsterPosition.SW_outerMonsters;
										}
										else
										{
											result = null;
										}
									}
								}
							}
							else
							{
								if (orientation == "W")
								{
									if (position == 1)
									{
										result = MonsterPosition.W_innerMonsters;
									}
									else
									{
										if (position == 2)
										{
											result = MonsterPosition.W_middleMonsters;
										}
										else
										{
											if (position == 3)
											{
												result = MonsterPosition.W_outerMonsters;
											}
											else
											{
												result = null;
											}
										}
									}
								}
								else
								{
									if (orientation == "NW")
									{
										if (position == 1)
										{
											result = MonsterPosition.NW_innerMonsters;
										}
										else
										{
											if (position == 2)
											{
												result = MonsterPosition.NW_middleMonsters;
											}
											else
											{
												if (position == 3)
												{
													result = MonsterPosition.NW_outerMonsters;
												}
												else
												{
													result = null;
												}
											}
										}
									}
									else
									{
										// Unknown orientations end here, also returning null.
										result = null;
									}
								}
							}
						}
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Joins the inner, middle and outer arrays of one facing with concat, so the result lists
	/// inner monsters first, then middle, then outer, each group in arrival order. For example,
	/// with N inner [a], middle [] and outer [b, c], the result is [a, b, c].
	/// </summary>
	public static UnityScript.Lang.Array GetAllMonstersFromOrientation(string orientation)
	{
		// Starts as null and is assigned only inside a matching branch, so an orientation outside
		// the eight listed returns null rather than an empty array.
		UnityScript.Lang.Array allMonsters = null;
		if (orientation == "N")
		{
			// concat is called on the inner array with the other two as arguments, which fixes the
			// inner, middle, outer order of the result.
			allMonsters = MonsterPosition.N_innerMonsters.concat(MonsterPosition.N_middleMonsters, MonsterPosition.N_outerMonsters);
		}
		else
		{
			if (orientation == "NE")
			{
				allMonsters = MonsterPosition.NE_innerMonsters.concat(MonsterPosition.NE_middleMonsters, MonsterPosition.NE_outerMonsters);
			}
			else
			{
				if (orientation == "E")
				{
					allMonsters = MonsterPosition.E_innerMonsters.concat(MonsterPosition.E_middleMonsters, MonsterPosition.E_outerMonsters);
				}
				else
				{
					if (orientation == "SE")
					{
						allMonsters = MonsterPosition.SE_innerMonsters.concat(MonsterPosition.SE_middleMonsters, MonsterPosition.SE_outerMonsters);
					}
					else
					{
						if (orientation == "S")
						{
							allMonsters = MonsterPosition.S_innerMonsters.concat(MonsterPosition.S_middleMonsters, MonsterPosition.S_outerMonsters);
						}
						else
						{
							if (orientation == "SW")
							{
								allMonsters = MonsterPosition.SW_innerMonsters.concat(MonsterPosition.SW_middleMonsters, MonsterPosition.SW_outerMonsters);
							}
							else
							{
								if (orientation == "W")
								{
									allMonsters = MonsterPosition.W_innerMonsters.concat(MonsterPosition.W_middleMonsters, MonsterPosition.W_outerMonsters);
								}
								else
								{
									if (orientation == "NW")
									{
										allMonsters = MonsterPosition.NW_innerMonsters.concat(MonsterPosition.NW_middleMonsters, MonsterPosition.NW_outerMonsters);
									}
								}
							}
						}
					}
				}
			}
		}
		return allMonsters;
	}

	/// <summary>
	/// Removes deadMonster from the array that getMonstersFrom would return for the same
	/// orientation and position. The lookup comes first and the removal loop after it, so only one
	/// array is searched, and matching uses GameObject == as findDuplicate does. monsters stays
	/// null unless both orientation and position match a listed case, and the loop reads its
	/// length, so callers must pass one of the eight facings and a position from 1 to 3.
	/// </summary>
	public static void killMonsterFrom(UnityEngine.GameObject deadMonster, string orientation, int position)
	{
		UnityScript.Lang.Array monsters = null;
		// This branch only selects the array; nothing is removed until the shared loop at the end
		// of the method.
		if (orientation == "N")
		{
			if (position == 1)
			{
				monsters = MonsterPosition.N_innerMonsters;
			}
			else
			{
				if (position == 2)
				{
					monsters = MonsterPosition.N_middleMonsters;
				}
				else
				{
					if (position == 3)
					{
						monsters = MonsterPosition.N_outerMonsters;
					}
				}
			}
		}
		else
		{
			if (orientation == "NE")
			{
				if (position == 1)
				{
					monsters = MonsterPosition.NE_innerMonsters;
				}
				else
				{
					if (position == 2)
					{
						monsters = MonsterPosition.NE_middleMonsters;
					}
					else
					{
						if (position == 3)
						{
							monsters = MonsterPosition.NE_outerMonsters;
						}
					}
				}
			}
			else
			{
				if (orientation == "E")
				{
					if (position == 1)
					{
						monsters = MonsterPosition.E_innerMonsters;
					}
					else
					{
						if (position == 2)
						{
							monsters = MonsterPosition.E_middleMonsters;
						}
						else
						{
							if (position == 3)
							{
								monsters = MonsterPosition.E_outerMonsters;
							}
						}
					}
				}
				else
				{
					if (orientation == "SE")
					{
						if (position == 1)
						{
							monsters = MonsterPosition.SE_innerMonsters;
						}
						else
						{
							if (position == 2)
							{
								monsters = MonsterPosition.SE_middleMonsters;
							}
							else
							{
								if (position == 3)
								{
									monsters = MonsterPosition.SE_outerMonsters;
								}
							}
						}
					}
					else
					{
						if (orientation == "S")
						{
							if (position == 1)
							{
								monsters = MonsterPosition.S_innerMonsters;
							}
							else
							{
								if (position == 2)
								{
									monsters = MonsterPosition.S_middleMonsters;
								}
								else
								{
									if (position == 3)
									{
										monsters = MonsterPosition.S_outerMonsters;
									}
								}
							}
						}
						else
						{
							if (orientation == "SW")
							{
								if (position == 1)
								{
									monsters = MonsterPosition.SW_innerMonsters;
								}
								else
								{
									if (position == 2)
									{
										monsters = MonsterPosition.SW_middleMonsters;
									}
									else
									{
										if (position == 3)
										{
											monsters = MonsterPosition.SW_outerMonsters;
										}
									}
								}
							}
							else
							{
								if (orientation == "W")
								{
									if (position == 1)
									{
										monsters = MonsterPosition.W_innerMonsters;
									}
									else
									{
										if (position == 2)
										{
											monsters = MonsterPosition.W_middleMonsters;
										}
										else
										{
											if (position == 3)
											{
												monsters = MonsterPosition.W_outerMonsters;
											}
										}
									}
								}
								else
								{
									if (orientation == "NW")
									{
										if (position == 1)
										{
											monsters = MonsterPosition.NW_innerMonsters;
										}
										else
										{
											if (position == 2)
											{
												monsters = MonsterPosition.NW_middleMonsters;
											}
											else
											{
												if (position == 3)
												{
													monsters = MonsterPosition.NW_outerMonsters;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// The bound reads monsters.length on every pass, so the index is checked against the
		// shortened length after a Splice.
		for (int i = 0; i < monsters.length; i++)
		{
			// Entries that aren't GameObjects become null through the as-cast and so can't equal a
			// live deadMonster.
			UnityEngine.GameObject listedMonster = monsters[i] as UnityEngine.GameObject;
			if (listedMonster == deadMonster)
			{
				// Splice(i, 1) takes out the single matching entry and closes the gap, keeping the
				// other monsters in arrival order.
				monsters.Splice(i, 1);
			}
		}
	}

	/// <summary>
	/// Tests theMonsterName against fixed fragments with String.Contains, which is ordinal and
	/// case-sensitive, and returns the display name tied to the first fragment found. When no
	/// fragment matches, the result stays null. A name with extra text still matches, so
	/// "GiantToad(Clone)" gives toadName. theMonsterName must not be null, because Contains is
	/// called on it directly.
	/// </summary>
	public static string GetMonsterName(string theMonsterName)
	{
		string result = null;
		// Fragments are tested in this order and the first hit wins. No current fragment contains
		// another, so names such as "ZombiePumpkin" and "PumpkinKing" are not caught by this
		// MinionPumpkin test. A new fragment that contains an existing one must be placed above
		// it, or the shorter fragment will claim it.
		if (theMonsterName.Contains("MinionPumpkin"))
		{
			result = MonsterPosition.pumpkinName;
		}
		else
		{
			if (theMonsterName.Contains("BigMo"))
			{
				result = MonsterPosition.plantName;
			}
			else
			{
				if (theMonsterName.Contains("FireCorn"))
				{
					result = MonsterPosition.cornName;
				}
				else
				{
					if (theMonsterName.Contains("SourPo"))
					{
						result = MonsterPosition.potatoName;
					}
					else
					{
						if (theMonsterName.Contains("ZombiePumpkin"))
						{
							result = MonsterPosition.zombieName;
						}
						else
						{
							// PumpkinKing maps to boss1Name, and GrayOgre further down maps to
							// boss2Name.
							if (theMonsterName.Contains("PumpkinKing"))
							{
								result = MonsterPosition.boss1Name;
							}
							else
							{
								if (theMonsterName.Contains("MinionGoblin"))
								{
									result = MonsterPosition.goblinName;
								}
								else
								{
									if (theMonsterName.Contains("AcidSpider"))
									{
										result = MonsterPosition.spiderName;
									}
									else
									{
										if (theMonsterName.Contains("Harpie"))
										{
											result = MonsterPosition.harpieName;
										}
										else
										{
											// TNTGoblin does not contain MinionGoblin, so the
											// earlier goblin test does not intercept it.
											if (theMonsterName.Contains("TNTGoblin"))
											{
												result = MonsterPosition.tntGoblinName;
											}
											else
											{
												if (theMonsterName.Contains("ForestTroll"))
												{
													result = MonsterPosition.trollName;
												}
												else
												{
													if (theMonsterName.Contains("GrayOgre"))
													{
														result = MonsterPosition.boss2Name;
													}
													else
													{
														// GiantToad is the last test; a name matching none
														// of the thirteen fragments leaves result null,
														// which callers must handle before they show it.
														if (theMonsterName.Contains("GiantToad"))
														{
															result = MonsterPosition.toadName;
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		return result;
	}
}
