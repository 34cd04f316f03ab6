/*
 * Holds the camera, its zoom and position, and orthographic size limits per device, defaulting
 * iPhone to 10 to 20 and iPad to 15 to 30.
 */
using UnityEngine;

[System.Serializable]
public class MainCameraControl {
	public Camera mainCamera;
	public float cameraZoom;
	public Vector3 cameraPosition;

	public float MaxIphoneScale;
	public float MinIphoneScale;
	public float MaxIpadScale;
	public float MinIpadScale;

	public MainCameraControl(){
		MaxIphoneScale = 20f;
		MinIphoneScale = 10f;
		MaxIpadScale = 30f;
		MinIpadScale = 15f;
	}
}
