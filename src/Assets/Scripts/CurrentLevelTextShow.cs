/*
 * Places a TextMesh label in world space using the main camera's view, shrinks it, and writes the
 * level held in GUIControl.levelToLoad as a group prefix plus number. Start runs the placement
 * before building the text.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CurrentLevelTextShow : MonoBehaviour
{
	public GameObject TheText;
	
	public virtual void SetStartValues()
	{
		
		int screenWidth= Screen.width;
		int screenHeight = Screen.height;
		// Both screen corners go through the main camera so the sizes are in world units; half of
		// each is the label's centre only when the bottom-left corner maps to world origin.
		Vector3 LocalScreenLeftBottom = UnityEngine.Camera.main.ScreenToWorldPoint(new Vector3(0,0,0));
		Vector3 LocalScreenRightTop = UnityEngine.Camera.main.ScreenToWorldPoint(new Vector3(screenWidth,screenHeight,0));
		float LocalScreenWidth = LocalScreenRightTop.x - LocalScreenLeftBottom.x;
		float LocalScreenHeight = LocalScreenRightTop.y - LocalScreenLeftBottom.y;
		
		float LocalPos = LocalScreenWidth/2;
		TheText.transform.position = new Vector3(LocalPos,TheText.transform.position.y,TheText.transform.position.z);	
		LocalPos = LocalScreenHeight/2;
		TheText.transform.position = new Vector3(TheText.transform.position.x,LocalPos,TheText.transform.position.z);	

		int negativePosition = 0;
		
		TheText.transform.position = new Vector3(TheText.transform.position.x,TheText.transform.position.y,negativePosition);		
		
		// Shifts the label four world units left of that point.
		LocalPos = TheText.transform.position.x-4;
		
		TheText.transform.position = new Vector3(LocalPos,TheText.transform.position.y,TheText.transform.position.z);	
		
		TheText.transform.localScale = TheText.transform.localScale * 0.7f;
		

	}
	
	public virtual void Start()
	{
		SetStartValues();

		TheText.layer = 1;
		
		int auxLevel = GUIControl.levelToLoad;
		String theText = null;
		
		// Each group covers ten levels: 7 gives "1 - 07", 10 gives "1 - 10", 23 gives "3 - 23".
		if(auxLevel <= 10)
		{
			theText= "1 - ";
			if (auxLevel < 10)
				theText = theText+"0";
		}
		else
			if(auxLevel <= 20)
				theText= "2 - ";
		else
				if(auxLevel <= 30)
			theText= "3 - ";
		else
				if(auxLevel <= 40)
			theText= "4 - ";
		else
				if(auxLevel <= 50)
			theText= "5 - ";
		
		// From 51 upward the prefix is discarded and the label reads "Final".
		if( auxLevel < 51 )
			theText = theText + auxLevel;
		else theText = "Final";
		
		(TheText.GetComponent(typeof(TextMesh)) as TextMesh).text = theText;
		
		
	}
}
