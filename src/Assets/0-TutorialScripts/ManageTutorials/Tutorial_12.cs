/*
 * Runs a one-off scripted scene that shows a chain-lightning spell hitting three goblins, then
 * sets GUIControl.LightningSpellFound and loads the "LoadingScreen" scene. Start checks
 * GUIControl's level fields. If the scene applies, Start calls SetStartValues, CreateTheObjects,
 * SetObjectsPositions and HideObjects in that order, because each one uses fields the one before
 * it filled; otherwise the component removes itself. Update forces GUIControl.currentState to -1
 * and steps ManageAnimations, a state machine over _animationState (0 to 13) that moves on
 * mouse-up clicks or once _animationTimer passes a threshold. Each state calls helpers that slide
 * banners, raise the camera, move the pointer, draw chains and set damage numbers and bars, all
 * working on instances kept in the private fields.
 */
using UnityEngine;

/// <summary>
/// Public fields are filled in the Inspector; DefensesIcon, ArrowPointerIcon,
/// LightningSpellIconObject, LightningParticlesObject and both banners start as prefabs and are
/// overwritten with their clones in CreateTheObjects, so after Start they refer to scene objects.
/// </summary>
public class Tutorial_12 : MonoBehaviour
{
	/// <summary>
	/// Raised to y = 5 by MoveCameraUp in state 3.
	/// </summary>
	public GameObject MainCamera;
	public GameObject DefensesIcon;
	public GameObject ArrowPointerIcon;
	public AudioClip ChainLightningSound;
	public GameObject LightningSpellIconObject;
	public GameObject LightningParticlesObject;
	public GameObject ChainLightningObject;
	public GameObject StunMonsterParticles;
	public Material GoblinMonsterFirstMaterial;
	public GameObject GoblinMonsterObject;
	public GameObject GoblinBloodFloor;
	public GameObject GoblinDamageNumbers;
	public AudioClip GoblinDeathNoise;
	public GameObject RedBar;
	public GameObject GreenBar;
	public GameObject HorizontalBanner;
	public GameObject VerticalBanner;
	/// <summary>
	/// Not cloned; the one scene object is reused for every message, so its text, position and font
	/// size change as the states advance.
	/// </summary>
	public GameObject TextObject;
	/// <summary>
	/// Handed to each banner's BannerColorChanger right after cloning.
	/// </summary>
	public Color BannerColor;
	/// <summary>
	/// Shown after the camera rise; ThirdText follows the first hit and FourthText follows the
	/// pointer's arrival at the second monster.
	/// </summary>
	public string SecondText;
	public string ThirdText;
	public string FourthText;

	/// <summary>
	/// Current step of ManageAnimations; each value is handled once per frame and advances only
	/// forward.
	/// </summary>
	private int _animationState = 0;
	private bool _justStarted = true;
	/// <summary>
	/// Seconds added every frame in ManageAnimations; states 5, 10, 11, 12 and 13 compare it, and
	/// the transitions into them reset it to 0.
	/// </summary>
	private float _animationTimer = 0;
	
	
	/// <summary>
	/// _chain1 spans _monster3 to _monster2 and _chain2 spans _monster2 to _monster1; both are
	/// placed in ShowChainParticlesAndStun.
	/// </summary>
	private GameObject _chain1;
	private GameObject _chain2;
	private Vector3 _destination1;
	private Vector3 _destination2;
	private Vector3 _destination3;
	private GameObject _monster1;
	private GameObject _monster2;
	private GameObject _monster3;
	private GameObject _blood1;
	private GameObject _blood2;
	private GameObject _blood3;
	private GameObject _number1;
	private GameObject _number2;
	private GameObject _number3;
	/// <summary>
	/// Red and green bars are parented to their monsters; the green bars' x scale is changed per
	/// hit in ParalizeAndHurtMonsters.
	/// </summary>
	private GameObject _red1;
	private GameObject _red2;
	private GameObject _red3;
	private GameObject _green1;
	private GameObject _green2;
	private GameObject _green3;
	private GameObject _stun1;
	private GameObject _stun2;
	private GameObject _stun3;
	private bool _isWaiting = false;
	/// <summary>
	/// While true, ManageMonsterColor tints the monsters red and counts _redTimer up to half a
	/// second.
	/// </summary>
	private bool _isRed;
	private float _redTimer;
	/// <summary>
	/// Screen size in pixels; _sceneWidth and _sceneHeight hold the same span in world units from
	/// SetStartValues.
	/// </summary>
	private int _screenWidth;
	private int _screenHeight;
	private float _sceneWidth;
	private float _sceneHeight;
	/// <summary>
	/// True only for screen widths of 1024 or 2048; it shrinks the icons by 0.6 and picks the
	/// smaller position offsets.
	/// </summary>
	private bool _isSmaller;
	/// <summary>
	/// Target x for the horizontal banner, and 1.5 times its starting gap; AnimateBannerIn moves at
	/// twice that value per second, so the slide takes about a third of a second.
	/// </summary>
	private float _horizontalBannerDestination;
	private float _horizontalBannerDistance;
	
