using UnityEngine;
using System;

[System.Serializable]
public class DragonSummonIcon : MonoBehaviour
{
	//VARIABLES
	//extornal
	public Camera GUICamera;
	//objects
	public GameObject DragonToSummon;
	public GameObject DragonHpCircle;
	public GameObject DragonHpMask;
	public GameObject DragonClawIcon;
	//internal
	private bool _isDragonFound;
	//
	private GameObject _theDragon;
	private bool _searchDragon;
	private bool _isCaged;
	private float _cagedTimer;
	//
	private bool _isSelected;
	private bool _justClicked;
	//
	private int _maxHP;
	private int _currentHP;
	//colors defined
	public Color DragonHealthyColor;
	public Color DragonHurtColor;
	public Color DragonDyingColor;

	//CONSTRUCTORES
	//functions
	public bool CheckIfClickedIcon()
	{
		return _justClicked;
	}
	
	public void SetNewHealthPoints(int newHP)
	{
		_currentHP = newHP;
	}

	//FUNCİONES CON ADN'D BOOSST POW
	//common functions
	public void CheckIfDragonFound()
	{
		_isDragonFound = GUIControl.DragonFound;
	}

	public void SetSymbols()
	{
		//set the health circle to 1
		DragonHpMask.renderer.material.SetFloat("_Cutoff", 1);
		//set healthMask in false
		if (DragonHpMask.activeInHierarchy) DragonHpMask.SetActive(false);
	}

	public void SummonDragon()
	{
		_theDragon = (GameObject)Instantiate(DragonToSummon, new Vector3(0,0,0),
		                                                  DragonToSummon.transform.rotation);
		_isCaged = false;

		((DragonSummonControl)_theDragon.GetComponent(typeof(DragonSummonControl))).SetDragonIcon(this.gameObject);

		_maxHP = (int)((healthControl)_theDragon.GetComponent(typeof(healthControl))).healthPoints;
		_currentHP = _maxHP;
	}
	
	public void HideSymbols()
	{
		//set healthCircle in false
		if (DragonHpCircle.activeInHierarchy) DragonHpCircle.SetActive(false);
		//set healthMask in false
		if (DragonHpMask.activeInHierarchy) DragonHpMask.SetActive(false);
		//hide the summon icon
		if (DragonClawIcon.activeInHierarchy) DragonClawIcon.SetActive(false);
	}

	public void ShowSymbols()
	{
		//set healthCircle in true
		if (!DragonHpCircle.activeInHierarchy) DragonHpCircle.SetActive(true);
		//set healthMask in false
		if (DragonHpMask.activeInHierarchy) DragonHpMask.SetActive(false);
		//hide the summon icon
		if (!DragonClawIcon.activeInHierarchy) DragonClawIcon.SetActive(true);
	}

	public void DeactivateObject()
	{
		this.gameObject.SetActive(false);
	}
	
	//Funciones en Update
	//dragon found, constant check
	public void LookForDragonInScene()
	{
		_theDragon = GameObject.FindWithTag("summon");
		if (_theDragon != null)
		{
			_isCaged = true;

			((DragonSummonControl)_theDragon.GetComponent(typeof(DragonSummonControl))).SetDragonIcon(this.gameObject);

			_maxHP = (int)((healthControl)_theDragon.GetComponent(typeof(healthControl))).healthPoints;
			_currentHP = _maxHP;
		}
		
		_searchDragon = false;
	}

	public bool MonsterCanBeSelected()
	{
		return ((DragonSummonControl)_theDragon.
		        GetComponent(typeof(DragonSummonControl))).CanDragonMove();
	}
	
	public void ManageClicks()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = GUICamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			if (Physics.Raycast(ray.origin,ray.direction,out hit,20))
			{
				if (hit.collider.gameObject == this.gameObject)
				{
					if (MonsterCanBeSelected())
					{
						ToogleSelection();
						_justClicked = true;
					}
				}
			}
		}
		
		if (Input.GetMouseButtonUp(0))
		{
			if ((_isSelected) && (!_justClicked))
			{
				((DragonSummonControl)_theDragon.GetComponent(typeof(DragonSummonControl))).SetMoveToMousePosition();
				((DragonSummonControl)_theDragon.GetComponent(typeof(DragonSummonControl))).DeactivateIfNotSelected();
				_isSelected = false;
			}
			
			_justClicked = false;
		}
	}

	//--selection use
	public void ToogleSelection()
	{
		_isSelected = ((DragonSummonControl)_theDragon.
		               GetComponent(typeof(DragonSummonControl))).ToogleSelection(true);
		
		((DragonSummonControl)_theDragon.
		 GetComponent(typeof(DragonSummonControl))).DeactivateIfNotSelected();
	}
	
	public void UpdateHealth()
	{
		float fMaxHP = (float)_maxHP;
		float fNewHP = (float)_currentHP;
		float newFill = fNewHP / fMaxHP;
		
		if ((newFill < 1) && (newFill > 0))
		{
			//segure que el healthMask este en true
			if (!DragonHpMask.activeInHierarchy) DragonHpMask.SetActive(true);
			//segure que el healthCircle este en true
			if (!DragonHpCircle.activeInHierarchy) DragonHpCircle.SetActive(true);
			//el valor del healthMask debe cambiar de acuerdo a la vida
			DragonHpMask.renderer.material.SetFloat("_Cutoff", newFill);
			//cambiar colores dependiendo de la vida
			if (newFill > 0.5f)
				DragonHpCircle.renderer.material.SetColor ("_Emission", DragonHealthyColor);
			else if (newFill > 0.25f)
				DragonHpCircle.renderer.material.SetColor ("_Emission", DragonHurtColor);
			else DragonHpCircle.renderer.material.SetColor ("_Emission", DragonDyingColor);
		}
		else if (newFill <= 0)
		{
			//segure que el healthMask este en false
			if (DragonHpMask.activeInHierarchy) DragonHpMask.SetActive(false);
			//segure que el healthCircle este en false
			if (DragonHpCircle.activeInHierarchy) DragonHpCircle.SetActive(false);
		}
		else if (newFill == 1)
		{
			//segure que el healthMask este en false
			if (DragonHpMask.activeInHierarchy) DragonHpMask.SetActive(false);
			//segure que el healthCircle este en true
			if (!DragonHpCircle.activeInHierarchy) DragonHpCircle.SetActive(true);
			//cambiar colores dependiendo de la vida
			DragonHpCircle.renderer.material.SetColor ("_Emission", DragonHealthyColor);
		}
	}

	public void CheckIfUncaged()
	{
		_cagedTimer += Time.deltaTime;
		
		if (_cagedTimer > 0.5f)
		{
			_cagedTimer = 0;
			//shows the dragon
			_isCaged = ((DragonSummonControl)_theDragon.GetComponent(typeof(DragonSummonControl))).CheckIfCaged();
			if (!_isCaged)
			{
				ShowSymbols();
			}
		}
	}

	//START and UPDATE
	public void Start()
	{
		CheckIfDragonFound();

		if (_isDragonFound)
		{
			SetSymbols();
			SummonDragon();
			_searchDragon = false;
		}
		else {
			HideSymbols();
			_searchDragon = true;
		}
	}
	
	public void Update()
	{
		//look for the dragon
		if (_searchDragon) LookForDragonInScene ();
		
		//play...
		if (_theDragon != null)
		{
			//sin damage no ha desaparecido
			if (!_isCaged)
			{
				//managee rlikk clicks en el dragon
				ManageClicks();
				//update de salud
				UpdateHealth();
			}
			else CheckIfUncaged();
		}
		else DeactivateObject();
	}
}
