/*
 * Plays a scripted dialogue only when the highest loaded level equals MaxLevelToUse; otherwise it
 * hides its objects and removes this component. Start resets the dialogue and sets the shared
 * GUIControl.currentState to 0, which Update requires before it does anything. Every LetterSpeed
 * seconds Update calls writeText. Once _textIndex is ahead of _lastText, a mouse release clears
 * the text, hides that text area and advances _lastText.
 */
using UnityEngine;
using System;

public partial class characterTalking : MonoBehaviour {

	public GUIControl guiControl;
	public int MaxLevelToUse=0;
	public GameObject EventObjects;
	public GameObject TextObject;
	public float LetterSpeed;
	

	public GameObject[] Characters;
	public int[] UsedCharacter;
	public string[] SpokenTexts;
	public GameObject[] TextArea;
	
	private float _timePassed=0.0f;
	private int _textIndex=0;
	private int _lastText=0;
	private int _letterIndex=0;
	private GameObject _activeCharacter;
	
	private int _screenWidth=0;
	private int _sizeToUse;
	
	private int _globeWidth=0;
/// <summary>
/// Children are hidden first and then TextObject and the characters are re-enabled, so those end up
/// active even if they are among the children.
/// </summary>
public void findAllInObject(Transform theObject){
		foreach (Transform child in theObject) {
			if(child.gameObject.activeInHierarchy)child.gameObject.SetActive(false);
		}
		TextObject.SetActive(true);
		for(int i=0;i<TextArea.Length;i++){
			if(TextArea[i].activeInHierarchy)TextArea[i].SetActive(false);
		}

		for(int i=0;i<Characters.Length;i++)Characters[i].SetActive(true);
		
}

public void checkActiveCharacter(){
	if(_textIndex==UsedCharacter.Length)return;
	// A UsedCharacter entry equal to Characters.Length keeps the current character. An index past
	// the last text also leaves the characters unchanged.
	if(UsedCharacter[_textIndex]==Characters.Length)return;
	if(_activeCharacter!=Characters[UsedCharacter[_textIndex]]){
		for(int i=0;i<Characters.Length;i++){
			if(i!=UsedCharacter[_textIndex]){
				if(Characters[i].activeInHierarchy) Characters[i].SetActive(false);
			}
			else{
				if(!Characters[i].activeInHierarchy) Characters[i].SetActive(true);
				_activeCharacter=Characters[i];
			}
		}
	}
	
}

public void ReactivateCharacters(){
	EventObjects.SetActive(true);
	findAllInObject(EventObjects.transform);
	GUIControl.currentState=0;
	_timePassed=0;
	_textIndex=0;
	_lastText=0;
	_letterIndex=0;
	_screenWidth=Screen.width;
	checkActiveCharacter();
}

public void changeSizeAccordingly(){
	// Heights of 640 or less give size 30, up to 768 give 40, and up to 1536 give 60; taller
	// screens keep the previous size.
	if (Screen.height<=640)_sizeToUse=30;
		else if(Screen.height<=768)_sizeToUse=40;
		else if(Screen.height<=1536)_sizeToUse=60;
		TextObject.guiText.fontSize=_sizeToUse;
}

public void getMaxWidth (int theIndex){
Vector3 helperScale=TextArea[theIndex].transform.localScale;
Vector3 helperVector=new Vector3(helperScale.x/2,helperScale.y/2,helperScale.z);
Vector3 screenPos = Camera.main.WorldToScreenPoint(helperVector);
Vector3 screenPos2 = Camera.main.WorldToScreenPoint(helperVector*-1);
_globeWidth=(int)(screenPos.x-screenPos2.x);

Vector3 screenPos3 = Camera.main.WorldToScreenPoint(TextArea[theIndex].transform.position);

// The text is placed at the area's screen position as a fraction of the screen, which is the
// viewport space GUIText uses. For example, x 480 on a 960-wide screen gives 0.5.
float xDifference = Screen.width/screenPos3.x;
float yDifference = Screen.height/screenPos3.y;	
float newPosition =1/xDifference;
Vector3 theTransPos=TextObject.transform.position;
theTransPos.x=newPosition;
TextObject.transform.position=theTransPos;
newPosition=1/yDifference;
theTransPos=TextObject.transform.position;
theTransPos.y=newPosition;
TextObject.transform.position=theTransPos;
}

public void Start () {
	if(GUIControl.highestLevelLoaded==MaxLevelToUse){
		if(GUIControl.currentState!=-1){
			EventObjects.SetActive(true);
			findAllInObject(EventObjects.transform);
			GUIControl.currentState=0;
			_timePassed=0;
			_textIndex=0;
			_lastText=0;
			_letterIndex=0;
			_screenWidth=Screen.width;
		
			checkActiveCharacter();
		}
		changeSizeAccordingly();
		getMaxWidth (0);
	}
	else{
		EventObjects.SetActive(false);
		TextObject.SetActive(false);
		Destroy(this);
	}
}


public void Update () {
	if(GUIControl.currentState!=0)return;
	// The letter timer runs only while the indices match, so it stops while _textIndex is ahead
	// and the dialogue waits for the click below.
	if(_lastText==_textIndex)_timePassed+=Time.deltaTime;
	if(_timePassed>=LetterSpeed){
		_timePassed=0;
		writeText();
	}
	
	if(_lastText<_textIndex){
		if(Input.GetMouseButtonUp(0)){
			checkActiveCharacter();
			TextObject.guiText.text=String.Empty;
			if(TextArea[_lastText].activeInHierarchy) TextArea[_lastText].SetActive(false);
			_lastText++;

		}	
	}
}
}
