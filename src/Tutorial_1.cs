/*
 * Scripts a one-time tutorial as a state machine run from Update, driven by the stage number
 * _event and the stage timer _passedTime. Awake keeps the component only when
 * GUIControl.highestLevelLoaded and GUIControl.levelToLoad are both 1; otherwise it adjusts the
 * GUI state and removes itself. The stages run in order: the weapon orb is hidden while the
 * monster walks and the camera pans right; banners slide in and wait for a tap; the orb reappears
 * and a drag hint loops until the weapon reports use; the attack plays until the monster dies;
 * then the camera pans back and the scene is cleaned up. Most stage changes reset _passedTime, so
 * each stage's timings count from its own start.
 */
using UnityEngine;
[System.Serializable]
public class Tutorial_1 : MonoBehaviour
{
	public Transform MainCamera;
	public GameObject GameControl;
	public GameObject DarkPath;
	public GameObject Barricade;
	public GameObject Banners;
	public GameObject DragIcon;
	public GameObject MonsterSpawned;
	public GameObject MousePointer;
	public GameObject TapToContinue;
	public Color BannerColor;
	private GUIControl guiControl;
	/// <summary>
	/// Adds deltaTime every frame. It is reset to 0 on most stage changes, and AnimateDraggers sets
	/// it back to 1 to restart its hint loop.
	/// </summary>
	float _passedTime;
	/// <summary>
	/// Stage index from 0 to 5. Update tests the stages in ascending order, so a stage entered
	/// during a frame can run its own block in that same frame.
	/// </summary>
	int _event;
	GameObject _theDarkPath;
	GameObject _theOrb;
	monsterControl _theMonsterControl;
	GameObject _theBannerGroup;
	Transform _horizontalBanner1;
	Transform _horizontalBanner2;
	Transform _verticalBanner1;
	Transform _verticalBanner2;
	Transform _orbMesh;
	Transform _textMesh;
	GameObject _theDraggerGroup;
	Transform _blueCircle;
	Transform _dotCircle;
	Transform _fingerMesh;
	mouseControl _mouseControl;
	weaponOrb _weaponControl;
	/// <summary>
	/// Refreshed by each MoveMonster call; stage 4 moves to stage 5 once it is true.
	/// </summary>
	bool _monsterDead;
	/// <summary>
	/// Checks before moving, so the camera can pass 8 by one step: at x=7.95 with deltaTime 0.02, x
	/// becomes 8.01 and the camera stops.
	/// </summary>
	public virtual void MoveMainCamera()
	{
		if(MainCamera.position.x < 8)
		{
			Vector3 cameraPosition = MainCamera.position;
			cameraPosition.x = MainCamera.position.x + Time.deltaTime * (3 );
			MainCamera.position = cameraPosition;
		}
	}
	/// <summary>
	/// Turns off auto activation on orbsControl, sets up its values and orbs, then hides the orb at
	/// index 1 and caches its weaponOrb. ShowArrow and stage 3 both depend on the _theOrb and
	/// _weaponControl set here.
	/// </summary>
	public virtual void HideArrow()
	{
		((orbsControl)GameControl.GetComponent(typeof(orbsControl) )).AutoActivate(false);
		((orbsControl)GameControl.GetComponent(typeof(orbsControl) )).setMainValues();
		((orbsControl)GameControl.GetComponent(typeof(orbsControl) )).setOrbs();
		_theOrb = ((orbsControl)GameControl.GetComponent(typeof(orbsControl) )).getOrb(1 );
		_theOrb.SetActive(false );
		_weaponControl = (weaponOrb)_theOrb.GetComponent(typeof(weaponOrb) );
	}
	public virtual void ShowArrow()
	{
		_theOrb.SetActive(true );
	}
	public virtual void PositionBarricade()
	{
		// Placed at the origin, turned to z=270, given 65 HP and orientation "E".
		GameObject barricadeTemp = ((GameObject)(Instantiate(Barricade, new Vector3(0 , 0 , 0 ), ((Component)(this)).transform.rotation)) );
		Vector3 barricadeAngles = barricadeTemp.transform.eulerAngles;
		barricadeAngles.z = 270;
		barricadeTemp.transform.eulerAngles = barricadeAngles;
		((healthControl)barricadeTemp.GetComponent(typeof(healthControl) )).setHP(65 );
		((BarricadeControl)barricadeTemp.GetComponent(typeof(BarricadeControl) )).SetOrientation("E");
	}
	public virtual void PositionDarkPath()
	{
		// The spawn pose is taken from this object and then replaced by a fixed rotation and
		// position.
		_theDarkPath = (GameObject)(Instantiate(DarkPath, ((Component)(this)).transform.position, ((Component)(this)).transform.rotation));
		_theDarkPath.transform.eulerAngles = new Vector3(180 , 90 , 90 );
		_theDarkPath.transform.position = new Vector3(45 , 0 , -0.2f);
	}
	public virtual void SpawnMonster()
	{
		GameObject theMonster = ((monsterSpawner)GameControl.GetComponent(typeof(monsterSpawner) )).SpecialSpawnMonster(MonsterSpawned , "E");
		_theMonsterControl = (monsterControl)theMonster.GetComponent(typeof(monsterControl) );
		// Sets the spawned monster's mov value to 1.4.
		_theMonsterControl.monsterData.mov = 1.4f;
	}
	public virtual void MoveMonster()
	{
		_monsterDead = _theMonsterControl.SpecialMonsterActions();
	}
	public virtual void SpawnBanners()
	{
		_theBannerGroup = (GameObject)(Instantiate(Banners, new Vector3(8.7f , -10 , -5 ), ((Component)(this)).transform.rotation));
		// Each child is matched by substring against the if/else chain in order, so a name
		// containing two keys goes to the first match. A child not found leaves its field null,
		// and the offset code below then fails.
		foreach(object elem in _theBannerGroup.transform)
		{
			Transform item = (Transform)elem;
			if(item.name.Contains("h1"))
			{
				_horizontalBanner1 = item;
			}
			else
			{
				if(item.name.Contains("h2"))
				{
					_horizontalBanner2 = item;
				}
				else
				{
					if(item.name.Contains("v1"))
					{
						_verticalBanner1 = item;
					}
					else
					{
						if(item.name.Contains("v2"))
						{
							_verticalBanner2 = item;
						}
						else
						{
							if(item.name.Contains("Orb"))
							{
								_orbMesh = item;
							}
							else
							{
								if(item.name.Contains("Text"))
								{
									_textMesh = item;
								}
							}
						}
					}
				}
			}
		}
		// Horizontals, orb and text move 150 units left and verticals 150 units up. At
		// MoveBannersFast's 150 units per second, they come back in about one second.
		float testX = 150;
		Vector3 position = _horizontalBanner1.position;
		position.x = _horizontalBanner1.position.x - testX;
		_horizontalBanner1.position = position;
		position = _horizontalBanner2.position;
		position.x = _horizontalBanner2.position.x - testX;
		_horizontalBanner2.position = position;
		position = _orbMesh.position;
		position.x = _orbMesh.position.x - testX;
		_orbMesh.position = position;
		position = _textMesh.position;
		position.x = _textMesh.position.x - testX;
		_textMesh.position = position;
		position = _verticalBanner1.position;
		position.y = _verticalBanner1.position.y + testX;
		_verticalBanner1.position = position;
		position = _verticalBanner2.position;
		position.y = _verticalBanner2.position.y + testX;
		_verticalBanner2.position = position;
	}
	public virtual void MoveBannersFast()
	{
		float testX = 150;
		Vector3 position;
		// In stage 2 the parts keep moving only while banner 1's local x is below -1.4. In stage 3
		// they always move, which carries them on off screen.
		if((_event == 2 && _horizontalBanner1.localPosition.x < -1.4f) || _event == 3)
		{
			position = _horizontalBanner1.position;
			position.x = _horizontalBanner1.position.x + Time.deltaTime * (testX );
			_horizontalBanner1.position = position;
			position = _horizontalBanner2.position;
			position.x = _horizontalBanner2.position.x + Time.deltaTime * (testX );
			_horizontalBanner2.position = position;
			position = _orbMesh.position;
			position.x = _orbMesh.position.x + Time.deltaTime * (testX );
			_orbMesh.position = position;
			position = _textMesh.position;
			position.x = _textMesh.position.x + Time.deltaTime * (testX );
			_textMesh.position = position;
			position = _verticalBanner1.position;
			position.y = _verticalBanner1.position.y - Time.deltaTime * (testX );
			_verticalBanner1.position = position;
			position = _verticalBanner2.position;
			position.y = _verticalBanner2.position.y - Time.deltaTime * (testX );
			_verticalBanner2.position = position;
		}
		if(_event == 2)
		{
			// Once banner 1 passes -1.4, every part snaps to its resting local layout. This
			// removes overshoot from a long frame; Update uses the same values when the tap prompt
			// appears.
			if(_horizontalBanner1.localPosition.x > -1.4f)
			{
				position = _horizontalBanner1.localPosition;
				position.x = -1.4f;
				_horizontalBanner1.localPosition = position;
				position = _horizontalBanner2.localPosition;
				position.x = -0.9f;
				_horizontalBanner2.localPosition = position;
				position = _orbMesh.localPosition;
				position.x = -9.6f;
				_orbMesh.localPosition = position;
				position = _textMesh.localPosition;
				position.x = 3.6f;
				_textMesh.localPosition = position;
				position = _verticalBanner1.localPosition;
				position.y = 14.9f;
				_verticalBanner1.localPosition = position;
				position = _verticalBanner2.localPosition;
				position.y = 14.8f;
				_verticalBanner2.localPosition = position;
			}
		}
	}
	/// <summary>
	/// Drifts the four banner strips at 2 units per second, horizontals right and verticals down.
	/// The orb and text meshes stay in place.
	/// </summary>
	public virtual void MoveBannersSlow()
	{
		Vector3 position = _horizontalBanner1.position;
		position.x = _horizontalBanner1.position.x + Time.deltaTime * (2 );
		_horizontalBanner1.position = position;
		position = _horizontalBanner2.position;
		position.x = _horizontalBanner2.position.x + Time.deltaTime * (2 );
		_horizontalBanner2.position = position;
		position = _verticalBanner1.position;
		position.y = _verticalBanner1.position.y - Time.deltaTime * (2 );
		_verticalBanner1.position = position;
		position = _verticalBanner2.position;
		position.y = _verticalBanner2.position.y - Time.deltaTime * (2 );
		_verticalBanner2.position = position;
	}
	public virtual void AnimateDraggers()
	{
		// The hint group is created and its children cached on the first call only. The dotted
		// circle and finger then get fixed start positions.
		if(_theDraggerGroup == null)
		{
			_theDraggerGroup = (GameObject)(Instantiate(DragIcon, ((Component)(this)).transform.position, ((Component)(this)).transform.rotation));
			foreach(object elem in _theDraggerGroup.transform)
			{
				Transform item = (Transform)elem;
				if(item.name.Contains("Blue"))
				{
					_blueCircle = item;
				}
				else
				{
					if(item.name.Contains("Dotted"))
					{
						_dotCircle = item;
					}
					else
					{
						if(item.name.Contains("Finger"))
						{
							_fingerMesh = item;
						}
					}
				}
			}
			_dotCircle.position = new Vector3(5 , 0.3f , -2 );
			_fingerMesh.position = new Vector3(3.5f , 5 , -3 );
		}
		// Cycle by _passedTime: below 2 s the finger slides left at 2 units per second with the
		// blue circle hidden. From 2 to 2.5 s the circle appears at its start point. From 2.5 to 4
		// s both move toward their targets. Between 4 and 4.5 s nothing changes.
		if(_passedTime < 2 )
		{
			if(((Component)(_blueCircle)).renderer.enabled)
			{
				((Component)(_blueCircle)).renderer.enabled = false;
			}
			if(!(((Component)(_fingerMesh)).renderer.enabled ))
			{
				((Component)(_fingerMesh)).renderer.enabled = true;
			}
			Vector3 fingerPosition = _fingerMesh.position;
			fingerPosition.x = _fingerMesh.position.x - Time.deltaTime * (2 );
			_fingerMesh.position = fingerPosition;
			return;
		}
		if(_passedTime >= 2 && _passedTime <= 2.5f )
		{
			if(!(((Component)(_blueCircle)).renderer.enabled ))
			{
				((Component)(_blueCircle)).renderer.enabled = true;
				_blueCircle.position = new Vector3(0.5f , 5 , -2.5f );
			}
		}
		else
		{
			if(_passedTime > 2.5f && _passedTime < 4 )
			{
				_fingerMesh.position = Vector3.MoveTowards(_fingerMesh.position , new Vector3(8 , 0 , -3 ), Time.deltaTime * (9 ));
				_blueCircle.position = Vector3.MoveTowards(_blueCircle.position , new Vector3(7 , 0 , -2.5f ), Time.deltaTime * (9 ));
				// Exact equality works here because MoveTowards returns the target itself once it
				// is within the step.
				if(((Component)(_blueCircle)).renderer.enabled && _blueCircle.position == new Vector3(7 , 0 , -2.5f ))
				{
					((Component)(_blueCircle)).renderer.enabled = false;
				}
			}
			else
			{
				if(_passedTime > 4.5f )
				{
					((Component)(_fingerMesh)).renderer.enabled = false;
					_fingerMesh.position = new Vector3(3.5f , 5 , -3 );
					// Setting 1 rather than 0 makes each later loop spend 1 s sliding the finger.
					// Stage 3 also first calls this method at _passedTime 1, so the first pass is
					// 1 s too.
					_passedTime = 1;
				}
			}
		}
	}
	public virtual void CleanDraggers()
	{
		// Deactivated rather than destroyed, so the cached transforms stay valid.
		_theDraggerGroup.SetActive(false );
	}
	public virtual void MoveDarkAway()
	{
		Vector3 darkPosition = _theDarkPath.transform.position;
		darkPosition.x = _theDarkPath.transform.position.x + Time.deltaTime * (2 );
		_theDarkPath.transform.position = darkPosition;
	}
	/// <summary>
	/// Pans left at 2 units per second and clamps at 0. From x=8 this takes 4 s, inside stage 5's
	/// 6-second wait.
	/// </summary>
	public virtual void MoveCameraToCenter()
	{
		float cameraX = MainCamera.position.x - Time.deltaTime * (2 );
		if(cameraX < 0 )
		{
			cameraX = 0;
		}
		Vector3 cameraPosition = MainCamera.position;
		cameraPosition.x = cameraX;
		MainCamera.position = cameraPosition;
	}
	public virtual void Awake()
	{
		if(GUIControl.highestLevelLoaded == 1 && GUIControl.levelToLoad == 1 )
		{
			// Sets GUIControl.currentState to -1 while the tutorial runs. The tap prompt starts
			// hidden and is shown again in stage 2.
			GUIControl.currentState = -1;
			PositionBarricade();
			PositionDarkPath();
			SpawnMonster();
			_mouseControl = (mouseControl)MousePointer.GetComponent(typeof(mouseControl) );
			if(TapToContinue.activeInHierarchy )
			{
				TapToContinue.SetActive(false );
			}
		}
		else
		{
			if(GUIControl.levelToLoad == 1 )
			{
				GUIControl.currentState = 1;
			}
			if(TapToContinue.activeInHierarchy )
			{
				TapToContinue.SetActive(false );
			}
			// Removes only this component; the GameObject and its other components stay.
			Destroy(this);
		}
	}
	public virtual void Update()
	{
		_passedTime = _passedTime + Time.deltaTime;
		if(_event == 0 )
		{
			HideArrow();
			_event = 1;
		}
		if(_event == 1 )
		{
			MoveMonster();
		}
		// The camera starts panning 2 s into stage 1, while the monster is already moving.
		if(_event == 1 && _passedTime > 2 )
		{
			MoveMainCamera();
		}
		// After 9 s the banners spawn off screen, and the timer restarts for their one-second
		// slide-in.
		if(_event == 1 && _passedTime > 9 )
		{
			_event = 2;
			SpawnBanners();
			_passedTime = 0;
		}
		if(_event == 2 && _passedTime < 1 )
		{
			MoveBannersFast();
		}
		if(_event == 2 && _passedTime >= 1 )
		{
			// The activeInHierarchy check limits the snap to the rest layout to the first frame
			// after 1 s, when the prompt is shown.
			if(!(TapToContinue.activeInHierarchy ))
			{
				TapToContinue.SetActive(true );
				Vector3 position = _horizontalBanner1.localPosition;
				position.x = -1.4f;
				_horizontalBanner1.localPosition = position;
				position = _horizontalBanner2.localPosition;
				position.x = -0.9f;
				_horizontalBanner2.localPosition = position;
				position = _orbMesh.localPosition;
				position.x = -9.6f;
				_orbMesh.localPosition = position;
				position = _textMesh.localPosition;
				position.x = 3.6f;
				_textMesh.localPosition = position;
				position = _verticalBanner1.localPosition;
				position.y = 14.9f;
				_verticalBanner1.localPosition = position;
				position = _verticalBanner2.localPosition;
				position.y = 14.8f;
				_verticalBanner2.localPosition = position;
			}
			// A click or tap hides the prompt, shows the orb and starts stage 3 with a fresh
			// timer, so the banners slide out for one second.
			if(Input.GetMouseButtonDown(0))
			{
				_event = 3;
				_passedTime = 0;
				ShowArrow();
				TapToContinue.SetActive(false );
			}
		}
		if(_event == 3 && _passedTime < 1 )
		{
			MoveBannersFast();
		}
		if(_event == 3 && _passedTime >= 1 )
		{
			AnimateDraggers();
			// The drag hint loops until SpecialWeaponFunction returns true; the hint group is then
			// hidden and the attack stage begins.
			if(_weaponControl.SpecialWeaponFunction())
			{
				_event = 4;
				_passedTime = 0;
				CleanDraggers();
			}
		}
		if(_event == 4 )
		{
			_weaponControl.SpecialAttackFunction();
			MoveMonster();
			if(_monsterDead )
			{
				_event = 5;
			}
			// The timer is reset on every stage-4 frame, so stage 5's 6-second wait counts from
			// the frame the monster died.
			_passedTime = 0;
		}
		if(_event == 5 )
		{
			MoveDarkAway();
			MoveCameraToCenter();
			// After 6 s the banners and dark path are destroyed and the parent's characterTalking
			// reactivates the characters. The parent must exist and carry that component.
			// DeadCounter then goes up by one and the component removes itself.
			if(_passedTime > 6 )
			{
				Destroy(_theBannerGroup);
				Destroy(_theDarkPath);
				((characterTalking)((Component)(((Component)(this)).transform.parent)).GetComponent(typeof(characterTalking) )).ReactivateCharacters();
				GUIControl.DeadCounter = GUIControl.DeadCounter + 1;
				Destroy(this);
			}
		}
	}
}
