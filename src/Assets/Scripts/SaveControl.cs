/*
 * Stores per-save-slot game progress in Unity's PlayerPrefs, plus one language value shared by all
 * slots. Each per-slot value is saved under a short key prefix joined to a slot string, for
 * example "1", "2" or "3". CreateKeysIfUnexistent seeds three slots on first run, using the
 * language key's presence as the marker. CreateNewData writes defaults for a slot and also serves
 * to wipe it. The setters and getters are thin wrappers that do no range checking. Setters only
 * change the in-memory prefs until SaveChanges flushes them to disk.
 */
using UnityEngine;

public static class SaveControl {

	// MaxLevelReached is used for the initial Kingdom page - selects up to what number can you play next.
	static private string MaxLevelReachedKey = "mxLv";
	/// <summary>
	/// Every per-slot key here is a prefix: the stored name is the prefix plus the slot string, so
	/// for slot "2" this becomes "ltLv2". Prefixes must stay distinct and unchanged, or existing
	/// saves are no longer found under them.
	/// </summary>
	static private string LastLevelPlayedKey = "ltLv";
	
	// Weapons level - starts at 0.
	static private string ArrowOrbLevelKey = "awLv";
	/// <summary>
	/// Levels are plain ints; nothing in this class enforces an upper bound, so callers decide the
	/// valid range.
	/// </summary>
	static private string MageOrbLevelKey = "mgLv";
	static private string SpearOrbLevelKey = "spLv";
	static private string AxeOrbLevelKey = "axLv";
	static private string BallistaOrbLevelKey = "btLv";
	static private string CatapultOrbLevelKey = "ctLv";
	
	// Defenses level - starts at 0.
	static private string BarricadeLevelKey = "bcde";
	static private string ThornLevelKey = "thrn";
	static private string BloodyThornLevelKey = "bTrn";
	
	// Those are the Element's level keys for reproducing the effects change.
	static private string FireSpellLevelKey = "frSp";
	static private string IceSpellLevelKey = "icSp";
	static private string LightningSpellLevelKey = "lhSp";
	static private string CharmSpellLevelKey = "chSp";
	
	// The last Weapons, Defenses and Elementals used in a play. Must be +1 because 0 means "none".
	static private string LastDefenses1Key = "lsDf1";
	/// <summary>
	/// Three keys per category match the three-element arrays written by the SetLast methods and
	/// returned by the GetLast methods.
	/// </summary>
	static private string LastDefenses2Key = "lsDf2";
	static private string LastDefenses3Key = "lsDf3";
	static private string LastElementals1Key = "lsEl1";
	static private string LastElementals2Key = "lsEl2";
	static private string LastElementals3Key = "lsEl3";
	static private string LastWeapons1Key = "lsWp1";
	static private string LastWeapons2Key = "lsWp2";
	static private string LastWeapons3Key = "lsWp3";
		
	// The money to upgrade the weapons from Kingdom.
	static private string FireOrbLevelKey = "frOb";
	static private string IceOrbLevelKey = "icOb";
	static private string WindOrbLevelKey = "wdOb";
	static private string EarthOrbLevelKey = "eaOb";
	static private string ShadowOrbLevelKey = "shOb";
	static private string LightOrbLevelKey = "lhOb";
	
	// Have the characters been met? -1 for unmet.
	// If they have been met, put a number indicating how many times the stage has been played with that character.
	static private string TigerLevelKey = "tigr";
	/// <summary>
	/// CreateNewData sets these three to -1, unlike every other int default, which is 0.
	/// </summary>
	static private string DragonLevelKey = "drgn";
	static private string FairyLevelKey = "firy";
	
	// Save the (in-game) Kings Favor. Start with 0.
	static private string KingsFavorKey = "kgFv";
	
	/// <summary>
	/// Name is the only string stored per slot; a freshly created slot holds "".
	/// </summary>
	static private string NameKey = "name";

	// Language is not bound to any slot. Start with 0 (English), 1 for German, and on and on when adding languages.
	static private string LanguageKey = "lnge";
	
