/*
 * Adds a pointer and a clickable store button to the end-game screen when the highest loaded level
 * is 3. Start hands this GameObject to the end screen's controller, clones both objects and hides
 * them; SetActiveState later positions and shows them and enables click handling in Update. A
 * left-button press whose ray from GUICamera hits the button within 20 units sets "Store" as the
 * scene to load and opens the loading screen.
 */
using System;
using UnityEngine;
using UnityObject = UnityEngine.Object;

[Serializable]
public class Tutorial_3_Store1 : MonoBehaviour
{
	public GameObject GUICamera;
	public GameObject EndGameScreen;
	public GameObject ArrowPointerIcon;
	public GameObject StoreButtonArea;
	bool _activeState;
	int _screenWidth;
	int _screenHeight;
	float _sceneWidth;
	float _sceneHeight;

	
	
	public Tutorial_3_Store1()
	{
	}
	
	/// <summary>
	/// Positions and shows the objects whatever value is passed; only Update's click handling
	/// depends on the flag.
	/// </summary>
	public virtual void SetActiveState(bool newState)
	{
		_activeState = newState;
		SetStartValues();
		SetPositions();
		ShowObjects();
	}
	
	public virtual void SetStartValues()
	{
		_screenWidth = Screen.width;
		_screenHeight = Screen.height;
		Vector3 topRight;
		topRight = Camera.main.ScreenToWorldPoint(new Vector3(_screenWidth, _screenHeight, 0));
		Vector3 bottomLeft;
		bottomLeft = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
		_sceneWidth = topRight.x - bottomLeft.x;
		_sceneHeight = topRight.y - bottomLeft.y;
	}
	
	/// <summary>
	/// Both fields now hold clones, so ManageClicks compares hits against the clone.
	/// </summary>
	public virtual void CreateObjects()
	{
		ArrowPointerIcon = (GameObject)UnityObject.Instantiate(ArrowPointerIcon, transform.position, ArrowPointerIcon.transform.rotation);
		StoreButtonArea = (GameObject)UnityObject.Instantiate(StoreButtonArea, transform.position, StoreButtonArea.transform.rotation);
	}
	
	public virtual void HideObjects()
	{
		if (ArrowPointerIcon.activeInHierarchy)
		{
			ArrowPointerIcon.SetActive(false);
		}
		if (StoreButtonArea.activeInHierarchy)
		{
			StoreButtonArea.SetActive(false);
		}
	}
	
	public virtual void ShowObjects()
	{
		if (!ArrowPointerIcon.activeInHierarchy)
		{
			ArrowPointerIcon.SetActive(true);
		}
		if (!StoreButtonArea.activeInHierarchy)
		{
			StoreButtonArea.SetActive(true);
		}
	}
	
	public virtual void SetPositions()
	{
		StoreButtonArea.transform.position = new Vector3(0, -4.6f, -9);
		ArrowPointerIcon.transform.position = new Vector3(1, -3, -7);
	}
	
	public virtual void ManageClicks()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray;
			ray = GUICamera.camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit OutHit;
			OutHit = new RaycastHit();
			// Only a hit on the button's own collider counts, not one on a child object.
			if (Physics.Raycast(ray.origin, ray.direction, out OutHit, 20) && OutHit.collider.gameObject == StoreButtonArea)
			{
				GUIControl.sceneToLoad = "Store";
				Application.LoadLevel("LoadingScreen");
			}
		}
	}
	
	public virtual void Start()
	{
		// If the highest level isn't 3 or no end screen is assigned, the component removes itself
		// and never reacts.
		if (GUIControl.highestLevelLoaded == 3)
		{
			if (EndGameScreen != null)
			{
				((endScreenControl)EndGameScreen.GetComponent(typeof(endScreenControl))).SetTutorial(gameObject);
				CreateObjects();
				HideObjects();
			}
			else
			{
				UnityObject.Destroy(this);
			}
		}
		else
		{
			UnityObject.Destroy(this);
		}
	}
	
	public virtual void Update()
	{
		if (!_activeState)
		{
			return;
		}
		ManageClicks();
		Debug.Log("The State is: " + GUIControl.currentState);
	}
	
	public virtual void Main()
	{
	}
}
