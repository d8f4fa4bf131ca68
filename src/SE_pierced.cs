/*
 * Pierced wound effect that merges a Pierce damage modifier into its bearer's modifiers while
 * active. It ages faster while "Bandages" is present.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NorleLix;

public class SE_pierced : StatusEffect
{
    [Header("SE_pierced")] private float m_timer;
    public List<HitData.DamageModPair> m_mods = new();

    public void Awake()
    {
        m_name = "Pierced";
        name = "Pierced";
        HitData.DamageModPair damageModPair = default;
        // One pair, Pierce set to Weak; each Awake call appends another.
        damageModPair.m_type = HitData.DamageType.Pierce;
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
        // Bandages add an extra 5×dt to m_time, while m_ttl also drops by dt on every update.
        if (m_character.GetSEMan().HaveStatusEffect("Bandages"))
            m_time += dt * 5f;
        m_ttl -= dt;
        if (m_ttl > 0.0)
        {
        }
    }

    public override void ModifyDamageMods(ref HitData.DamageModifiers modifiers)
    {
        modifiers.Apply(m_mods);
    }
}
