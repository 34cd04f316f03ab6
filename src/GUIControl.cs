/*
 * Holds game-wide state as static fields on an abstract class, so scripts read and write one
 * shared copy and the values last across scene loads for the life of the process. The fields cover
 * scene and level numbers, unlock flags and maximum levels for defenses, spells, elementals and
 * orbs, and the recently used selections. Nothing guards concurrent or out-of-order writes; any
 * write is visible everywhere at once.
 */
using System;
using UnityEngine;

public abstract class GUIControl
{
	[NonSerialized]
	public static int sceneNumber = 1;

	[NonSerialized]
	public static int levelToLoad = 1;

	/// <summary>
	/// Starts at 1, which equals IN_GAME, so states.PLAYING, GameState.InGame and States.Running
	/// all match it at startup.
	/// </summary>
	[NonSerialized]
	public static int currentState = 1;

	/// <summary>
	/// Fixed at four slots, each null until assigned; an index outside 0 to 3 throws
	/// IndexOutOfRangeException.
	/// </summary>
	[NonSerialized]
	public static UnityEngine.GameObject[] ActiveHoles = new UnityEngine.GameObject[4];

	[NonSerialized]
	public static UnityEngine.GameObject LastMonster;

	[NonSerialized]
	public static int DeadCounter;

	[NonSerialized]
	public static float SecondCounter;

	[NonSerialized]
	public static float GoldMultiplier = 1f;

	[NonSerialized]
	public static bool JustStarted = true;

	[NonSerialized]
	public static int highestLevelLoaded = 1;

	[NonSerialized]
	public static bool DoLevelSelectAnimation;

	[NonSerialized]
	public static int lastLevelPlayed = 1;

	[NonSerialized]
	public static int CurrentSlot;

	[NonSerialized]
	public static int MaxBarricadeLevel;

	[NonSerialized]
	public static int MaxThornLevel;

	[NonSerialized]
	public static bool ThornFound;

	[NonSerialized]
	public static int MaxBloodyThornLevel;

	[NonSerialized]
	public static int MaxFireSpell;

	[NonSerialized]
	public static int MaxIceSpell;

	[NonSerialized]
	public static int MaxLightningSpell;

	[NonSerialized]
	public static bool LightningSpellFound;

	[NonSerialized]
	public static int MaxCharmSpell;

	[NonSerialized]
	public static bool CharmSpellFound;

	/// <summary>
	/// Three slots: the first starts at 0 and the other two at -1. LastUsedElementals and
	/// LastUsedOrbs use the same starting layout.
	/// </summary>
	[NonSerialized]
	public static int[] LastUsedDefenses = new int[] { 0, -1, -1 };

	[NonSerialized]
	public static int[] LastUsedElementals = new int[] { 0, -1, -1 };

	[NonSerialized]
	public static int MaxFireLevel;

	[NonSerialized]
	public static bool FireFound;

	[NonSerialized]
	public static int MaxIceLevel;

	[NonSerialized]
	public static bool IceFound;

	[NonSerialized]
	public static int MaxWindLevel;

	/// <summary>
	/// Returns MaxWindLevel itself, so a write to that field shows here at once; no separate wind
	/// level is stored.
	/// </summary>
	public static int WindLevel { get { return MaxWindLevel; } }

	[NonSerialized]
	public static bool WindFound;

	[NonSerialized]
	public static int MaxEarthLevel;

	[NonSerialized]
	public static int MaxShadowLevel;

	[NonSerialized]
	public static bool ShadowFound;

	[NonSerialized]
	public static int MaxLightLevel;

	[NonSerialized]
	public static bool TigerFound;

	[NonSerialized]
	public static bool DragonFound;

	[NonSerialized]
	public static bool FairyFound;

	[NonSerialized]
	public static int MaxTigerLevel;

	[NonSerialized]
	public static int MaxDragonLevel;

	[NonSerialized]
	public static int MaxFairyLevel;

	[NonSerialized]
	public static bool MageOrbFound;

	[NonSerialized]
	public static int MaxMageOrbLevel;

	[NonSerialized]
	public static bool SpearOrbFound;

	[NonSerialized]
	public static int MaxSpearOrbLevel;

	[NonSerialized]
	public static bool AxeOrbFound;

	[NonSerialized]
	public static int MaxAxeOrbLevel;

	[NonSerialized]
	public static bool BallistaOrbFound;

	[NonSerialized]
	public static int MaxBallistaOrbLevel;

	[NonSerialized]
	public static bool CatapultOrbFound;

	[NonSerialized]
	public static int MaxCatapultOrbLevel;

	/// <summary>
	/// The other orb maximums start at 0, but this one starts at 1, and it has no matching Found
	/// flag.
	/// </summary>
	[NonSerialized]
	public static int MaxArrowOrbLevel = 1;

	[NonSerialized]
	public static int[] LastUsedOrbs = new int[] { 0, -1, -1 };

	[NonSerialized]
	public static int CurrentKingsFavor = 900000;

	[NonSerialized]
	public static string currentName = "MaryAnn";

	/// <summary>
	/// Both window sizes stay 0 until something assigns them.
	/// </summary>
	[NonSerialized]
	public static float windowWidth;

	[NonSerialized]
	public static float windowHeight;

	[NonSerialized]
	public static string sceneToLoad;

	[NonSerialized]
	public static int UsedLanguage;

	/// <summary>
	/// The enum member and both nested constants take this value, so changing it changes all three
	/// together.
	/// </summary>
	public const int IN_GAME = 1;

	/// <summary>
	/// Cast a member to int before comparing it with currentState; TUTORIAL is -1.
	/// </summary>
	public enum states { TUTORIAL = -1, PLAYING = IN_GAME }

	public static class GameState { public const int InGame = IN_GAME; }

	public static class States { public const int Running = IN_GAME; }
}
