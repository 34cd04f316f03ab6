/*
 * Runs a draggable dagger that the player pulls to the right to confirm a level choice. Each
 * frame, Update either fades the dagger and bubble in and handles clicks, or fades them out when
 * _isActive is false; SetIfActive sets that flag, and CheckIfActive can refresh it from the levels
 * container. A press on this object starts a drag that pops the bubble and makes the dagger's x
 * follow the mouse. On release, CheckLocation turns the dagger's position into _selectorState, and
 * ReturnOrChange then either eases the dagger back left or slides it right and asks the container
 * to load the selected scene. SetStaticValues must run first (Start calls it), because the later
 * steps use _sceneWidth and _levelSelect.
 */
using UnityEngine;

[System.Serializable]
public class NewLevelSelector : MonoBehaviour
{
	public GameObject LevelsContainer;

	public GameObject DaggerGraphic;
	public GameObject BubbleGraphic;
	public GameObject BubbleEffects;
	public GameObject ChooseEffects;
	public Material ImpaledDaggerMaterial;

    public AudioClip SelectDaggerSound;
    public AudioClip ImpaleDaggerSound;

	private bool _isDragging;

	private bool _isActive;
	private float _activeTimer;
	private float _appearTimer;
	private float _fadeTimer;
	private float _stateTimer;
	private bool _doBubble;
	/// <summary>
	/// 0 means idle, 1 means ease back to the left limit, and 2 means slide to the right limit and
	/// then change level; only CheckLocation sets 1 or 2.
	/// </summary>
	private int _selectorState;

	private int _screenWidth;
	/// <summary>
	/// Width of the visible screen in world units. The position formulas map a screen fraction f to
	/// f*_sceneWidth - _sceneWidth/2, so they treat the view as centred on world x 0.
	/// </summary>
	private float _sceneWidth;

	private NewLevelSelect _levelSelect;

	public virtual void SetStaticValues() 
	{
		_screenWidth = Screen.width;

		Vector3 leftEdgeOfScreen = Camera.main.ScreenToWorldPoint(new Vector3(0,0,0));
		Vector3 rightEdgeOfScreen = Camera.main.ScreenToWorldPoint(new Vector3(_screenWidth,1,0));

		_sceneWidth = rightEdgeOfScreen.x - leftEdgeOfScreen.x;	

		_levelSelect = (NewLevelSelect)LevelsContainer.GetComponent(typeof(NewLevelSelect));
	}

	public virtual void HideSelf() 
	{
		if( DaggerGraphic.activeInHierarchy ) DaggerGraphic.SetActive(false);
		if( BubbleGraphic.activeInHierarchy ) BubbleGraphic.SetActive(false);
		if( BubbleEffects.activeInHierarchy ) BubbleEffects.SetActive(false);
		if( ChooseEffects.activeInHierarchy ) ChooseEffects.SetActive(false);
	}

	public virtual void SetIfActive( bool newState ) { _isActive = newState; }

	public virtual void CheckIfActive() 
	{
		_activeTimer += Time.deltaTime;

		// Polls the container about twice a second instead of on every frame.
		if( _activeTimer > 0.5f )
		{
			_activeTimer = 0;

			_isActive = _levelSelect.CheckIfOpen();
		}
	}

	public virtual void ManageAppear()
	{
		if( !DaggerGraphic.activeInHierarchy ) DaggerGraphic.SetActive(true);
		if( !BubbleGraphic.activeInHierarchy ) BubbleGraphic.SetActive(true);
		
		// Clearing the fade timer means a later fade-out starts again from full opacity.
		_fadeTimer = 0;
		
		_appearTimer += Time.deltaTime;
		
		// During the first second, alpha and bubble scale both equal the elapsed time, so at 0.5 s
		// the dagger is half transparent and the bubble is half size.
		if( _appearTimer < 1 )
		{
			Color daggerColor = DaggerGraphic.renderer.material.color;
			
			daggerColor.a = _appearTimer;
			
			DaggerGraphic.renderer.material.color = daggerColor;

			BubbleGraphic.transform.localScale = new Vector3( _appearTimer, _appearTimer, _appearTimer );
		}
		else if( _appearTimer < 2 )
		{
			// Setting the timer to 3 skips both branches from now on, so the final values are
			// written only once, until ManageFadeAway resets the timer to 0.
			_appearTimer = 3;

			int a = 1;
			Color daggerColor = DaggerGraphic.renderer.material.color;
			
			daggerColor.a = a;
			
			DaggerGraphic.renderer.material.color = daggerColor;

			BubbleGraphic.transform.localScale = new Vector3( 1,1,1 );
		}
	}

