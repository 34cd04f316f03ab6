/*
 * Shows the selected kingdom's name on a 3D text label and slides the label's container between
 * two heights. Every half second Update asks the NewKingdomSelect on the same object whether a
 * kingdom is selected and which one. While nothing is selected the container rises, otherwise it
 * sinks.
 */
using UnityEngine;

public class NewKingdomNames : MonoBehaviour{
public string[] KingdomsNamesList=new string[5];
public GameObject KingdomNameContainer;
public GameObject TextObject3D;
private TextMesh _currentText;
private int _maxValue;
private NewKingdomSelect _kingdomsSelector;
private float _checkTimer;
private string _currentName;
private int _currentIndex=-1;
/// <summary>
/// This starts at 0 to match the name set in SetConstantValues, so a first selection of kingdom 0
/// leaves the text as it is.
/// </summary>
private int _lastIndex;
private bool _selectionActive;

private bool _isIphone=false;

public void SetConstantValues(){
_currentText=TextObject3D.GetComponent<TextMesh>();
_maxValue=KingdomsNamesList.Length;
_kingdomsSelector=this.GetComponent<NewKingdomSelect>();
_currentText.text=KingdomsNamesList[0];
}

public void MoveUp(){
	float moveSpeed=10;
	// The container rises 10 units per second and clamps at 13. For example, at y 12.9 a 0.2 s
	// frame gives 14.9, which is clamped to 13.
	float currentY=KingdomNameContainer.transform.position.y+Time.deltaTime*moveSpeed;
	if(currentY>13)currentY=13;
	float coord=currentY;
	Vector3 helperPos=KingdomNameContainer.transform.position;
	helperPos.y=coord;
	KingdomNameContainer.transform.position=helperPos;
	
	coord=currentY;
	helperPos=TextObject3D.transform.position;
	helperPos.y=coord;
	TextObject3D.transform.position=helperPos;
	

	if(_isIphone){
	// The text first copies the container's y, then this offset puts it 1.1 above in this branch
	// and 0.8 above in the other.
	float placeDifferenceIphone=TextObject3D.transform.position.y+1.1f;
	Vector3 helperPos3=TextObject3D.transform.position;
	helperPos3.y=placeDifferenceIphone;
	TextObject3D.transform.position=helperPos3;
	}
	else{
	float placeDifference=TextObject3D.transform.position.y+(0.8f);
	Vector3 helperPos2=TextObject3D.transform.position;
	helperPos2.y=placeDifference;
	TextObject3D.transform.position=helperPos2;
	
	}

}

public void MoveDown(){
	float moveSpeed=6;
	// The container sinks at 6 units per second, slower than it rises, and stops at 7.5.
	float currentY=KingdomNameContainer.transform.position.y-Time.deltaTime*moveSpeed;
	if(currentY<7.5f)currentY=7.5f;
	float coord=currentY;
	Vector3 helperPos=KingdomNameContainer.transform.position;
	helperPos.y=coord;
	KingdomNameContainer.transform.position=helperPos;
	
	coord=currentY;
	helperPos=TextObject3D.transform.position;
	helperPos.y=coord;
	TextObject3D.transform.position=helperPos;
	
	if(_isIphone){
	float placeDifferenceIphone=TextObject3D.transform.position.y+1.1f;
	Vector3 helperPos3=TextObject3D.transform.position;
	helperPos3.y=placeDifferenceIphone;
	TextObject3D.transform.position=helperPos3;
	}
	else{
	float placeDifference=TextObject3D.transform.position.y+0.8f;
	Vector3 helperPos2=TextObject3D.transform.position;
	helperPos2.y=placeDifference;
	TextObject3D.transform.position=helperPos2;
	}


}

public void Start () {
	SetConstantValues();
}

public void Update () {
	_checkTimer+=Time.deltaTime;
	// Between polls, the last polled selection state keeps driving MoveUp or MoveDown every frame.
	if(_checkTimer>0.5f){
		_checkTimer=0;
		_selectionActive=_kingdomsSelector.GetIfSelected();
		if(_selectionActive){
			_currentIndex=_kingdomsSelector.GetSelectedKingdom();
			if(_currentIndex!=_lastIndex){
				// The selector's index must be below KingdomsNamesList.Length, which holds 5
				// entries by default.
				_currentName=KingdomsNamesList[_currentIndex];
				_currentText.text=_currentName;
				_lastIndex=_currentIndex;	
			}
		}
	}
	if(!_selectionActive)MoveUp();
	else MoveDown();
}
}
