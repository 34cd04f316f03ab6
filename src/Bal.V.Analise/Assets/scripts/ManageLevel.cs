/*
 * Holds level-wide state in static fields that any script can read or write: window and scene
 * sizes, the monster count, and flags for the last wave, a win and the game's end. NonSerialized
 * keeps these fields out of serialized data.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public static class ManageLevel
{
    [NonSerialized]
    public static float windowWidth;
	
    [NonSerialized]
    public static float windowHeight;
	
    [NonSerialized]
    public static float sceneWidth;
	
    [NonSerialized]
    public static float sceneHeight;
	
    [NonSerialized]
    public static int monstersInLevel;
	
    [NonSerialized]
    public static bool isLastWave;
	
    [NonSerialized]
    public static bool isGameWon;
	
    [NonSerialized]
    public static bool isGameEnded;
}
