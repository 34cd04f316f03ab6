/*
 * Moves a frost nova toward a fixed point. On arrival it freezes up to four orbs from orbsControl
 * under crystals and shows a blinking tap target. Clicks that hit the target advance the crystals
 * through damage stages. When the taps reach TapsToBreak, the crystals are destroyed, the orbs
 * unfreeze, and the component removes its own object. Update does nothing unless
 * GUIControl.currentState is 1, so movement, blinking and taps all pause together.
 */
using Boo.Lang;
using UnityEngine;
using System;

[Serializable]
public class FrostNovaControl : MonoBehaviour
{

	public GameObject FrostNovaObject;
	public GameObject FrostNovaExplosion;
	public float FrostNovaMovementSpeed;
	public GameObject TapEffectArea;
	public GameObject CrystalOverOrbs;
	public GameObject CrystalOverOrbsBreakEffect;
	public AudioClip CrystalTapSoundEffect;
	public AudioClip CrystalChangeStateSoundEffect;
	public AudioClip CrystalBreakSoundEffect;
	public int TapsToBreak;
	public GameObject TapText;
	public GameObject TapEffectIcon;

	/// <summary>
	/// Set in SetStartValues and cleared on arrival; Update uses it to choose between moving and
	/// handling taps.
	/// </summary>
	private bool _isMoving;
	/// <summary>
	/// This is the arrival point, and the tap area, text and icon are also placed there.
	/// </summary>
	private Vector3 _destination;
	/// <summary>
	/// Loops from 0 to 0.75 seconds to drive the tap text blink.
	/// </summary>
	private float _tapIconTimer;
	/// <summary>
	/// Counts the stage-change sounds played so far, from 0 to 3, so each stage's sound plays only
	/// once.
	/// </summary>
	private int _lastSoundUsed;
	private int _tapCounter;

	/// <summary>
	/// The orb and crystal slots are filled in the order orbs are found, with no gaps.
	/// </summary>
	private GameObject _orb1;
	private GameObject _orb2;
	private GameObject _orb3;
	private GameObject _orb4;
	private GameObject _crystal1;
	private GameObject _crystal2;
	private GameObject _crystal3;
	private GameObject _crystal4;

	public virtual void SetStartValues()
	{
		if (!FrostNovaExplosion.activeInHierarchy) FrostNovaExplosion.SetActive(true);

		_isMoving = true;
		_destination = new Vector3(0, 0, -5.5f);

		if (TapEffectArea.activeInHierarchy) TapEffectArea.SetActive(false);
		if (TapText.activeInHierarchy) TapText.SetActive(false);
		if (TapEffectIcon.activeInHierarchy) TapEffectIcon.SetActive(false);
	}

	public virtual void MoveToCenter()
	{
		// The step scales with deltaTime, so speed is frame-rate independent. MoveTowards returns
		// exactly the target once it is within one step, so the equality check below does become
		// true.
		float stepValue = FrostNovaMovementSpeed * Time.deltaTime;
		transform.position = Vector3.MoveTowards(transform.position, _destination, stepValue);

		if (transform.position == _destination)
		{
			if (FrostNovaObject.activeInHierarchy) FrostNovaObject.SetActive(false);

			// A fresh copy replaces the original explosion and is parented here, so it goes away
			// along with this object.
			GameObject expObj = (GameObject)Instantiate(FrostNovaExplosion, transform.position, FrostNovaExplosion.transform.rotation);
			Destroy(FrostNovaExplosion);
			FrostNovaExplosion = expObj;
			FrostNovaExplosion.transform.parent = transform;

			_isMoving = false;

			CreateCrystalsOverOrbs();
			SetTapEffectArea();
			SetTapIcons();
		}
	}

	public virtual void CreateCrystalsOverOrbs()
	{
		// The object is looked up by name on every call; if "_GameControl" or its orbsControl is
		// missing, the cast result is null and the loop throws.
		orbsControl orbControl = (orbsControl)GameObject.Find("_GameControl").GetComponent(typeof(orbsControl));

		// Only non-null orbs advance the slot index. For example, if orbs 0 and 2 exist, they fill
		// slots 0 and 1.
		int auxValue = default(int);
		GameObject targetOrb = null;

		for (int i = 0; i < 4; i++)
		{
			targetOrb = orbControl.GetTheOrb(i);

			if (targetOrb != null)
			{
				ApplyCrystalEffect(targetOrb, auxValue);
				auxValue++;
			}
		}
	}

