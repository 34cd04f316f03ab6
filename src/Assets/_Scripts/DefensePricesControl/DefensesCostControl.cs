/*
 * Picks one of five configured cost entries from the level stored in GUIControl's static max-level
 * fields and copies its gold cost and cooldown onto a sibling tray button or spell icon. Update
 * calls GetTheCorrectLevel and passes a positive result to ApplyTheCostLevel. It then destroys the
 * component, so the copy happens once, on the first frame. GetLevelCost uses the same level lookup
 * to report the current gold cost, and GetTheDefenseType maps the defense to a fixed number.
 */
using System;
using UnityEngine;

[Serializable]
public class DefensesCostControl : MonoBehaviour
{
	public virtual void Main()
	{
	}

	/// <summary>
	/// Chooses which GUIControl level field is read and which sibling component receives the
	/// values.
	/// </summary>
	public DefensesEnumeration TheDefense;
	/// <summary>
	/// Entries for levels 1 to 5; level N always reads field LevelN.
	/// </summary>
	public DefensesCostContents Level1;
	public DefensesCostContents Level2;
	public DefensesCostContents Level3;
	public DefensesCostContents Level4;
	public DefensesCostContents Level5;

	/// <summary>
	/// Returns the GoldCost of the entry for the current level, so a level of 3 reads
	/// Level3.GoldCost.
	/// </summary>
	public virtual int GetLevelCost()
	{
		int result = default(int);
		int theCorrectLevel = GetTheCorrectLevel();
		DefensesCostContents defensesCostContents = null;
		if (theCorrectLevel == 1)
		{
			defensesCostContents = Level1;
		}
		else
		{
			if (theCorrectLevel == 2)
			{
				defensesCostContents = Level2;
			}
			else
			{
				if (theCorrectLevel == 3)
				{
					defensesCostContents = Level3;
				}
				else
				{
					if (theCorrectLevel == 4)
					{
						defensesCostContents = Level4;
					}
					else
					{
						if (theCorrectLevel == 5)
						{
							defensesCostContents = Level5;
						}
					}
				}
			}
		}
		result = defensesCostContents.GoldCost;
		return result;
	}

	/// <summary>
	/// Maps ThornDefense, BloodyThornDefense, FireSpell, IceSpell, LightningSpell and CharmSpell to
	/// 2 through 7 in that order; any other value gives 0.
	/// </summary>
	public virtual int GetTheDefenseType()
	{
		int result = default(int);
		if (TheDefense == DefensesEnumeration.ThornDefense)
		{
			result = 2;
		}
		else
		{
			if (TheDefense == DefensesEnumeration.BloodyThornDefense)
			{
				result = 3;
			}
			else
			{
				if (TheDefense == DefensesEnumeration.FireSpell)
				{
					result = 4;
				}
				else
				{
					if (TheDefense == DefensesEnumeration.IceSpell)
					{
						result = 5;
					}
					else
					{
						if (TheDefense == DefensesEnumeration.LightningSpell)
						{
							result = 6;
						}
						else
						{
							if (TheDefense == DefensesEnumeration.CharmSpell)
							{
								result = 7;
							}
						}
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Returns 0 for any defense not listed here, and Update treats 0 as nothing to apply.
	/// </summary>
	public virtual int GetTheCorrectLevel()
	{
		int result = default(int);
		if (TheDefense == DefensesEnumeration.ThornDefense)
		{
			result = GUIControl.MaxThornLevel;
		}
		else
		{
			if (TheDefense == DefensesEnumeration.BloodyThornDefense)
			{
				result = GUIControl.MaxBloodyThornLevel;
			}
			else
			{
				if (TheDefense == DefensesEnumeration.FireSpell)
				{
					result = GUIControl.MaxFireSpell;
				}
				else
				{
					if (TheDefense == DefensesEnumeration.IceSpell)
					{
						result = GUIControl.MaxIceSpell;
					}
					else
					{
						if (TheDefense == DefensesEnumeration.LightningSpell)
						{
							result = GUIControl.MaxLightningSpell;
						}
						else
						{
							if (TheDefense == DefensesEnumeration.CharmSpell)
							{
								result = GUIControl.MaxCharmSpell;
							}
						}
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Uses the same level-to-entry mapping as GetLevelCost, but takes the level as an argument
	/// instead of reading GUIControl.
	/// </summary>
	public virtual void ApplyTheCostLevel(int usedLevel)
	{
		DefensesCostContents defensesCostContents = null;
		if (usedLevel == 1)
		{
			defensesCostContents = Level1;
		}
		else
		{
			if (usedLevel == 2)
			{
				defensesCostContents = Level2;
			}
			else
			{
				if (usedLevel == 3)
				{
					defensesCostContents = Level3;
				}
				else
				{
					if (usedLevel == 4)
					{
						defensesCostContents = Level4;
					}
					else
					{
						if (usedLevel == 5)
						{
							defensesCostContents = Level5;
						}
					}
				}
			}
		}
		// Dispatch uses the enum's underlying integer: below 4 updates a DraggableTrayButton, 4 or
		// 5 updates a SealSpellIcon, and above that only LightningSpell is handled.
		if ((int)TheDefense < 4)
		{
			DraggableTrayButton draggableTrayButton = (DraggableTrayButton)(GetComponent(typeof(DraggableTrayButton)));
			draggableTrayButton.Cost = defensesCostContents.GoldCost;
			draggableTrayButton.Cooldown = defensesCostContents.Cooldown;
		}
		else
		{
			if ((int)TheDefense < 6)
			{
				SealSpellIcon sealSpellIcon = (SealSpellIcon)(GetComponent(typeof(SealSpellIcon)));
				sealSpellIcon.GoldCost = defensesCostContents.GoldCost;
				sealSpellIcon.Cooldown = defensesCostContents.Cooldown;
			}
			else
			{
				if (TheDefense == DefensesEnumeration.LightningSpell)
				{
					LightningSpellIcon lightningSpellIcon = (LightningSpellIcon)(GetComponent(typeof(LightningSpellIcon)));
					lightningSpellIcon.GoldCost = defensesCostContents.GoldCost;
					lightningSpellIcon.Cooldown = defensesCostContents.Cooldown;
				}
			}
		}
	}

	public virtual void Update()
	{
		int theCorrectLevel = GetTheCorrectLevel();
		if (theCorrectLevel > 0)
		{
			ApplyTheCostLevel(theCorrectLevel);
		}
		// Removing the component after its first Update makes this a one-time setup, so later
		// changes to the GUIControl levels are not picked up.
		Destroy(this);
	}
}
