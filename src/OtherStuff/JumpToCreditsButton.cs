/*
 * Shows a button that loads the credits scene through the loading screen when clicked. Start hides
 * the pressed visual and places the button relative to the screen's right edge. The pressed visual
 * then tracks the button's position. Update checks for clicks every frame.
 */
using UnityEngine;

[System.Serializable]
public class JumpToCreditsButton : MonoBehaviour {
	
	public virtual void ManageClicks() {
		if (Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = default(RaycastHit);
			// Only a hit on the unpressed button within 20 units counts. It swaps in the pressed
			// visual before the scene load begins.
			if (Physics.Raycast(ray.origin, ray.direction, out hit, 20)) {
				if (hit.collider.gameObject == JumpButtonUpObject) {
					if (JumpButtonUpObject.activeInHierarchy) {
						JumpButtonUpObject.SetActive(false);
					}
					if (!JumpButtonDownObject.activeInHierarchy) {
						JumpButtonDownObject.SetActive(true);
					}
					GUIControl.sceneToLoad = "Credits";
					Application.LoadLevel("LoadingScreen");
				}
			}
		}
	}

	public virtual void Start() {
		if (JumpButtonDownObject.activeInHierarchy) {
			JumpButtonDownObject.SetActive(false);
		}
		
		int screenWidth = Screen.width;
		Vector3 worldScreenWidth = Camera.main.ScreenToWorldPoint(new Vector3(screenWidth, 0, 0));
		Vector3 worldScreenMinusWidth = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
		// This is the world width between the screen's left and right edges, measured at the
		// bottom row.
		float worldDelta = worldScreenWidth.x - worldScreenMinusWidth.x;
		// Half the width minus 3.5 puts the button 3.5 units in from the right when its parent is
		// centred. For example, a width of 20 gives x 6.5.
		float newPoX = worldDelta/2 - 3.5f;
		Vector3 local1Pos = JumpButtonUpObject.transform.localPosition;
		float newPos = newPoX;
		local1Pos.x = newPos;
		JumpButtonUpObject.transform.localPosition = local1Pos;
		// The pressed visual copies the world position so the swap looks like the same button.
		JumpButtonDownObject.transform.position = JumpButtonUpObject.transform.position;
	}

	public virtual void Update() {
		ManageClicks();
	}
	
	public virtual void Main() {
	}

	public GameObject JumpButtonUpObject;
	public GameObject JumpButtonDownObject;
}