	private float _verticalBannerDestination;
	private float _verticalBannerDistance;
	
	
	/// <summary>
	/// Called each frame in state 0; it shows both banners, moves each toward its target, and
	/// returns true once both sit at rest, also revealing TextObject at that moment.
	/// </summary>
	public virtual bool AnimateBannerIn()
	{
		bool doneAnimating = false;
		int i = 0; 
		
		// Speed is 2 × _horizontalBannerDistance per second: with the gap of 32.5 units set in
		// SetObjectsPositions, 2 × 48.75 = 97.5 units/s, covering 32.5 units in about 0.33 s.
		float distance = Time.deltaTime * 2 * _horizontalBannerDistance;
		float value = HorizontalBanner.transform.position.x + distance;
		
		// The banners are hidden by HideObjects, so the first call turns them back on.
		if(HorizontalBanner.activeInHierarchy == false)
		{
			HorizontalBanner.SetActive(true);
		}
		
		if(VerticalBanner.activeInHierarchy == false)
		{
			VerticalBanner.SetActive(true);
		}
		
		
		// horizontal banner
		if(HorizontalBanner.transform.position.x < _horizontalBannerDestination)
		{
			HorizontalBanner.transform.position = new Vector3(value, HorizontalBanner.transform.position.y, HorizontalBanner.transform.position.z);
		}
		else
		{
			HorizontalBanner.transform.position = new Vector3(_horizontalBannerDestination, HorizontalBanner.transform.position.y, HorizontalBanner.transform.position.z);
			i ++;
		}
		
		// vertical banner
		distance = Time.deltaTime * 2 * _verticalBannerDistance;
		value = VerticalBanner.transform.position.y - distance;
		// Moves downward, so the test is reversed: it keeps moving while y is still above the
		// target.
		if(VerticalBanner.transform.position.y > _verticalBannerDestination)
		{
			VerticalBanner.transform.position = new Vector3(VerticalBanner.transform.position.x, value, VerticalBanner.transform.position.z);
		}
		else
		{
			VerticalBanner.transform.position = new Vector3(VerticalBanner.transform.position.x, _verticalBannerDestination, VerticalBanner.transform.position.z);
			i ++;
		}
		
		// i counts banners at rest; only when both are at rest is the animation reported finished.
		if(i == 2)
		{
			doneAnimating = true;
			TextObject.SetActive(true);
		}

		return doneAnimating;
	}
	
	
	/// <summary>
	/// Slides both banners off screen at a fixed 200 units/s, to x = 100 and y = -100, then
	/// destroys them; from the rest points 2.5 and -7 this takes about 97.5 / 200 ≈ 0.49 s.
	/// </summary>
	public virtual bool AnimateBannerOut()
	{
		bool doneAnimating = false;
		int i = 0; 
		
		float distance = Time.deltaTime * 2 * 100;
		float value = HorizontalBanner.transform.position.x + distance;
		
		
		// horizontal banner
		if(HorizontalBanner.transform.position.x < 100)
		{
			HorizontalBanner.transform.position = new Vector3(value, HorizontalBanner.transform.position.y, HorizontalBanner.transform.position.z);
		}
		else
		{
			HorizontalBanner.transform.position = new Vector3(100, HorizontalBanner.transform.position.y, HorizontalBanner.transform.position.z);
			i ++;
		}
		
		// vertical banner
		distance = Time.deltaTime * 2 * 100;
		value = VerticalBanner.transform.position.y - distance;
		if(VerticalBanner.transform.position.y > -100)
		{
			VerticalBanner.transform.position = new Vector3(VerticalBanner.transform.position.x, value, VerticalBanner.transform.position.z);
		}
		else
		{
			VerticalBanner.transform.position = new Vector3(VerticalBanner.transform.position.x, -100, VerticalBanner.transform.position.z);
			i ++;
		}
		
		// Both banners must be at their off-screen targets before they are destroyed and true is
		// returned.
		if(i == 2)
		{
			Destroy( VerticalBanner);
			Destroy( HorizontalBanner);
			doneAnimating = true;
		}

		return doneAnimating;
	}
	
	/// <summary>
	/// Shows the arrow; safe to repeat because it only activates an inactive object.
	/// </summary>
	public virtual void PointIcon()
	{
		if(ArrowPointerIcon.activeInHierarchy == false)
		{
			ArrowPointerIcon.SetActive(true);
		}
	}
	
	/// <summary>
	/// Moves each monster toward (0, 0, -5.5) at 0.7 units/s; Vector3.MoveTowards stops exactly at
	/// the target and never overshoots.
	/// </summary>
	public virtual void MoveMonstersToCenter()
	{
		float deltaTime = Time.deltaTime * 0.7f;
		
		
		_monster1.transform.position = Vector3.MoveTowards(_monster1.transform.position, new Vector3(0, 0, -5.5f), deltaTime);
		_monster2.transform.position = Vector3.MoveTowards(_monster2.transform.position, new Vector3(0, 0, -5.5f), deltaTime);
		_monster3.transform.position = Vector3.MoveTowards(_monster3.transform.position, new Vector3(0, 0, -5.5f), deltaTime);
	}
	
	/// <summary>
	/// Renderer.material gives each monster its own material instance, so these emission colors do
	/// not change the shared GoblinMonsterFirstMaterial asset.
	/// </summary>
	public virtual void ManageMonsterColor()
	{
		if(_isRed == true)
		{
			_redTimer += Time.deltaTime;
			_monster1.GetComponent<Renderer>().material.SetColor ("_Emission", Color.red);
			_monster2.GetComponent<Renderer>().material.SetColor ("_Emission", Color.red);
			_monster3.GetComponent<Renderer>().material.SetColor ("_Emission", Color.red);
			
			// After more than 0.5 s of red, the timer and flag are cleared and emission goes back
			// to gray, ending the flash until _isRed is set again.
			if(_redTimer > 0.5f)
			{
				_redTimer = 0;
				_isRed = false;
				_monster1.GetComponent<Renderer>().material.SetColor ("_Emission", Color.gray);
				_monster2.GetComponent<Renderer>().material.SetColor ("_Emission", Color.gray);
				_monster3.GetComponent<Renderer>().material.SetColor ("_Emission", Color.gray);
			}
		}
	}
	
	/// <summary>
	/// Called once in state 12 after the stun wait; it sets each monster's
	/// animationControl.animationLoop to 3, shows the blood decals and plays the death clip three
	/// times.
	/// </summary>
	public virtual void SetDeadMonsters()
	{
		(_monster1.GetComponent(typeof(animationControl)) as animationControl).animationLoop = 3;
		(_monster2.GetComponent(typeof(animationControl)) as animationControl).animationLoop = 3;
		(_monster3.GetComponent(typeof(animationControl)) as animationControl).animationLoop = 3;
		
		// The decals were placed under the monsters' starting positions with z + 1 in
		// SetObjectsPositions and are not parented, so they stay where they were placed.
		if(_blood1.activeInHierarchy == false)
		{
			_blood1.SetActive(true);
		}
		
		if(_blood2.activeInHierarchy == false)
		{
			_blood2.SetActive(true);
		}
		
		if(_blood3.activeInHierarchy == false)
		{
			_blood3.SetActive(true);
		}
		
		// The three clips play at this object's position, not at the monsters'.
		AudioSource.PlayClipAtPoint(GoblinDeathNoise, transform.position);
		AudioSource.PlayClipAtPoint(GoblinDeathNoise, transform.position);
		AudioSource.PlayClipAtPoint(GoblinDeathNoise, transform.position);
	}
	
