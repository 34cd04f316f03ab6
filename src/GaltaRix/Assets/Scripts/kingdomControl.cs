using UnityEngine;

[System.Serializable]
public class kingdomControl : MonoBehaviour
{
	public GameObject KingdomText;
	public GameObject LevelSelect1;
	public GameObject blackBG;
	
	public GameObject Kingdom1;
	public GameObject Kingdom2;
	public GameObject Kingdom3;
	public GameObject Kingdom4;
	public GameObject Kingdom5;
	public GameObject Kingdom6;

	private GUIControl _guiControl;

	private bool _isNew;

	private bool _isActive;

	private bool _justChanged;
	private bool _justClicked;

	private float _clickTimer;

	private bool _isTransition = true;

	private bool _toTransparent = true;

	/// <summary>
	/// Activate sets whether mouse-hold tracking runs, and _justChanged makes the next Update
	/// re-show KingdomText.
	/// </summary>
	public virtual void Activate( bool newValue ) 
	{ 
		_isActive = newValue; 
		_justChanged = true;
	}

	/// <summary>
	/// Returns the object's current alpha raised by 1.5 per second times durationModifier and
	/// clamped at 1; it does not assign it, so the caller must write it back. E.g. alpha 0.5,
	/// deltaTime 0.02, modifier 1 gives 0.53.
	/// </summary>
	public virtual float makeColor( GameObject theObject, float durationModifier )
	{
		float returnAlpha = theObject.renderer.material.color.a;
		
		if( returnAlpha < 1 )
		{
			returnAlpha = returnAlpha + (Time.deltaTime*1.5f)*durationModifier;
			
			if( returnAlpha > 1 ) returnAlpha = 1;
		}

		return returnAlpha;
	}
	
	/// <summary>
	/// Mirror of makeColor, lowering alpha toward 0; with modifier 1 a full fade from 1 takes about
	/// two thirds of a second.
	/// </summary>
	public virtual float fadeColor( GameObject theObject, float durationModifier )
	{
		float returnAlpha = theObject.renderer.material.color.a;
		
		if( returnAlpha > 0 )
		{
			returnAlpha = returnAlpha - (Time.deltaTime*1.5f)*durationModifier;
			
			if( returnAlpha < 0 ) returnAlpha = 0;
		}

		return returnAlpha;
	}

	// Use this for initialization
	void Start () 
	{		

		// A levelToLoad of 0 means a fresh start: the kingdom text is shown and level select
		// hidden; otherwise the reverse happens and the click-to-enter path in Update is never
		// taken.
		if( GUIControl.levelToLoad == 0 )	
		{
			_isNew = true;
			
			if( !KingdomText.activeInHierarchy ) KingdomText.SetActive(true);
			if( LevelSelect1.activeInHierarchy ) LevelSelect1.SetActive(false);
			
			_isActive = true;
			_justChanged = false;
		}
		else
		{
			_isNew = false;
			
			if( KingdomText.activeInHierarchy ) KingdomText.SetActive(false);
			if( !LevelSelect1.activeInHierarchy ) LevelSelect1.SetActive(true);
			
			_isActive = false;
			_justChanged = false;
		}

		_justClicked = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		bool newOne = true;

		if( _isActive ) 
		{
			if( _justChanged ) KingdomText.SetActive(true);
			
			// While active, _clickTimer adds up the seconds the button is held and is reset on
			// release.
			if( Input.GetMouseButtonDown(0) ) _justClicked = true;     
			
			if( _justClicked ) 
			{
				_clickTimer += Time.deltaTime;	
			}
			
			if( Input.GetMouseButtonUp(0) ) 
			{	
				_justClicked = false;
				_clickTimer = 0;
			}
		}

		// _isTransition and _toTransparent both start true, so the scene always opens by fading
		// the black overlay out.
		if( _isTransition )
		{
			if( _toTransparent )
			{
				float newAlpha = fadeColor( blackBG, 1 );
				
				Color tempColor = blackBG.renderer.material.color;
				tempColor.a = newAlpha;
				blackBG.renderer.material.color = tempColor;

				// The exact comparison works because fadeColor clamps the alpha to 0.
				if( blackBG.renderer.material.color.a == 0 )
				{
					_isTransition = false;
					blackBG.SetActive(false);

					// Flipping the direction here makes the next transition fade back to black.
					_toTransparent = false;
				}
			}
			else
			{
				if( !blackBG.activeInHierarchy ) blackBG.SetActive(true);

				KingdomText.SetActive(false);

				float newAlpha = makeColor( blackBG, 1 );
				
				Color tempColor = blackBG.renderer.material.color;
				tempColor.a = newAlpha;
				blackBG.renderer.material.color = tempColor;

				if( blackBG.renderer.material.color.a == 1 )
				{
					_isTransition = false;
					
					_toTransparent = true;
				}
			}

		}
		else
		{		
			if( _isNew )
			{
				if( Input.GetMouseButtonDown(0) ) _isTransition = true;
				
				// newOne is always true, so this checks whether a fade to black has finished. The
				// opening fade-out leaves the flag false, so loading waits for the click-triggered
				// fade.
				if( _toTransparent == newOne )
				{
					GUIControl.sceneToLoad = "Kingdom1";
					GUIControl.levelToLoad = 1;
					Application.LoadLevel("LoadingScreen");
				}
			}
		}
	}
}
