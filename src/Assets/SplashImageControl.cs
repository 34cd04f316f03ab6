/*
 * Plays a timed splash sequence built from three screen objects. When the component starts with
 * GUIControl.JustStarted set, it picks the IPad or IPhone set, hides the other set and shows only
 * the first screen; otherwise it destroys its object at once. Each frame Update calls
 * ManageTimeEvents, which adds frame time to _timer and steps _currentState through 0–5. The
 * sequence holds the first screen, fades it out with the logo shown, holds the logo, fades in the
 * last screen, holds it, enables the start button, fades it out, and then destroys its own object.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class SplashImageControl : MonoBehaviour
{
	public GameObject TheStartButtonController;
	
	public GameObject FirstScreenIPhone;
	
	public GameObject LogoImageIPhone;
	
	public GameObject LastScreenIPhone;
	
	public GameObject FirstScreenIPad;
	
	public GameObject LogoImageIPad;
	
	public GameObject LastScreenIPad;
	
	public float FirstScreenStayTime;
	
	public float FirstScreenFadeTime;
	
	public float LogoImageStayTime;
	
	public float LastScreenFadeInTime;
	
	public float LastScreenStayTime;
	
	public float LastScreenFadeOutTime;
	
	private GameObject _theFirstScreen;
	
	private GameObject _theLogoImage;
	
	private GameObject _theLastScreen;
	
	private int _currentState;
	
	private float _timer;
	
	public virtual  void SetStartValues()
	{
		int theScreenWidth = Screen.width;
		// A screen width of exactly 1024 or 2048 selects the IPad objects; any other width selects
		// the IPhone objects.
		if (theScreenWidth == 1024 || theScreenWidth == 2048)
		{
			if (FirstScreenIPhone.activeInHierarchy)
			{
				FirstScreenIPhone.SetActive(false);
			}
			if (LogoImageIPhone.activeInHierarchy)
			{
				LogoImageIPhone.SetActive(false);
			}
			if (LastScreenIPhone.activeInHierarchy)
			{
				LastScreenIPhone.SetActive(false);
			}
			_theFirstScreen = FirstScreenIPad;
			_theLogoImage = LogoImageIPad;
			_theLastScreen = LastScreenIPad;
		}
		else
		{
			if (FirstScreenIPad.activeInHierarchy)
			{
				FirstScreenIPad.SetActive(false);
			}
			if (LogoImageIPad.activeInHierarchy)
			{
				LogoImageIPad.SetActive(false);
			}
			if (LastScreenIPad.activeInHierarchy)
			{
				LastScreenIPad.SetActive(false);
			}
			_theFirstScreen = FirstScreenIPhone;
			_theLogoImage = LogoImageIPhone;
			_theLastScreen = LastScreenIPhone;
		}
		// Whichever set was chosen starts with only the first screen visible.
		if (!_theFirstScreen.activeInHierarchy)
		{
			_theFirstScreen.SetActive(true);
		}
		if (_theLogoImage.activeInHierarchy)
		{
			_theLogoImage.SetActive(false);
		}
		if (_theLastScreen.activeInHierarchy)
		{
			_theLastScreen.SetActive(false);
		}
	}
	
	public virtual  void ManageTimeEvents()
	{
		// Every state change resets _timer to 0, so each duration field is measured from the start
		// of its own state.
		_timer = _timer + Time.deltaTime;
		if (_currentState == 0)
		{
			// With a stay time of 2, the state changes on the first frame where the accumulated
			// time exceeds 2.
			if (!(_timer <= FirstScreenStayTime))
			{
				_currentState = 1;
				_timer = 0;
				// The logo is activated when the first screen begins fading, so it is already
				// shown during that fade.
				if (!_theLogoImage.activeInHierarchy)
				{
					_theLogoImage.SetActive(true);
				}
			}
		}
		else
		{
			if (_currentState == 1)
			{
				if (!(_timer >= FirstScreenFadeTime))
				{
					FadeScreenByTimer(_theFirstScreen, _timer, FirstScreenFadeTime);
				}
				else
				{
					if (_theFirstScreen.activeInHierarchy)
					{
						_theFirstScreen.SetActive(false);
					}
					_currentState = 2;
					_timer = 0;
				}
			}
			else
			{
				if (_currentState == 2)
				{
					if (!(_timer < LogoImageStayTime))
					{
						_currentState = 3;
						_timer = 0;
					}
				}
				else
				{
					if (_currentState == 3)
					{
						// The last screen is activated before its alpha is set each frame.
						if (!_theLastScreen.activeInHierarchy)
						{
							_theLastScreen.SetActive(true);
						}
						if (!(_timer >= LastScreenFadeInTime))
						{
							AppearScreenByTimer(_theLastScreen, _timer, LastScreenFadeInTime);
						}
						else
						{
							if (_theLogoImage.activeInHierarchy)
							{
								_theLogoImage.SetActive(false);
							}
							// Alpha is forced to 1 here, since the last fade frame can leave it
							// below full.
							int theAlpha = 1;
							Color theColor = _theLastScreen.renderer.material.color;
							theColor.a = theAlpha;
							_theLastScreen.renderer.material.color = theColor;
							_currentState = 4;
							_timer = 0;
						}
					}
					else
					{
						if (_currentState == 4)
						{
							if (!(_timer < LastScreenStayTime))
							{
								_currentState = 5;
								_timer = 0;
								// The start button is enabled as the final fade-out begins.
								MakeButtonActive();
							}
						}
						else
						{
							if (_currentState == 5)
							{
								if (!(_timer >= LastScreenFadeOutTime))
								{
									FadeScreenByTimer(_theLastScreen, _timer, LastScreenFadeOutTime);
								}
								else
								{
									if (_theLastScreen.activeInHierarchy)
									{
										_theLastScreen.SetActive(false);
									}
									// Destroying the object ends the sequence and stops further
									// Update calls.
									UnityEngine.Object.Destroy(gameObject);
								}
							}
						}
					}
				}
			}
		}
	}
	
	public virtual  void FadeScreenByTimer( GameObject theScreen,  float theTime,  float theTotal)
	{
		if (!theScreen.activeInHierarchy)
		{
			theScreen.SetActive(true);
		}
		// Alpha is 1 minus elapsed/total. For example, 0.5 of 2 seconds gives a factor of 0.25 and
		// an alpha of 0.75. A factor of zero or below sets alpha to 0.
		float factor = theTime / theTotal;
		if (!(factor >= 0))
		{
			factor = 0;
		};
		Color theColor = theScreen.renderer.material.color;
		if (!(factor <= 0))
		{
			float theAlpha = 1 - factor;
			theColor.a = theAlpha;
			theScreen.renderer.material.color = theColor;
		}
		else
		{
			theColor.a = 0;
			theScreen.renderer.material.color = theColor;
		};
	}
	
	public virtual  void AppearScreenByTimer( GameObject theScreen,  float theTime,  float theTotal)
	{
		if (!theScreen.activeInHierarchy)
		{
			theScreen.SetActive(true);
		}
		// Alpha equals elapsed/total, clamped to the range 0–1. For example, 1.5 of 3 seconds
		// gives an alpha of 0.5.
		float factor = theTime / theTotal;
		if (!(factor >= 0))
		{
			factor = 0;
		};
		Color theColor = theScreen.renderer.material.color;
		if (!(factor >= 1))
		{
			float theAlpha = factor;
			theColor.a = theAlpha;
			theScreen.renderer.material.color = theColor;
		}
		else
		{
			theColor.a = 1;
			theScreen.renderer.material.color = theColor;
		};
	}
	
	public virtual  void MakeButtonActive()
	{
		((IntroButtonControl)TheStartButtonController.GetComponent(typeof(IntroButtonControl))).MakeActive();
	}
	
	public virtual void Start()
	{
		if (GUIControl.JustStarted)
		{
			SetStartValues();
		}
		else
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}
	
	public virtual void Update()
	{
		ManageTimeEvents();
	}
	
	public virtual void Main()
	{
	}
}
