/*
 * Holds the main camera at a fixed offset chosen by a compass string for a few seconds, then gives
 * control back. Awake sets GUIControl.currentState to 0. Every Update re-applies the camera offset
 * and adds up elapsed time. Once more than 6 seconds have passed, it sets the state to 1 and
 * removes this component, so the camera stops being pinned.
 */
using UnityEngine;

[System.Serializable]
public class BossAppearsEvent : MonoBehaviour
{

	public Camera MainCamera;
	public string OrientationToLook = "N";
	public virtual void MoveToDirection (){
		var thePosition = Vector3.zero;
		// Cardinal strings set one axis to ±14.5 and leave the other axis as it was. Diagonals set
		// both axes to ±10.1. Z is never changed, and a string outside the eight listed leaves the
		// camera where it is.
		if(OrientationToLook == "N"){
			thePosition = MainCamera.transform.position;
			thePosition.y = 14.5f;
			MainCamera.transform.position = thePosition;
		}else if(OrientationToLook == "NE"){
			thePosition = MainCamera.transform.position;
			thePosition.x = 10.1f;
			thePosition.y = 10.1f;
			MainCamera.transform.position = thePosition;
		}else if(OrientationToLook == "E"){
			thePosition = MainCamera.transform.position;
			thePosition.x = 14.5f;
			MainCamera.transform.position = thePosition;
		}else if(OrientationToLook == "SE"){
			thePosition = MainCamera.transform.position;
			thePosition.x = 10.1f;
			thePosition.y = -10.1f;
			MainCamera.transform.position = thePosition;
		}else if(OrientationToLook == "S"){
			thePosition = MainCamera.transform.position;
			thePosition.y = -14.5f;
			MainCamera.transform.position = thePosition;
		}else if(OrientationToLook == "SW"){
			thePosition = MainCamera.transform.position;
			thePosition.x = -10.1f;
			thePosition.y = -10.1f;
			MainCamera.transform.position = thePosition;
		}else if(OrientationToLook == "W"){
			thePosition = MainCamera.transform.position;
			thePosition.x = -14.5f;
			MainCamera.transform.position = thePosition;
		}else if(OrientationToLook == "NW"){
			thePosition = MainCamera.transform.position;
			thePosition.x = -10.1f;
			thePosition.y = 10.1f;
			MainCamera.transform.position = thePosition;
		}
	}

	/// <summary>
	/// Seconds to keep the camera pinned. It is compared against _timer, which adds up
	/// Time.deltaTime in Update.
	/// </summary>
	private float _waitForIt = 6;
	private float _timer;

	public virtual void Awake(){
		GUIControl.currentState = 0;
	}

	public virtual void Start ()
	{

	}

	public virtual void Update ()
	{
		// The offset is re-applied every frame, so anything else that moves the camera's x or y in
		// the meantime is overridden.
		MoveToDirection();
		_timer += Time.deltaTime;
		// The test is strictly greater. With the default of 6, the handoff happens on the first
		// frame after 6 s have built up. Destroy(this) removes only this component, not its
		// GameObject.
		if(_timer > _waitForIt){
			GUIControl.currentState = 1;
			Destroy(this);
		}
	}

	public virtual void Main ()
	{

	}
}
