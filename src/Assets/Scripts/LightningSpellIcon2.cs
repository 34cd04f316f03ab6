/// <summary>
/// Lightning spell icon.
/// Use this script to manage the Lightning spell icon.
/// </summary>
using Boo.Lang;
using UnityEngine;

/// <summary>
/// Icon that sells the lightning spell, shows affordability and cooldown, and creates or destroys
/// the spell instance from mouse input.
/// </summary>
[System.Serializable]
public class LightningSpellIcon : MonoBehaviour
{
	//Publicaly editable variables
	public Camera GUICamera;
	public GameObject theSpell;
	public int GoldCost;
	public float Cooldown;
	public GameObject DeactivatedIcon;
	public GameObject ActiveIcon;
	public GameObject CooldownMask;
	public GameObject MoneyObject;
	public GameObject MoneyText;

	//Private variables
	float _cooldownTimer;
	bool _canBeUsed = true;
	float _moneyCheckTimer;
	bool _timeReady = true;
	bool _moneyReady = true;
	GameObject _mousePosition;
	bool _clicked;
	float _clickTimer;
	bool _isActive;
	GameObject _theSpark;
	bool _isDragging;

	/// <summary>
	/// Check to see if the player can buy the item
	/// </summary>
	public virtual void ManageAffordability()
	{
		_moneyCheckTimer += Time.deltaTime;
		// Money is polled every 0.5 s, so the icon state can lag behind spending by up to that
		// long.
		if(_moneyCheckTimer > 0.5f)
		{
			_moneyCheckTimer = 0;
			
			if(MoneyControl.getMoney() >= GoldCost)
			{
				_moneyReady = true;
			} else {
				_moneyReady = false;
			}
		}
	}

	/// <summary>
	/// Check to see if the cooldown on the spell has been finished
	/// </summary>
	public virtual void ManageCooldown()
	{
		_cooldownTimer += Time.deltaTime;
		// Once the cooldown passes, readiness stays true until a release restarts the cooldown.
		if(_cooldownTimer > Cooldown)
		{
			_timeReady = true;
		}
	}

	/// <summary>
	/// Show the active and deactivated icon based on the affordability
	/// Do the same/ based on the cooldown
	/// </summary>
	public virtual void ManageGraphics()
	{
		if(!_moneyReady)
		{
			if(ActiveIcon.activeInHierarchy) ActiveIcon.SetActive(false);
			if(!DeactivatedIcon.activeInHierarchy) DeactivatedIcon.SetActive(true);
		} else {
			if(!ActiveIcon.activeInHierarchy) ActiveIcon.SetActive(true);
			if(DeactivatedIcon.activeInHierarchy) DeactivatedIcon.SetActive(false);
		}
		
		if(!_timeReady)
		{
			if(!CooldownMask.activeInHierarchy) CooldownMask.SetActive(true);
			// The shown fraction of the cooldown, e.g. 2.5 s into a 10 s cooldown gives 0.25.
			float cutoffToSet = _cooldownTimer / Cooldown;
			if(cutoffToSet == 0) cutoffToSet = 0.01f;
			CooldownMask.renderer.material.SetFloat("_Cutoff", cutoffToSet);
		} else if(CooldownMask.activeInHierarchy) {
			CooldownMask.SetActive(false);
		}
		
		if(_moneyReady && _timeReady == true)
		{
			_canBeUsed = true;
		} else {
			// CreateSpark spends the gold, which can make the spell unaffordable mid-drag. Keeping
			// it usable while dragging lets ManageClicks still handle the release.
			if(!_isDragging) _canBeUsed = false;
		}
		
	}

	/// <summary>
	/// Manage the clicks here
	/// </summary>
	public virtual void ManageClicks()
	{
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = GUICamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			
			// Only hits within 20 units of the GUI camera on this icon's own collider count as
			// clicking the icon.
			if(Physics.Raycast(ray.origin, ray.direction, out hit, 20))
			{
				if(hit.collider.gameObject == this.gameObject)
				{
					_clicked = true;
				}
			}
		}
		
