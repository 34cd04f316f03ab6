/*
 * Each writeText call types one more letter of the current spoken text; after the last text it
 * hides the text and event objects, sets GUIControl.currentState to 1 and destroys this component.
 */
using UnityEngine;
using System;

// The other half of characterTalking: the spoken text shown letter by letter.
public partial class characterTalking {

public void writeText(){
	if(_textIndex>=SpokenTexts.Length){
		EventObjects.SetActive(false);
		TextObject.SetActive(false);
		GUIControl.currentState=1;
		Destroy(this);
		return;
	}
	string theText=SpokenTexts[_textIndex];
	if(_letterIndex==0){
		TextObject.guiText.text=String.Empty;
		if(!TextArea[_textIndex].activeInHierarchy) TextArea[_textIndex].SetActive(true);
		getMaxWidth(_textIndex);
	}
	if(_letterIndex<theText.Length){
		string written=TextObject.guiText.text;
		int lineLength=written.Length-(written.LastIndexOf('\n')+1);
		// When _globeWidth is positive, each letter counts as half of _sizeToUse wide, and a space
		// that would push the line past _globeWidth is written as a line break instead.
		if(theText[_letterIndex]==' ' && _globeWidth>0 && (lineLength+1)*_sizeToUse/2>_globeWidth) TextObject.guiText.text=written+"\n";
		else TextObject.guiText.text=written+theText[_letterIndex];
		_letterIndex++;
	}
	if(_letterIndex>=theText.Length){
		_letterIndex=0;
		_textIndex++;
	}
}
}
