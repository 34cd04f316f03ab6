/*
 * Each frame, resets the object's Euler angles to SetRotation whenever they differ.
 */
using UnityEngine;

[System.Serializable]
public class ForceSetRotation : MonoBehaviour{
	public Vector3 SetRotation;
	
	public ForceSetRotation(){}
	
	public virtual void Update() {
		if (transform.eulerAngles != SetRotation) {
			transform.eulerAngles = SetRotation;
		}
	}
}