		if(Input.GetMouseButton(0))
		{
			if(_isActive && !_clicked)
			{
				CreateSpark();
				_isDragging = true;
			} else if(!_isActive && _clicked) {
				_clickTimer = 1.0f;
				CreateSpark();
				_isDragging = true;
			}
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			// Releasing while in the active mode ends the placement, starts the cooldown and
			// removes the spell.
			if(_isActive && !_clicked)
			{
				_isActive = false;
				//start the cooldown
				_cooldownTimer = 0;
				_timeReady = false;
				DestroySpark();
			} else if(!_isActive && _clicked) {
				if(_clickTimer <= 0.3f)
				{
					_isActive = true;
				} else {
					_cooldownTimer = 0;
					_timeReady = false;
					DestroySpark();
				}
			} else if(_isActive && _clicked)
			{
				// Clicking the icon again while active only leaves the active mode; the spell
				// instance is kept.
				_isActive = false;
			}
			_clicked = false;
			_isDragging = false;
		}
	}

	/// <summary>
	/// Shows the item and puts it into hand
	/// </summary>
	public virtual void CreateSpark()
	{
		// Holding the button calls this every frame, so the null check makes gold be spent only
		// once per spell instance.
		if(_theSpark == null)
		{
			MoneyControl.spendMoney(GoldCost);
			// The spell starts at the origin and moves to the mouse once its own Update runs with
			// the button held.
			_theSpark = (GameObject)Object.Instantiate(theSpell, new Vector3(0, 0, 0), theSpell.transform.rotation);
			((LightningSpellControl)_theSpark.GetComponent(typeof(LightningSpellControl))).SetMouseObject(_mousePosition);
			ShowMoney();
		}
	}

	/// <summary>
	/// Destroy the spark and let the mouse go free
	/// </summary>
	public virtual void DestroySpark()
	{
		if(_theSpark != null)
		{
			Object.Destroy(_theSpark);
			// Destroy takes effect at the end of the frame, so the reference is cleared right away
			// to let the next CreateSpark make a new instance.
			_theSpark = null;
		}
	}

	/// <summary>
	/// Show the money spent
	/// </summary>
	public virtual void ShowMoney()
	{
		GameObject moneyInstance = (GameObject)Object.Instantiate(MoneyObject, this.transform.position, MoneyObject.transform.rotation);
		GameObject moneyTextInstance = null;
		float tempFloat;
		
		// The money popup is placed 1 unit further along -z and 3 units above the icon, with its
		// text 0.95 units to the right.
		moneyInstance.transform.position = new Vector3(moneyInstance.transform.position.x, moneyInstance.transform.position.y, moneyInstance.transform.position.z - 1);
		tempFloat = moneyInstance.transform.position.y + 3;
		moneyInstance.transform.position = new Vector3(moneyInstance.transform.position.x, tempFloat, moneyInstance.transform.position.z);
		
		moneyTextInstance = (GameObject)Object.Instantiate(MoneyText, moneyInstance.transform.position, MoneyText.transform.rotation);
		tempFloat = moneyTextInstance.transform.position.x + 0.95f;
		moneyTextInstance.transform.position = new Vector3(tempFloat, moneyTextInstance.transform.position.y, moneyTextInstance.transform.position.z);
		// Parenting makes the text move and be destroyed together with the popup.
		moneyTextInstance.transform.parent = moneyInstance.transform;
		
		((TextMesh)moneyTextInstance.GetComponent(typeof(TextMesh))).text = "-" + GoldCost.ToString();
	}
	
	/// <summary>
	/// The start method from the MonoBehaviour
	/// </summary>
	public virtual void Start()
	{
		//Get the gameobject that will be used as the mouse poistion
		_mousePosition = GameObject.FindWithTag("GameController");
	}
	
	/// <summary>
	/// The update method from MonoBehaviour
	/// </summary>
	public virtual void Update()
	{
		ManageAffordability();
		ManageCooldown();
		ManageGraphics();
		// While the spell cannot be used, clicks on the icon and on the field are ignored.
		if(_canBeUsed)ManageClicks();
	}
}
