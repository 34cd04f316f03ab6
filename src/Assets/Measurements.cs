/*
 * Window size in pixels and visible scene size in world units, with halves.
 */
using UnityEngine;

[System.Serializable]
public class Measurements {
	public float windowWidth;
	public float windowHeight;
	public float sceneWidth;
	public float sceneHeight;
	public float halfSceneWidth;
	public float halfSceneHeight;

	public Measurements(){}
}
