/*
 * Drives a spell icon's gold check, cooldown and visuals every frame, and handles mouse input only
 * while the icon is usable and not denied. A quick click arms the icon so that the next press
 * anywhere drags. Holding on the icon for more than 0.3 s drags it directly. Dragging spawns the
 * spell prefab once, wires it to this icon and moves the icon with the cursor. On release, a drop
 * near the icon's home destroys the spell; a drop farther away leaves the spell in the world and
 * starts the cooldown. SetDefaultPosition must run before use, because it supplies both the home
 * position and the radius.
 */
using UnityEngine;
using System;

[Serializable]
public class SealSpellIcon : MonoBehaviour
{
	public Camera GUICamera;
	public GameObject theSpell;
	public int GoldCost;
	public float Cooldown;
	public GameObject DeactivatedIcon;
	public GameObject ActiveIcon;
	public GameObject CooldownMask;
	/// <summary>
	/// Starts at 0 while _timeReady starts true, so the first use is not held back by the cooldown.
	/// </summary>
	private float _cooldownTimer;
	private bool _canBeUsed;
	private float _moneyCheckTimer;
	private bool _timeReady;
	private bool _moneyReady;
	private GameObject _mousePosition;
	private bool _clicked;
	private float _clickTimer;
	private bool _isActive;
	private GameObject _theSeal;
	private bool _isDragging;
	private float _iconRadius;
	private int _screenWidth;
	private int _screenHeight;
	private float _cameraWidth;
	private float _cameraHeight;
	private Vector3 _defaultPosition;
	private bool _isDenied;
	private GameObject _bubbleObject;
	/// <summary>
	/// All three flags start true, so the first Update treats the icon as affordable and ready
	/// until the half-second money poll runs.
	/// </summary>
	public SealSpellIcon()
	{
		_canBeUsed = true;
		_timeReady = true;
		_moneyReady = true;
	}
	public virtual void SetDefaultPosition(Vector3 newPosition)
	{
		_defaultPosition = newPosition;
		// Needs a BoxCollider on this object. The radius is half its x size, so a size.x of 2
		// gives a radius of 1, which is the drop distance that counts as "back home".
		var iconSize = ((BoxCollider)GetComponent(typeof(BoxCollider))).size;
		_iconRadius = iconSize.x / 2;
	}
	public virtual void SetDenyState(bool newValue)
	{
		_isDenied = newValue;
	}
	public virtual void SetTheBubble(GameObject newObject)
	{
		_bubbleObject = newObject;
	}
	public virtual void SetCooldownToOne()
	{
		// This does not clear _timeReady, so it only shortens a cooldown that is already running.
		// With a Cooldown of 10 the timer becomes 9, and ManageCooldown reports ready once the
		// timer passes 10.
		_cooldownTimer = Cooldown - 1;
	}
	public virtual void SetStaticValues()
	{
		_screenWidth = Screen.width;
		_screenHeight = Screen.height;
		// Measures the GUI camera's visible span in world units from corner to corner; FollowMouse
		// maps the mouse position onto this span.
		var upperCornerWorld = GUICamera.ScreenToWorldPoint(new Vector3(_screenWidth, _screenHeight, 0));
		var lowerCornerWorld = GUICamera.ScreenToWorldPoint(new Vector3(0, 0, 0));
		_cameraWidth = upperCornerWorld.x - lowerCornerWorld.x;
		_cameraHeight = upperCornerWorld.y - lowerCornerWorld.y;
	}
	public virtual void ManageAffordability()
	{
		_moneyCheckTimer += Time.deltaTime;
		// Gold is polled every 0.5 s, so _moneyReady can lag a purchase or income by up to half a
		// second.
		if (_moneyCheckTimer > (float)0.5)
		{
			_moneyCheckTimer = 0;
			if (MoneyControl.getMoney() >= GoldCost)
			{
				_moneyReady = true;
			}
			else
			{
				_moneyReady = false;
			}
		}
	}
	public virtual void CheckPosition()
	{
	}
	public virtual void ManageCooldown()
	{
		// The timer keeps growing after ready; only a drop that leaves the spell placed resets it
		// to 0.
		_cooldownTimer += Time.deltaTime;
		if (_cooldownTimer > Cooldown)
		{
			_timeReady = true;
		}
	}
	public virtual void ManageGraphics()
	{
		if (!_moneyReady)
		{
			if (ActiveIcon.activeInHierarchy)
			{
				ActiveIcon.SetActive(false);
			}
			if (!DeactivatedIcon.activeInHierarchy)
			{
				DeactivatedIcon.SetActive(true);
			}
		}
		else
		{
			if (!ActiveIcon.activeInHierarchy)
			{
				ActiveIcon.SetActive(true);
			}
			if (DeactivatedIcon.activeInHierarchy)
			{
				DeactivatedIcon.SetActive(false);
			}
		}
		if (!_timeReady)
		{
			if (!CooldownMask.activeInHierarchy)
			{
				CooldownMask.SetActive(true);
			}
			// This is the fraction of cooldown elapsed, for example 2.5 s of a 10 s cooldown gives
			// 0.25. A just-reset value of 0 is raised to 0.01.
			var maskCutoff = _cooldownTimer / Cooldown;
			if (maskCutoff == 0)
			{
				maskCutoff = (float)0.01;
			}
			CooldownMask.renderer.material.SetFloat("_Cutoff", maskCutoff);
		}
		else
		{
			if (CooldownMask.activeInHierarchy)
			{
				CooldownMask.SetActive(false);
			}
		}
		// While dragging, _canBeUsed stays true even if gold or time run out, so ManageClicks
		// keeps running until the button is released.
		if (_moneyReady && _timeReady)
		{
			_canBeUsed = true;
		}
		else if (!_isDragging)
		{
			_canBeUsed = false;
		}
	}
	public virtual void ManageClicks()
	{
		if (Input.GetMouseButtonDown(0))
		{
			var theRay = GUICamera.ScreenPointToRay(Input.mousePosition);
			var hit = new RaycastHit();
			// The ray reaches 20 units, and only a hit on this icon's own collider counts as a
			// click on it.
			if (Physics.Raycast(theRay.origin, theRay.direction, out hit, 20))
			{
				if (hit.collider.gameObject == gameObject)
				{
					_clicked = true;
					if (!_isActive)
					{
						if (!_bubbleObject.activeInHierarchy)
						{
							_bubbleObject.SetActive(true);
						}
						_bubbleObject.transform.position = _defaultPosition;
					}
				}
			}
		}
		if (Input.GetMouseButton(0))
		{
			// When armed, any press off the icon starts a drag at once. CreateSeal spawns only
			// when no seal is held, so repeating it every frame is harmless.
			if (_isActive && !_clicked)
			{
				CreateSeal();
				FollowMouse();
				_isDragging = true;
			}
			else if (!_isActive && _clicked)
			{
				_clickTimer += Time.deltaTime;
				// A hold that started on the icon becomes a drag once it lasts past 0.3 s.
				if (_clickTimer > (float)0.3)
				{
					CreateSeal();
					FollowMouse();
					_isDragging = true;
				}
			}
		}
		if (Input.GetMouseButtonUp(0))
		{
			if (_isActive && !_clicked)
			{
				// The icon itself follows the mouse while dragging, so this distance is how far it
				// was dragged from home.
				var theDistance = Vector3.Distance(_defaultPosition, transform.position);
				if (theDistance <= _iconRadius)
				{
					_isActive = false;
					DestroySeal();
				}
				else
				{
					_isActive = false;
					_cooldownTimer = 0;
					_timeReady = false;
					// Dropping the reference leaves the spawned spell in the scene; the icon then
					// goes into cooldown.
					DeattachFromSeal();
				}
			}
			else if (!_isActive && _clicked)
			{
				// A short click arms the icon instead of dragging, and keeps the bubble visible.
				if (_clickTimer <= (float)0.3)
				{
					_isActive = true;
					if (!_bubbleObject.activeInHierarchy)
					{
						_bubbleObject.SetActive(true);
					}
				}
				else
				{
					var theDistance = Vector3.Distance(_defaultPosition, transform.position);
					if (theDistance <= _iconRadius)
					{
						_isActive = false;
						DestroySeal();
						if (_bubbleObject.activeInHierarchy)
						{
							_bubbleObject.SetActive(false);
						}
					}
					else
					{
						_cooldownTimer = 0;
						_timeReady = false;
						DeattachFromSeal();
					}
				}
			}
			else if (_isActive && _clicked)
			{
				// Clicking the icon again while it is armed disarms it and removes any spawned
				// seal.
				_isActive = false;
				DestroySeal();
				if (_bubbleObject.activeInHierarchy)
				{
					_bubbleObject.SetActive(false);
				}
			}
			// Every release clears the click state and snaps the icon back to its home position.
			_clickTimer = 0;
			_clicked = false;
			_isDragging = false;
			ReturnToBase();
		}
	}
	public virtual void CreateSeal()
	{
		if (_theSeal == null)
		{
			// Spawned at the world origin with the prefab's rotation; FollowMouse only moves the
			// icon, not the spawned object.
			_theSeal = (GameObject)Instantiate(theSpell, new Vector3(0, 0, 0), theSpell.transform.rotation);
			// FireSpellControl is checked before IceSpellControl; a prefab with neither is spawned
			// without any wiring.
			if ((FireSpellControl)(_theSeal.GetComponent(typeof(FireSpellControl))))
			{
				((FireSpellControl)(_theSeal.GetComponent(typeof(FireSpellControl)))).SetMouseObject(_mousePosition);
				((FireSpellControl)(_theSeal.GetComponent(typeof(FireSpellControl)))).SetDragging(true);
				((FireSpellControl)(_theSeal.GetComponent(typeof(FireSpellControl)))).SetCost(GoldCost);
				((FireSpellControl)(_theSeal.GetComponent(typeof(FireSpellControl)))).SetConnection(gameObject);
			}
			else
			{
				if ((IceSpellControl)(_theSeal.GetComponent(typeof(IceSpellControl))))
				{
					((IceSpellControl)(_theSeal.GetComponent(typeof(IceSpellControl)))).SetMouseObject(_mousePosition);
					((IceSpellControl)(_theSeal.GetComponent(typeof(IceSpellControl)))).SetDragging(true);
					((IceSpellControl)(_theSeal.GetComponent(typeof(IceSpellControl)))).SetCost(GoldCost);
					((IceSpellControl)(_theSeal.GetComponent(typeof(IceSpellControl)))).SetConnection(gameObject);
				}
			}
		}
	}
	public virtual void DeattachFromSeal()
	{
		if (_theSeal != null)
		{
			_theSeal = null;
		}
	}
	public virtual void DestroySeal()
	{
		if (_theSeal != null)
		{
			UnityEngine.Object.Destroy(_theSeal);
		}
		_theSeal = null;
	}
	public virtual void FollowMouse()
	{
		// Maps the mouse onto a range centred on world zero. With a 960 px screen and a camera
		// width of 20, a mouse at 960 gives x 1 and finalX 10, and a mouse at 480 gives 0. Z is
		// left unchanged.
		var x = Input.mousePosition.x / _screenWidth;
		var y = Input.mousePosition.y / _screenHeight;
		var finalX = x * _cameraWidth - (_cameraWidth / 2);
		var finalY = y * _cameraHeight - (_cameraHeight / 2);
		var thePosition = transform.position;
		thePosition.x = finalX;
		transform.position = thePosition;
		thePosition = transform.position;
		thePosition.y = finalY;
		transform.position = thePosition;
	}
	public virtual void ReturnToBase()
	{
		transform.position = _defaultPosition;
	}
	public virtual void Start()
	{
		// The object tagged GameController is the mouse object handed to each spawned spell.
		_mousePosition = GameObject.FindWithTag("GameController");
		SetStaticValues();
	}
	public virtual void Update()
	{
		ManageAffordability();
		ManageCooldown();
		ManageGraphics();
		// State and graphics update every frame; input is skipped while the icon is unusable or
		// denied.
		if (_canBeUsed && !_isDenied)
		{
			ManageClicks();
		}
	}
	public virtual void Main()
	{
	}
}
