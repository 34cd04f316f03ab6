/*
 * Plays a storyboard by switching on the ActivationOrder objects one at a time and fading each in
 * from alpha 0, leaving earlier ones shown. Update advances after a per-object delay or on a left
 * click, but only a click on the last object ends the sequence. The end either loads the loading
 * screen for a level, or shows BlackScreen for two seconds, spawns OtherStoryboard and destroys
 * every ActivationOrder object and this one.
 */
using UnityEngine;

public class StoryBoardControl : MonoBehaviour
{
	//Properties
	public bool LoadStoryboardInstead; //False by default, if true, it loads the other story board
	public GameObject OtherStoryboard;
	public GameObject BlackScreen; //Only if we want to load another storyboard
	public int LevelToLoad;
	public GameObject[] ActivationOrder;
	public float AutoDelayTime = 3f;
	public float[] SpecialDelayTime;
	public int[] SpecialDelayIndexes;
	public float TransparencySpeedMultiplier = 2f;
	private int _lastActive;
	private int _maxIndex;
	private float _passedTime;
	private float _nextDelay;
	private float _appearTimer;
	private bool _endAndDissapear;
	private bool _makeDestroy;
	private float _destroyTimer;
	private GUIControl _guiControl;
	
	//Functions
	public virtual void ChangeAnimation ()
	{
		// Before advancing, the current object's alpha is forced to 1, so a fade cut short by a
		// click still ends fully opaque.
		if (_lastActive < _maxIndex - 1)
		{
			if (ActivationOrder[_lastActive].renderer)
			{
				if (ActivationOrder[_lastActive].renderer.material.HasProperty("_Color"))
				{
					Color theColor = ActivationOrder[_lastActive].renderer.material.color;
					theColor.a = 1f;
					ActivationOrder[_lastActive].renderer.material.color = theColor;
				}
			}
			_lastActive++;
		}
		else
		{
			if (LoadStoryboardInstead)
			{
				_endAndDissapear = true;
			}
			else
			{
				// A LevelToLoad of 0 is treated as 1. Values below 10 go to Kingdom1 and the rest
				// to EndScreen, so 0 becomes level 1 in Kingdom1 and 10 goes to EndScreen.
				if (LevelToLoad == 0)
					LevelToLoad = 1;
				if (LevelToLoad < 10)
					GUIControl.sceneToLoad = "Kingdom1";
				else
					GUIControl.sceneToLoad = "EndScreen";
				
				GUIControl.levelToLoad = LevelToLoad;
				Application.LoadLevel("LoadingScreen");
			}
		}
	}
	
	public virtual void AnimateCurrentActive ()
	{
		if (!_endAndDissapear)
		{
			float theAlpha;
			
			//Set the new object appeared
			if (!ActivationOrder[_lastActive].activeInHierarchy)
			{
				// On the object's first frame it is switched on at alpha 0, so the fade below
				// starts from invisible.
				ActivationOrder[_lastActive].SetActive(true);
				
				if (ActivationOrder[_lastActive].renderer)
				{
					if (ActivationOrder[_lastActive].renderer.material.HasProperty("_Color"))
					{
						Color theColor = ActivationOrder[_lastActive].renderer.material.color;
						theColor.a = 0f;
						ActivationOrder[_lastActive].renderer.material.color = theColor;
					}
				}
			}
			
			//Animate all current objects to appear
			if (ActivationOrder[_lastActive].renderer)
			{
				theAlpha = 0f;
				if (ActivationOrder[_lastActive].renderer.material.HasProperty("_Color"))
					theAlpha = ActivationOrder[_lastActive].renderer.material.color.a;
				
				// At the default multiplier of 2, a full fade takes about 0.5 s. An overshoot past
				// 1 is only clamped on a later frame.
				if (theAlpha < 1f)
					theAlpha += Time.deltaTime * TransparencySpeedMultiplier;
				else if (theAlpha > 1f)
					theAlpha = 1f;
				
				if (ActivationOrder[_lastActive].renderer.material.HasProperty("_Color"))
				{
					Color theColor = ActivationOrder[_lastActive].renderer.material.color;
					theColor.a = theAlpha;
					ActivationOrder[_lastActive].renderer.material.color = theColor;
				}
			}
		}
		else
		{
			_destroyTimer += Time.deltaTime;
			if (!(BlackScreen.activeInHierarchy))
				BlackScreen.SetActive(true);
			
			// Once _makeDestroy is set, the next Update calls DestroyEverything instead of this
			// method, so OtherStoryboard is spawned once.
			if (_destroyTimer > 2f)
			{
				_makeDestroy = true;
				Instantiate(
					OtherStoryboard, OtherStoryboard.transform.position, OtherStoryboard.transform.rotation);
			}
		}
	}
	
	/// <summary>
	/// Picks how long the newly active object stays: the SpecialDelayTime at the position where
	/// SpecialDelayIndexes holds _lastActive (haveNotFound turns true on a match), else
	/// AutoDelayTime. With indexes {2} and times {5}, object 2 stays 5 s and the others 3 s. Object
	/// 0 always uses the delay set in Start.
	/// </summary>
	public virtual void SetNewDelayTime ()
	{
		bool haveNotFound = false;
		for (int i = 0; i < SpecialDelayIndexes.Length; i++)
		{
			if (SpecialDelayIndexes[i] == _lastActive)
			{
				_nextDelay = SpecialDelayTime[i];
				haveNotFound = true;
				break;
			}
		}
		
		if (!haveNotFound)
			_nextDelay = AutoDelayTime;
	}
	
	public virtual void DestroyEverything ()
	{
		for (int i = 0; i < ActivationOrder.Length; i++)
		{
			if (ActivationOrder[i] != null)
				Destroy(ActivationOrder[i]);
		}
		
		Destroy(gameObject);
	}
	
	public virtual void Start ()
	{
		//First, get the max index
		_maxIndex = ActivationOrder.Length;
		
		//Second, make sure every object is off
		for (int i = 0; i < _maxIndex; i++)
			ActivationOrder[i].SetActive(false);
		
		//Third, set start delay
		_nextDelay = AutoDelayTime;
		
		//Lastly, disable the black screen if did not already (it should have been disabled, just a security measure)
		if (BlackScreen != null)
		{
			if (BlackScreen.activeInHierarchy)
				BlackScreen.SetActive(false);
		}
	}
	
	public virtual void Update ()
	{
		_passedTime += Time.deltaTime;
		if (_passedTime > _nextDelay)
		{
			// The timer never advances from the last object, so only a click ends the sequence.
			if (_lastActive < _maxIndex - 1)
			{
				ChangeAnimation();
				SetNewDelayTime();
				_passedTime = 0f;
			}
		}
		
		// A click advances at once but leaves _passedTime and _nextDelay unchanged.
		if (Input.GetMouseButtonDown(0))
			ChangeAnimation();
		
		if (!_makeDestroy)
			AnimateCurrentActive();
		else
			DestroyEverything();
	}
}