	public virtual void BubbleAppearAnimation( float timer )
	{
		if( !BubbleGraphic.activeInHierarchy ) BubbleGraphic.SetActive(true);

		if( timer < 1 ) BubbleGraphic.transform.localScale = new Vector3( timer, timer, timer );
		else BubbleGraphic.transform.localScale = new Vector3( 1,1,1 );		
	}
	
	public virtual void ManageClicks()
	{
		if( Input.GetMouseButtonDown(0) )
		{
			Ray ray = new Ray();
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit =  new RaycastHit();
			
			// Only colliders within 20 units count, and the drag starts only when the hit object
			// is this selector itself.
			if( Physics.Raycast( ray.origin, ray.direction, out hit, 20 ) ) //20 is the distance of the ray
			{
				if( hit.collider.gameObject.activeInHierarchy && hit.collider.gameObject == gameObject ) 
				{
					_isDragging = true;

					(LevelsContainer.GetComponent("NewLevelSelect") as NewLevelSelect).LockLevels(true);

					AudioSource.PlayClipAtPoint( SelectDaggerSound, transform.position );
				}
			}
		}	
		
		// Any release while active ends the drag and runs CheckLocation, even when no drag started
		// on this object.
		if( Input.GetMouseButtonUp(0) ) 
		{
			_isDragging = false;
			CheckLocation();
		}
	}

	public virtual void PopBubble()
	{
		if( BubbleGraphic.activeInHierarchy ) BubbleGraphic.SetActive(false);
		if( !BubbleEffects.activeInHierarchy ) BubbleEffects.SetActive(true);
	}

	public virtual void FollowMouse()
	{
		Vector3 mousePosition = Input.mousePosition;

		float floatMousePosition = mousePosition.x / _screenWidth;

		// Limits the dagger to between a quarter and half of the screen. For example, on an
		// 800-pixel screen, mouse x 600 gives 0.75, which is clamped to 0.5, so the world x is 0.
		// Mouse x 100 gives 0.125, clamped to 0.25, so the world x is -_sceneWidth/4.
		if( floatMousePosition > 0.5f ) floatMousePosition = 0.5f;
		else if( floatMousePosition < 0.25f ) floatMousePosition = 0.25f;

		float newDaggerPositionX = floatMousePosition * _sceneWidth - (_sceneWidth/2);

		float daggerX = newDaggerPositionX;

		Vector3 newPosition = transform.position;

		newPosition.x = daggerX;

		transform.position = newPosition;
	}

	public virtual void CheckLocation()
	{
		float daggerX = transform.position.x;
		
		// Reverses FollowMouse's mapping. A dagger at x 0 gives 0.5, which reaches state 2. At 0.3
		// it gets state 1. At the left limit (0.25) the state stays as it was.
		float daggerFloatX = ( daggerX + _sceneWidth/2 ) / _sceneWidth;
		
		if( daggerFloatX >= 0.4f ) 
		{
			_selectorState = 2;

			AudioSource.PlayClipAtPoint( ImpaleDaggerSound, transform.position );
		}
		else if( daggerFloatX > 0.26f ) _selectorState = 1;		

	}