	/// <summary>
	/// Writes the default for every per-slot key of the given slot, overwriting whatever is there,
	/// which is why DeleteSlot reuses it. It leaves LanguageKey alone, so resetting one slot never
	/// changes the language. Nothing is written to disk here.
	/// </summary>
	static public void CreateNewData(string index) {
		PlayerPrefs.SetInt(MaxLevelReachedKey+index, 0);
		PlayerPrefs.SetInt(LastLevelPlayedKey+index, 0);
		PlayerPrefs.SetInt(ArrowOrbLevelKey+index, 0);
		PlayerPrefs.SetInt(MageOrbLevelKey+index, 0);
		PlayerPrefs.SetInt(SpearOrbLevelKey+index, 0);
		PlayerPrefs.SetInt(AxeOrbLevelKey+index, 0);
		PlayerPrefs.SetInt(BallistaOrbLevelKey+index, 0);
		PlayerPrefs.SetInt(CatapultOrbLevelKey+index, 0);
		PlayerPrefs.SetInt(BarricadeLevelKey+index, 0);
		PlayerPrefs.SetInt(ThornLevelKey+index, 0);
		PlayerPrefs.SetInt(BloodyThornLevelKey+index, 0);
		PlayerPrefs.SetInt(FireSpellLevelKey+index, 0);
		PlayerPrefs.SetInt(IceSpellLevelKey+index, 0);
		PlayerPrefs.SetInt(LightningSpellLevelKey+index, 0);
		PlayerPrefs.SetInt(CharmSpellLevelKey+index, 0);
		PlayerPrefs.SetInt(FireOrbLevelKey+index, 0);
		PlayerPrefs.SetInt(IceOrbLevelKey+index, 0);
		PlayerPrefs.SetInt(WindOrbLevelKey+index, 0);
		PlayerPrefs.SetInt(EarthOrbLevelKey+index, 0);
		PlayerPrefs.SetInt(ShadowOrbLevelKey+index, 0);
		PlayerPrefs.SetInt(LightOrbLevelKey+index, 0);
		// -1 marks an unmet character. GetInt on a key that was never written returns 0 instead,
		// so these defaults only hold once CreateNewData has run for the slot.
		PlayerPrefs.SetInt(TigerLevelKey+index, -1);
		PlayerPrefs.SetInt(DragonLevelKey+index, -1);
		PlayerPrefs.SetInt(FairyLevelKey+index, -1);
		PlayerPrefs.SetInt(LastDefenses1Key+index, 0);
		PlayerPrefs.SetInt(LastDefenses2Key+index, 0);
		PlayerPrefs.SetInt(LastDefenses3Key+index, 0);
		PlayerPrefs.SetInt(LastElementals1Key+index, 0);
		PlayerPrefs.SetInt(LastElementals2Key+index, 0);
		PlayerPrefs.SetInt(LastElementals3Key+index, 0);
		PlayerPrefs.SetInt(LastWeapons1Key+index, 0);
		PlayerPrefs.SetInt(LastWeapons2Key+index, 0);
		PlayerPrefs.SetInt(LastWeapons3Key+index, 0);
		PlayerPrefs.SetInt(KingsFavorKey+index, 0);
		PlayerPrefs.SetString(NameKey+index, "");
	}
	
	/// <summary>
	/// The language key doubles as the first-run marker: slots "1" to "3" are seeded only when it
	/// is absent. After DeleteAll removes every key, the next call recreates all three slots and
	/// resets the language to 0. If slot keys are missing while the language key exists, nothing is
	/// created. Call SaveChanges afterwards to persist the seeded values.
	/// </summary>
	static public void CreateKeysIfUnexistent() {
		if(!PlayerPrefs.HasKey(LanguageKey)) {
			CreateNewData("1");
			CreateNewData("2");
			CreateNewData("3");
			PlayerPrefs.SetInt(LanguageKey, 0);
		}
	}
	
	// Use this for the options menu
	static public void DeleteAll() {
		// Removes every key, covering all slots and the language alike, not just one slot.
		// CreateKeysIfUnexistent has to run afterwards to restore defaults before values are read.
		PlayerPrefs.DeleteAll();
	}
	
	// Use this for when a slot is "deleted"
	static public void DeleteSlot(string theSlot) {
		// A deleted slot is not removed but reset to the CreateNewData defaults, so its keys still
		// exist afterwards.
		CreateNewData(theSlot);
	}
	
	static public void SetName(string theSlot, string theName) {
		PlayerPrefs.SetString(NameKey+theSlot, theName);
	}
	
	// Language is a general setting... it doesn't change with the slot.
	static public void SetLanguage(int newValue) {
		// Stored without a slot suffix, so the value applies to every slot.
		PlayerPrefs.SetInt(LanguageKey, newValue);
	}
	
	static public void SetKingsFavor(string theSlot, int newValue) {
		PlayerPrefs.SetInt(KingsFavorKey+theSlot, newValue);
	}
	
