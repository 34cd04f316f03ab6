using UnityEngine;

/// <summary>
/// No use for this - it's just here because a javascript can't be added maybe in the middle.
/// </summary>

public class theSaveControl : MonoBehaviour {

	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
