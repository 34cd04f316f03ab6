/*
 * Shows a one-off hint on level 1 when it is also the highest level reached. After five seconds of
 * the PLAYING state it spawns a black text hint, and five seconds later it removes the hint and
 * its own GameObject.
 */
using UnityEngine;

[System.Serializable]
public class Tutorial_1a : MonoBehaviour {
	public GameObject              TextObject;
	private         bool   _isActive;
	private         float  _theTimer;
//-----------------------------------------------------------------------------

	public virtual void AppearText(){
		// Overwrites the prefab reference with the spawned copy, so the later Destroy(TextObject)
		// removes the copy.
		TextObject = (GameObject) Instantiate(TextObject , new Vector3(0,-6,-3), TextObject.transform.rotation);
		TextObject.layer = 1;
		( (TextMesh) TextObject.GetComponent(typeof(TextMesh))).color = Color.black;
		( (TextMesh) TextObject.GetComponent(typeof(TextMesh))).text = "You can also move the orbs\nby taping on the castle\nand dragging to the orb";
		( (TextMesh) TextObject.GetComponent(typeof(TextMesh))).fontSize = 80;

	}
//-----------------------------------------------------------------------------
	public virtual void Start () {
		if(GUIControl.levelToLoad == 1 && GUIControl.highestLevelLoaded == 1)
			_isActive = true;
		else
			Destroy(gameObject);
	}
//-----------------------------------------------------------------------------

	public virtual void Update () {
		if( GUIControl.currentState != (int) GUIControl.states.PLAYING)
			return;
			
		if(_isActive) {
			_theTimer+=Time.deltaTime;
			// The timer only counts frames spent in PLAYING; resetting it here makes the else
			// branch time a second five seconds while the hint stays up.
			if(_theTimer > 5) {
				_theTimer=0;
				AppearText();
				_isActive = false;
			}
		}
		else {
			_theTimer+=Time.deltaTime;
			if(_theTimer > 5) {
				Destroy(TextObject);
				Destroy(gameObject);
			}
		}

	}
} // End of Class