	static public void SetMaxLevelReached(string theSlot, int newValue) {
		PlayerPrefs.SetInt(MaxLevelReachedKey+theSlot, newValue);
	}
	
	static public void SetLastLevelPlayed(string theSlot, int newValue) {
		PlayerPrefs.SetInt(LastLevelPlayedKey+theSlot, newValue);
	}
	
	/// <summary>
	/// Each index is guarded separately. A shorter array writes only its leading entries and leaves
	/// the remaining keys unchanged, and entries past index 2 are ignored. For example, {4, 2} sets
	/// lsDf1 to 4 and lsDf2 to 2 and keeps the old lsDf3. A null array throws when Length is read.
	/// Values follow the +1 convention from the key comment, so 0 means none.
	/// </summary>
	static public void SetLastDefensesUsed(string theSlot, int[] theValues) {
		// Make sure there is enough space to save the data in the array			
		if(theValues.Length > 0)
			PlayerPrefs.SetInt(LastDefenses1Key+theSlot, theValues[0]);
		if(theValues.Length > 1)
			PlayerPrefs.SetInt(LastDefenses2Key+theSlot, theValues[1]);
		if(theValues.Length > 2)
			PlayerPrefs.SetInt(LastDefenses3Key+theSlot, theValues[2]);			
	}
	
	/// <summary>
	/// Same partial-write rules as SetLastDefensesUsed, applied to the three elemental keys.
	/// </summary>
	static public void SetLastElementalsUsed(string theSlot, int[] theValues) {
		// Make sure there is enough space to save the data in the array			
		if(theValues.Length > 0)
			PlayerPrefs.SetInt(LastElementals1Key+theSlot, theValues[0]);
		if(theValues.Length > 1)
			PlayerPrefs.SetInt(LastElementals2Key+theSlot, theValues[1]);
		if(theValues.Length > 2)
			PlayerPrefs.SetInt(LastElementals3Key+theSlot, theValues[2]);			
	}
	
	/// <summary>
	/// Same partial-write rules as SetLastDefensesUsed, applied to the three weapon keys.
	/// </summary>
	static public void SetLastWeaponsUsed(string theSlot, int[] theValues) {
		// Make sure there is enough space to save the data in the array			
		if(theValues.Length > 0)
			PlayerPrefs.SetInt(LastWeapons1Key+theSlot, theValues[0]);
		if(theValues.Length > 1)
			PlayerPrefs.SetInt(LastWeapons2Key+theSlot, theValues[1]);
		if(theValues.Length > 2)
			PlayerPrefs.SetInt(LastWeapons3Key+theSlot, theValues[2]);			
	}
	
	/// <summary>
	/// Each setter overwrites one slot-suffixed key in memory with no validation; a negative or
	/// very large level is stored as given.
	/// </summary>
	static public void SetArrowOrbLevel(string theSlot, int newValue) {
		PlayerPrefs.SetInt(ArrowOrbLevelKey+theSlot, newValue);
	}
	
	static public void SetMageOrbLevel(string theSlot, int newValue) {
		PlayerPrefs.SetInt(MageOrbLevelKey+theSlot, newValue);
	}
	
	static public void SetSpearOrbLevel(string theSlot, int newValue) {
		PlayerPrefs.SetInt(SpearOrbLevelKey+theSlot, newValue);
	}
	
	static public void SetAxeOrbLevel(string theSlot, int newValue) {
		PlayerPrefs.SetInt(AxeOrbLevelKey+theSlot, newValue);
	}
	
	static public void SetBallistaOrbLevel(string theSlot, int newValue) {
		PlayerPrefs.SetInt(BallistaOrbLevelKey+theSlot, newValue);
	}
	
	static public void SetCatapultOrbLevel(string theSlot, int newValue) {
		PlayerPrefs.SetInt(CatapultOrbLevelKey+theSlot, newValue);
	}
	
	static public void SetBarricadeLevel(string theSlot, int newValue) {
		PlayerPrefs.SetInt(BarricadeLevelKey+theSlot, newValue);
	}
	
	static public void SetThornLevel(string theSlot, int newValue) {
		PlayerPrefs.SetInt(ThornLevelKey+theSlot, newValue);
	}
	
	static public void SetBloodyThornLevel(string theSlot, int newValue) {
		PlayerPrefs.SetInt(BloodyThornLevelKey+theSlot, newValue);
	}
	
	static public void SetFireSpellLevel(string theSlot, int newValue) {
		PlayerPrefs.SetInt(FireSpellLevelKey+theSlot, newValue);
	}
	
