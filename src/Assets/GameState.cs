/*
 * Serializable holder for a single integer game state value.
 */
using UnityEngine;

[System.Serializable]
public class GameState {
	public int currentState;

}
