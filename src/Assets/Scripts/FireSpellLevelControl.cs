/*
 * Sets up the FireSpellControl on the same object at start. It copies one of five configured stat
 * sets, chosen by GUIControl.MaxFireSpell, and then removes itself.
 */
using UnityEngine;

[System.Serializable]
public class FireSpellContents
{
  public int SealCharges;
  public int Damage;
  public int DamageOverTime;
  public float DamageDuration;
}

[System.Serializable]
public class FireSpellLevelControl : MonoBehaviour
{
  public float Kingdom5Multiplier;
  public FireSpellContents Level1;
  public FireSpellContents Level2;
  public FireSpellContents Level3;
  public FireSpellContents Level4;
  public FireSpellContents Level5;
  
  public virtual int GetTheLevel()
  {
    return GUIControl.MaxFireSpell;
  }
  
  public virtual void SetTheLevelToSpell(int currentLevel)
  {
    FireSpellControl theSpell = (FireSpellControl)GetComponent(typeof(FireSpellControl));
    FireSpellContents currentContents = null;
    // Levels 1 to 5 select the matching configured set.
    if(currentLevel == 1)
      currentContents = Level1;
    else if(currentLevel == 2)
      currentContents = Level2;
    else if(currentLevel == 3)
      currentContents = Level3;
    else if(currentLevel == 4)
      currentContents = Level4;
    else if(currentLevel == 5)
      currentContents = Level5;
    
    // For levelToLoad 41 to 50, damage values are scaled and truncated: Damage 10 with multiplier
    // 1.5 becomes 15. The result is written back into the stored level set itself.
    if(GUIControl.levelToLoad > 40 && GUIControl.levelToLoad < 51)
    {
      currentContents.Damage = (int)(currentContents.Damage * Kingdom5Multiplier);
      currentContents.DamageOverTime = (int)(currentContents.DamageOverTime * Kingdom5Multiplier);
    }
    
    theSpell.SealCharges = currentContents.SealCharges;
    theSpell.Damage = currentContents.Damage;
    theSpell.DamageOverTime = currentContents.DamageOverTime;
    theSpell.DamageDuration = currentContents.DamageDuration;
  }
  
  public virtual void Start()
  {
    int availableLevel = GetTheLevel();
  
    // At level 0 or below, the spell keeps its own values.
    if(availableLevel > 0) SetTheLevelToSpell(availableLevel);
  
    // Removes only this component once the stats are applied.
    Destroy(this);
  }
}