	static public void SetIceSpellLevel(string theSlot, int newValue) {
		PlayerPrefs.SetInt(IceSpellLevelKey+theSlot, newValue);
	}

	static public void SetLightningSpellLevel(string theSlot, int newValue) {
		PlayerPrefs.SetInt(LightningSpellLevelKey+theSlot, newValue);
	}
	
	static public void SetCharmSpellLevel(string theSlot, int newValue) {
		PlayerPrefs.SetInt(CharmSpellLevelKey+theSlot, newValue);
	}
	
	static public void SetFireOrbLevel(string theSlot, int newValue) {
		PlayerPrefs.SetInt(FireOrbLevelKey+theSlot, newValue);
	}
	
	static public void SetIceOrbLevel(string theSlot, int newValue) {
		PlayerPrefs.SetInt(IceOrbLevelKey+theSlot, newValue);
	}
	
	static public void SetWindOrbLevel(string theSlot, int newValue) {
		PlayerPrefs.SetInt(WindOrbLevelKey+theSlot, newValue);
	}
	
	static public void SetEarthOrbLevel(string theSlot, int newValue) {
		PlayerPrefs.SetInt(EarthOrbLevelKey+theSlot, newValue);
	}
	
	static public void SetShadowOrbLevel(string theSlot, int newValue) {
		PlayerPrefs.SetInt(ShadowOrbLevelKey+theSlot, newValue);
	}
	
	static public void SetLightOrbLevel(string theSlot, int newValue) {
		PlayerPrefs.SetInt(LightOrbLevelKey+theSlot, newValue);
	}
	
	/// <summary>
	/// For the character setters, -1 is the unmet state; any other value is taken as the play count
	/// with that character.
	/// </summary>
	static public void SetTigerLevel(string theSlot, int newValue) {
		PlayerPrefs.SetInt(TigerLevelKey+theSlot, newValue);
	}
	
	static public void SetDragonLevel(string theSlot, int newValue) {
		PlayerPrefs.SetInt(DragonLevelKey+theSlot, newValue);
	}
	
	static public void SetFairyLevel(string theSlot, int newValue) {
		PlayerPrefs.SetInt(FairyLevelKey+theSlot, newValue);
	}
	
