/*
 * Runs a ghost dialogue cutscene once activated. On the first active frame it clones the ghost
 * prefabs and lays out the camera, balloon and portrait. After that, each frame either fades out a
 * white screen and the current music, or steps a talk state machine. That machine slides the
 * portrait in, types each CharacterText entry one character per 0.05 seconds, waits for a click,
 * and after the last entry loads the loading scene. Update does nothing until
 * ChangeActiveState(true) is called.
 */
using UnityEngine;

public class GhostTalking : MonoBehaviour {
	public GameObject MainCamera;
	public GameObject MainSoundObject;
	public GameObject BansheeBackgroundEffects;
	public GameObject GhostCharacter;
	public GameObject GhostTalkingImage;
	public GameObject SpeechBalloon;
	public GameObject TextObject;
	public string[] CharacterText;
	
	public GameObject TheWhiteScreen;
	public AudioClip TheGhostMusic;
	private bool _isActivated=false;
	private bool _justStarted=true;
	private bool _doScreen=true;

	/// <summary>
	/// Talk states: 0 portrait moving in, 1 typing an entry, 2 waiting for a click, 3 leaving the
	/// scene.
	/// </summary>
	private int _talkState;
	/// <summary>
	/// _currentText indexes CharacterText, and _textStep is the next character of that entry.
	/// </summary>
	private int _currentText;
	private int _textStep;
	
	private float _textTimer;
	private float _screenTimer;
	
	
	