	/// <summary>
	/// Raises the camera at 3 units/s to y = 5 and moves the spell icon by the same step so it
	/// keeps its place on screen; returns true on the frame the camera reaches 5.
	/// </summary>
	public virtual bool MoveCameraUp()
	{
		bool isFinished = false;
		float deltaTime = Time.deltaTime * 3;
		float value = MainCamera.transform.position.y + deltaTime;
		
		// On the last frame the step is trimmed to the remaining distance so the icon moves
		// exactly as far as the camera: camera at 4.95 with a frame step of 0.06 gives 5.01,
		// clamped to 5, and the icon moves 0.05.
		if(value > 5)
		{
			value = 5;
			deltaTime = 5 - MainCamera.transform.position.y;
			isFinished = true;
		}
		
		MainCamera.transform.position = new Vector3(MainCamera.transform.position.x, value, MainCamera.transform.position.z);
		
		value = LightningSpellIconObject.transform.position.y + deltaTime;
		LightningSpellIconObject.transform.position = new Vector3(LightningSpellIconObject.transform.position.x, value, LightningSpellIconObject.transform.position.z);
		
		
		
		return isFinished;
	}
	
	/// <summary>
	/// Moves the arrow toward monster 1, 2 or 3 at 6 units/s; any other index leaves the
	/// destination at Vector3.zero.
	/// </summary>
	public virtual bool MovePointerToMonster(int theIndex)
	{
		bool doneAnimating = false;
		
		float deltaTime = Time.deltaTime * 6;
		
		Vector3 destination = new Vector3();
		
		if(theIndex == 1)
		{
			destination = _monster1.transform.position;
		}
		else if(theIndex == 2)
		{
			destination = _monster2.transform.position;
		}
		else if(theIndex == 3)
		{
			destination = _monster3.transform.position;
		}
		
		// MoveTowards lands exactly on the destination, so the equality test does succeed; after
		// arrival every later call returns true again, which state 11 relies on while it keeps
		// waiting.
		Vector3 value = Vector3.MoveTowards(ArrowPointerIcon.transform.position, destination, deltaTime);
		if(value == destination)
		{
			doneAnimating = true;
		}
		
		ArrowPointerIcon.transform.position = value;
		// The lightning particles follow the arrow's position each frame.
		LightningParticlesObject.transform.position = value;
		
		
		return doneAnimating;
	}
	
	/// <summary>
	/// Turns on both chains and all three stun effects, then stretches each chain between two
	/// monsters; the stun effects keep the positions set in SetObjectsPositions.
	/// </summary>
	public virtual void ShowChainParticlesAndStun()
	{
		if(_chain1.activeInHierarchy == false)
		{
			_chain1.SetActive(true);
		}
		
		if(_chain2.activeInHierarchy == false)
		{
			_chain2.SetActive(true);
		}
		
		if(_stun1.activeInHierarchy == false)
		{
			_stun1.SetActive(true);
		}
		
		if(_stun2.activeInHierarchy == false)
		{
			_stun2.SetActive(true);
		}
		
		if(_stun3.activeInHierarchy == false)
		{
			_stun3.SetActive(true);
		}
		
		
		_chain1.transform.position = _monster3.transform.position;
		// Midpoint of the two monsters; with _monster3 at (5, 4, -5) and _monster2 at (8, 7, -5)
		// it is (6.5, 5.5, -5), and the distance below is √18 ≈ 4.24.
		_chain1.transform.position = Vector3.Lerp(_monster3.transform.position, _monster2.transform.position, 0.5f);
		
		float distance = Vector3.Distance(_monster3.transform.position, _monster2.transform.position);
		
		GameObject go= null;
		// Aims at whichever end lies left of the midpoint (here _monster3, since 5 < 6.5); when
		// both x values match, _monster2 is used. Either end gives the same axis, only reversed.
		if(_monster3.transform.position.x < _chain1.transform.position.x)
		{
			go = _monster3;
		}
		else
		{
			go = _monster2;
		}
		
		
		_chain1.transform.LookAt(go.transform);
		
		
		// LookAt turns the local z axis along the line between the monsters, so the z scale is set
		// to their world distance.
		_chain1.transform.localScale = new Vector3(_chain1.transform.localScale.x, _chain1.transform.localScale.y, distance);
		// The depth is changed only after LookAt, so the rotation stays in the monsters' plane;
		// moving first would tilt the chain toward the monster.
		_chain1.transform.position = new Vector3(_chain1.transform.position.x, _chain1.transform.position.y, -0.2f); //need to bring it forward;
		
		
		_chain2.transform.position = _monster2.transform.position;
		// Same placement for the second chain: with _monster2 at (8, 7) and _monster1 at (5, 9),
		// the midpoint is (6.5, 8) and the length is √13 ≈ 3.61.
		_chain2.transform.position = Vector3.Lerp(_monster2.transform.position, _monster1.transform.position, 0.5f);
		
		distance = Vector3.Distance(_monster2.transform.position, _monster1.transform.position);
		
		
		if(_monster2.transform.position.x < _chain2.transform.position.x)
		{
			go = _monster2;
		}
		else
		{
			go = _monster1;
		}
		
		
		_chain2.transform.LookAt(go.transform);
		
		
		_chain2.transform.localScale = new Vector3(_chain2.transform.localScale.x, _chain2.transform.localScale.y, distance);
		_chain2.transform.position = new Vector3(_chain2.transform.position.x, _chain2.transform.position.y, -0.2f); //need to bring it forward;
		
	}
	
