// The in-game state (GUIControl.currentState) under the names that some scripts use.
public static class States { public const int IN_GAME = GUIControl.IN_GAME; }

public static class StateControl { public const int TowerLevel = GUIControl.IN_GAME; }

// The loadout (currentState 0): the level is loaded and the player picks orbs and defenses.
public enum STATES { STATE_INGAME_EDITOR = 0 }