	public virtual void ReturnOrChange()
	{
		Vector3 lerpToHere;

		float distance;

		if( BubbleEffects.activeInHierarchy ) BubbleEffects.SetActive(false);

		if( _selectorState == 0 ) _stateTimer = 0;

		else if( _selectorState == 1 ) 
		{
			_stateTimer += Time.deltaTime;

			// The bubble only regrows when _doBubble is set, which happens after a completed
			// return.
			if( _stateTimer < 2 ) 
			{
				if( _doBubble ) BubbleAppearAnimation( _stateTimer );
			}
			
			float newMaxDaggerX = 0.25f * _sceneWidth - (_sceneWidth/2);
			
			lerpToHere = transform.position;
			
			lerpToHere.x = newMaxDaggerX;

			distance = Vector3.Distance( transform.position, lerpToHere );

			// The step is five times the remaining distance per second, which gives an ease-out.
			// For example, 2 units away at 60 fps moves about 0.17 units that frame.
			transform.position = Vector3.MoveTowards( transform.position, lerpToHere, Time.deltaTime*5*distance );
			
			// The state goes back to idle only when the dagger is close to the target and at least
			// one second has passed.
			if( distance < 0.1f && _stateTimer > 1 ) 
			{
				_selectorState = 0;
				_doBubble = true;
				_stateTimer = 0;
			}
		}
		else if( _selectorState == 2 )
		{
			if( BubbleGraphic.activeInHierarchy ) BubbleGraphic.SetActive(false);

			_stateTimer += Time.deltaTime;

			// The target is the right clamp limit, half the screen, which is world x 0.
			float newMaxDaggerX = 0.5f * _sceneWidth - (_sceneWidth/2);

			lerpToHere = transform.position;

			lerpToHere.x = newMaxDaggerX;

			distance = Vector3.Distance( transform.position, lerpToHere );

			transform.position = Vector3.MoveTowards( transform.position, lerpToHere, Time.deltaTime*5*distance );
			
			// The choose effects and the impaled material appear slightly before the dagger
			// settles; the level change waits for 0.1 units and one second.
			if( distance < 0.3f )
			{
				if( !ChooseEffects.activeInHierarchy ) ChooseEffects.SetActive(true);

				if( DaggerGraphic.renderer.material != ImpaledDaggerMaterial ) DaggerGraphic.renderer.material = ImpaledDaggerMaterial;
			}

			if( distance < 0.1f && _stateTimer > 1 ) ChangeToLevel();
		}
	}

	public virtual void ChangeToLevel()
	{
		_levelSelect.LoadSelectedScene();
	}

	public virtual void ManageFadeAway()
	{
		_appearTimer = 0;
		
		// Fading runs three times faster than appearing, taking about a third of a second. After
		// 0.2 s the fade timer is 0.6, so opacity is 0.4.
		_fadeTimer += Time.deltaTime * 3;
		
		if( _fadeTimer < 1 )
		{
			float opac = 1 - _fadeTimer;

			Color daggerColor = DaggerGraphic.renderer.material.color;
			daggerColor.a = opac;
			DaggerGraphic.renderer.material.color = daggerColor;
		
			BubbleGraphic.transform.localScale = new Vector3( opac, opac, opac );
		}
		else if( _fadeTimer < 2 ) 
		{
			// Jumping past 2 makes the objects hide only once, and later frames do nothing until
			// ManageAppear resets the timer.
			_fadeTimer = 3;
			
			if( DaggerGraphic.activeInHierarchy ) DaggerGraphic.SetActive(false);
			if( BubbleGraphic.activeInHierarchy ) BubbleGraphic.SetActive(false);
			if( BubbleEffects.activeInHierarchy ) BubbleEffects.SetActive(false);
			if( ChooseEffects.activeInHierarchy ) ChooseEffects.SetActive(false);
		}
	}

	void Start()
	{
		SetStaticValues();
		HideSelf();
	}

	// Update is called once per frame
	void Update () 
	{
		// Appearance and click handling come first, so a press in this frame already sets
		// _isDragging before the choice between dragging and returning is made.
		if( _isActive ) 
		{
			ManageAppear();
			ManageClicks();

			if( _isDragging )
			{
				PopBubble();
				FollowMouse();
			}
			else ReturnOrChange();
		}
		else ManageFadeAway();
	}
}
