/*
 * Spawns one storyboard prefab for the scene number in GUIControl.sceneNumber, after Start
 * classifies the screen by pixel width. Values 1 to 6 map to Storyboard1 to Storyboard6, and 7
 * maps to a final variant chosen by _isIPad. Any other value spawns no storyboard.
 */
using UnityEngine;

public class StoryboardManager : MonoBehaviour
{
	public GameObject Storyboard1;
	public GameObject Storyboard2;
	public GameObject Storyboard3;
	public GameObject Storyboard4;
	public GameObject Storyboard5;
	public GameObject Storyboard6;
	public GameObject FinalStoryboardIphone;
	public GameObject FinalStoryboardIpad;
	public GameObject Borders;
	public GameObject MusicController;
	public GameObject FinalMusic;
	private int _theValue;
	
	private bool _isIPhone5;
	private bool _isIPad;
	
	public virtual void CreateStoryboard ()
	{
		if (_theValue == 1)
			Instantiate(
				Storyboard1, Storyboard1.transform.position, Storyboard1.transform.rotation);
		else if (_theValue == 2)
			Instantiate(
				Storyboard2, Storyboard2.transform.position, Storyboard2.transform.rotation);
		else if (_theValue == 3)
			Instantiate(
				Storyboard3, Storyboard3.transform.position, Storyboard3.transform.rotation);
		else if (_theValue == 4)
			Instantiate(
				Storyboard4, Storyboard4.transform.position, Storyboard4.transform.rotation);
		else if (_theValue == 5)
			Instantiate(
				Storyboard5, Storyboard5.transform.position, Storyboard5.transform.rotation);
		else if (_theValue == 6)
			Instantiate(
				Storyboard6, Storyboard6.transform.position, Storyboard6.transform.rotation);
		else if (_theValue == 7) //Special Storyboard
		{
			if (_isIPad)
				Instantiate(
					FinalStoryboardIpad, FinalStoryboardIpad.transform.position, FinalStoryboardIpad.transform.rotation);
			else
				Instantiate(
					FinalStoryboardIphone, FinalStoryboardIphone.transform.position, FinalStoryboardIphone.transform.rotation);
		}
		
		// Borders are added only for wide screens, and never for the final storyboard.
		if (_isIPhone5 && _theValue != 7)
			Instantiate(
				Borders, Borders.transform.position, Borders.transform.rotation);
		
		// One music object is switched off: MusicController for value 7, FinalMusic for all other
		// values.
		if (_theValue == 7)
			MusicController.SetActive(false);
		else
			FinalMusic.SetActive(false);
	}
	
	//Initialization
	public virtual void Start ()
	{
		_theValue = GUIControl.sceneNumber;
		//Check if the screen stands for an iPhone 5, if so, add the borders
		int width = Screen.width;
		// Widths 1024 and 2048 set _isIPad and are checked first, so 2048 never reaches the width
		// >= 1136 case. A width of 1136 sets _isIPhone5 and gets borders, and smaller widths set
		// neither flag.
		if (width == 1024 || width == 2048)
		{
			_isIPhone5 = false;
			_isIPad = true;
		}
		else if (width >= 1136)
		{
			_isIPhone5 = true;
			_isIPad = false;
		}
		else
		{
			_isIPhone5 = false;
			_isIPad = false;
		}
		
		//Instantiate the correct Storyboard
		CreateStoryboard();
	}
}
