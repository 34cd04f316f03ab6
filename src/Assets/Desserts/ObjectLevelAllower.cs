/*
 * Unity component that, once the game is won, raises at most one of the shared maximum levels held
 * as static fields on GUIControl and then removes itself. Update polls every frame and does
 * nothing until GUIControl.currentState is 2 and ManageLevel.isGameWon is set. It then calls
 * MakeUpgradeEffect, which picks a category by checking the weapon, then the elemental, then the
 * defense field. Within that category, LevelApplies lets a maximum move up only by a single step.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ObjectLevelAllower : MonoBehaviour
{
    /// <summary>
    /// The weapon is checked first. A value whose integer is above zero makes the elemental and
    /// defense fields ignored, even if they are also set.
    /// </summary>
    public WeaponsEnumeration TheWeapon;
    public ElementalsEnumeration TheElemental;
    public DefensesEnumeration TheDefense;
    /// <summary>
    /// The target maximum level. It is written only when it is exactly one above the current
    /// maximum for the chosen item.
    /// </summary>
    public int TheLevelUnlocked;

    public ObjectLevelAllower()
    {
    }

    /// <summary>
    /// The three categories are exclusive through else-if, so only the first field with an integer
    /// value above zero is used. A value above zero that matches none of the listed members falls
    /// through with no change and no log. Within a matched branch the log always runs, whether or
    /// not the level changed, and shows the resulting maximum.
    /// </summary>
    public virtual void MakeUpgradeEffect()
    {
        if ((int)TheWeapon > 0)
        {
            if (TheWeapon == WeaponsEnumeration.ArrowOrb)
            {
                // With MaxArrowOrbLevel at 2 and TheLevelUnlocked at 3, the maximum becomes 3.
                // With TheLevelUnlocked at 2 or 4 it stays at 2, and the log still prints 2.
                if (LevelApplies(GUIControl.MaxArrowOrbLevel, TheLevelUnlocked))
                    GUIControl.MaxArrowOrbLevel = TheLevelUnlocked;
                Debug.Log(RuntimeServices.op_Addition("Arrow level is now: ", GUIControl.MaxArrowOrbLevel.ToString()));
            }
            else if (TheWeapon == WeaponsEnumeration.MageOrb)
            {
                if (LevelApplies(GUIControl.MaxMageOrbLevel, TheLevelUnlocked))
                    GUIControl.MaxMageOrbLevel = TheLevelUnlocked;
                Debug.Log(RuntimeServices.op_Addition("Mage level is now: ", GUIControl.MaxMageOrbLevel.ToString()));
            }
            else if (TheWeapon == WeaponsEnumeration.SpearOrb)
            {
                if (LevelApplies(GUIControl.MaxSpearOrbLevel, TheLevelUnlocked))
                    GUIControl.MaxSpearOrbLevel = TheLevelUnlocked;
                Debug.Log(RuntimeServices.op_Addition("Spear level is now: ", GUIControl.MaxSpearOrbLevel.ToString()));
            }
            else if (TheWeapon == WeaponsEnumeration.AxeOrb)
            {
                if (LevelApplies(GUIControl.MaxAxeOrbLevel, TheLevelUnlocked))
                    GUIControl.MaxAxeOrbLevel = TheLevelUnlocked;
                Debug.Log(RuntimeServices.op_Addition("Axe level is now: ", GUIControl.MaxAxeOrbLevel.ToString()));
            }
            else if (TheWeapon == WeaponsEnumeration.BallistaOrb)
            {
                if (LevelApplies(GUIControl.MaxBallistaOrbLevel, TheLevelUnlocked))
                    GUIControl.MaxBallistaOrbLevel = TheLevelUnlocked;
                Debug.Log(RuntimeServices.op_Addition("Ballista level is now: ", GUIControl.MaxBallistaOrbLevel.ToString()));
            }
            else if (TheWeapon == WeaponsEnumeration.CatapultOrb)
            {
                if (LevelApplies(GUIControl.MaxCatapultOrbLevel, TheLevelUnlocked))
                    GUIControl.MaxCatapultOrbLevel = TheLevelUnlocked;
                Debug.Log(RuntimeServices.op_Addition("Catapult level is now: ", GUIControl.MaxCatapultOrbLevel.ToString()));
            }
        }
        else if ((int)TheElemental > 0)
        {
            // Only reached when the weapon field's integer value is zero or below.
            if (TheElemental == ElementalsEnumeration.FireOrb)
            {
                if (LevelApplies(GUIControl.MaxFireLevel, TheLevelUnlocked))
                    GUIControl.MaxFireLevel = TheLevelUnlocked;
                Debug.Log(RuntimeServices.op_Addition("Fire Elemental level is now: ", GUIControl.MaxFireLevel.ToString()));
            }
            else if (TheElemental == ElementalsEnumeration.IceOrb)
            {
                if (LevelApplies(GUIControl.MaxIceLevel, TheLevelUnlocked))
                    GUIControl.MaxIceLevel = TheLevelUnlocked;
                Debug.Log(RuntimeServices.op_Addition("Ice Elemental level is now: ", GUIControl.MaxIceLevel.ToString()));
            }
            else if (TheElemental == ElementalsEnumeration.AirOrb)
            {
                // The air orb raises the MaxWindLevel field.
                if (LevelApplies(GUIControl.MaxWindLevel, TheLevelUnlocked))
                    GUIControl.MaxWindLevel = TheLevelUnlocked;
                Debug.Log(RuntimeServices.op_Addition("Air Elemental level is now: ", GUIControl.MaxWindLevel.ToString()));
            }
            else if (TheElemental == ElementalsEnumeration.EarthOrb)
            {
                if (LevelApplies(GUIControl.MaxEarthLevel, TheLevelUnlocked))
                    GUIControl.MaxEarthLevel = TheLevelUnlocked;
                Debug.Log(RuntimeServices.op_Addition("Earth Elemental level is now: ", GUIControl.MaxEarthLevel.ToString()));
            }
            else if (TheElemental == ElementalsEnumeration.ShadowOrb)
            {
                if (LevelApplies(GUIControl.MaxShadowLevel, TheLevelUnlocked))
                    GUIControl.MaxShadowLevel = TheLevelUnlocked;
                Debug.Log(RuntimeServices.op_Addition("Shadow Elemental level is now: ", GUIControl.MaxShadowLevel.ToString()));
            }
            else if (TheElemental == ElementalsEnumeration.LightOrb)
            {
                if (LevelApplies(GUIControl.MaxLightLevel, TheLevelUnlocked))
                    GUIControl.MaxLightLevel = TheLevelUnlocked;
                Debug.Log(RuntimeServices.op_Addition("Light Elemental level is now: ", GUIControl.MaxLightLevel.ToString()));
            }
        }
        else if ((int)TheDefense > 0)
        {
            // Only reached when neither the weapon nor the elemental field is above zero. The wall
            // defense raises the MaxBarricadeLevel field.
            if (TheDefense == DefensesEnumeration.WallDefense)
            {
                if (LevelApplies(GUIControl.MaxBarricadeLevel, TheLevelUnlocked))
                    GUIControl.MaxBarricadeLevel = TheLevelUnlocked;
                Debug.Log(RuntimeServices.op_Addition("Barricade level is now: ", GUIControl.MaxBarricadeLevel.ToString()));
            }
            else if (TheDefense == DefensesEnumeration.ThornDefense)
            {
                if (LevelApplies(GUIControl.MaxThornLevel, TheLevelUnlocked))
                    GUIControl.MaxThornLevel = TheLevelUnlocked;
                Debug.Log(RuntimeServices.op_Addition("Thorn level is now: ", GUIControl.MaxThornLevel.ToString()));
            }
            else if (TheDefense == DefensesEnumeration.BloodyThornDefense)
            {
                if (LevelApplies(GUIControl.MaxBloodyThornLevel, TheLevelUnlocked))
                    GUIControl.MaxBloodyThornLevel = TheLevelUnlocked;
                Debug.Log(RuntimeServices.op_Addition("Bloody Thorn level is now: ", GUIControl.MaxBloodyThornLevel.ToString()));
            }
            else if (TheDefense == DefensesEnumeration.FireSpell)
            {
                if (LevelApplies(GUIControl.MaxFireSpell, TheLevelUnlocked))
                    GUIControl.MaxFireSpell = TheLevelUnlocked;
                Debug.Log(RuntimeServices.op_Addition("Fire Spell level is now: ", GUIControl.MaxFireSpell.ToString()));
            }
            else if (TheDefense == DefensesEnumeration.IceSpell)
            {
                if (LevelApplies(GUIControl.MaxIceSpell, TheLevelUnlocked))
                    GUIControl.MaxIceSpell = TheLevelUnlocked;
                Debug.Log(RuntimeServices.op_Addition("Ice Spell level is now: ", GUIControl.MaxIceSpell.ToString()));
            }
            else if (TheDefense == DefensesEnumeration.LightningSpell)
            {
                if (LevelApplies(GUIControl.MaxLightningSpell, TheLevelUnlocked))
                    GUIControl.MaxLightningSpell = TheLevelUnlocked;
                Debug.Log(RuntimeServices.op_Addition("Lightning Spell level is now: ", GUIControl.MaxLightningSpell.ToString()));
            }
        }
    }

    /// <summary>
    /// Returns true only when newLevel equals currentLevel plus one. A maximum can therefore never
    /// be lowered or skip a level, and applying the same unlock twice has no effect the second
    /// time. For example, current 5 with new 6 gives true; current 5 with new 7 or 5 gives false.
    /// </summary>
    public virtual bool LevelApplies(int currentLevel, int newLevel)
    {
        var nextLevel = currentLevel + 1;
        var result = false;
        if (nextLevel == newLevel)
            result = true;
        return result;
    }

    /// <summary>
    /// Polled every frame. The state check comes first, so a win flag alone does nothing unless
    /// currentState is 2.
    /// </summary>
    public virtual void Update()
    {
        if (GUIControl.currentState != 2)
            return;
        if (ManageLevel.isGameWon)
        {
            MakeUpgradeEffect();
            // Removes only this component, not its GameObject, so the upgrade runs once per win.
            // Without this, MakeUpgradeEffect would run every later frame. LevelApplies would
            // block a second increase because the maximum now equals TheLevelUnlocked, but the log
            // would repeat each frame.
            Destroy(this);
        }
    }

    public virtual void Main()
    {
    }
}