	private Vector3 _characterDestination;

public void ChangeActiveState(bool newState){
	_isActivated=newState;
}

public void CreateObjects(){
	// Each Instantiate overwrites the prefab field with its clone, so all later code moves the
	// clones; the _justStarted flag keeps this to one call.
	GhostCharacter = (GameObject)Instantiate(GhostCharacter,transform.position, GhostCharacter.transform.rotation);
	GhostTalkingImage = (GameObject)Instantiate(GhostTalkingImage,transform.position, GhostTalkingImage.transform.rotation);
	SpeechBalloon = (GameObject)Instantiate(SpeechBalloon,transform.position, SpeechBalloon.transform.rotation);
	
}

public void SetStartValues(){
	GhostCharacter.transform.position=LevelQuadrants.getFromQuadrant("N",2);
	
	int backGroundZ=-9;
	Vector3 positionZ=GhostCharacter.transform.position;
	positionZ.z=backGroundZ;
	GhostCharacter.transform.position=positionZ;

	SpeechBalloon.transform.position=new Vector3(0,0,0);
	TextObject.transform.position=new Vector3(-0.8f,1,-1);
	// The negative x scale mirrors the balloon horizontally.
	SpeechBalloon.transform.localScale=new Vector3(-18,18,1);
	SpeechBalloon.SetActive(false);
	
	
	float coordZ=0;
	Vector3 cameraPositionX=MainCamera.transform.position;
	cameraPositionX.x=coordZ;
	MainCamera.transform.position=cameraPositionX;
	float coordZ2=0;
	Vector3 cameraPositionY=MainCamera.transform.position;
	cameraPositionY.y=coordZ2;
	MainCamera.transform.position=cameraPositionY;
	MainCamera.camera.orthographicSize=10;
	
	BansheeBackgroundEffects.SetActive(false);
	
	int sWidth=Screen.width;
	int sHeight=Screen.height;
	// The corners are measured at orthographic size 10, before the zoom to 20 below, so the
	// portrait positions come from the smaller view. For example, a sceneWidth of 30 starts the
	// portrait at x 20 and sends it to x 11.
	Vector3 upperRight=MainCamera.camera.ScreenToWorldPoint(new Vector3(sWidth,sHeight,0));
	Vector3 lowerLeft=MainCamera.camera.ScreenToWorldPoint(new Vector3(0,0,0));
	float sceneWidth= upperRight.x-lowerLeft.x;
	float sceneHeight = upperRight.y-lowerLeft.y;
	
	GhostTalkingImage.transform.position=new Vector3(sceneWidth/2+5,0,0);

	_characterDestination=new Vector3(sceneWidth/2-4,0,0);

	float startApha=0;
	Color startImageColor=GhostTalkingImage.renderer.material.color;
	startImageColor.a=startApha;
	GhostTalkingImage.renderer.material.color=startImageColor;
	
	MainCamera.camera.orthographicSize=20;
}

public void ManageScreen(){
	// The timer grows 0.5 per second, so alpha hits 0 after 2 seconds and volume after 1. At timer
	// 0.25, alpha is 0.75 and volume is 0.25.
	_screenTimer+=Time.deltaTime*0.5f;
	float newAlpha=1-_screenTimer;
	float volumeDecrease=0.5f-_screenTimer;
	
	if(newAlpha<0)newAlpha=0;
	if(volumeDecrease<0)volumeDecrease=0;
	float newAlphaFinal=newAlpha;
	
	Color newColor=TheWhiteScreen.renderer.material.color;
	newColor.a=newAlphaFinal;
	TheWhiteScreen.renderer.material.color=newColor;
	AudioSource theAudioSource=MainSoundObject.GetComponent<AudioSource>();
	theAudioSource.volume=volumeDecrease;

	// Destroying the screen and clearing _doScreen hands later frames to ManageCharacter, so the
	// ghost music starts only once.
	if(newAlpha==0){
		Destroy(TheWhiteScreen);
		_doScreen=false;
		AudioSource.PlayClipAtPoint(TheGhostMusic,transform.position);
	}
	
}

public bool CharacterInPosition(){
	bool isIn=false;
	// The portrait moves 4 units per second, and its alpha rises 0.25 per second up to 0.5.
	float currentSpeed=Time.deltaTime*4;
	
	Vector3 moveCurrentChar=Vector3.MoveTowards(GhostTalkingImage.transform.position,_characterDestination,currentSpeed);
	GhostTalkingImage.transform.position=moveCurrentChar;
	
	
	
	float changeTransparency=GhostTalkingImage.renderer.material.color.a;
	changeTransparency+=Time.deltaTime*0.25f;
	if(changeTransparency>0.5f)changeTransparency=0.5f;
	float newTransparency=changeTransparency;
	
	Color newCharColor=GhostTalkingImage.renderer.material.color;
	newCharColor.a=newTransparency;
	GhostTalkingImage.renderer.material.color=newCharColor;

	// MoveTowards lands exactly on the target, so this equality check eventually succeeds.
	if(moveCurrentChar==_characterDestination)isIn=true;
	return isIn;
}

public bool ManageCurrentTextWrite(){
	bool changedText=false;
	// A click while typing shows the whole current entry at once and moves on to the next.
	if(Input.GetMouseButtonUp(0)){
		(TextObject.GetComponent<TextMesh>()).text=CharacterText[_currentText];
		_currentText++;
		_textStep=0;
		changedText=true;
		return changedText;
	}
	_textTimer+=Time.deltaTime;
	if(_textTimer<0.05f)return changedText;
	_textTimer=0;
	string theText=CharacterText[_currentText];
	char theChar=default(char);
	// Past the end of the entry, the entry is finished: _currentText advances and changedText
	// sends the caller to state 2.
	if(_textStep<theText.Length)theChar=theText[_textStep];
	else {
		changedText=true;
		_currentText++;
	}

		if(_textStep==0)(TextObject.GetComponent<TextMesh>()).text=theChar.ToString();
		else (TextObject.GetComponent<TextMesh>()).text+=theChar;
		
		_textStep++;
		// Resetting the step makes the next entry start by replacing the text rather than
		// appending to it.
		if(changedText)_textStep=0;
	return changedText;
}

public void ManageCharacter(){
	if(_talkState==0){
		if(CharacterInPosition()){
			Debug.Log("Character is now at position X: "+GhostTalkingImage.transform.position.x);
			if(!SpeechBalloon.activeInHierarchy) SpeechBalloon.SetActive(true);
			if(!TextObject.activeInHierarchy) TextObject.SetActive(true);
			_talkState=1;
		}
	}
	else if(_talkState==1){
		bool changedText=ManageCurrentTextWrite();
		if(changedText){
			_talkState=2;
		}
	}
	else if(_talkState==2){
		if(Input.GetMouseButtonUp(0)){
			// If entries remain, typing resumes; otherwise state 3 leaves the scene.
			if(_currentText<CharacterText.Length)_talkState=1;
			else _talkState=3;
		}
	}
	else if(_talkState==3){
		// The static GUIControl fields are set before the loading scene is requested.
		GUIControl.sceneToLoad="StoryBoard";
		GUIControl.sceneNumber=7;
		Application.LoadLevel("LoadingScreen");
	}
	}
	
public void Start () {
	// The text stays hidden until the portrait reaches its spot.
	if(TextObject.activeInHierarchy) TextObject.SetActive(false);
}

public void Update () {
	if(!_isActivated)return;
	if(_justStarted){
		_justStarted=false;
		CreateObjects();
		SetStartValues();
	}
	
	if(_doScreen) ManageScreen();
	else ManageCharacter();
}
}
