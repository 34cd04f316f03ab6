/*
 * Places the main-menu and store buttons as fractions of the camera's visible world area, and
 * turns clicks on them into scene loads. Start measures the view once and moves both buttons.
 * Update raycasts each left click and loads MainMenu or Store, depending on which button's
 * collider was hit.
 */
using UnityEngine;

public class LevelSelectButton : MonoBehaviour {

public GameObject MainMenuButton;
public GameObject MainMenuButtonDown;
public GameObject StoreButton;

private int _screenWidth;
private int _screenHeight;

private float _sceneWidth;
private float _sceneHeight;

public void SetStartValues(){
	
	_screenWidth=Screen.width;
	_screenHeight=Screen.height;
	// The world extent comes from mapping the top-right and bottom-left screen corners.
	// Subtracting half of it below treats the world origin as the screen centre.
	Vector3 posBounds1=Camera.main.ScreenToWorldPoint(new Vector3(_screenWidth,_screenHeight,0));
	Vector3 posBounds2=Camera.main.ScreenToWorldPoint(new Vector3(0,0,0));
	_sceneWidth= posBounds1.x-posBounds2.x;
	_sceneHeight = posBounds1.y-posBounds2.y;
	
	// This sits 10% in from the left edge: with a scene width of 20, 2 - 10 gives x = -8.
	float coordToPass=_sceneWidth*0.1f-_sceneWidth/2;
	Vector3 theTransPos=MainMenuButton.transform.position;
	theTransPos.x=coordToPass;
	MainMenuButton.transform.position=theTransPos;

	coordToPass=_sceneHeight*0.1f-_sceneHeight/2;
	theTransPos=MainMenuButton.transform.position;
	theTransPos.y=coordToPass;
	MainMenuButton.transform.position=theTransPos;
	int backGroundZ=-9;
	
	theTransPos=MainMenuButton.transform.position;
	theTransPos.z=backGroundZ;
	MainMenuButton.transform.position=theTransPos;
	
	// The pressed sprite shares the button's final position and starts hidden, so the swap in
	// ManageClicks looks like the same button being pressed.
	MainMenuButtonDown.transform.position=MainMenuButton.transform.position;
	if(MainMenuButtonDown.activeInHierarchy) MainMenuButtonDown.SetActive(false);

	coordToPass=_sceneWidth*0.9f-_sceneWidth/2;
	theTransPos=StoreButton.transform.position;
	theTransPos.x=coordToPass;
	StoreButton.transform.position=theTransPos;

	coordToPass=_sceneHeight*0.15f-_sceneHeight/2;
	theTransPos=StoreButton.transform.position;
	theTransPos.y=coordToPass;
	StoreButton.transform.position=theTransPos;
	backGroundZ=-9;
	
	theTransPos=StoreButton.transform.position;
	theTransPos.z=backGroundZ;
	StoreButton.transform.position=theTransPos;

}

public void ManageClicks(){
	if(Input.GetMouseButtonDown(0)){
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
			// Hits farther than 20 units along the ray are ignored, and a hit on any other
			// collider does nothing.
			if(Physics.Raycast(ray.origin, ray.direction,out hit,20)){
				if(hit.collider.gameObject==MainMenuButton){
				if(MainMenuButton.activeInHierarchy) MainMenuButton.SetActive(false);
				if(!MainMenuButtonDown.activeInHierarchy) MainMenuButtonDown.SetActive(true);
				GoToMainMenu();
				}
				else if (hit.collider.gameObject==StoreButton){
					GoToStore();
				}
				
			}	
	}	
}

public void GoToMainMenu(){
	Application.LoadLevel("MainMenu");
}
public void GoToStore(){
	Application.LoadLevel("Store");
}




public void Start () {
	SetStartValues();
}

public void Update () {
	ManageClicks();

}
}
