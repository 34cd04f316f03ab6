/*
 * Keeps, for each of eight compass orientations, three position slots that record which defense
 * kinds occupy them, all in static arrays shared by every caller. UseQuadrant claims a slot,
 * KillFromQuadrant subtracts a kind back out, GetFromQuadrant reads a slot, and cleanQuadrants
 * empties every slot. A slot's value is the sum of the kinds placed in it, so kinds 1 and 2 can
 * share one slot to reach 3, after which it accepts nothing more. Orientation strings other than
 * the eight handled are ignored, and a position outside 0 to 2 throws IndexOutOfRangeException.
 */
using System;

/// <summary>
/// Has only static members, so the state belongs to the type and persists until cleanQuadrants
/// resets it.
/// </summary>
public abstract class UsedDefenses
{
    /// <summary>
    /// Each array holds one value per position 0 to 2 for its orientation, where 0 means the slot
    /// is empty.
    /// </summary>
    [NonSerialized]
    private static int[] Used_N = new int[3];

    [NonSerialized]
    private static int[] Used_NE = new int[3];

    [NonSerialized]
    private static int[] Used_E = new int[3];

    [NonSerialized]
    private static int[] Used_SE = new int[3];

    [NonSerialized]
    private static int[] Used_S = new int[3];

    [NonSerialized]
    private static int[] Used_SW = new int[3];

    [NonSerialized]
    private static int[] Used_W = new int[3];

    [NonSerialized]
    private static int[] Used_NW = new int[3];

    /// <summary>
    /// Returns true when the kind was recorded in the slot and false when the slot refuses it; the
    /// same three-way test is repeated for every orientation.
    /// </summary>
    public static bool UseQuadrant(string orientation, int position, int kind)
    {
        if (orientation == "N")
        {
            // An empty slot takes any kind as it is, including a kind of 3 or more, which then
            // blocks further additions.
            if (UsedDefenses.Used_N[position] == 0)
            {
                UsedDefenses.Used_N[position] = kind;
            }
            else if (UsedDefenses.Used_N[position] >= 3 || UsedDefenses.Used_N[position] == kind || kind >= 3)
            {
                // Refuses when the slot is already at 3 or more, already holds this same kind, or
                // the new kind is 3 or more; for example a slot holding 1 refuses kind 1, and a
                // slot holding 2 refuses kind 3.
                return false;
            }
            else
            {
                // The sum encodes both occupants: a slot holding 1 given kind 2 becomes 3, and a
                // slot holding 2 given kind 1 also becomes 3.
                UsedDefenses.Used_N[position] = UsedDefenses.Used_N[position] + kind;
            }
        }
        else if (orientation == "NE")
        {
            if (UsedDefenses.Used_NE[position] == 0)
            {
                UsedDefenses.Used_NE[position] = kind;
            }
            else if (UsedDefenses.Used_NE[position] >= 3 || UsedDefenses.Used_NE[position] == kind || kind >= 3)
            {
                return false;
            }
            else
            {
                UsedDefenses.Used_NE[position] = UsedDefenses.Used_NE[position] + kind;
            }
        }
        else if (orientation == "E")
        {
            if (UsedDefenses.Used_E[position] == 0)
            {
                UsedDefenses.Used_E[position] = kind;
            }
            else if (UsedDefenses.Used_E[position] >= 3 || UsedDefenses.Used_E[position] == kind || kind >= 3)
            {
                return false;
            }
            else
            {
                UsedDefenses.Used_E[position] = UsedDefenses.Used_E[position] + kind;
            }
        }
        else if (orientation == "SE")
        {
            if (UsedDefenses.Used_SE[position] == 0)
            {
                UsedDefenses.Used_SE[position] = kind;
            }
            else if (UsedDefenses.Used_SE[position] >= 3 || UsedDefenses.Used_SE[position] == kind || kind >= 3)
            {
                return false;
            }
            else
            {
                UsedDefenses.Used_SE[position] = UsedDefenses.Used_SE[position] + kind;
            }
        }
        else if (orientation == "S")
        {
            if (UsedDefenses.Used_S[position] == 0)
            {
                UsedDefenses.Used_S[position] = kind;
            }
            else if (UsedDefenses.Used_S[position] >= 3 || UsedDefenses.Used_S[position] == kind || kind >= 3)
            {
                return false;
            }
            else
            {
                UsedDefenses.Used_S[position] = UsedDefenses.Used_S[position] + kind;
            }
        }
        else if (orientation == "SW")
        {
            if (UsedDefenses.Used_SW[position] == 0)
            {
                UsedDefenses.Used_SW[position] = kind;
            }
            else if (UsedDefenses.Used_SW[position] >= 3 || UsedDefenses.Used_SW[position] == kind || kind >= 3)
            {
                return false;
            }
            else
            {
                UsedDefenses.Used_SW[position] = UsedDefenses.Used_SW[position] + kind;
            }
        }
        else if (orientation == "W")
        {
            if (UsedDefenses.Used_W[position] == 0)
            {
                UsedDefenses.Used_W[position] = kind;
            }
            else if (UsedDefenses.Used_W[position] >= 3 || UsedDefenses.Used_W[position] == kind || kind >= 3)
            {
                return false;
            }
            else
            {
                UsedDefenses.Used_W[position] = UsedDefenses.Used_W[position] + kind;
            }
        }
        else if (orientation == "NW")
        {
            if (UsedDefenses.Used_NW[position] == 0)
            {
                UsedDefenses.Used_NW[position] = kind;
            }
            else if (UsedDefenses.Used_NW[position] >= 3 || UsedDefenses.Used_NW[position] == kind || kind >= 3)
            {
                return false;
            }
            else
            {
                UsedDefenses.Used_NW[position] = UsedDefenses.Used_NW[position] + kind;
            }
        }
        // Reached after a successful store, and also for an unrecognised orientation, which
        // changes nothing but still reports true.
        return true;
    }