	public virtual void ApplyCrystalEffect(GameObject theOrb, int theIndex)
	{
		((weaponOrb)(theOrb.GetComponent(typeof(weaponOrb)))).SetFrozenState(true);

		GameObject effectObj = (GameObject)Instantiate(CrystalOverOrbs, theOrb.transform.position, CrystalOverOrbs.transform.rotation);

		// The crystal is moved 0.2 lower on z than the orb's position.
		float backValue = effectObj.transform.position.z - 0.2f;

		Vector3 value = effectObj.transform.position;
		float valueZ;
		value.z = valueZ = backValue;
		Vector3 aux;
		effectObj.transform.position = aux = value;

		if (theIndex == 0)
		{
			_orb1 = theOrb;
			_crystal1 = effectObj;
		}
		else if (theIndex == 1)
		{
			_orb2 = theOrb;
			_crystal2 = effectObj;
		}
		else if (theIndex == 2)
		{
			_orb3 = theOrb;
			_crystal3 = effectObj;
		}
		else if (theIndex == 3)
		{
			_orb4 = theOrb;
			_crystal4 = effectObj;
		}
	}

	public virtual void SetTapEffectArea()
	{
		if (!TapEffectArea.activeInHierarchy) TapEffectArea.SetActive(true);
		TapEffectArea.transform.position = _destination;
	}

	public virtual void SetTapIcons()
	{
		if (!TapText.activeInHierarchy) TapText.SetActive(true);
		if (!TapEffectIcon.activeInHierarchy) TapEffectIcon.SetActive(true);
		TapText.transform.position = _destination;
		TapEffectIcon.transform.position = _destination;
	}

	public virtual void ManageTapIconEffect()
	{
		_tapIconTimer += Time.deltaTime;

		// The text is hidden for the first 0.25 seconds and shown until 0.75 seconds, then the
		// timer resets, giving a 0.75 second blink cycle.
		if (_tapIconTimer >= 0.25f)
		{
			if (_tapIconTimer >= 0.75f)
			{
				_tapIconTimer = 0;
			}
			else
			{
				if (!TapText.activeInHierarchy) TapText.SetActive(true);
			}
		}
		else
		{
			if (TapText.activeInHierarchy) TapText.SetActive(false);
		}
	}

	public virtual void ManageClicks()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();

