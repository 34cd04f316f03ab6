/*
 * Temporarily denies the player one randomly chosen target: an attack orb from orbsControl, or a
 * slot on the defense or elemental tray GUI. Start picks the deny type and applies it, spawning a
 * deny effect over the target. Update counts time while GUIControl.currentState is 1 and, once
 * TimeToDeny is passed, calls the matching release method, which clears the deny state and
 * destroys the effect. The selected target and effect are kept in fields between the deny and
 * release calls.
 */
using Boo.Lang;
using UnityEngine;
using System;

[Serializable]
public class DenyControl : MonoBehaviour
{
	/// <summary>
	/// Seconds the target stays denied, counted only while GUIControl.currentState is 1.
	/// </summary>
	public float TimeToDeny;
	public GameObject OrbDenyEffect;
	public GameObject GUIDenyEffect;
	public AudioClip ActivateSound;
	public AudioClip DeactivateSound;

	private float _denyTimer;
	/// <summary>
	/// 1 = attack orb, 2 = defense tray, 3 = elemental tray; 0 means no tray slot was available, so
	/// nothing is released.
	/// </summary>
	private int _denyType;

	private GameObject _selectedOrb;
	private GameObject _selectedDefense;
	private GameObject _selectedElemental;

	/// <summary>
	/// The single spawned effect instance, removed by DestroyEffect.
	/// </summary>
	private GameObject _usedEffect;

	public virtual void DenyAttackOrb()
	{
		orbsControl control = (orbsControl)GameObject.Find("_GameControl").GetComponent(typeof(orbsControl));

		GameObject orbToDeny = null;
		int orbNum = default(int);
		// Occupied slot numbers are packed from the front, and valueIndex ends as their count.
		int[] orbNumbers = new int[4];

		int valueIndex = default(int);

		if (control.GetTheOrb(1) != null)
		{
			orbNumbers[valueIndex] = 1;
			valueIndex++;
		}
		if (control.GetTheOrb(2) != null)
		{
			orbNumbers[valueIndex] = 2;
			valueIndex++;
		}
		if (control.GetTheOrb(3) != null)
		{
			orbNumbers[valueIndex] = 3;
			valueIndex++;
		}
		if (control.GetTheOrb(4) != null)
		{
			orbNumbers[valueIndex] = 4;
			valueIndex++;
		}

		// The int Range excludes its max, so this picks one of the filled entries; with slots 2
		// and 4 filled, valueIndex is 2 and the result is 0 or 1, meaning orb 2 or 4.
		orbNum = UnityEngine.Random.Range(0, valueIndex);
		orbToDeny = control.GetTheOrb(orbNumbers[orbNum]);

		weaponOrb theOrb = (weaponOrb)orbToDeny.GetComponent(typeof(weaponOrb));
		theOrb.SetDenyState(true);

		_selectedOrb = orbToDeny;
		_usedEffect = (GameObject)UnityEngine.Object.Instantiate(OrbDenyEffect, _selectedOrb.transform.position, OrbDenyEffect.transform.rotation);

		// The effect is moved 0.2 toward negative z from the orb's position; e.g. z 0 becomes
		// -0.2.
		float backValue = _usedEffect.transform.position.z - 0.2f;

		Vector3 auxValue = _usedEffect.transform.position;
		float zValue;
		auxValue.z = zValue = backValue;
		Vector3 effectPosition;
		_usedEffect.transform.position = effectPosition = auxValue;
		// Parented to the orb, so it moves with it.
		_usedEffect.transform.parent = _selectedOrb.transform;

	}

	/// <summary>
	/// Relies on DenyAttackOrb having set _selectedOrb.
	/// </summary>
	public virtual void ReleaseAttackOrb()
	{
		((weaponOrb)_selectedOrb.GetComponent(typeof(weaponOrb))).SetDenyState(false);
		DestroyEffect();
	}

	public virtual void DenyElemental()
	{
		ElementalTraysGUI control = (ElementalTraysGUI)GameObject.Find("GUI CAMERA").GetComponent(typeof(ElementalTraysGUI));

		GameObject trayToDeny = null;
		int trayNum = default(int);
		int[] trayNumbers = new int[3];

		int valueIndex = default(int);

		if (control.GetTheButton(1) != null)
		{
			trayNumbers[valueIndex] = 1;
			valueIndex++;
		}
		if (control.GetTheButton(2) != null)
		{
			trayNumbers[valueIndex] = 2;
			valueIndex++;
		}
		if (control.GetTheButton(3) != null)
		{
			trayNumbers[valueIndex] = 3;
			valueIndex++;
		}

		// With no buttons, no effect is spawned, and type 0 makes every release branch in Update
		// skip.
		if (valueIndex == 0)
		{
			_denyType = 0;
			return;
		}

		trayNum = UnityEngine.Random.Range(0, valueIndex);
		trayToDeny = control.GetTheButton(trayNumbers[trayNum]);

		// The tray is told which slot number is denied; the release method passes 0.
		control.SetDeny(trayNumbers[trayNum]);

		_selectedElemental = trayToDeny;
		_usedEffect = (GameObject)UnityEngine.Object.Instantiate(GUIDenyEffect, _selectedElemental.transform.position, GUIDenyEffect.transform.rotation);

		float backValue = _usedEffect.transform.position.z - 0.2f;

		Vector3 value = _usedEffect.transform.position;
		float valueZ;
		value.z = valueZ = backValue;
		Vector3 effectPosition;
		_usedEffect.transform.position = effectPosition = value;
		// Unlike the orb effect, this one is not parented and only gets layer 1.
		_usedEffect.layer = 1;
	}

