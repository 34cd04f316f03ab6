/*
 * Sets up the trays and starting money when a level begins, and counts what the player has
 * unlocked. It reads progress from GUIControl's static fields. SetTrayStart hides the elemental
 * and defense trays on the GUI camera while the highest level loaded is still low, then hands
 * StartMoney to GUIButtons. The two count methods turn GUIControl's per-item maximum levels into
 * totals.
 */
using System;
using UnityEngine;

[Serializable]
public class StartControls : MonoBehaviour
{
	public GameObject GUICamera;

	public int StartMoney = 100;

	public GameObject Element1;

	public GameObject Element2;

	public GameObject Element3;

	public Transform ElementButton1;

	public Transform ElementButton2;

	public Transform ElementButton3;

	public GameObject Defense1;

	public GameObject Defense2;

	public GameObject Defense3;

	public Transform DefenseButton1;

	public Transform DefenseButton2;

	public Transform DefenseButton3;

	/// <summary>
	/// True only while highestLevelLoaded is below 3: a value of 2 gives true and 3 gives false.
	/// </summary>
	public virtual bool ElementalTrayActive()
	{
		bool result = false;
		if (GUIControl.highestLevelLoaded < 3)
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// True only while highestLevelLoaded is below 2, so this tray is revealed one level before the
	/// elemental tray.
	/// </summary>
	public virtual bool DefenseTrayActive()
	{
		bool result = false;
		if (GUIControl.highestLevelLoaded < 2)
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// GUICamera must carry ElementalTraysGUI, DefenseTraysGUI and GUIButtons, because each
	/// GetComponent result is used without a null check.
	/// </summary>
	public virtual void SetTrayStart()
	{
		if (ElementalTrayActive())
		{
			((ElementalTraysGUI) GUICamera.GetComponent(typeof(ElementalTraysGUI))).SetTrayInvisible();
		}
		if (DefenseTrayActive())
		{
			((DefenseTraysGUI) GUICamera.GetComponent(typeof(DefenseTraysGUI))).SetTrayInvisible();
		}
		GUIButtons component = (GUIButtons) GUICamera.GetComponent(typeof(GUIButtons));
		component.SetStartMoney(StartMoney);
	}

	/// <summary>
	/// Counts each of the six orb types once if its maximum level is above zero, so the result runs
	/// from 0 to 6.
	/// </summary>
	public virtual int CountElementalOrbs()
	{
		int result = default(int);
		if (GUIControl.MaxFireLevel > 0)
		{
			result++;
		}
		if (GUIControl.MaxIceLevel > 0)
		{
			result++;
		}
		if (GUIControl.MaxWindLevel > 0)
		{
			result++;
		}
		if (GUIControl.MaxEarthLevel > 0)
		{
			result++;
		}
		if (GUIControl.MaxShadowLevel > 0)
		{
			result++;
		}
		if (GUIControl.MaxLightLevel > 0)
		{
			result++;
		}
		return result;
	}

	/// <summary>
	/// Barricades add their whole level and every other defense adds one. For example, barricade 3,
	/// thorn 1 and fire spell 2 give 3 + 1 + 1 = 5.
	/// </summary>
	public virtual int CountDefenses()
	{
		int result = default(int);
		if (GUIControl.MaxBarricadeLevel > 0)
		{
			result += GUIControl.MaxBarricadeLevel;
		}
		if (GUIControl.MaxThornLevel > 0)
		{
			result++;
		}
		if (GUIControl.MaxBloodyThornLevel > 0)
		{
			result++;
		}
		if (GUIControl.MaxFireSpell > 0)
		{
			result++;
		}
		if (GUIControl.MaxIceSpell > 0)
		{
			result++;
		}
		if (GUIControl.MaxLightningSpell > 0)
		{
			result++;
		}
		if (GUIControl.MaxCharmSpell > 0)
		{
			result++;
		}
		return result;
	}

	public virtual void Awake()
	{
	}

	public virtual void Main()
	{
	}
}
