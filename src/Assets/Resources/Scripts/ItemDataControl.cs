/*
 * Tracks one upgradeable store item. StoreIndex chooses which static level counter in GUIControl
 * the item reads and raises, and the per-tier arrays hold each purchase step's price, text and
 * unlock requirement. Awake calls SetLevelDataByIndex, which copies the saved level into
 * _currentIndex, so the level count doubles as the array index of the next tier to buy. The
 * getters and purchase checks then compare GUIControl.highestLevelLoaded with
 * LevelToUnlock[_currentIndex], and LevelPrice with GUIControl.CurrentKingsFavor. RaiseLevel
 * advances the static counter, writes it through SaveControl under the current slot and moves
 * _currentIndex on by one.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemDataControl : MonoBehaviour
{
    /// <summary>
    /// Selects the GUIControl counter and SaveControl setter used by SetLevelDataByIndex and
    /// RaiseLevel. Only 0–5, 10–15, 20–22 and 30–35 are handled; any other value leaves
    /// _currentLevel untouched and makes RaiseLevel change no counter.
    /// </summary>
    public int StoreIndex;

    public string ItemName;

    /// <summary>
    /// Price per tier, indexed by _currentIndex. LevelDescription, LevelIncreaseData and
    /// LevelToUnlock are read with the same index, so all four arrays need the same length.
    /// </summary>
    public int[] LevelPrice;

    public string[] LevelDescription;

    public string[] LevelIncreaseData;

    /// <summary>
    /// Value GUIControl.highestLevelLoaded must reach before each tier is offered. For example,
    /// LevelToUnlock[2] = 5 makes the third tier purchasable once highestLevelLoaded is 5 or more.
    /// </summary>
    public int[] LevelToUnlock;

    /// <summary>
    /// Returned by GetPrice instead of a number while the tier is locked; MaxPrice is returned once
    /// every tier is bought.
    /// </summary>
    public string UnavailablePrice;

    public string UnavailableDescription;

    public string MaxPrice;

    public string MaxDescription;

    /// <summary>
    /// Returned by GetLevelData after the last tier; the constructor gives it no default.
    /// </summary>
    public string MaxIncreaseData;

    /// <summary>
    /// Index of the next tier to buy. It starts equal to the saved level, and RaiseLevel adds one
    /// per purchase.
    /// </summary>
    private int _currentIndex;

    /// <summary>
    /// Level read from GUIControl by SetLevelDataByIndex. RaiseLevel does not update it, so
    /// GetCurrentLevel keeps the value read at load until SetLevelDataByIndex runs again.
    /// </summary>
    private int _currentLevel;

    public ItemDataControl()
    {
        // Defaults of five tiers each; values set in the Unity inspector replace these arrays when
        // the component is deserialized.
        LevelPrice = new int[5];
        LevelDescription = new string[5];
        LevelIncreaseData = new string[5];
        LevelToUnlock = new int[5];
        UnavailablePrice = "[x]";
        UnavailableDescription = "Item currently unavailable";
        MaxPrice = "[max]";
        MaxDescription = "Item at max level";
    }

    public virtual int GetCurrentLevel()
    {
        return _currentLevel;
    }

    /// <summary>
    /// Returns either a boxed int price or one of the marker strings, so callers must handle both
    /// types. With _currentIndex 2, LevelToUnlock[2] = 5 and highestLevelLoaded 7, it returns
    /// LevelPrice[2]; with highestLevelLoaded 3 it returns UnavailablePrice; at index 5 of a
    /// five-tier item it returns MaxPrice.
    /// </summary>
    public virtual object GetPrice()
    {
        if (_currentIndex >= 0)
        {
            // The maximum test comes before the unlock test because LevelToUnlock[_currentIndex]
            // would be out of range once all tiers are bought.
            if (_currentIndex >= LevelPrice.Length)
            {
                return MaxPrice;
            }
            if (GUIControl.highestLevelLoaded >= LevelToUnlock[_currentIndex])
            {
                return LevelPrice[_currentIndex];
            }
        }
        return UnavailablePrice;
    }

    public virtual string GetDescription()
    {
        if (_currentIndex >= 0)
        {
            if (_currentIndex >= LevelDescription.Length)
            {
                return MaxDescription;
            }
            // Only the first tier is hidden behind its unlock level; later tiers show their
            // description even while still locked.
            if (GUIControl.highestLevelLoaded >= LevelToUnlock[_currentIndex] || _currentIndex != 0)
            {
                return LevelDescription[_currentIndex];
            }
        }
        return UnavailableDescription;
    }

    public virtual int GetUnlockLevel()
    {
        // Past the last tier a fixed 100 is returned instead of indexing the array; a negative
        // index falls back to the first tier's requirement.
        if (_currentIndex >= 0)
        {
            if (_currentIndex >= LevelToUnlock.Length)
            {
                return 100;
            }
            return LevelToUnlock[_currentIndex];
        }
        else
        {
            return LevelToUnlock[0];
        }
    }

    /// <summary>
    /// Hides the item only while nothing is bought and its first tier is still locked. Once any
    /// tier is bought, including after the last one, it stays visible.
    /// </summary>
    public virtual bool GetVisibleState()
    {
        bool result = true;
        if (_currentIndex < 0)
        {
            result = false;
        }
        else if (_currentIndex == 0 && LevelToUnlock[_currentIndex] > GUIControl.highestLevelLoaded)
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Checks in order for a valid index, a tier left to buy, the tier being unlocked, and enough
    /// CurrentKingsFavor. It only reports the result: it spends no favor, and raising the level is
    /// left to RaiseLevel.
    /// </summary>
    public virtual bool CheckIfCanPurchase()
    {
        if (_currentIndex < 0)
        {
            return false;
        }
        if (_currentIndex >= LevelPrice.Length)
        {
            return false;
        }
        if (GUIControl.highestLevelLoaded < LevelToUnlock[_currentIndex])
        {
            return false;
        }
        int price = LevelPrice[_currentIndex];
        return price <= GUIControl.CurrentKingsFavor;
    }

    /// <summary>
    /// Returns 0 when the next tier can be bought, 1 when it cannot be bought at all (negative
    /// index, all tiers bought, or unlock level not reached) and 2 when it is unlocked but
    /// LevelPrice exceeds CurrentKingsFavor. The maximum test uses LevelToUnlock.Length, relying on
    /// it matching LevelPrice.
    /// </summary>
    public virtual int CheckIfLocked()
    {
        int result = 0;
        if (_currentIndex < 0)
        {
            result = 1;
        }
        else if (_currentIndex >= LevelToUnlock.Length)
        {
            result = 1;
        }
        else if (GUIControl.highestLevelLoaded < LevelToUnlock[_currentIndex])
        {
            result = 1;
        }
        else if (LevelPrice[_currentIndex] > GUIControl.CurrentKingsFavor)
        {
            result = 2;
        }
        return result;
    }

    /// <summary>
    /// Mirrors GetDescription, including the maximum test on LevelDescription.Length, but returns
    /// the LevelIncreaseData entry, and an empty string where GetDescription gives
    /// UnavailableDescription.
    /// </summary>
    public virtual string GetLevelData()
    {
        if (_currentIndex >= 0)
        {
            if (_currentIndex >= LevelDescription.Length)
            {
                return MaxIncreaseData;
            }
            if (GUIControl.highestLevelLoaded >= LevelToUnlock[_currentIndex] || _currentIndex != 0)
            {
                return LevelIncreaseData[_currentIndex];
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Reads the saved level for this StoreIndex. Items whose GUIControl Found flag is false read
    /// as level 0 whatever their stored counter, while indices 1, 3, 4, 13, 15, 20–22 and 30 read
    /// the counter directly.
    /// </summary>
    public virtual void SetLevelDataByIndex()
    {
        if (StoreIndex == 0)
        {
            if (GUIControl.ThornFound)
            {
                _currentLevel = GUIControl.MaxThornLevel;
            }
            else
            {
                _currentLevel = 0;
            }
        }
        else if (StoreIndex == 1)
        {
            _currentLevel = GUIControl.MaxBloodyThornLevel;
        }
        else if (StoreIndex == 2)
        {
            if (GUIControl.LightningSpellFound)
            {
                _currentLevel = GUIControl.MaxLightningSpell;
            }
            else
            {
                _currentLevel = 0;
            }
        }
        else if (StoreIndex == 3)
        {
            _currentLevel = GUIControl.MaxFireSpell;
        }
        else if (StoreIndex == 4)
        {
            _currentLevel = GUIControl.MaxIceSpell;
        }
        else if (StoreIndex == 5)
        {
            if (GUIControl.CharmSpellFound)
            {
                _currentLevel = GUIControl.MaxCharmSpell;
            }
            else
            {
                _currentLevel = 0;
            }
        }
        else if (StoreIndex == 10)
        {
            if (GUIControl.FireFound)
            {
                _currentLevel = GUIControl.MaxFireLevel;
            }
            else
            {
                _currentLevel = 0;
            }
        }
        else if (StoreIndex == 11)
        {
            if (GUIControl.IceFound)
            {
                _currentLevel = GUIControl.MaxIceLevel;
            }
            else
            {
                _currentLevel = 0;
            }
        }
        else if (StoreIndex == 12)
        {
            if (GUIControl.WindFound)
            {
                _currentLevel = GUIControl.MaxWindLevel;
            }
            else
            {
                _currentLevel = 0;
            }
        }
        else if (StoreIndex == 13)
        {
            _currentLevel = GUIControl.MaxEarthLevel;
        }
        else if (StoreIndex == 14)
        {
            if (GUIControl.ShadowFound)
            {
                _currentLevel = GUIControl.MaxShadowLevel;
            }
            else
            {
                _currentLevel = 0;
            }
        }
        else if (StoreIndex == 15)
        {
            _currentLevel = GUIControl.MaxLightLevel;
        }
        else if (StoreIndex == 20)
        {
            _currentLevel = GUIControl.MaxTigerLevel;
        }
        else if (StoreIndex == 21)
        {
            _currentLevel = GUIControl.MaxDragonLevel;
        }
        else if (StoreIndex == 22)
        {
            _currentLevel = GUIControl.MaxFairyLevel;
        }
        else if (StoreIndex == 30)
        {
            _currentLevel = GUIControl.MaxArrowOrbLevel;
        }
        else if (StoreIndex == 31)
        {
            if (GUIControl.MageOrbFound)
            {
                _currentLevel = GUIControl.MaxMageOrbLevel;
            }
            else
            {
                _currentLevel = 0;
            }
        }
        else if (StoreIndex == 32)
        {
            if (GUIControl.SpearOrbFound)
            {
                _currentLevel = GUIControl.MaxSpearOrbLevel;
            }
            else
            {
                _currentLevel = 0;
            }
        }
        else if (StoreIndex == 33)
        {
            if (GUIControl.AxeOrbFound)
            {
                _currentLevel = GUIControl.MaxAxeOrbLevel;
            }
            else
            {
                _currentLevel = 0;
            }
        }
        else if (StoreIndex == 34)
        {
            if (GUIControl.BallistaOrbFound)
            {
                _currentLevel = GUIControl.MaxBallistaOrbLevel;
            }
            else
            {
                _currentLevel = 0;
            }
        }
        else if (StoreIndex == 35)
        {
            if (GUIControl.CatapultOrbFound)
            {
                _currentLevel = GUIControl.MaxCatapultOrbLevel;
            }
            else
            {
                _currentLevel = 0;
            }
        }
        // The level is used as the tier index: level 2 points at LevelPrice[2], the third tier,
        // and a level equal to the array length means every tier is bought.
        _currentIndex = _currentLevel;
    }

    /// <summary>
    /// Performs a purchase step without checking CheckIfCanPurchase or changing CurrentKingsFavor.
    /// For example, MaxFireSpell 1 becomes 2 and is stored under the current slot key, and
    /// _currentIndex moves from 1 to 2, so the getters now describe the third tier.
    /// </summary>
    public virtual void RaiseLevel()
    {
        // Save data is keyed per save slot, using the slot number as text.
        string key = GUIControl.CurrentSlot.ToString();
        if (StoreIndex == 0)
        {
            GUIControl.MaxThornLevel++;
            SaveControl.SetThornLevel(key, GUIControl.MaxThornLevel);
        }
        else if (StoreIndex == 1)
        {
            GUIControl.MaxBloodyThornLevel++;
            SaveControl.SetBloodyThornLevel(key, GUIControl.MaxBloodyThornLevel);
        }
        else if (StoreIndex == 2)
        {
            GUIControl.MaxLightningSpell++;
            SaveControl.SetLightningSpellLevel(key, GUIControl.MaxLightningSpell);
        }
        else if (StoreIndex == 3)
        {
            GUIControl.MaxFireSpell++;
            SaveControl.SetFireSpellLevel(key, GUIControl.MaxFireSpell);
        }
        else if (StoreIndex == 4)
        {
            GUIControl.MaxIceSpell++;
            SaveControl.SetIceSpellLevel(key, GUIControl.MaxIceSpell);
        }
        else if (StoreIndex == 5)
        {
            GUIControl.MaxCharmSpell++;
            SaveControl.SetCharmSpellLevel(key, GUIControl.MaxCharmSpell);
        }
        else if (StoreIndex == 10)
        {
            GUIControl.MaxFireLevel++;
            SaveControl.SetFireOrbLevel(key, GUIControl.MaxFireLevel);
        }
        else if (StoreIndex == 11)
        {
            GUIControl.MaxIceLevel++;
            SaveControl.SetIceOrbLevel(key, GUIControl.MaxIceLevel);
        }
        else if (StoreIndex == 12)
        {
            GUIControl.MaxWindLevel++;
            SaveControl.SetWindOrbLevel(key, GUIControl.MaxWindLevel);
        }
        else if (StoreIndex == 13)
        {
            GUIControl.MaxEarthLevel++;
            SaveControl.SetEarthOrbLevel(key, GUIControl.MaxEarthLevel);
        }
        else if (StoreIndex == 14)
        {
            GUIControl.MaxShadowLevel++;
            SaveControl.SetShadowOrbLevel(key, GUIControl.MaxShadowLevel);
        }
        else if (StoreIndex == 15)
        {
            GUIControl.MaxLightLevel++;
            SaveControl.SetLightOrbLevel(key, GUIControl.MaxLightLevel);
        }
        else if (StoreIndex == 20)
        {
            GUIControl.MaxTigerLevel++;
            SaveControl.SetTigerLevel(key, GUIControl.MaxTigerLevel);
        }
        else if (StoreIndex == 21)
        {
            GUIControl.MaxDragonLevel++;
            SaveControl.SetDragonLevel(key, GUIControl.MaxDragonLevel);
        }
        else if (StoreIndex == 22)
        {
            GUIControl.MaxFairyLevel++;
            SaveControl.SetFairyLevel(key, GUIControl.MaxFairyLevel);
        }
        else if (StoreIndex == 30)
        {
            GUIControl.MaxArrowOrbLevel++;
            SaveControl.SetArrowOrbLevel(key, GUIControl.MaxArrowOrbLevel);
        }
        else if (StoreIndex == 31)
        {
            GUIControl.MaxMageOrbLevel++;
            SaveControl.SetMageOrbLevel(key, GUIControl.MaxMageOrbLevel);
        }
        else if (StoreIndex == 32)
        {
            GUIControl.MaxSpearOrbLevel++;
            SaveControl.SetSpearOrbLevel(key, GUIControl.MaxSpearOrbLevel);
        }
        else if (StoreIndex == 33)
        {
            GUIControl.MaxAxeOrbLevel++;
            SaveControl.SetAxeOrbLevel(key, GUIControl.MaxAxeOrbLevel);
        }
        else if (StoreIndex == 34)
        {
            GUIControl.MaxBallistaOrbLevel++;
            SaveControl.SetBallistaOrbLevel(key, GUIControl.MaxBallistaOrbLevel);
        }
        else if (StoreIndex == 35)
        {
            GUIControl.MaxCatapultOrbLevel++;
            SaveControl.SetCatapultOrbLevel(key, GUIControl.MaxCatapultOrbLevel);
        }
        // SaveChanges runs even when StoreIndex matched no branch, and _currentIndex still
        // advances in that case.
        SaveControl.SaveChanges();
        _currentIndex++;
    }

    /// <summary>
    /// Unity calls Awake when the object loads, so each instance takes its level from GUIControl
    /// then. Later changes to GUIControl are not seen until SetLevelDataByIndex is called again.
    /// </summary>
    public virtual void Awake()
    {
        SetLevelDataByIndex();
    }

    public virtual void Main()
    {
    }
}