	/// <summary>
	/// Flushes every pending PlayerPrefs change. That includes changes from CreateKeysIfUnexistent,
	/// DeleteSlot and all the setters, none of which save by themselves.
	/// </summary>
	static public void SaveChanges() {
		// Necessary for writting to disk, but also, maybe not a good idea to use for every single change
		// because the time it saves will slow the game down...
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Returns "" both for a slot created by CreateNewData and for a slot whose name key was never
	/// written.
	/// </summary>
	static public string GetName(string theSlot) {
		return PlayerPrefs.GetString(NameKey+theSlot);
	}

	// Get values
	static public int GetLanguage() {
		// Returns 0 both when English is selected and when the key has never been written.
		return PlayerPrefs.GetInt(LanguageKey);
	}
	
	static public int GetKingsFavor(string theSlot) {
		return PlayerPrefs.GetInt(KingsFavorKey+theSlot);
	}
	
	static public int GetMaxLevelReached(string theSlot) {
		return PlayerPrefs.GetInt(MaxLevelReachedKey+theSlot);
	}
	
	static public int GetLastLevelPlayed(string theSlot) {
		return PlayerPrefs.GetInt(LastLevelPlayedKey+theSlot);
	}
	
	/// <summary>
	/// Always returns a new three-element array. A missing key reads as 0, which is the same as
	/// "none" under the +1 encoding.
	/// </summary>
	static public int[] GetLastDefensesUsed(string theSlot) {
		int[] someInts = new int[3];
		someInts[0] = PlayerPrefs.GetInt(LastDefenses1Key+theSlot);
		someInts[1] = PlayerPrefs.GetInt(LastDefenses2Key+theSlot);
		someInts[2] = PlayerPrefs.GetInt(LastDefenses3Key+theSlot);
		return someInts;
	}

	static public int[] GetLastElementalsUsed(string theSlot) {
		int[] someInts = new int[3];
		someInts[0] = PlayerPrefs.GetInt(LastElementals1Key+theSlot);
		someInts[1] = PlayerPrefs.GetInt(LastElementals2Key+theSlot);
		someInts[2] = PlayerPrefs.GetInt(LastElementals3Key+theSlot);
		return someInts;
	}

	static public int[] GetLastWeaponsUsed(string theSlot) {
		int[] someInts = new int[3];
		someInts[0] = PlayerPrefs.GetInt(LastWeapons1Key+theSlot);
		someInts[1] = PlayerPrefs.GetInt(LastWeapons2Key+theSlot);
		someInts[2] = PlayerPrefs.GetInt(LastWeapons3Key+theSlot);
		return someInts;
	}
	
	/// <summary>
	/// Like the other getters, this returns 0 for a key that was never written, so the result
	/// cannot tell an unseeded slot from level 0.
	/// </summary>
	static public int GetArrowOrbLevel(string theSlot) {
		return PlayerPrefs.GetInt(ArrowOrbLevelKey+theSlot);
	}
	
	static public int GetMageOrbLevel(string theSlot) {
		return PlayerPrefs.GetInt(MageOrbLevelKey+theSlot);
	}
	
	static public int GetSpearOrbLevel(string theSlot) {
		return PlayerPrefs.GetInt(SpearOrbLevelKey+theSlot);
	}
	
	static public int GetAxeOrbLevel(string theSlot) {
		return PlayerPrefs.GetInt(AxeOrbLevelKey+theSlot);
	}
	
	static public int GetBallistaOrbLevel(string theSlot) {
		return PlayerPrefs.GetInt(BallistaOrbLevelKey+theSlot);
	}
	
	static public int GetCatapultOrbLevel(string theSlot) {
		return PlayerPrefs.GetInt(CatapultOrbLevelKey+theSlot);
	}
	
	static public int GetBarricadeLevel(string theSlot) {
		return PlayerPrefs.GetInt(BarricadeLevelKey+theSlot);
	}
	
	static public int GetThornLevel(string theSlot) {
		return PlayerPrefs.GetInt(ThornLevelKey+theSlot);
	}
	
	static public int GetBloodyThornLevel(string theSlot) {
		return PlayerPrefs.GetInt(BloodyThornLevelKey+theSlot);
	}
	
	static public int GetFireSpellLevel(string theSlot) {
		return PlayerPrefs.GetInt(FireSpellLevelKey+theSlot);
	}
	
	static public int GetIceSpellLevel(string theSlot) {
		return PlayerPrefs.GetInt(IceSpellLevelKey+theSlot);
	}
	
	static public int GetLightningSpellLevel(string theSlot) {
		return PlayerPrefs.GetInt(LightningSpellLevelKey+theSlot);
	}
	
	static public int GetCharmSpellLevel(string theSlot) {
		return PlayerPrefs.GetInt(CharmSpellLevelKey+theSlot);
	}
	
	/// <summary>
	/// Reads the amount stored by SetFireOrbLevel. Any spending or adding is done by the caller,
	/// which reads this value, changes it and writes it back.
	/// </summary>
	static public int GetFireOrbLevel(string theSlot) {
		return PlayerPrefs.GetInt(FireOrbLevelKey+theSlot);
	}
	
	static public int GetIceOrbLevel(string theSlot) {
		return PlayerPrefs.GetInt(IceOrbLevelKey+theSlot);
	}
	
	static public int GetWindOrbLevel(string theSlot) {
		return PlayerPrefs.GetInt(WindOrbLevelKey+theSlot);
	}
	
	static public int GetEarthOrbLevel(string theSlot) {
		return PlayerPrefs.GetInt(EarthOrbLevelKey+theSlot);
	}
	
	static public int GetShadowOrbLevel(string theSlot) {
		return PlayerPrefs.GetInt(ShadowOrbLevelKey+theSlot);
	}
	
	static public int GetLightOrbLevel(string theSlot) {
		return PlayerPrefs.GetInt(LightOrbLevelKey+theSlot);
	}
	
	/// <summary>
	/// For a slot seeded by CreateNewData, -1 means unmet and any other value is the play count. A
	/// slot that was never seeded reads 0, which looks like met with zero plays.
	/// </summary>
	static public int GetTigerLevel(string theSlot) {
		return PlayerPrefs.GetInt(TigerLevelKey+theSlot);
	}

	/// <summary>
	/// Follows the same -1 and 0 rules as GetTigerLevel.
	/// </summary>
	static public int GetDragonLevel(string theSlot) {
		return PlayerPrefs.GetInt(DragonLevelKey+theSlot);
	}
	
	/// <summary>
	/// Follows the same -1 and 0 rules as GetTigerLevel.
	/// </summary>
	static public int GetFairyLevel(string theSlot) {
		return PlayerPrefs.GetInt(FairyLevelKey+theSlot);
	}

}