    /// <summary>
    /// Undoes a UseQuadrant by subtracting the kind with no checks, so callers must pass a kind the
    /// slot actually holds; for example a slot at 3 with kind 2 removed drops to 1 and can accept
    /// kind 2 again.
    /// </summary>
    public static void KillFromQuadrant(string orientation, int position, int kind)
    {
        if (orientation == "N")
        {
            UsedDefenses.Used_N[position] = UsedDefenses.Used_N[position] - kind;
            // Each branch returns once its orientation matched, because only one can match; an
            // unrecognised orientation falls through and changes nothing.
            return;
        }
        if (orientation == "NE")
        {
            UsedDefenses.Used_NE[position] = UsedDefenses.Used_NE[position] - kind;
            return;
        }
        if (orientation == "E")
        {
            UsedDefenses.Used_E[position] = UsedDefenses.Used_E[position] - kind;
            return;
        }
        if (orientation == "SE")
        {
            UsedDefenses.Used_SE[position] = UsedDefenses.Used_SE[position] - kind;
            return;
        }
        if (orientation == "S")
        {
            UsedDefenses.Used_S[position] = UsedDefenses.Used_S[position] - kind;
            return;
        }
        if (orientation == "SW")
        {
            UsedDefenses.Used_SW[position] = UsedDefenses.Used_SW[position] - kind;
            return;
        }
        if (orientation == "W")
        {
            UsedDefenses.Used_W[position] = UsedDefenses.Used_W[position] - kind;
            return;
        }
        if (orientation == "NW")
        {
            UsedDefenses.Used_NW[position] = UsedDefenses.Used_NW[position] - kind;
        }
    }

    /// <summary>
    /// Replaces each array with a new zero-filled one, so every slot reads 0 afterwards and
    /// UseQuadrant accepts any kind again.
    /// </summary>
    public static void cleanQuadrants()
    {
        UsedDefenses.Used_N = new int[3];
        UsedDefenses.Used_NE = new int[3];
        UsedDefenses.Used_E = new int[3];
        UsedDefenses.Used_SE = new int[3];
        UsedDefenses.Used_S = new int[3];
        UsedDefenses.Used_SW = new int[3];
        UsedDefenses.Used_W = new int[3];
        UsedDefenses.Used_NW = new int[3];
    }

    /// <summary>
    /// Reads the current sum in one slot without changing it.
    /// </summary>
    public static int GetFromQuadrant(string theOrientation, int thePosition)
    {
        // Stays 0 for an unrecognised orientation, which the caller cannot tell apart from an
        // empty slot.
        int result = 0;
        if (theOrientation == "N")
        {
            result = UsedDefenses.Used_N[thePosition];
        }
        else if (theOrientation == "NE")
        {
            result = UsedDefenses.Used_NE[thePosition];
        }
        else if (theOrientation == "E")
        {
            result = UsedDefenses.Used_E[thePosition];
        }
        else if (theOrientation == "SE")
        {
            result = UsedDefenses.Used_SE[thePosition];
        }
        else if (theOrientation == "S")
        {
            result = UsedDefenses.Used_S[thePosition];
        }
        else if (theOrientation == "SW")
        {
            result = UsedDefenses.Used_SW[thePosition];
        }
        else if (theOrientation == "W")
        {
            result = UsedDefenses.Used_W[thePosition];
        }
        else if (theOrientation == "NW")
        {
            result = UsedDefenses.Used_NW[thePosition];
        }
        return result;
    }
}
