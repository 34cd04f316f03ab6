using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class LightningSpellContents
{
	public int DirectDamage;
	public int ChainDamage;
	public float SparkDuration;
	public float StunDuration;
	public float SparkEffectDistance;
	public float ChainEffectDistance;
	public int Charges;
	public int MaxChainMonsters;
	public Color StunColor;

	//Amount to multiply direct damage by if on WaterLevel
	public float WaterLevelMultiplier = 2.0f;

	//Amount to multiply direct damage by if monster is flying
	public float FlyingMultiplier = 2.0f;
}

[System.Serializable]
public class LightningSpellLevelControl : MonoBehaviour
{
	public LightningSpellContents Level1;
	public LightningSpellContents Level2;
	public LightningSpellContents Level3;
	public LightningSpellContents Level4;
	public LightningSpellContents Level5;

	/// <summary>
	/// Get the level of the LightningSpellICon
	/// </summary>
	public virtual int GetTheLevel()
	{
		return(GUIControl.MaxLightningSpell);
	}

	/// <summary>
	/// Set the level of the LightningSpellIcon
	/// </summary>
	public virtual void SetTheLevelToSpell(int currentLevel)
	{
		LightningSpellControl theSpell = (LightningSpellControl)this.GetComponent(typeof(LightningSpellControl));
		LightningSpellContents level = null;
		
		//Which variable to use
		if(currentLevel == 1)
		{
			level = Level1;
		} else if(currentLevel == 2) {
			level = Level2;
		} else if(currentLevel == 3) {
			level = Level3;
		} else if(currentLevel == 4) {
			level = Level4;
		} else if(currentLevel == 5) {
			level = Level5;
		}
		
		//Set the variables
		theSpell.DirectDamage = level.DirectDamage;
		theSpell.ChainDamage = level.ChainDamage;
		theSpell.SparkDuration = level.SparkDuration;
		theSpell.StunDuration = level.StunDuration;
		theSpell.SparkEffectDistance = level.SparkEffectDistance;
		theSpell.ChainEffectDistance = level.ChainEffectDistance;
		theSpell.Charges = level.Charges;
		theSpell.MaxChainMonsters = level.MaxChainMonsters;
		theSpell.StunColor = level.StunColor;
		theSpell.WaterLevelMultiplier = level.WaterLevelMultiplier;
		theSpell.FlyingMultiplier = level.FlyingMultiplier;
	}

	public virtual void Start()
	{
		int spellLevel = GetTheLevel();
		if(spellLevel >0)SetTheLevelToSpell(spellLevel);
		Object.Destroy(this);
	}
}
