/*
 * Loads one save slot by copying everything SaveControl stores for it into GUIControl's static
 * fields, keyed by the slot number as a string. It also derives each "Found" unlock flag from
 * stored upgrade levels and the highest level reached. Awake makes sure the save keys exist before
 * any slot is read.
 */
using UnityEngine;

[System.Serializable]
public class MainLoadControl : MonoBehaviour {

	public void LoadSlot(int theValue) {
		
		string _slotName = theValue.ToString();
		int _highestLevel = 0;
		
		GUIControl.CurrentSlot = theValue;

		// Marks the session as no longer just started, which makes IntroButtonControl destroy
		// itself in Start.
		GUIControl.JustStarted = false;
        GUIControl.highestLevelLoaded = SaveControl.GetMaxLevelReached(_slotName);
        // Read before the unlock checks below, because every level threshold compares against it.
        _highestLevel = GUIControl.highestLevelLoaded;
        GUIControl.lastLevelPlayed = SaveControl.GetLastLevelPlayed(_slotName);

        GUIControl.MaxBarricadeLevel = SaveControl.GetBarricadeLevel(_slotName);

        GUIControl.MaxThornLevel = SaveControl.GetThornLevel(_slotName);
        // Needs both a stored thorn level and highest level above 5. A thorn level of 1 with
        // highest level 5 gives false.
        if(GUIControl.MaxThornLevel >= 1 && _highestLevel > 5) GUIControl.ThornFound = true;
        else GUIControl.ThornFound = false;

        GUIControl.MaxBloodyThornLevel = SaveControl.GetBloodyThornLevel(_slotName);
 
        GUIControl.MaxFireSpell = SaveControl.GetFireSpellLevel(_slotName);
        GUIControl.MaxIceSpell = SaveControl.GetIceSpellLevel(_slotName);

        GUIControl.MaxLightningSpell = SaveControl.GetLightningSpellLevel(_slotName);
        if(GUIControl.MaxLightningSpell >= 1 && _highestLevel > 12) GUIControl.LightningSpellFound = true;
        else GUIControl.LightningSpellFound = false;

        GUIControl.MaxCharmSpell = SaveControl.GetCharmSpellLevel(_slotName);

        GUIControl.LastUsedDefenses = SaveControl.GetLastDefensesUsed(_slotName);

        GUIControl.MaxFireLevel = SaveControl.GetFireOrbLevel(_slotName);
        if(GUIControl.MaxFireLevel >= 1 && _highestLevel > 3) GUIControl.FireFound = true;
        else GUIControl.FireFound = false;

        GUIControl.MaxIceLevel = SaveControl.GetIceOrbLevel(_slotName);
        if(GUIControl.MaxIceLevel >= 1 && _highestLevel > 7) GUIControl.IceFound = true;
        else GUIControl.IceFound = false;

        GUIControl.MaxWindLevel = SaveControl.GetWindOrbLevel(_slotName);
        if(GUIControl.MaxWindLevel >= 1 && _highestLevel > 14) GUIControl.WindFound = true;
        else GUIControl.WindFound = false;

        GUIControl.MaxEarthLevel = SaveControl.GetEarthOrbLevel(_slotName);

        GUIControl.MaxShadowLevel = SaveControl.GetShadowOrbLevel(_slotName);
        if(GUIControl.MaxShadowLevel >= 1 && _highestLevel > 22) GUIControl.ShadowFound = true;
        else GUIControl.ShadowFound = false;

        GUIControl.MaxLightLevel = SaveControl.GetLightOrbLevel(_slotName);

        GUIControl.LastUsedElementals = SaveControl.GetLastElementalsUsed(_slotName);

        GUIControl.MaxTigerLevel = SaveControl.GetTigerLevel(_slotName);
        GUIControl.MaxDragonLevel = SaveControl.GetDragonLevel(_slotName);
        GUIControl.MaxFairyLevel = SaveControl.GetFairyLevel(_slotName);

        // These three depend only on their own stored level and ignore the highest level reached.
        if(GUIControl.MaxTigerLevel > 0) GUIControl.TigerFound = true;
        else GUIControl.TigerFound = false;
        if(GUIControl.MaxDragonLevel > 0) GUIControl.DragonFound = true;
        else GUIControl.DragonFound = false;
        if(GUIControl.MaxFairyLevel > 0) GUIControl.FairyFound = true;
        else GUIControl.FairyFound = false;

        GUIControl.MaxArrowOrbLevel = SaveControl.GetArrowOrbLevel(_slotName);
        GUIControl.MaxMageOrbLevel = SaveControl.GetMageOrbLevel(_slotName);
        GUIControl.MaxSpearOrbLevel = SaveControl.GetSpearOrbLevel(_slotName);
        GUIControl.MaxAxeOrbLevel = SaveControl.GetAxeOrbLevel(_slotName);
        GUIControl.MaxBallistaOrbLevel = SaveControl.GetBallistaOrbLevel(_slotName);
        GUIControl.MaxCatapultOrbLevel = SaveControl.GetCatapultOrbLevel(_slotName);
        GUIControl.LastUsedOrbs = SaveControl.GetLastWeaponsUsed(_slotName);

        // These orbs depend only on the highest level. At highest level 12, mage and spear are
        // found, while axe, catapult and ballista are not.
        GUIControl.MageOrbFound = _highestLevel > 4;
        GUIControl.SpearOrbFound = _highestLevel > 11;
        GUIControl.AxeOrbFound = _highestLevel > 16;
        GUIControl.CatapultOrbFound = _highestLevel > 22;
        GUIControl.BallistaOrbFound = _highestLevel > 25;

        GUIControl.CurrentKingsFavor = SaveControl.GetKingsFavor(_slotName);
        GUIControl.currentName = SaveControl.GetName(_slotName);
		// Language takes no slot name, so it is shared by all slots.
		GUIControl.UsedLanguage = SaveControl.GetLanguage();

	}

	void Awake() {

		// Runs before LoadSlot can be called from a Start or later, so every getter finds its keys
		// present.
		SaveControl.CreateKeysIfUnexistent();

	}

}
