/*
 * Runs a promo screen from left-mouse input each frame, raycasting from the main camera. A quick
 * tap on the up return button goes to the level select through the loading scene, and any other
 * click opens a store page.
 */
using System;
using UnityEngine;
[Serializable]
public class PromoScreenControl : MonoBehaviour
{
	public GameObject UpReturnButton;
	public GameObject DownReturnButton;
	private float _clickTimer;
	private GameObject _theCamera;
	public virtual void SetTheCamera(GameObject newCamera)
	{
		_theCamera = newCamera;
	}
	public virtual void ManageClicks()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Ray theRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit raycastHit;
			raycastHit = default(RaycastHit);
			// The ray reaches only 20 units, so a collider farther away counts as a miss and opens
			// the link.
			if (Physics.Raycast(theRay.origin, theRay.direction, out raycastHit, (float)20))
			{
				// The up button swaps for the down button while pressed, and the timer, 0 after
				// any earlier release, grows while the button is held.
				if (raycastHit.collider.gameObject == UpReturnButton)
				{
					UpReturnButton.SetActive(false);
					DownReturnButton.SetActive(true);
				}
				else
				{
					SendToLink();
					// Setting 100 keeps the coming release above the 0.3 second tap limit, so
					// opening the link never also loads a level.
					_clickTimer = 100;
				}
			}
			else
			{
				SendToLink();
				_clickTimer = 100;
			}
		}
		if (Input.GetMouseButton(0))
		{
			_clickTimer += Time.deltaTime;
		}
		if (Input.GetMouseButtonUp(0))
		{
			// Only a release within 0.3 seconds of pressing the up button passes; held 0.5
			// seconds, the buttons reset instead.
			if (_clickTimer < 0.3f)
			{
				GUIControl.highestLevelLoaded = 10;
				GUIControl.levelToLoad = 10;
				GUIControl.lastLevelPlayed = 10;
				GUIControl.sceneToLoad = "LevelSelect";
				Application.LoadLevel("LoadingScreen");
			}
			else
			{
				if (!UpReturnButton.activeInHierarchy)
				{
					UpReturnButton.SetActive(true);
				}
				if (DownReturnButton.activeInHierarchy)
				{
					DownReturnButton.SetActive(false);
				}
			}
			_clickTimer = 0;
		}
	}
	public virtual void SendToLink()
	{
		Application.OpenURL("https://store.example/app/promo-game");
	}
	public virtual void Start()
	{
		if (!UpReturnButton.activeInHierarchy)
		{
			UpReturnButton.SetActive(true);
		}
		if (DownReturnButton.activeInHierarchy)
		{
			DownReturnButton.SetActive(false);
		}
	}
	public virtual void Update()
	{
		ManageClicks();
	}
}
