/*
 * On Start, picks the unlocked level from GUIControl's bloody or normal thorn value and copies
 * that level's stats onto the ThornsOfNature on the same object. It then removes itself, so this
 * is a one-shot setup. A level of 0 or less keeps the thorn's own defaults.
 */
using UnityEngine;
using System;

[Serializable]
public class ThornLevelControl : MonoBehaviour
{
	public bool IsBloody;
	public ThornContents Level1;
	public ThornContents Level2;
	public ThornContents Level3;
	public ThornContents Level4;
	public ThornContents Level5;
	public ThornLevelControl()
	{
	}
	public virtual int GetTheLevel()
	{
		var theLevel = default(int);
		if (IsBloody)
		{
			theLevel = GUIControl.MaxBloodyThornLevel;
		}
		else
		{
			theLevel = GUIControl.MaxThornLevel;
		}
		return theLevel;
	}
	public virtual void SetValues(int currentLevel)
	{
		// Needs a ThornsOfNature component on the same GameObject.
		var thisThorn = (ThornsOfNature)(GetComponent(typeof(ThornsOfNature)));
		var theContent = default(ThornContents);
		if (currentLevel == 1)
		{
			theContent = Level1;
		}
		else if (currentLevel == 2)
		{
			theContent = Level2;
		}
		else if (currentLevel == 3)
		{
			theContent = Level3;
		}
		else if (currentLevel == 4)
		{
			theContent = Level4;
		}
		else if (currentLevel == 5)
		{
			theContent = Level5;
		}
		thisThorn.IsPercentageDamage = theContent.IsPercentageDamage;
		thisThorn.AttackDamage = theContent.AttackDamage;
		thisThorn.AttackEverySeconds = theContent.AttackEverySeconds;
	}
	public virtual void Start()
	{
		var currentLevel = GetTheLevel();
		if (currentLevel > 0)
		{
			SetValues(currentLevel);
		}
		// Destroys only this component, not the thorn object.
		UnityEngine.Object.Destroy(this);
	}
	public virtual void Main()
	{
	}
}
