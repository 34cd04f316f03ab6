/*
 * Tilts this object about its local X axis from 300 degrees toward 430 (shown as 70) over a time
 * taken from the parent weaponControl's distance divided by its speed, then destroys the object
 * after a fixed 4 seconds. Start sets that time, the starting angle and a position offset. Each
 * Update grows the increment and applies it until the angle enters its stop band.
 */
using UnityEngine;

[System.Serializable]
public class weaponAnimation : MonoBehaviour {
	public float animationTime;
	public float specialChangeX;
	public float specialChangeY;
	
	private float startTime;
	private float increment;
	private float startRotation = 300;
	private float endRotation = 430;
	private float lastForSeconds = 4;
	private bool _isRotating = true;
	private float _counter;
	
	public void setUpwards () {
		float rotation = startRotation;
		Vector3 angles = transform.localEulerAngles;
		angles.x = rotation;
		transform.localEulerAngles = angles;
	}
	public void setIncrement () {
		startTime += Time.deltaTime;
		// Example: distance 10 and speed 5 give animationTime 2; after 1 second the fraction is
		// 0.5, so increment is 130 × 0.5 = 65.
		float changeInRotation = startTime / animationTime;
		float totalChange = endRotation - startRotation;
		increment = totalChange * changeInRotation;
	}
	public void TurnDownwards () {
		float rotation = startRotation + increment;
		if (rotation > 360){
			rotation -= 360;
			if (rotation > 360)
 				rotation = 65;
 		}
 		// A wrapped angle strictly between 60 and 70 (a raw angle between 420 and 430) stops the
 		// rotation; a raw 365 shows as 5.
 		if (rotation > 60 && rotation < 70)
 			_isRotating = false;
		Vector3 angles = transform.localEulerAngles;
		angles.x = rotation;
		transform.localEulerAngles = angles;
	}
	public void Start () {
		float Distance = transform.parent.GetComponent<weaponControl>().weaponData.distance;
		float Speed = transform.parent.GetComponent<weaponControl>().weaponData.speed;
		animationTime = Distance/Speed;
		startTime = 0;
		setUpwards();
		Vector3 position = transform.position;
		position.x += specialChangeX;
		transform.position = position;
		position = transform.position;
		position.y += specialChangeY;
		transform.position = position;
	}
	public void Update () {
		setIncrement();
		_counter += Time.deltaTime;
		
		if (_isRotating)
			TurnDownwards();
		if (_counter > lastForSeconds)
			Destroy(gameObject);
	}
}
