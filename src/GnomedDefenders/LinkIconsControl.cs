/*
 * On each left click, casts a ray from the main camera and, if it strikes one of the three icon
 * objects passed to SetIcons, opens that icon's web page in the external browser; until SetIcons
 * runs, no hit can match.
 */
using UnityEngine;

[System.Serializable]
public class LinkIconsControl : MonoBehaviour {

	GameObject _elrovelIcon;
	GameObject _facebookIcon;
	GameObject _youtubeIcon;
	
	public void SetIcons(GameObject theElrovel, GameObject theFacebook, GameObject theYoutube) {
	
		_elrovelIcon = theElrovel;
		_facebookIcon = theFacebook;
		_youtubeIcon = theYoutube;
	}
	
	public void ManageClicks() {
		
		if(Input.GetMouseButtonDown(0)) {
			
			Ray newRay = Camera.main.ScreenPointToRay ( Input.mousePosition );
			RaycastHit newHit = new RaycastHit();
			
			// Hits farther than 20 units from the camera are ignored.
			if(Physics.Raycast(newRay.origin,newRay.direction,out newHit,20)) {
				
				// Only the nearest object struck is compared, so an icon behind another collider
				// cannot be clicked.
				if(newHit.collider.gameObject == _elrovelIcon) ConnectTo(1);
				else if(newHit.collider.gameObject == _facebookIcon) ConnectTo(2);
				else if(newHit.collider.gameObject == _youtubeIcon) ConnectTo(3);
			}
		}
	}
	
	public void ConnectTo(int theValue) {
		
		// Values other than 1, 2 or 3 open nothing.
		if(theValue == 1) Application.OpenURL("http://www.examplestudio.example");
		else if(theValue == 2) Application.OpenURL("https://m.facebook.com/ExampleStudio");
		else if(theValue == 3) Application.OpenURL("http://www.youtube.com/user/ExampleStudio");
		
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		ManageClicks();
	}
}
