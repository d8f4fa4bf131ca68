/*
 * Configures status effect instances supplied by the caller and collects them in statusEffects.
 * Each set*Status method fills in the icon, lifetime, tooltip and activation animation, and for
 * the shield and bandages also the names, then appends the effect. cloneShield copies an SE_Shield
 * with a new absorb amount and name but does not add it to the list. setupVisualsForStatus is
 * static and runs on its own: it matches an effect by m_name and, for the level shield, attaches
 * three effect prefabs looked up by name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NorleLix;

public class StatusEffectBuilder
{
    /// <summary>
    /// Filled in call order; there is no duplicate check, so calling a set*Status method twice adds
    /// the same instance twice.
    /// </summary>
    public List<StatusEffect> statusEffects = new();

    public void setShieldStatus(SE_LevelShield statusEffect, Sprite icon)
    {
        var se_LevelShield = statusEffect;
        se_LevelShield.m_icon = icon;

        // The level shield lasts 40 seconds.
        se_LevelShield.m_ttl = 40f;
        se_LevelShield.name = "SE_LevelShield";
        se_LevelShield.m_name = "Shield_MonsterRandomizer";

        se_LevelShield.m_tooltip = "You been shielded";

        se_LevelShield.m_activationAnimation = "";
        statusEffects.Add(se_LevelShield);
    }

    public void setBleedingStatus(SE_bleed statusEffect, Sprite icon)
    {
        var sE_Bleed = statusEffect;
        sE_Bleed.m_icon = icon;
        // Bleed, pierced and crushed all get 60 seconds; their own update methods age them faster
        // while bandages are active.
        sE_Bleed.m_ttl = 60f;
        sE_Bleed.m_tooltip = "You been slashed open. Any more cuts will hurt more";
        sE_Bleed.m_activationAnimation = "encumbered";
        statusEffects.Add(sE_Bleed);
    }

    public void setPiercedStatus(SE_pierced statusEffect, Sprite icon)
    {
        var sE_pierced = statusEffect;
        sE_pierced.m_icon = icon;
        sE_pierced.m_ttl = 60f;
        sE_pierced.m_tooltip = "You been pierced. Another stab like that will be more fatal";
        sE_pierced.m_activationAnimation = "encumbered";
        statusEffects.Add(sE_pierced);
    }

    public void setCrushedStatus(SE_crushed statusEffect, Sprite icon)
    {
        var sE_crushed = statusEffect;
        sE_crushed.m_icon = icon;
        sE_crushed.m_ttl = 60f;
        sE_crushed.m_tooltip = "Your bone was crushed. Another blunt hit will be fatal";
        sE_crushed.m_activationAnimation = "encumbered";
        statusEffects.Add(sE_crushed);
    }


    /// <summary>
    /// The cast throws InvalidCastException if the effect is not an SE_Bandages. The object name
    /// "Bandages" is the string the wound effects query to detect first aid.
    /// </summary>
    public void setBadgaesStatus(StatusEffect statusEffect, Sprite icon)
    {
        var sE_Bandages = (SE_Bandages)statusEffect;
        sE_Bandages.m_icon = icon;
        sE_Bandages.m_name = "First Aid";
        sE_Bandages.m_category = "bandages";
        sE_Bandages.name = "Bandages";
        sE_Bandages.m_ttl = 120f;
        sE_Bandages.m_tooltip = "Applied first aid. This will help mend the pain";
        sE_Bandages.m_healthOverTimeInterval = 5f;
        // The healing window is tied to m_ttl, so with these values the target is healed 3 HP
        // every 5 seconds across the 120-second lifetime, and changing m_ttl above moves the
        // window with it.
        sE_Bandages.m_healthOverTimeDuration = sE_Bandages.m_ttl;
        sE_Bandages.m_healthOverTimeTickHP = 3f;
        sE_Bandages.m_activationAnimation = "equipping";
        statusEffects.Add(sE_Bandages);
    }

    /// <summary>
    /// Clones through StatusEffect.Clone and casts the copy, so a non-shield argument throws. The
    /// new name is set on both m_name and the object name.
    /// </summary>
    public StatusEffect cloneShield(StatusEffect shield, int absorb, string name)
    {
        var obj = (SE_Shield)shield.Clone();
        obj.m_absorbDamage = absorb;
        obj.m_name = name;
        obj.name = name;
        return obj;
    }

    public static void setupVisualsForStatus(StatusEffect statusEffect, List<GameObject> list)
    {
        // A null effect is logged and ignored, so callers can pass lookups that may have failed.
        if (statusEffect == null)
        {
            Debug.LogWarning("Status Effect is null!");
            return;
        }

        // Dispatches on m_name, so it must run after the names are set: in Awake for the wound
        // effects and in setShieldStatus for the shield. The wound cases only cast, and they throw
        // if the name matches but the type differs.
        switch (statusEffect.m_name)
        {
            case "Bleeding":
            {
                var sE_Bleed = (SE_bleed)statusEffect;
                break;
            }
            case "Crushed":
            {
                var sE_crushed = (SE_crushed)statusEffect;
                break;
            }
            case "Pierced":
            {
                var sE_pierced = (SE_pierced)statusEffect;
                break;
            }
            case "Shield_MonsterRandomizer":
            {
                List<EffectList.EffectData> breakEffects = new();
                var se_LevelShield = (SE_LevelShield)statusEffect;
                // Each list holds one entry. Entries whose prefab was not found are removed, so a
                // missing prefab leaves an empty array rather than an entry with a null prefab.
                breakEffects.Add(createEffectData(list, "fx_GoblinShieldBreak", true, "", true));
                breakEffects.RemoveAll(x => x.m_prefab == null);
                se_LevelShield.m_breakEffects.m_effectPrefabs = breakEffects.ToArray();
                List<EffectList.EffectData> hitEffects = new();
                hitEffects.Add(createEffectData(list, "fx_GoblinShieldHit", true, "", true));
                hitEffects.RemoveAll(x => x.m_prefab == null);
                se_LevelShield.m_hitEffects.m_effectPrefabs = hitEffects.ToArray();
                List<EffectList.EffectData> startEffects = new();
                startEffects.Add(createEffectData(list, "vfx_GoblinShield", true, "", true));
                startEffects.RemoveAll(x => x.m_prefab == null);
                se_LevelShield.m_startEffects.m_effectPrefabs = startEffects.ToArray();
                break;
            }
        }
    }

    /// <summary>
    /// Builds an enabled effect entry whose prefab may be null when the name is not in the list;
    /// callers filter those out.
    /// </summary>
    private static EffectList.EffectData createEffectData(List<GameObject> list, string name, bool attach = false,
        string attachName = "", bool scale = false)
    {
        EffectList.EffectData item = new EffectList.EffectData();
        item.m_variant = -1;
        item.m_prefab = FindEffect(list, name);
        item.m_enabled = true;
        item.m_attach = attach;
        item.m_scale = scale;
        item.m_childTransform = attachName;
        return item;
    }

    /// <summary>
    /// Returns the first object with exactly this name, or null when there is none.
    /// </summary>
    private static GameObject FindEffect(List<GameObject> list, string name)
    {
        var result = list.Find(x => x.name == name);
        return result != null ? result : null;
    }
}