	/// <summary>
	/// Applies one chain-lightning hit: narrows every monster's walk frames to 24–25, shows the
	/// damage numbers one unit in front of each monster, plays the hit sound, and uses theState (1,
	/// 2 or 3) to pick the texts and green-bar widths; other values get only the shared part.
	/// </summary>
	public virtual void ParalizeAndHurtMonsters(int theState)
	{
		(_monster1.GetComponent(typeof(animationControl)) as animationControl).walkAnimationStart = 24;
		(_monster1.GetComponent(typeof(animationControl))as animationControl).walkAnimationEnd = 25;
		
		(_monster2.GetComponent(typeof(animationControl))as animationControl).walkAnimationStart = 24;
		(_monster2.GetComponent(typeof(animationControl))as animationControl).walkAnimationEnd = 25;
		
		(_monster3.GetComponent(typeof(animationControl))as animationControl).walkAnimationStart = 24;
		(_monster3.GetComponent(typeof(animationControl))as animationControl).walkAnimationEnd = 25;
		
		_number1.transform.position = _monster1.transform.position;
		_number1.transform.position = new Vector3(_number1.transform.position.x, _number1.transform.position.y, (_number1.transform.position.z - 1));
		
		// Turning a shown number off and on makes Unity run its enable callbacks again, so a
		// number that is already showing restarts too.
		if(_number1.activeInHierarchy == true)
		{
			_number1.SetActive(false);
		}
		
		_number1.SetActive(true);
		
		_number2.transform.position = _monster2.transform.position;
		_number2.transform.position = new Vector3(_number2.transform.position.x, _number2.transform.position.y, (_number2.transform.position.z - 1));
		
		if(_number2.activeInHierarchy == true)
		{
			_number2.SetActive(false);
		}
		
		_number2.SetActive(true);
		
		_number3.transform.position = _monster3.transform.position;
		_number3.transform.position = new Vector3(_number3.transform.position.x, _number3.transform.position.y, (_number3.transform.position.z - 1));
		
		if(_number3.activeInHierarchy == true)
		{
			_number3.SetActive(false);
		}
		
		_number3.SetActive(true);
		
		AudioSource.PlayClipAtPoint(ChainLightningSound, transform.position);
		
		
		// The monster the pointer stands on gets "100": hit 1 targets _monster3, hit 2 _monster2
		// and hit 3 _monster1, matching the pointer moves in ManageAnimations.
		if(theState == 1)
		{
			// Only the first hit shows the bars, which stay on for the later hits.
			if(_red1.activeInHierarchy == false)
			{
				_red1.SetActive(true);
			}
			
			if(_green1.activeInHierarchy == false)
			{
				_green1.SetActive(true);
			}
			
			if(_red2.activeInHierarchy == false)
			{
				_red2.SetActive(true);
			}
			
			if(_green2.activeInHierarchy == false)
			{
				_green2.SetActive(true);
			}
			
			if(_red3.activeInHierarchy == false)
			{
				_red3.SetActive(true);
			}
			
			if(_green3.activeInHierarchy == false)
			{
				_green3.SetActive(true);
			}
			
			(_number1.GetComponent(typeof(TextMesh))as TextMesh).text = "35";
			(_number2.GetComponent(typeof(TextMesh))as TextMesh).text = "35";
			(_number3.GetComponent(typeof(TextMesh))as TextMesh).text = "100";
			// Only the x scale changes; because the bars are children of the monsters, these are
			// local scales.
			_green1.transform.localScale = new Vector3( 0.06474f, _green1.transform.localScale.y,_green1.transform.localScale.z);
			_green2.transform.localScale = new Vector3(0.06474f, _green2.transform.localScale.y,_green2.transform.localScale.z);
			_green3.transform.localScale = new Vector3(0.03071f, _green3.transform.localScale.y,_green3.transform.localScale.z);
		}
		else if(theState == 2)
		{
			(_number1.GetComponent(typeof(TextMesh))as TextMesh).text = "35";
			(_number2.GetComponent(typeof(TextMesh))as TextMesh).text = "100";
			(_number3.GetComponent(typeof(TextMesh))as TextMesh).text = "35";
			_green1.transform.localScale = new Vector3(0.04648f, _green1.transform.localScale.y, _green1.transform.localScale.z);
			_green2.transform.localScale = new Vector3(0.01245f, _green2.transform.localScale.y, _green2.transform.localScale.z);
			_green3.transform.localScale = new Vector3(0.01245f, _green3.transform.localScale.y, _green3.transform.localScale.z);
		}
		else if(theState == 3)
		{
			(_number1.GetComponent(typeof(TextMesh))as TextMesh).text = "100";
			(_number2.GetComponent(typeof(TextMesh))as TextMesh).text = "35";
			(_number3.GetComponent(typeof(TextMesh))as TextMesh).text = "35";
			
			// The last hit hides the green bars while the red bars stay visible.
			if(_green1.activeInHierarchy == true)
			{
				_green1.SetActive(false);
			}
			
			if(_green2.activeInHierarchy == true)
			{
				_green2.SetActive(false);
			}
			
			if(_green3.activeInHierarchy == true)
			{
				_green3.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Measures the visible world area by projecting the screen corners through Camera.main; with a
	/// z of 0, both points are taken at the camera's own depth.
	/// </summary>
	public virtual void SetStartValues()
	{
		_screenWidth = Screen.width;
		_screenHeight = Screen.height;
		
		Vector3 v = Camera.main.ScreenToWorldPoint(new Vector3(_screenWidth,_screenHeight,0));
		Vector3 v2 = Camera.main.ScreenToWorldPoint(new Vector3(0,0,0));
		_sceneWidth = v.x - v2.x;
		_sceneHeight = v.y - v2.y;
		
		
		//Aca comprueba la resolucion del dispositivo para pode acomodar los elementos en la interfaz grafica
		if(_screenWidth == 1024)
		{
			_isSmaller = true;
		}
		else if(_screenWidth == 2048)
		{
			_isSmaller = true;
		}
		else
		{
			_isSmaller = false;
		}
		
		// Fills the three destination fields from LevelQuadrants.
		_destination1 = LevelQuadrants.getFromQuadrant("NE", 1);
		_destination2 = LevelQuadrants.getFromQuadrant("E", 1);
		_destination3 = LevelQuadrants.getFromQuadrant("SE", 1);
	}
	
	/// <summary>
	/// Clones every prefab at this object's position with the prefab's own rotation; it needs
	/// _isSmaller from SetStartValues, and SetObjectsPositions must follow because every clone
	/// starts at the same point.
	/// </summary>
	public virtual void CreateTheObjects()
	{
		// The public field now holds the clone, so a second call would clone the clone rather than
		// the prefab.
		DefensesIcon = (GameObject)Instantiate(DefensesIcon, transform.position, DefensesIcon.transform.rotation);
		
		if(_isSmaller)
		{
			DefensesIcon.transform.localScale = DefensesIcon.transform.localScale * 0.6f;
		}
		
		ArrowPointerIcon = (GameObject)Instantiate(ArrowPointerIcon, transform.position, ArrowPointerIcon.transform.rotation);
		
		LightningSpellIconObject = (GameObject)Instantiate(LightningSpellIconObject, transform.position, LightningSpellIconObject.transform.rotation);
		
		if(_isSmaller)
		{
			LightningSpellIconObject.transform.localScale = LightningSpellIconObject.transform.localScale * 0.6f;
		}
		
		LightningParticlesObject = (GameObject)Instantiate(LightningParticlesObject, transform.position, LightningParticlesObject.transform.rotation);
		
		// Both chains come from one prefab; ShowChainParticlesAndStun sets each one's position,
		// rotation and length.
		_chain1 = (GameObject)Instantiate(ChainLightningObject, transform.position, ChainLightningObject.transform.rotation);
		_chain2 = (GameObject)Instantiate(ChainLightningObject, transform.position, ChainLightningObject.transform.rotation);
		
		
		_monster1 = (GameObject)Instantiate(GoblinMonsterObject, transform.position, GoblinMonsterObject.transform.rotation);
		// Each goblin gets walk frames 24–32 and die frames 40–48; ParalizeAndHurtMonsters later
		// narrows the walk range to 24–25.
		_monster1.GetComponent<Renderer>().material = GoblinMonsterFirstMaterial;
		(_monster1.GetComponent(typeof(animationControl))as animationControl).walkAnimationStart = 24;
		(_monster1.GetComponent(typeof(animationControl))as animationControl).walkAnimationEnd = 32;
		(_monster1.GetComponent(typeof(animationControl))as animationControl).dieAnimationStart = 40;
		(_monster1.GetComponent(typeof(animationControl))as animationControl).dieAnimationEnd = 48;
		
		_monster2 = (GameObject)Instantiate(GoblinMonsterObject, transform.position, GoblinMonsterObject.transform.rotation);
		_monster2.GetComponent<Renderer>().material = GoblinMonsterFirstMaterial;
		(_monster2.GetComponent(typeof(animationControl))as animationControl).walkAnimationStart = 24;
		(_monster2.GetComponent(typeof(animationControl))as animationControl).walkAnimationEnd = 32;
		(_monster2.GetComponent(typeof(animationControl))as animationControl).dieAnimationStart = 40;
		(_monster2.GetComponent(typeof(animationControl))as animationControl).dieAnimationEnd = 48;
		
		_monster3 = (GameObject)Instantiate(GoblinMonsterObject, transform.position, GoblinMonsterObject.transform.rotation);
		_monster3.GetComponent<Renderer>().material = GoblinMonsterFirstMaterial;
		(_monster3.GetComponent(typeof(animationControl))as animationControl).walkAnimationStart = 24;
		(_monster3.GetComponent(typeof(animationControl))as animationControl).walkAnimationEnd = 32;
		(_monster3.GetComponent(typeof(animationControl))as animationControl).dieAnimationStart = 40;
		(_monster3.GetComponent(typeof(animationControl))as animationControl).dieAnimationEnd = 48;
		
		_red1 = (GameObject)Instantiate(RedBar, transform.position, RedBar.transform.rotation);
		_red2 = (GameObject)Instantiate(RedBar, transform.position, RedBar.transform.rotation);
		_red3 = (GameObject)Instantiate(RedBar, transform.position, RedBar.transform.rotation);
		
		_green1 = (GameObject)Instantiate(GreenBar, transform.position, GreenBar.transform.rotation);
		_green2 = (GameObject)Instantiate(GreenBar, transform.position, GreenBar.transform.rotation);
		_green3 = (GameObject)Instantiate(GreenBar, transform.position, GreenBar.transform.rotation);
		
		_blood1 = (GameObject)Instantiate(GoblinBloodFloor, transform.position, GoblinBloodFloor.transform.rotation);
		_blood2 = (GameObject)Instantiate(GoblinBloodFloor, transform.position, GoblinBloodFloor.transform.rotation);
		_blood3 = (GameObject)Instantiate(GoblinBloodFloor, transform.position, GoblinBloodFloor.transform.rotation);
		
		// Starting texts only; ParalizeAndHurtMonsters overwrites them on each hit.
		_number1 = (GameObject)Instantiate(GoblinDamageNumbers, transform.position, GoblinDamageNumbers.transform.rotation);
		(_number1.GetComponent(typeof(TextMesh))as TextMesh).text = "100";
		
		_number2 = (GameObject)Instantiate(GoblinDamageNumbers, transform.position, GoblinDamageNumbers.transform.rotation);
		(_number2.GetComponent(typeof(TextMesh))as TextMesh).text = "35";
		
		
		_number3 = (GameObject)Instantiate(GoblinDamageNumbers, transform.position, GoblinDamageNumbers.transform.rotation);
		(_number3.GetComponent(typeof(TextMesh))as TextMesh).text = "35";
		
		_stun1 = (GameObject)Instantiate(StunMonsterParticles, transform.position, StunMonsterParticles.transform.rotation);
		_stun2 = (GameObject)Instantiate(StunMonsterParticles, transform.position, StunMonsterParticles.transform.rotation);
		_stun3 = (GameObject)Instantiate(StunMonsterParticles, transform.position, StunMonsterParticles.transform.rotation);
		
		// The color is applied per clone, after cloning, so the prefab is not changed.
		HorizontalBanner = (GameObject)Instantiate(HorizontalBanner, transform.position, HorizontalBanner.transform.rotation);
		(HorizontalBanner.GetComponent(typeof(BannerColorChanger)) as BannerColorChanger).TheColor = BannerColor;
		(HorizontalBanner.GetComponent(typeof(BannerColorChanger)) as BannerColorChanger).ChangeToColor();
		
		VerticalBanner = (GameObject)Instantiate(VerticalBanner, transform.position, VerticalBanner.transform.rotation);
		(VerticalBanner.GetComponent(typeof(BannerColorChanger)) as BannerColorChanger).TheColor = BannerColor;
		(VerticalBanner.GetComponent(typeof(BannerColorChanger)) as BannerColorChanger).ChangeToColor();
	}
	
	/// <summary>
	/// Lays out the scene: icons near the corner at half the scene width and minus half its height,
	/// goblins at fixed spots with their bars, blood, numbers and stun effects around them, and
	/// banners off screen with their slide distances.
	/// </summary>
	public virtual void SetObjectsPositions()
	{
		DefensesIcon.transform.position = new Vector3(_sceneWidth / 2, -(_sceneHeight / 2), -5);
		
		if(_isSmaller)
		{
			// Pulls the icon inward from that corner point by 1.6 units on small screens or 2.2
			// otherwise.
			DefensesIcon.transform.position = new Vector3(DefensesIcon.transform.position.x-1.6f, DefensesIcon.transform.position.y+1.6f, DefensesIcon.transform.position.z);
		}
		else
		{
			DefensesIcon.transform.position = new Vector3(DefensesIcon.transform.position.x-2.2f, DefensesIcon.transform.position.y+2.2f, DefensesIcon.transform.position.z);
		}
		
		// Hidden right after placement; the spell icon below still copies its position, which
		// works on an inactive object.
		DefensesIcon.SetActive(false);
		
		LightningSpellIconObject.transform.position = DefensesIcon.transform.position;
		
		if(_isSmaller)
		{
			LightningSpellIconObject.transform.position = new Vector3(LightningSpellIconObject.transform.position.x-1.8f, LightningSpellIconObject.transform.position.y, LightningSpellIconObject.transform.position.z);
		}
		else
		{
			// The spell icon sits 1.8 or 3 units left of the defenses icon, and the arrow and
			// particles start on it.
			LightningSpellIconObject.transform.position = new Vector3(LightningSpellIconObject.transform.position.x-3, LightningSpellIconObject.transform.position.y, LightningSpellIconObject.transform.position.z);
		}
		
		ArrowPointerIcon.transform.position = LightningSpellIconObject.transform.position;
		ArrowPointerIcon.transform.position = new Vector3(ArrowPointerIcon.transform.position.x, ArrowPointerIcon.transform.position.y, ArrowPointerIcon.transform.position.z - 0.5f);
		
		LightningParticlesObject.transform.position = LightningSpellIconObject.transform.position;
		
		
		_monster1.transform.position = new Vector3(5, 9, -5);
		_monster2.transform.position = new Vector3(8, 7, -5);
		_monster3.transform.position = new Vector3(5, 4, -5);
		
		// Each red bar goes 2 units above and 1.8 units left of its monster; assigning
		// transform.parent afterwards keeps that world position.
		_red1.transform.position = _monster1.transform.position;
		_red1.transform.position = new Vector3(_red1.transform.position.x, _red1.transform.position.y + 2, _red1.transform.position.z);
		_red1.transform.position = new Vector3(_red1.transform.position.x - 1.8f, _red1.transform.position.y, _red1.transform.position.z);
		_red1.transform.parent = _monster1.transform;
		
		_red2.transform.position = _monster2.transform.position;
		_red2.transform.position = new Vector3(_red2.transform.position.x, _red2.transform.position.y + 2, _red2.transform.position.z);
		_red2.transform.position = new Vector3(_red2.transform.position.x - 1.8f, _red2.transform.position.y, _red2.transform.position.z);
		_red2.transform.parent = _monster2.transform;
		
		_red3.transform.position = _monster3.transform.position;
		_red3.transform.position = new Vector3(_red3.transform.position.x, _red3.transform.position.y + 2, _red3.transform.position.z);
		_red3.transform.position = new Vector3(_red3.transform.position.x - 1.8f, _red3.transform.position.y, _red3.transform.position.z);
		_red3.transform.parent = _monster3.transform;
		
		
		// Green bars share the red bar's spot but sit one unit nearer in z, so they draw over the
		// red.
		_green1.transform.position = _red1.transform.position;
		_green1.transform.position = new Vector3(_green1.transform.position.x, _green1.transform.position.y, _green1.transform.position.z - 1);
		_green1.transform.parent = _monster1.transform;
		
		
		_green2.transform.position = _red2.transform.position;
		_green2.transform.position = new Vector3(_green2.transform.position.x, _green2.transform.position.y, _green2.transform.position.z - 1);
		_green2.transform.parent = _monster2.transform;
		
		_green3.transform.position = _red3.transform.position;
		_green3.transform.position = new Vector3(_green3.transform.position.x, _green3.transform.position.y, _green3.transform.position.z - 1);
		_green3.transform.parent = _monster3.transform;
		
		
		_blood1.transform.position = _monster1.transform.position;
		_blood2.transform.position = _monster2.transform.position;
		_blood3.transform.position = _monster3.transform.position;
		
		// Blood goes one unit behind the monster in z, while the numbers and stun effects go one
		// unit in front.
		_blood1.transform.position = new Vector3(_blood1.transform.position.x, _blood1.transform.position.y, _blood1.transform.position.z + 1);
		_blood2.transform.position = new Vector3(_blood2.transform.position.x, _blood2.transform.position.y, _blood2.transform.position.z + 1);
		_blood3.transform.position = new Vector3(_blood3.transform.position.x, _blood3.transform.position.y, _blood3.transform.position.z + 1);
		
		
		
		_number1.transform.position = _monster1.transform.position;
		_number2.transform.position = _monster2.transform.position;
		_number3.transform.position = _monster3.transform.position;
		
		_number1.transform.position = new Vector3(_number1.transform.position.x, _number1.transform.position.y, _number1.transform.position.z - 1);
		_number2.transform.position = new Vector3(_number2.transform.position.x, _number2.transform.position.y, _number2.transform.position.z - 1);
		_number3.transform.position = new Vector3(_number3.transform.position.x, _number3.transform.position.y, _number3.transform.position.z - 1);
		
		
		
		_stun1.transform.position = _monster1.transform.position;
		_stun2.transform.position = _monster2.transform.position;
		_stun3.transform.position = _monster3.transform.position;
		
		_stun1.transform.position = new Vector3(_stun1.transform.position.x, _stun1.transform.position.y, _stun1.transform.position.z - 1);
		_stun2.transform.position = new Vector3(_stun2.transform.position.x, _stun2.transform.position.y, _stun2.transform.position.z - 1);
		_stun3.transform.position = new Vector3(_stun3.transform.position.x, _stun3.transform.position.y, _stun3.transform.position.z - 1);
		
		HorizontalBanner.transform.position = new Vector3(-30, -11, -9);
		_horizontalBannerDestination = 2.5f;
		// Distance from (-30, -11, -9) to (2.5, -11, -9) is 32.5; times 1.5 gives 48.75.
		_horizontalBannerDistance = Vector3.Distance(HorizontalBanner.transform.position, new Vector3(2.5f, -11, -9));
		_horizontalBannerDistance = _horizontalBannerDistance * 1.5f;
		
		VerticalBanner.transform.position = new Vector3(1, 30, -13);
		_verticalBannerDestination = -7;
		// The measured point has z = -9.5 while the banner stays at z = -13, so the distance is
		// √(37² + 3.5²) ≈ 37.17, and times 1.5 ≈ 55.75; 37 units of y travel at 111.5 units/s take
		// about 0.33 s, matching the horizontal banner.
		_verticalBannerDistance = Vector3.Distance(VerticalBanner.transform.position, new Vector3(1, -7, -9.5f));
		_verticalBannerDistance = _verticalBannerDistance * 1.5f;
		
		// The first message waits hidden until AnimateBannerIn reports both banners at rest.
		TextObject.transform.position = new Vector3(0, -5.5f, -11);
		TextObject.SetActive(false);
	}
	
	/// <summary>
	/// Hides every clone except the two icons; DefensesIcon is already hidden and the spell icon
	/// stays visible. Later states turn the pieces back on as they are needed.
	/// </summary>
	public virtual void HideObjects()
	{
		if(ArrowPointerIcon.activeInHierarchy == true)
		{
			ArrowPointerIcon.SetActive(false);
		}
		
		if(LightningParticlesObject.activeInHierarchy == true)
		{
			LightningParticlesObject.SetActive(false);
		}
		
		if(_chain1.activeInHierarchy == true)
		{
			_chain1.SetActive(false);
		}
		
		if(_chain2.activeInHierarchy == true)
		{
			_chain2.SetActive(false);
		}
		
		if(_red1.activeInHierarchy == true)
		{
			_red1.SetActive(false);
		}
		
		if(_red2.activeInHierarchy == true)
		{
			_red2.SetActive(false);
		}
		
		if(_red3.activeInHierarchy == true)
		{
			_red3.SetActive(false);
		}
		
		if(_green1.activeInHierarchy == true)
		{
			_green1.SetActive(false);
		}
		
		if(_green2.activeInHierarchy == true)
		{
			_green2.SetActive(false);
		}
		
		if(_green3.activeInHierarchy == true)
		{
			_green3.SetActive(false);
		}
		
		if(_number1.activeInHierarchy == true)
		{
			_number1.SetActive(false);
		}
		
		if(_number2.activeInHierarchy == true)
		{
			_number2.SetActive(false);
		}
		
		if(_number3.activeInHierarchy == true)
		{
			_number3.SetActive(false);
		}
		
		if(_blood1.activeInHierarchy == true)
		{
			_blood1.SetActive(false);
		}
		
		if(_blood2.activeInHierarchy == true)
		{
			_blood2.SetActive(false);
		}
		
		if(_blood3.activeInHierarchy == true)
		{
			_blood3.SetActive(false);
		}
		
		if(_monster1.activeInHierarchy == true)
		{
			_monster1.SetActive(false);
		}
		
		if(_monster2.activeInHierarchy == true)
		{
			_monster2.SetActive(false);
		}
		
		if(_monster3.activeInHierarchy == true)
		{
			_monster3.SetActive(false);
		}
		
		if(_stun1.activeInHierarchy == true)
		{
			_stun1.SetActive(false);
		}
		
		if(_stun2.activeInHierarchy == true)
		{
			_stun2.SetActive(false);
		}
		
		if(_stun3.activeInHierarchy == true)
		{
			_stun3.SetActive(false);
		}
		
		if(HorizontalBanner.activeInHierarchy == true)
		{
			HorizontalBanner.SetActive(false);
		}
		
		if(VerticalBanner.activeInHierarchy == true)
		{
			VerticalBanner.SetActive(false);
		}
	}
	
	
	/// <summary>
	/// Called each frame from Update; only the branch for the current state runs, so at most one
	/// transition happens per frame.
	/// </summary>
	public virtual void ManageAnimations()
	{
		// The timer grows in every state; each timed wait relies on it being reset when that wait
		// begins.
		_animationTimer += Time.deltaTime;
		
		
		if(_animationState == 0) // animate banners in
		{
			if(AnimateBannerIn())
			{
				_animationState = 1;
			}
		}
		else if(_animationState == 1) // After banners finished animate text in (and wait for mouse up)
		{
			// GetMouseButtonUp is true only on the release frame, so one click moves the machine
			// exactly one state.
			if(Input.GetMouseButtonUp(0))
			{
				TextObject.SetActive(false);
				_animationState = 2;
			}
		}
		else if(_animationState == 2) // animate banners out
		{
			if(AnimateBannerOut())
			{
				Destroy(HorizontalBanner);
				Destroy(VerticalBanner);
				_animationState = 3;
			}
		}
		else if(_animationState == 3) // move camera up 
		{
			// The camera rise also carried the spell icon up, so the arrow is moved back onto the
			// icon before it is shown.
			if(MoveCameraUp())
			{
				if(TextObject.activeInHierarchy == false)
				{
					TextObject.SetActive(true);
				}
				
				(TextObject.GetComponent(typeof(TextMesh))as TextMesh).text = SecondText;
				TextObject.transform.position = new Vector3(-5, 9, -7);
				(TextObject.GetComponent(typeof(TextMesh))as TextMesh).fontSize = 80;
				
				
				if(_monster1.activeInHierarchy == false)
				{
					_monster1.SetActive(true);
				}
				
				if(_monster2.activeInHierarchy == false)
				{
					_monster2.SetActive(true);
				}
				
				if(_monster3.activeInHierarchy == false)
				{
					_monster3.SetActive(true);
				}
				
				ArrowPointerIcon.transform.position = LightningSpellIconObject.transform.position;
				PointIcon();
				
				
				_animationState = 4;
			}
		}
		else if(_animationState == 4) //wait for a mouse click and start the pointer animation
		{
			if(Input.GetMouseButtonUp(0))
			{
				if(TextObject.activeInHierarchy == true)
				{
					TextObject.SetActive(false);
				}
				
				((AnimateBackAndForth) ArrowPointerIcon.GetComponentInChildren(typeof(AnimateBackAndForth))).AnimationStartIndex = 1;
				((AnimateBackAndForth) ArrowPointerIcon.GetComponentInChildren(typeof(AnimateBackAndForth))).AnimationEndIndex = 2;
				
				// The particles start on the arrow and follow it through MovePointerToMonster.
				if(LightningParticlesObject.activeInHierarchy == false)
				{
					LightningParticlesObject.SetActive(true);
				}
				LightningParticlesObject.transform.position = ArrowPointerIcon.transform.position;
				
				_animationState = 5;
				
				// Reset here so state 5 waits one full second from the click.
				_animationTimer = 0;
			}
		}
		else if(_animationState == 5) //wait one second
		{
			if(_animationTimer > 1)
			{
				_animationState = 6;
			}
			
		}
		else if(_animationState == 6) //move arrow pointer
		{
			// On reaching _monster3, the first hit runs and ThirdText is shown.
			if(MovePointerToMonster(3))
			{
				ShowChainParticlesAndStun();
				ParalizeAndHurtMonsters(1);
				
				if(TextObject.activeInHierarchy == false)
				{
					TextObject.SetActive(true);
				}
				
				(TextObject.GetComponent(typeof(TextMesh))as TextMesh).text = ThirdText;
				
				_animationState = 7;
			}
		}
		else if(_animationState == 7) //wait for a mouse click
		{
			if(Input.GetMouseButtonUp(0))
			{
				if(TextObject.activeInHierarchy == true)
				{
					TextObject.SetActive(false);
				}
				
				// After the click, the first hit's numbers and chains are hidden; the stun effects
				// stay on.
				_animationState = 8;
				
				if(_number1.activeInHierarchy == true)
				{
					_number1.SetActive(false);
				}
				
				if(_number2.activeInHierarchy == true)
				{
					_number2.SetActive(false);
				}
				
				if(_number3.activeInHierarchy == true)
				{
					_number3.SetActive(false);
				}
				
				if(_chain1.activeInHierarchy == true)
				{
					_chain1.SetActive(false);
				}
				
				if(_chain2.activeInHierarchy == true)
				{
					_chain2.SetActive(false);
				}
			}
		}
		else if(_animationState == 8) //move arrow pointer
		{
			// The second target is _monster2; after arrival the machine waits for a click before
			// the hit.
			if(MovePointerToMonster(2))
			{
				if(TextObject.activeInHierarchy == false)
				{
					TextObject.SetActive(true);
				}
				
				(TextObject.GetComponent(typeof(TextMesh))as TextMesh).text = FourthText;
				
				
				_animationState = 9;
				
				_animationTimer = 0;
				
				
			}
		}
		else if(_animationState == 9) // wait for click
		{
			if(Input.GetMouseButtonUp(0))
			{
				if(TextObject.activeInHierarchy == true)
				{
					TextObject.SetActive(false);
				}
				
				_animationState = 10;
				
				_animationTimer = 0;
			}
		}
		else if(_animationState == 10) //wait one second, then hit the monsters
		{
			if(_animationTimer > 1)
			{
				// The arrow already rests on _monster2 from state 8, so the second hit lands where
				// the pointer is.
				ShowChainParticlesAndStun();
				ParalizeAndHurtMonsters(2);
				_animationState = 11;
				// Timer reset here so state 11 measures the 3 s from the second hit.
				_animationTimer = 0;
			}
		}
		else if(_animationState == 11) //move arrow pointer
		{
			// _monster2 at (8, 7) to _monster1 at (5, 9) is about 3.61 units, about 0.6 s at 6
			// units/s; after arrival this block runs every frame, hiding the second hit's numbers
			// and chains and waiting for the timer.
			if(MovePointerToMonster(1))
			{
				if(_number1.activeInHierarchy == true)
				{
					_number1.SetActive(false);
				}
				
				if(_number2.activeInHierarchy == true)
				{
					_number2.SetActive(false);
				}
				
				if(_number3.activeInHierarchy == true)
				{
					_number3.SetActive(false);
				}
				
				if(_chain1.activeInHierarchy == true)
				{
					_chain1.SetActive(false);
				}
				
				if(_chain2.activeInHierarchy == true)
				{
					_chain2.SetActive(false);
				}
				
				if(_animationTimer > 3) //Como el efecto de "Stun" dura 3 segundos espero a que pase el tiempo
				{
					ShowChainParticlesAndStun();
					ParalizeAndHurtMonsters(3);
					
					_animationState = 12;
					_animationTimer = 0;
					
					// After the last hit the arrow and its particles are no longer needed.
					if(ArrowPointerIcon.activeInHierarchy == true)
					{
						ArrowPointerIcon.SetActive(false);
					}
					
					if(LightningParticlesObject.activeInHierarchy == true)
					{
						LightningParticlesObject.SetActive(false);
					}
					
				}
			}
		}
		else if(_animationState == 12)
		{
			// For the first second after the last hit nothing changes, so its numbers and chains
			// stay visible.
			if(_animationTimer < 1)
			{
				
			}
			else
			{
				// Between 1 s and 3 s, the numbers and chains are hidden every frame.
				if(_animationTimer < 3)
				{
					if(_number1.activeInHierarchy == true)
					{
						_number1.SetActive(false);
					}
					
					if(_number2.activeInHierarchy == true)
					{
						_number2.SetActive(false);
					}
					
					if(_number3.activeInHierarchy == true)
					{
						_number3.SetActive(false);
					}
					
					if(_chain1.activeInHierarchy == true)
					{
						_chain1.SetActive(false);
					}
					
					if(_chain2.activeInHierarchy == true)
					{
						_chain2.SetActive(false);
					}
				}
				else
				{
					// Runs once, because the state changes to 13 in the same branch.
					SetDeadMonsters();
					
					if(_stun1.activeInHierarchy == true)
					{
						_stun1.SetActive(false);
					}
					
					if(_stun2.activeInHierarchy == true)
					{
						_stun2.SetActive(false);
					}
					
					if(_stun3.activeInHierarchy == true)
					{
						_stun3.SetActive(false);
					}
						
					_animationState = 13;
					_animationTimer = 0;
				}
			}
		}
		else if(_animationState == 13)
		{
			// Setting LightningSpellFound before the load makes the check in Start fail next time,
			// so the scene does not replay.
			if(_animationTimer > 2)
			{
				GUIControl.LightningSpellFound = true;
				Application.LoadLevel("LoadingScreen");
			}
		}
	}
	
	
	
	// Use this for initialization
	public virtual void Start ()
	{
		// The scene runs only when both level fields are 12 and the spell is still unfound; the
		// four setup calls must keep this order.
		if(GUIControl.highestLevelLoaded == 12 && 
		   GUIControl.levelToLoad == 12 &&
		   GUIControl.LightningSpellFound == false)
		{
			SetStartValues();
			GUIControl.currentState = -1; //This means "deactivate input"
			CreateTheObjects();
			SetObjectsPositions();
			HideObjects();
		}
		else
		{
			// When skipping, input is given back (state 1) only if level 12 is being loaded.
			if(GUIControl.levelToLoad == 12)
			{
				GUIControl.currentState = 1;
			}
			
			if(TextObject.activeInHierarchy == true)
			{
				TextObject.SetActive(false);
			}
			
			// Destroy(this) removes only this component; its GameObject and the scene TextObject
			// remain.
			Destroy(this);
		}
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		// Another script may change currentState; writing -1 whenever it differs keeps input off
		// for the whole scene until the scene load.
		if(GUIControl.currentState != -1)
		{
			GUIControl.currentState = -1; //This means "deactivate input"
		}
		ManageAnimations();
	}
}
