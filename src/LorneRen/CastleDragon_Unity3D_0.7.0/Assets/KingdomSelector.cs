/*
 * Shows or hides six kingdom objects by progress and maps an object to a screen rectangle. Start
 * turns Kingdom1 on, then turns each later kingdom on only once highestLevelLoaded passes its
 * ten-level step, and off otherwise.
 */
using UnityEngine;

public class KingdomSelector : MonoBehaviour {
public GameObject Kingdom1;
public GameObject Kingdom2;
public GameObject Kingdom3;
public GameObject Kingdom4;
public GameObject Kingdom5;
public GameObject Kingdom6;
public float FloatCicleTime;
public float FloatCicleSpeed;
public void ActivateKingdoms(){
	if(!Kingdom1.activeInHierarchy)Kingdom1.SetActive(true);
	// The thresholds are strict: at exactly 10 Kingdom2 stays off, and at 11 it turns on. The
	// activeInHierarchy checks skip SetActive calls that would change nothing.
	if(GUIControl.highestLevelLoaded>10){
		if(!Kingdom2.activeInHierarchy)Kingdom2.SetActive(true);
	}
	else
		if(Kingdom2.activeInHierarchy)Kingdom2.SetActive(false);
	
	if(GUIControl.highestLevelLoaded>20){
		if(!Kingdom3.activeInHierarchy)Kingdom3.SetActive(true);
	}
	else
		if(Kingdom3.activeInHierarchy)Kingdom3.SetActive(false);

	if(GUIControl.highestLevelLoaded>30){
		if(!Kingdom4.activeInHierarchy)Kingdom4.SetActive(true);
	}
	else
		if(Kingdom4.activeInHierarchy)Kingdom4.SetActive(false);

	if(GUIControl.highestLevelLoaded>40){
		if(!Kingdom5.activeInHierarchy)Kingdom5.SetActive(true);
	}
	else
		if(Kingdom5.activeInHierarchy)Kingdom5.SetActive(false);

	if(GUIControl.highestLevelLoaded>50){
		if(!Kingdom6.activeInHierarchy)Kingdom6.SetActive(true);
	}
	else
		if(Kingdom6.activeInHierarchy)Kingdom6.SetActive(false);
}

public void SetSelectionArea(){
}

public Vector4 getButtonArea(Transform objectShape){
Vector3 objectPosition = Camera.main.WorldToScreenPoint(objectShape.position);
Vector3 backGroundCoords1=Camera.main.WorldToScreenPoint(new Vector3(0,0,0));
Vector3 backGroundCoords2=Camera.main.WorldToScreenPoint(new Vector3(1,1,0));
Vector3 objectScale=objectShape.renderer.bounds.size;
// These are screen pixels per world unit on each axis, measured by projecting (0,0,0) and (1,1,0);
// the bounds size in world units is scaled by them.
float sceneWidth= backGroundCoords2.x-backGroundCoords1.x;
float sceneHeight= backGroundCoords2.y-backGroundCoords1.y;
float objectHalfWidth=objectScale.x*sceneWidth/2;
float objectHalfHeight=objectScale.y*sceneHeight/2;
// The result is (left, top, right, bottom) in screen pixels. For example, centre (100,200) with
// half sizes 20 and 10 gives (80,210,120,190).
return new Vector4(objectPosition.x-objectHalfWidth, objectPosition.y+objectHalfHeight,objectPosition.x+objectHalfWidth, objectPosition.y-objectHalfHeight);
}


public void Start () {
	ActivateKingdoms();
	SetSelectionArea();
}

public void Update () {
}
}