	public virtual void ReleaseElementalOrb()
	{
		((ElementalTraysGUI)GameObject.Find("GUI CAMERA").GetComponent(typeof(ElementalTraysGUI))).SetDeny(0);
		DestroyEffect();
	}

	public virtual void DenyDefense()
	{
		DefenseTraysGUI control = (DefenseTraysGUI)GameObject.Find("GUI CAMERA").GetComponent(typeof(DefenseTraysGUI));

		GameObject trayToDeny = null;
		int trayNum = default(int);
		int[] trayNumbers = new int[3];

		int valueIndex = default(int);

		// A slot is chosen only if its button has neither a TigerSummonIcon nor a
		// DragonSummonIcon; the bool cast tests whether the component exists.
		if (control.GetTheButton(1) != null && !(bool)((TigerSummonIcon)control.GetTheButton(1).GetComponent(typeof(TigerSummonIcon))) && !(bool)((DragonSummonIcon)control.GetTheButton(1).GetComponent(typeof(DragonSummonIcon))))
		{
			trayNumbers[valueIndex] = 1;
			valueIndex++;
		}
		if (control.GetTheButton(2) != null && !(bool)((TigerSummonIcon)control.GetTheButton(2).GetComponent(typeof(TigerSummonIcon))) && !(bool)((DragonSummonIcon)control.GetTheButton(2).GetComponent(typeof(DragonSummonIcon))))
		{
			trayNumbers[valueIndex] = 2;
			valueIndex++;
		}
		if (control.GetTheButton(3) != null && !(bool)((TigerSummonIcon)control.GetTheButton(3).GetComponent(typeof(TigerSummonIcon))) && !(bool)((DragonSummonIcon)control.GetTheButton(3).GetComponent(typeof(DragonSummonIcon))))
		{
			trayNumbers[valueIndex] = 3;
			valueIndex++;
		}

		if (valueIndex == 0)
		{
			_denyType = 0;
			return;
		}

		trayNum = UnityEngine.Random.Range(0, valueIndex);
		trayToDeny = control.GetTheButton(trayNumbers[trayNum]);

		control.SetDeny(trayNumbers[trayNum]);

		// Only seal spell icons get their own deny flag, and ReleaseDefense clears it.
		if ((bool)((SealSpellIcon)trayToDeny.GetComponent(typeof(SealSpellIcon))))
		{
			((SealSpellIcon)trayToDeny.GetComponent(typeof(SealSpellIcon))).SetDenyState(true);
		}

		_selectedDefense = trayToDeny;
		_usedEffect = (GameObject)UnityEngine.Object.Instantiate(GUIDenyEffect, _selectedDefense.transform.position, GUIDenyEffect.transform.rotation);

		float backValue = _usedEffect.transform.position.z - 0.2f;

		Vector3 value = _usedEffect.transform.position;
		float valueZ;
		value.z = valueZ = backValue;
		Vector3 effectPosition;
		_usedEffect.transform.position = effectPosition = value;
		_usedEffect.layer = 1;
	}

	public virtual void ReleaseDefense()
	{
		((DefenseTraysGUI)GameObject.Find("GUI CAMERA").GetComponent(typeof(DefenseTraysGUI))).SetDeny(0);

		if ((bool)((SealSpellIcon)_selectedDefense.GetComponent(typeof(SealSpellIcon))))
		{
			((SealSpellIcon)_selectedDefense.GetComponent(typeof(SealSpellIcon))).SetDenyState(false);
		}

		DestroyEffect();
	}

	public virtual void DestroyEffect()
	{
		GameObject.Destroy(_usedEffect);
	}

	public virtual void Start()
	{
		// Range(1, 4) yields 1, 2 or 3.
		_denyType = UnityEngine.Random.Range(1, 4);

		if (_denyType == 1)
		{
			DenyAttackOrb();
		}
		else if (_denyType == 2)
		{
			DenyDefense();
		}
		else if (_denyType == 3)
		{
			DenyElemental();
		}

		// The activate sound plays even if the deny type fell back to 0.
		AudioSource.PlayClipAtPoint(ActivateSound, this.transform.position);
	}

	public virtual void Update()
	{
		if (GUIControl.currentState != 1)
		{
			return;
		}

		// Time in other states is not counted.
		_denyTimer += Time.deltaTime;

		if (_denyTimer <= TimeToDeny)
		{
			return;
		}
		else
		{
			if (_denyType == 1)
			{
				ReleaseAttackOrb();
			}
			else if (_denyType == 2)
			{
				ReleaseDefense();
			}
			else if (_denyType == 3)
			{
				ReleaseElementalOrb();
			}
			AudioSource.PlayClipAtPoint(DeactivateSound, this.transform.position);
			// Removes only this component, not its game object, so the release runs once, on the
			// first frame the timer exceeds TimeToDeny.
			GameObject.Destroy(this);
		}
	}

	public virtual void Main()
	{
	}
}
