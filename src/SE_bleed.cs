/*
 * Bleeding wound effect that merges a Slash damage modifier into its bearer's modifiers while
 * active. It ages faster while "Bandages" is present.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NorleLix;

public class SE_bleed : StatusEffect
{
    [Header("SE_bleed")] private float m_timer;
    public List<HitData.DamageModPair> m_mods = new();

    public void Awake()
    {
        m_name = "Bleeding";
        name = "Bleeding";
        // Adds one pair, Slash set to Weak. Each Awake call appends another pair to m_mods.
        HitData.DamageModPair damageModPair = default;

        damageModPair.m_type = HitData.DamageType.Slash;
        damageModPair.m_modifier = HitData.DamageModifier.Weak;
        m_mods.Add(damageModPair);
    }

    public override void Setup(Character character)
    {
        base.Setup(character);
    }

    public override void UpdateStatusEffect(float dt)
    {
        base.UpdateStatusEffect(dt);
        // With bandages, m_time gains an extra 5×dt while m_ttl also drops by dt. Each second of a
        // 60-second wound adds 5 to m_time and removes 1 from m_ttl.
        if (m_character.GetSEMan().HaveStatusEffect("Bandages"))
            m_time += dt * 5f;
        m_ttl -= dt;
        if (m_ttl > 0.0)
        {
        }
    }

    /// <summary>
    /// Merges m_mods into the modifiers passed by reference, so the Slash pair holds only while
    /// this effect is active.
    /// </summary>
    public override void ModifyDamageMods(ref HitData.DamageModifiers modifiers)
    {
        modifiers.Apply(m_mods);
    }
}
