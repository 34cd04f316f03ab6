/*
 * Drives the on-screen icon for the summoned tiger. When GUIControl reports the tiger found, Start
 * instantiates it; otherwise Start hides the icon's symbols and searches once for a tiger tagged
 * summon, which starts caged. After that the icon polls the tiger every half second until it is
 * uncaged, then handles clicks that select the tiger and send it to the mouse. Once uncaged, it
 * also redraws the health ring from _currentHP over _maxHP each frame. If no tiger exists, the
 * icon deactivates itself.
 */
using UnityEngine;
using System;

[Serializable]
public class TigerSummonIcon : MonoBehaviour {
	
	//Camera options
	public Camera GUICamera;
	//Icon options
	public GameObject TigerToSummon;
	private bool _isTigerFound;
	
	//HP Options
	public GameObject TigerHpCircle;
	public GameObject TigerHpMask;
	public GameObject TigerClawIcon;
	public Color TigerHealthyColor;
	public Color TigerHurtColor;
	public Color TigerDyingColor;
	
	//Vars
	GameObject _theTiger;
	
	bool _searchTiger;
	bool _isCaged;
	float _cagedTimer;
	
	bool _isSelected;
	/// <summary>
	/// True from a mouse press on this icon until the next mouse release, which keeps that release
	/// from being taken as a move order.
	/// </summary>
	bool _justClicked;
	
	int _maxHP;
	int _currentHP;
	
	public virtual bool CheckIfClickedIcon () {
		return _justClicked;
	}
	
	public virtual void SetNewHealthPoints(int newHP) {
		_currentHP = newHP;
	}
	
	public virtual void CheckIfTigerFound () {
		_isTigerFound = GUIControl.TigerFound;
	}
	
	public virtual void SetSymbols () {
		TigerHpMask.renderer.material.SetFloat ("_Cutoff", 1);
		
		if (TigerHpMask.activeInHierarchy){
			TigerHpMask.SetActive (false);
		}
	}
	
	public virtual void SummonTiger () {
		_theTiger = Instantiate (TigerToSummon, new Vector3 (0, 0, 0), TigerToSummon.transform.rotation) as GameObject;
		_isCaged = false;
		
		(_theTiger.GetComponent (typeof(SummonMonster)) as SummonMonster).SetSummonIcon (this.gameObject);
		// Reads the health right after Instantiate, so it sees any level stats the tiger applied
		// in its Awake.
		_maxHP = (int) (_theTiger.GetComponent (typeof(healthControl)) as healthControl).healthPoints;
		_currentHP = _maxHP;
		
	}
	
	public virtual void HideSymbols () {
		if (TigerHpCircle.activeInHierarchy)
			TigerHpCircle.SetActive (false);
		if (TigerHpMask.activeInHierarchy)
			TigerHpMask.SetActive (false);
		if (TigerClawIcon.activeInHierarchy)
			TigerClawIcon.SetActive (false);
	}
	
	public virtual void ShowSymbols () {
		if (!TigerHpCircle.activeInHierarchy)
			TigerHpCircle.SetActive (true);
		if (TigerHpMask.activeInHierarchy)
			TigerHpMask.SetActive (false);
		if (!TigerClawIcon.activeInHierarchy)
			TigerClawIcon.SetActive (true);
	}
	
	public virtual void DeactivateObject () {
		this.gameObject.SetActive (false);
	}
	
	public virtual void LookForTigerInScene () {
		_theTiger = GameObject.FindWithTag ("summon");
		
		if (_theTiger != null) {
			_isCaged = true;
			(_theTiger.GetComponent (typeof(SummonMonster)) as SummonMonster).SetSummonIcon (this.gameObject);
			_maxHP = (int) (_theTiger.GetComponent (typeof(healthControl)) as healthControl).healthPoints;
			_currentHP = _maxHP;
		}
		
		// Cleared whether or not a tiger was found, so the search runs for one frame only, and
		// Update then deactivates the icon if it failed.
		_searchTiger = false;
	}
	
	public virtual bool MonsterCanBeSelected () {
		return (_theTiger.GetComponent (typeof(SummonMonster)) as SummonMonster).CanTigerMove ();
	}
	
