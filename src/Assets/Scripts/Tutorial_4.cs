/*
 * Runs a one-time tutorial sequence as a per-frame state machine. Start proceeds only when
 * GUIControl.highestLevelLoaded and GUIControl.levelToLoad both equal 4; it then clones the
 * assigned prefabs, places them and hides them, and otherwise hides the text (when levelToLoad is
 * 4) and removes this component. Each Update forces GUIControl.currentState to -1 and calls
 * ManageAnimations, whose states 0 to 7 slide two banners in, wait for clicks, slide them out,
 * swap text, cycle three charge objects, fly a spell into a moving object and pull the camera
 * back. Each motion helper returns true once its motion is finished, and that is what advances the
 * state. The states share the cloned object fields, the banner targets set in SetObjectsPositions
 * and _animationTimer.
 */
using UnityEngine;
using System;

#pragma warning disable 219

[System.SerializableAttribute()]
public class Tutorial_4 : MonoBehaviour 
{
	/// <summary>
	/// Moved by ChargedMageSpell and MoveCameraBack; unlike the object fields from ArrowPointerIcon
	/// to VerticalBanner, it is not replaced by a clone.
	/// </summary>
	public GameObject MainCamera;
	/// <summary>
	/// This and the other GameObject fields down to VerticalBanner start as prefab references;
	/// CreateTheObjects overwrites each with its clone, so every later method works on the copies.
	/// </summary>
	public GameObject ArrowPointerIcon;
	public GameObject MageOrbCharge1;
	public GameObject MageOrbCharge2;
	public GameObject MageOrbCharge3;
	public GameObject MageOrbSpell;
	public GameObject MageOrbExplosion;
	public AudioClip MageOrbExplosionNoise;
	public GameObject PumpkinMonsterObject;
	public GameObject PumpkinBloodFloor;
	public GameObject PumpkinDamageNumbers;
	/// <summary>
	/// Played once at this object's position when the spell reaches its target in state 6.
	/// </summary>
	public AudioClip PumpkinDeathNoise;
	public GameObject HorizontalBanner;
	public GameObject VerticalBanner;
	/// <summary>
	/// Not cloned: the scene instance itself is repositioned, retexted and finally destroyed by
	/// DestroyEverything.
	/// </summary>
	public GameObject TextObject;
	/// <summary>
	/// Copied into the BannerColorChanger of both cloned banners.
	/// </summary>
	public Color BannerColor;
	public string SecondText;
	public string ThirdText;
	/// <summary>
	/// Current stage, 0 to 7, of ManageAnimations.
	/// </summary>
	private int _animationState;
	private bool _justStarted;
	/// <summary>
	/// Seconds accumulated every frame; reset to 0 when entering states 4 and 7 so
	/// ChargedMageSpell's thresholds and the one-second wait in state 7 count from those points.
	/// </summary>
	private float _animationTimer;
	/// <summary>
	/// Banner speeds are per-second multipliers, not distances to cover: SetObjectsPositions sets
	/// the horizontal one to 32.5 * 1.5 = 48.75, so the banner moves 2 * 48.75 = 97.5 units per
	/// second and covers its 32.5 units in about a third of a second.
	/// </summary>
	private float _horizontalBannerDestination;
	private float _horizontalBannerDistance;
	private float _verticalBannerDestination;
	private float _verticalBannerDistance;
	/// <summary>
	/// Screen size in pixels and visible world size, filled by SetStartValues.
	/// </summary>
	private int _screenWidth;
	private int _screenHeight;
	private float _sceneWidth;
	private float _sceneHeight;
	/// <summary>
	/// True only for screen widths of exactly 1024 or 2048 pixels.
	/// </summary>
	private bool _isSmaller;
	/// <summary>
	/// Called once per frame in state 0. Each call activates both banners and moves the horizontal
	/// one right and the vertical one down by one frame's step. A banner that has reached or passed
	/// its target is snapped onto it and counted, so true is returned only in a call where both are
	/// already at rest.
	/// </summary>
	public bool AnimateBannerIn()
	{
		bool funcReturn = false;
		int j;
		j = ((int)(0));
		// Example: deltaTime 0.02 with distance 48.75 gives a step of 1.95 units.
		float i = (Time.deltaTime * 2 * _horizontalBannerDistance);
		float destinationX = (HorizontalBanner.transform.position.x + i);
		if (!HorizontalBanner.activeInHierarchy)
		{
			HorizontalBanner.SetActive(true);
		}
		if (!VerticalBanner.activeInHierarchy)
		{
			VerticalBanner.SetActive(true);
		}
		float k;
		Vector3 temp;
		float l;
		Vector3 temp1;
		float m;
		Vector3 temp2;
		float n;
		Vector3 temp3;
		// The test comes before the move, so a step may overshoot the target for one frame; the
		// next call snaps it back and counts it.
		if (HorizontalBanner.transform.position.x < _horizontalBannerDestination)
		{
			k = destinationX;
			temp = HorizontalBanner.transform.position;
			float tempX = temp.x = k;
			Vector3 tempY;
			HorizontalBanner.transform.position = tempY = temp;
		}
		else
		{
			l = _horizontalBannerDestination;
			temp1 = HorizontalBanner.transform.position;
			float tempX1 = temp1.x = l;
			Vector3 tempY1;
			HorizontalBanner.transform.position = tempY1 = temp1;
			j++;
		}
		i = (Time.deltaTime * 2 * _verticalBannerDistance);
		float destinationY = (VerticalBanner.transform.position.y - i);
		if (VerticalBanner.transform.position.y > _verticalBannerDestination)
		{
			m = destinationY;
			temp2 = VerticalBanner.transform.position;
			float tempX2 = temp2.y = m;
			Vector3 tempY2;
			VerticalBanner.transform.position = tempY2 = temp2;
		}
		else
		{
			n = _verticalBannerDestination;
			temp3 = VerticalBanner.transform.position;
			float tempX3 = temp3.y = n;
			Vector3 tempY3;
			VerticalBanner.transform.position = tempY3 = temp3;
			j++;
		}
		// When both banners are counted, the text is shown as the banners settle.
		if (j == 2)
		{
			funcReturn = true;
			TextObject.SetActive(true);
		}
		return funcReturn;
	}
	/// <summary>
	/// Mirrors AnimateBannerIn with fixed limits: right to x = 100 and down to y = -100, at 2 * 100
	/// = 200 units per second. When both are parked in the same call, both banners are destroyed
	/// here, so the fields must not be used as live objects afterwards.
	/// </summary>
	public bool AnimateBannerOut()
	{
		bool funcReturn = false;
		int i;
		i = ((int)(0));
		float j = (Time.deltaTime * 2 * 100);
		float destinationX = (HorizontalBanner.transform.position.x + j);
		float k;
		Vector3 temp;
		int l;
		Vector3 temp1;
		float m;
		Vector3 temp2;
		int n;
		Vector3 temp3;
		if (HorizontalBanner.transform.position.x < 100)
		{
			k = destinationX;
			temp = HorizontalBanner.transform.position;
			float tempX = temp.x = k;
			Vector3 tempY;
			HorizontalBanner.transform.position = tempY = temp;
		}
		else
		{
			l = ((int)(100));
			temp1 = HorizontalBanner.transform.position;
			float tempX1 = temp1.x = l;
			Vector3 tempY1;
			HorizontalBanner.transform.position = tempY1 = temp1;
			i++;
		}
		j = (Time.deltaTime * 2 * 100);
		float destinationY = (VerticalBanner.transform.position.y - j);
		if (VerticalBanner.transform.position.y > -100)
		{
			m = destinationY;
			temp2 = VerticalBanner.transform.position;
			float tempX2 = temp2.y = m;
			Vector3 tempY2;
			VerticalBanner.transform.position = tempY2 = temp2;
		}
		else
		{
			n = ((int)(-100));
			temp3 = VerticalBanner.transform.position;
			float tempX3 = temp3.y = n;
			Vector3 tempY3;
			VerticalBanner.transform.position = tempY3 = temp3;
			i++;
		}
		if (i == 2)
		{
			Destroy(VerticalBanner);
			Destroy(HorizontalBanner);
			funcReturn = true;
		}
		return funcReturn;
	}
	/// <summary>
	/// Called every frame in state 3; only activates the arrow, so the cost after the first frame
	/// is the check alone.
	/// </summary>
	public void PointIcon()
	{
		if (!ArrowPointerIcon.activeInHierarchy)
		{
			ArrowPointerIcon.SetActive(true);
		}
	}
	/// <summary>
	/// Each call moves the camera toward (0, -6, -20) at 1.9 units per second and shows exactly one
	/// of the three charge objects, chosen by _animationTimer. For example, a timer of 2.0 falls in
	/// the middle band and shows only the second. True is returned from 3.3 seconds on, whether or
	/// not the camera has arrived; MoveCameraBack later brings it home from wherever it is.
	/// </summary>
	public bool ChargedMageSpell()
	{
		bool funcReturn = false;
		float step = (Time.deltaTime * 1.9f);
		Vector3 destiantion = new Vector3((float)0, (float)(-6), (float)(-20));
		MainCamera.transform.position = Vector3.MoveTowards(MainCamera.transform.position, destiantion, step);
		if (_animationTimer < 1.65f)
		{
			if (!MageOrbCharge1.activeInHierarchy)
			{
				MageOrbCharge1.SetActive(true);
			}
			if (MageOrbCharge2.activeInHierarchy)
			{
				MageOrbCharge2.SetActive(false);
			}
			if (MageOrbCharge3.activeInHierarchy)
			{
				MageOrbCharge3.SetActive(false);
			}
		}
		else if (_animationTimer < 3.3f)
		{
			if (MageOrbCharge1.activeInHierarchy)
			{
				MageOrbCharge1.SetActive(false);
			}
			if (!MageOrbCharge2.activeInHierarchy)
			{
				MageOrbCharge2.SetActive(true);
			}
			if (MageOrbCharge3.activeInHierarchy)
			{
				MageOrbCharge3.SetActive(false);
			}
		}
		else
		{
			if (MageOrbCharge1.activeInHierarchy)
			{
				MageOrbCharge1.SetActive(false);
			}
			if (MageOrbCharge2.activeInHierarchy)
			{
				MageOrbCharge2.SetActive(false);
			}
			if (!MageOrbCharge3.activeInHierarchy)
			{
				MageOrbCharge3.SetActive(true);
			}
			funcReturn = true;
		}
		return funcReturn;
	}
	/// <summary>
	/// The target object moves first (0.7 units per second toward (0, 0, -5.5)), then the spell
	/// chases its updated position at 38 units per second. Because MoveTowards returns the target
	/// exactly once it is within one step, the positions become equal and true is returned. From
	/// the starting places, about 7.6 units apart, this takes roughly 0.2 seconds. Moving the spell
	/// first would leave it one target-step behind, so equality might never be reached.
	/// </summary>
	public bool MoveSpellAndMonster()
	{
		bool funcReturn = false;
		float step = (Time.deltaTime * 0.7f);
		Vector3 destiantion = Vector3.MoveTowards(PumpkinMonsterObject.transform.position, new Vector3((float)0, (float)0, -5.5f), step);
		PumpkinMonsterObject.transform.position = destiantion;
		step = (Time.deltaTime * 38);
		destiantion = Vector3.MoveTowards(MageOrbSpell.transform.position, PumpkinMonsterObject.transform.position, step);
		MageOrbSpell.transform.position = destiantion;
		if (MageOrbSpell.transform.position == PumpkinMonsterObject.transform.position)
		{
			funcReturn = true;
		}
		return funcReturn;
	}
	/// <summary>
	/// From (0, -6, -20) the camera has 6 units to cover at 1.9 units per second, about 3.2
	/// seconds; true is returned once it sits exactly on (0, 0, -20).
	/// </summary>
	public bool MoveCameraBack()
	{
		bool funcReturn = false;
		float step = (Time.deltaTime * 1.9f);
		Vector3 destiantion = new Vector3((float)0, (float)0, (float)(-20));
		MainCamera.transform.position = Vector3.MoveTowards(MainCamera.transform.position, destiantion, step);
		if (MainCamera.transform.position == destiantion)
		{
			funcReturn = true;
		}
		return funcReturn;
	}
	public void SetStartValues()
	{
		_screenWidth = Screen.width;
		_screenHeight = Screen.height;
		// World points for the top-right and bottom-left screen corners; their difference gives
		// the visible world width and height.
		Vector3 ScreenSize = Camera.main.ScreenToWorldPoint(new Vector3((float)_screenWidth, (float)_screenHeight, (float)0));
		Vector3 ScreenBottom = Camera.main.ScreenToWorldPoint(new Vector3((float)0, (float)0, (float)0));
		_sceneWidth = (ScreenSize.x - ScreenBottom.x);
		_sceneHeight = (ScreenSize.y - ScreenBottom.y);
		if (_screenWidth == 1024 || _screenWidth == 2048)
		{
			_isSmaller = true;
		}
		else
		{
			_isSmaller = false;
		}
	}
	/// <summary>
	/// Must run before SetObjectsPositions and HideObjects, which act on the clones. Each clone is
	/// made at this object's position with the prefab's rotation. The banner color is set on each
	/// cloned banner's BannerColorChanger and applied with ChangeToColor right after it is cloned.
	/// </summary>
	public void CreateTheObjects()
	{
		ArrowPointerIcon = ((GameObject)(Instantiate(((UnityEngine.Object)(ArrowPointerIcon)), transform.position, ArrowPointerIcon.transform.rotation)));
		MageOrbCharge1 = ((GameObject)(Instantiate(((UnityEngine.Object)(MageOrbCharge1)), transform.position, MageOrbCharge1.transform.rotation)));
		MageOrbCharge2 = ((GameObject)(Instantiate(((UnityEngine.Object)(MageOrbCharge2)), transform.position, MageOrbCharge2.transform.rotation)));
		MageOrbCharge3 = ((GameObject)(Instantiate(((UnityEngine.Object)(MageOrbCharge3)), transform.position, MageOrbCharge3.transform.rotation)));
		MageOrbSpell = ((GameObject)(Instantiate(((UnityEngine.Object)(MageOrbSpell)), transform.position, MageOrbSpell.transform.rotation)));
		MageOrbExplosion = ((GameObject)(Instantiate(((UnityEngine.Object)(MageOrbExplosion)), transform.position, MageOrbExplosion.transform.rotation)));
		PumpkinMonsterObject = ((GameObject)(Instantiate(((UnityEngine.Object)(PumpkinMonsterObject)), transform.position, PumpkinMonsterObject.transform.rotation)));
		PumpkinBloodFloor = ((GameObject)(Instantiate(((UnityEngine.Object)(PumpkinBloodFloor)), transform.position, PumpkinBloodFloor.transform.rotation)));
		PumpkinDamageNumbers = ((GameObject)(Instantiate(((UnityEngine.Object)(PumpkinDamageNumbers)), transform.position, PumpkinDamageNumbers.transform.rotation)));
		HorizontalBanner = ((GameObject)(Instantiate(((UnityEngine.Object)(HorizontalBanner)), transform.position, HorizontalBanner.transform.rotation)));
		((BannerColorChanger)HorizontalBanner.GetComponent(typeof(BannerColorChanger))).TheColor = BannerColor;
		((BannerColorChanger)HorizontalBanner.GetComponent(typeof(BannerColorChanger))).ChangeToColor();
		VerticalBanner = ((GameObject)(Instantiate(((UnityEngine.Object)(VerticalBanner)), transform.position, VerticalBanner.transform.rotation)));
		((BannerColorChanger)VerticalBanner.GetComponent(typeof(BannerColorChanger))).TheColor = BannerColor;
		((BannerColorChanger)VerticalBanner.GetComponent(typeof(BannerColorChanger))).ChangeToColor();
	}
	public void SetObjectsPositions()
	{
		ArrowPointerIcon.transform.position = new Vector3((float)1, (float)-4.5, (float)-5);
		// Nudges the arrow half a unit toward negative z, giving (1, -4.5, -5.5).
		float z = (ArrowPointerIcon.transform.position.z + (float)-.5);
		Vector3 temp = ArrowPointerIcon.transform.position;
		float tempX;
		Vector3 temp1;
		float tempY;
		Vector3 tempY1;
		float tempZ = temp.z = z;
		Vector3 tempY2;
		ArrowPointerIcon.transform.position = tempY2 = temp;
		MageOrbCharge1.transform.position = new Vector3((float)0, (float)-6.7, (float)-5.5);
		MageOrbCharge2.transform.position = MageOrbCharge1.transform.position;
		MageOrbCharge3.transform.position = MageOrbCharge1.transform.position;
		// The three charge objects, the spell and the explosion all start at (0, -6.7, -5.5).
		MageOrbSpell.transform.position = MageOrbCharge1.transform.position;
		MageOrbExplosion.transform.position = MageOrbSpell.transform.position;
		// Parenting makes the explosion follow the spell as it flies.
		MageOrbExplosion.transform.parent = MageOrbSpell.transform;
		PumpkinMonsterObject.transform.position = new Vector3((float)2, (float)-14, (float)-5.5);
		PumpkinBloodFloor.transform.position = PumpkinMonsterObject.transform.position;
		PumpkinDamageNumbers.transform.position = PumpkinMonsterObject.transform.position;
		// Both children move with the target object; their z offsets below (+1 gives -4.5, -1
		// gives -6.5) put them behind and in front of it.
		PumpkinBloodFloor.transform.parent = PumpkinMonsterObject.transform;
		PumpkinDamageNumbers.transform.parent = PumpkinMonsterObject.transform;
		tempX = (PumpkinBloodFloor.transform.position.z + 1);
		temp1 = PumpkinBloodFloor.transform.position;
		float tempX1;
		Vector3 temp2;
		Vector3 tempY3;
		float tempZ1 = temp1.z = tempX;
		Vector3 tempY4;
		PumpkinBloodFloor.transform.position = tempY4 = temp1;
		tempY = (PumpkinDamageNumbers.transform.position.z - 1);
		tempY1 = PumpkinDamageNumbers.transform.position;
		float tempX2;
		Vector3 tempY5;
		Vector3 tempY6;
		float tempZ2 = tempY1.z = tempY;
		Vector3 tempY7;
		PumpkinDamageNumbers.transform.position = tempY7 = tempY1;
		// Starts off to the left; only x changes later, up to _horizontalBannerDestination.
		HorizontalBanner.transform.position = new Vector3((float)-30, (float)-11, (float)-9);
		_horizontalBannerDestination = (float)2.5;
		_horizontalBannerDistance = Vector3.Distance(HorizontalBanner.transform.position, new Vector3((float)2.5, (float)-11, (float)-9));
		_horizontalBannerDistance *= (float)1.5;
		VerticalBanner.transform.position = new Vector3((float)1, (float)30, (float)-13);
		_verticalBannerDestination = (int)(-7);
		// The distance is measured to z -9.5 while the banner stays at z -13. It is only used as a
		// speed: about 37.17 * 1.5 ≈ 55.7, or roughly 111 units per second over the 37 units of
		// fall.
		_verticalBannerDistance = Vector3.Distance(VerticalBanner.transform.position, new Vector3((float)1, (float)-7, (float)-9.5));
		_verticalBannerDistance *= (float)1.5;
		TextObject.transform.position = new Vector3((float)0, (float)-5.5, (float)-11);
		// Kept hidden until AnimateBannerIn reports both banners in place.
		TextObject.SetActive(false);
	}
	/// <summary>
	/// Leaves every clone inactive, so each stage of ManageAnimations activates only what it shows.
	/// </summary>
	public void HideObjects()
	{
		if (ArrowPointerIcon.activeInHierarchy)
		{
			ArrowPointerIcon.SetActive(false);
		}
		if (MageOrbCharge1.activeInHierarchy)
		{
			MageOrbCharge1.SetActive(false);
		}
		if (MageOrbCharge2.activeInHierarchy)
		{
			MageOrbCharge2.SetActive(false);
		}
		if (MageOrbCharge3.activeInHierarchy)
		{
			MageOrbCharge3.SetActive(false);
		}
		if (MageOrbExplosion.activeInHierarchy)
		{
			MageOrbExplosion.SetActive(false);
		}
		if (MageOrbSpell.activeInHierarchy)
		{
			MageOrbSpell.SetActive(false);
		}
		if (PumpkinBloodFloor.activeInHierarchy)
		{
			PumpkinBloodFloor.SetActive(false);
		}
		if (PumpkinDamageNumbers.activeInHierarchy)
		{
			PumpkinDamageNumbers.SetActive(false);
		}
		if (PumpkinMonsterObject.activeInHierarchy)
		{
			PumpkinMonsterObject.SetActive(false);
		}
		if (HorizontalBanner.activeInHierarchy)
		{
			HorizontalBanner.SetActive(false);
		}
		if (VerticalBanner.activeInHierarchy)
		{
			VerticalBanner.SetActive(false);
		}
	}
	public void ManageAnimations()
	{
		// The timer advances before the state checks, so a reset made in this frame starts the
		// count on the next frame.
		_animationTimer += Time.deltaTime;
		Ray h;
		h = new Ray(transform.position, Camera.main.transform.forward);
		RaycastHit headHit;
		headHit = new RaycastHit();
		// State 0: banners slide in.
		if (_animationState == 0)
		{
			if (AnimateBannerIn())
			{
				_animationState = 1;
			}
		}
		else if (_animationState == 1)
		{
			// State 1: GetMouseButtonUp is true only in the frame the left button is released, so
			// one click advances exactly one state.
			if (Input.GetMouseButtonUp(0))
			{
				TextObject.SetActive(false);
				_animationState = 2;
			}
		}
		else if (_animationState == 2)
		{
			// State 2: once the banners are off-screen, the same text object is reused with the
			// second message, larger and black, at a new place.
			if (AnimateBannerOut())
			{
				Destroy(HorizontalBanner);
				Destroy(VerticalBanner);
				_animationState = 3;
				if (!TextObject.activeInHierarchy)
				{
					TextObject.SetActive(true);
				}
				((TextMesh)TextObject.GetComponent(typeof(TextMesh))).text = SecondText;
				TextObject.transform.position = new Vector3((float)7, (float)3, (float)-7);
				((TextMesh)TextObject.GetComponent(typeof(TextMesh))).fontSize = (int)(80);
				((TextMesh)TextObject.GetComponent(typeof(TextMesh))).color = Color.black;
			}
		}
		else if (_animationState == 3)
		{
			// State 3: the arrow stays shown until a click. The click hides the text and arrow,
			// resets the timer for the charge stage and shows the target object.
			PointIcon();
			if (Input.GetMouseButtonUp(0))
			{
				TextObject.SetActive(false);
				if (ArrowPointerIcon.activeInHierarchy)
				{
					ArrowPointerIcon.SetActive(false);
				}
				_animationState = 4;
				_animationTimer = 0;
				if (!PumpkinMonsterObject.activeInHierarchy)
				{
					PumpkinMonsterObject.SetActive(true);
				}
			}
		}
		else if (_animationState == 4)
		{
			// State 4: the charge sequence runs until its third stage, then the third message
			// appears.
			if (ChargedMageSpell())
			{
				if (!TextObject.activeInHierarchy)
				{
					TextObject.SetActive(true);
				}
				((TextMesh)TextObject.GetComponent(typeof(TextMesh))).text = ThirdText;
				TextObject.transform.position = new Vector3((float)7, (float)-7, (float)-7);
				_animationState = 5;
			}
		}
		else if (_animationState == 5)
		{
			// State 5: a click swaps the charge objects for the spell.
			if (Input.GetMouseButtonUp(0))
			{
				TextObject.SetActive(false);
				if (MageOrbCharge1.activeInHierarchy)
				{
					MageOrbCharge1.SetActive(false);
				}
				if (MageOrbCharge2.activeInHierarchy)
				{
					MageOrbCharge2.SetActive(false);
				}
				if (MageOrbCharge3.activeInHierarchy)
				{
					MageOrbCharge3.SetActive(false);
				}
				if (!MageOrbSpell.activeInHierarchy)
				{
					MageOrbSpell.SetActive(true);
				}
				_animationState = 6;
			}
		}
		else if (_animationState == 6)
		{
			// State 6: on impact the spell's renderer is turned off instead of deactivating it.
			// Deactivating it would also deactivate its child explosion, which is turned on next.
			if (MoveSpellAndMonster())
			{
				if (MageOrbSpell.renderer.enabled)
				{
					MageOrbSpell.renderer.enabled = false;
				}
				if (!MageOrbExplosion.activeInHierarchy)
				{
					MageOrbExplosion.SetActive(true);
				}
				((animationControl)PumpkinMonsterObject.GetComponent(typeof(animationControl))).animationLoop = 3;
				if (!PumpkinBloodFloor.activeInHierarchy)
				{
					PumpkinBloodFloor.SetActive(true);
				}
				// Tints the emission of the floor object's material with a fixed color.
				PumpkinBloodFloor.renderer.material.SetColor("_Emission", new Color((float).83, (float).43, (float).17));
				if (!PumpkinDamageNumbers.activeInHierarchy)
				{
					PumpkinDamageNumbers.SetActive(true);
				}
				((TextMesh)PumpkinDamageNumbers.GetComponent(typeof(TextMesh))).text = "350";
				AudioSource.PlayClipAtPoint(PumpkinDeathNoise, transform.position);
				_animationState = 7;
				// The timer restarts so state 7 can time the damage text.
				_animationTimer = 0;
			}
		}
		else if (_animationState == 7)
		{
			// State 7: after one second the damage text is destroyed and its field nulled, so the
			// check fails on later frames and DestroyEverything skips it.
			if (_animationTimer > 1)
			{
				if (PumpkinDamageNumbers != null)
				{
					Destroy(PumpkinDamageNumbers);
					PumpkinDamageNumbers = null;
				}
			}
			// When the camera is back, the clones are destroyed, GUIControl is told the sequence
			// is over, and this component removes itself, which stops Update from forcing
			// currentState back to -1.
			if (MoveCameraBack())
			{
				DestroyEverything();
				GUIControl.MageOrbFound = true;
				GUIControl.currentState = 1;
				Destroy(this);
			}
		}
	}
	/// <summary>
	/// Each field is checked before Destroy. Objects already destroyed, such as the banners removed
	/// in state 2, compare equal to null through Unity's overloaded equality and are skipped.
	/// </summary>
	public void DestroyEverything()
	{
		if (ArrowPointerIcon != null)
		{
			Destroy(ArrowPointerIcon);
		}
		if (MageOrbCharge1 != null)
		{
			Destroy(MageOrbCharge1);
		}
		if (MageOrbCharge2 != null)
		{
			Destroy(MageOrbCharge2);
		}
		if (MageOrbCharge3 != null)
		{
			Destroy(MageOrbCharge3);
		}
		if (MageOrbSpell != null)
		{
			Destroy(MageOrbSpell);
		}
		if (MageOrbExplosion != null)
		{
			Destroy(MageOrbExplosion);
		}
		if (PumpkinMonsterObject != null)
		{
			Destroy(PumpkinMonsterObject);
		}
		if (PumpkinBloodFloor != null)
		{
			Destroy(PumpkinBloodFloor);
		}
		if (PumpkinDamageNumbers != null)
		{
			Destroy(PumpkinDamageNumbers);
		}
		if (HorizontalBanner != null)
		{
			Destroy(HorizontalBanner);
		}
		if (VerticalBanner != null)
		{
			Destroy(VerticalBanner);
		}
		if (TextObject != null)
		{
			Destroy(TextObject);
		}
	}
	public void Start() //EXECUTION ORDER
	{
		// The order matters: screen values first, then clones, then their placement, then hiding
		// them so state 0 starts from a blank scene.
		if ((GUIControl.highestLevelLoaded == 4 && GUIControl.levelToLoad == 4))
		{
			SetStartValues();
			GUIControl.currentState = -1;
			CreateTheObjects();
			SetObjectsPositions();
			HideObjects();
		}
		else
		{
			// When level 4 is the target but the tutorial does not apply, GUIControl gets state 1
			// and the text is hidden. In every case of this branch the component then removes
			// itself.
			if (GUIControl.levelToLoad == 4)
			{
				GUIControl.currentState = 1;
				if (TextObject.activeInHierarchy)
				{
					TextObject.SetActive(false);
				}
			}
			Destroy(this);
		}
	}
	public void Update() // CALLED EVERY FRAME - MAIN LOOP
	{
		// Holds GUIControl in state -1 for as long as this component runs; state 7 sets it to 1 in
		// the same frame it destroys this component.
		if (GUIControl.currentState != -1)
		{
			GUIControl.currentState = -1;
		}
		ManageAnimations();
	}
	public void Main()
	{
	}
	public Tutorial_4()
	{
		_justStarted = true;
	}
}