			// A tap counts only if the ray, limited to 20 units, first hits the tap area collider
			// itself.
			if (Physics.Raycast(ray.origin, ray.direction, out hit, 20) && hit.collider.gameObject == TapEffectArea)
			{
				AudioSource.PlayClipAtPoint(CrystalTapSoundEffect, this.transform.position);
				ManageTapCounts();
			}
		}
	}

	public virtual void ManageTapCounts()
	{
		_tapCounter++;

		// Stages are chosen by quarters of TapsToBreak. With 8, tap 1 does nothing, taps 2–3 give
		// stage 1, 4–5 give stage 2, 6–7 give stage 3, and tap 8 breaks the crystals. Effects
		// spawn on every tap within a stage. With a small TapsToBreak, stages can be skipped; for
		// example, with 2, tap 1 lands in stage 2 while _lastSoundUsed is 0, so no sound plays.
		if (!(_tapCounter >= TapsToBreak * 0.25f))
		{
			return;
		}
		else
		{
			if (_tapCounter >= TapsToBreak * 0.5f)
			{
				if (_tapCounter >= TapsToBreak * 0.75f)
				{
					if (_tapCounter < TapsToBreak)
					{
						if (_lastSoundUsed == 2)
						{
							_lastSoundUsed++;
							AudioSource.PlayClipAtPoint(CrystalChangeStateSoundEffect, this.transform.position);
						}
						ChangeCrystalsState(3);
					}
					else
					{
						AudioSource.PlayClipAtPoint(CrystalBreakSoundEffect, this.transform.position);
						BreakCrystals();
					}
				}
				else
				{
					if (_lastSoundUsed == 1)
					{
						_lastSoundUsed++;
						AudioSource.PlayClipAtPoint(CrystalChangeStateSoundEffect, this.transform.position);
					}
					ChangeCrystalsState(2);
				}
			}
			else
			{
				if (_lastSoundUsed == 0)
				{
					_lastSoundUsed++;
					AudioSource.PlayClipAtPoint(CrystalChangeStateSoundEffect, this.transform.position);
				}
				ChangeCrystalsState(1);
			}
		}
	}

	public virtual void ChangeCrystalsState(int newValue)
	{
		// A break effect is spawned at each crystal still present and parented here, so the
		// effects go away when this object is destroyed.
		GameObject effectObj = null;

		if (_crystal1 != null)
		{
			effectObj = (GameObject)Instantiate(CrystalOverOrbsBreakEffect, _crystal1.transform.position, CrystalOverOrbsBreakEffect.transform.rotation);
			effectObj.transform.parent = transform;
		}

		if (_crystal2 != null)
		{
			effectObj = (GameObject)Instantiate(CrystalOverOrbsBreakEffect, _crystal2.transform.position, CrystalOverOrbsBreakEffect.transform.rotation);
			effectObj.transform.parent = transform;
		}

		if (_crystal3 != null)
		{
			effectObj = (GameObject)Instantiate(CrystalOverOrbsBreakEffect, _crystal3.transform.position, CrystalOverOrbsBreakEffect.transform.rotation);
			effectObj.transform.parent = transform;
		}

		if (_crystal4 != null)
		{
			effectObj = (GameObject)Instantiate(CrystalOverOrbsBreakEffect, _crystal4.transform.position, CrystalOverOrbsBreakEffect.transform.rotation);
			effectObj.transform.parent = transform;
		}
	}

	public virtual void BreakCrystals()
	{
		// Each crystal is destroyed, and its orb, if it still exists, is unfrozen.
		if (_crystal1 != null)
		{
			Destroy(_crystal1);
			if (_orb1 != null) ((weaponOrb)(_orb1.GetComponent(typeof(weaponOrb)))).SetFrozenState(false);
		}

		if (_crystal2 != null)
		{
			Destroy(_crystal2);
			if (_orb2 != null) ((weaponOrb)(_orb2.GetComponent(typeof(weaponOrb)))).SetFrozenState(false);
		}

		if (_crystal3 != null)
		{
			Destroy(_crystal3);
			if (_orb3 != null) ((weaponOrb)(_orb3.GetComponent(typeof(weaponOrb)))).SetFrozenState(false);
		}

		if (_crystal4 != null)
		{
			Destroy(_crystal4);
			if (_orb4 != null) ((weaponOrb)(_orb4.GetComponent(typeof(weaponOrb)))).SetFrozenState(false);
		}

		// The explosion copy is created without a parent, so it survives Destroy(gameObject)
		// below. The added DestroyAfterTime, with HideInstead off, then removes it after 5
		// seconds.
		GameObject effObj = (GameObject)Instantiate(FrostNovaExplosion, transform.position, FrostNovaExplosion.transform.rotation);
		Destroy(FrostNovaExplosion);
		FrostNovaExplosion = effObj;
		FrostNovaExplosion.AddComponent(typeof(DestroyAfterTime));
		((DestroyAfterTime)FrostNovaExplosion.GetComponent(typeof(DestroyAfterTime))).HideInstead = false;
		((DestroyAfterTime)FrostNovaExplosion.GetComponent(typeof(DestroyAfterTime))).SecondsToDestroy = 5;

		Destroy(gameObject);
	}

	public virtual void Start()
	{
		// Resets movement and hides the tap visuals before the first Update.
		SetStartValues();
	}

	public virtual void Update()
	{
		// Time.deltaTime is only consumed here, so the movement and blink timers freeze in any
		// other state.
		if (GUIControl.currentState != 1)
		{
			return;
		}

		if (_isMoving)
		{
			MoveToCenter();
		}
		else
		{
			ManageTapIconEffect();

			// The icon is re-enabled every frame while waiting for taps.
			if (!TapEffectIcon.activeInHierarchy) TapEffectIcon.SetActive(true);

			ManageClicks();
		}
	}

	public virtual void Main()
	{
	}
}