	public virtual void ManageClicks () {
		if (Input.GetMouseButtonDown (0)) {
			Ray ray = GUICamera.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit = new RaycastHit ();					
			
			// The ray reaches 20 units from the GUI camera. A press counts only when it hits this
			// icon's own collider and the tiger reports it can move.
			if (Physics.Raycast (ray.origin, ray.direction, out hit, 20)
				&& hit.collider.gameObject == this.gameObject
				&& MonsterCanBeSelected()) {
					ToogleSelection ();
					_justClicked = true;
			}
		}
		
		if (Input.GetMouseButtonUp (0)) {
			// A release that ends the press on the icon only selects; the next press and release
			// elsewhere sends the tiger to the mouse position and clears the selection.
			if (_isSelected && !_justClicked) {
				(_theTiger.GetComponent (typeof(SummonMonster)) as SummonMonster).SetMoveToMousePosition ();
				(_theTiger.GetComponent (typeof(SummonMonster)) as SummonMonster).DeactivateIfNotSelected ();
				_isSelected = false;
			}
			
			_justClicked = false;
		}
	}
	
	public virtual void ToogleSelection () {
		_isSelected = (_theTiger.GetComponent (typeof(SummonMonster)) as SummonMonster).ToogleSelection (true);
		(_theTiger.GetComponent (typeof(SummonMonster)) as SummonMonster).DeactivateIfNotSelected ();
	}
	
	public virtual void UpdateHealth () {
		float maxValue = _maxHP;
		float newHPPerc = _currentHP;
		float currentHp = newHPPerc / maxValue;
		
		// Ratio bands: 60/100 = 0.6 is healthy, 30/100 = 0.3 is hurt and 25/100 = 0.25 is dying. A
		// ratio above 1 matches no branch and leaves the ring as it was.
		if (currentHp < 1 && currentHp > 0) {
			if (!TigerHpMask.activeInHierarchy)
				TigerHpMask.SetActive (true);
			if (!TigerHpCircle.activeInHierarchy)
				TigerHpCircle.SetActive (true);
			
				// The ratio goes straight into the mask material's _Cutoff, which SetSymbols sets
				// to 1.
				TigerHpMask.renderer.material.SetFloat ("_Cutoff", currentHp);
				
				if (currentHp > .5f)
					TigerHpCircle.renderer.material.SetColor ("_Emission", TigerHealthyColor);
				else if (currentHp > .25f)
					TigerHpCircle.renderer.material.SetColor ("_Emission", TigerHurtColor);
				else
					TigerHpCircle.renderer.material.SetColor ("_Emission", TigerDyingColor);
		}
			
			
		else if (currentHp <= 0) {
			if (TigerHpMask.activeInHierarchy) 
			{
				TigerHpMask.SetActive (false);
			}
			if (TigerHpCircle.activeInHierarchy)
				TigerHpCircle.SetActive (false);
		}
		else if (currentHp == 1) {
			if (TigerHpMask.activeInHierarchy) 
			{
				TigerHpMask.SetActive (false);
			}
			if (!TigerHpCircle.activeInHierarchy)
				TigerHpCircle.SetActive (true);
			
			TigerHpCircle.renderer.material.SetColor ("_Emission", TigerHealthyColor);
		}
	}
	
	public virtual void CheckIfUncaged () {
		_cagedTimer += Time.deltaTime;
		
		if (_cagedTimer > .5f) {
			_cagedTimer = 0;
			
			// Once this reports uncaged, Update switches from polling to clicks and health on the
			// next frame.
			_isCaged = (_theTiger.GetComponent (typeof(SummonMonster)) as SummonMonster).CheckIfCaged ();
			if (!_isCaged)
				ShowSymbols ();
		}
	}
	
	public virtual void Start () {
		CheckIfTigerFound ();
		
		if (_isTigerFound) {
			SetSymbols ();
			SummonTiger ();
			_searchTiger = false;
		}
		else {
			HideSymbols ();
			_searchTiger = true;
		}
	}
	
	
	public virtual void Update () {
		if (_searchTiger)
			LookForTigerInScene ();
		
		if (_theTiger != null) {
			if (!_isCaged) {
				ManageClicks ();
				UpdateHealth ();
			}
			else
				CheckIfUncaged();
		}
		else
			DeactivateObject ();
		
	}
}
