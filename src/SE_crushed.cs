/*
 * Crushed wound effect that merges a Blunt damage modifier into its bearer's modifiers and changes
 * movement speed by m_speedModifier. It ages faster while "Bandages" is present.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NorleLix;

public class SE_crushed : StatusEffect
{
    [Header("SE_crushed")] public List<HitData.DamageModPair> m_mods = new();
    private float m_timer;
    public float m_speedModifier;

    public void Awake()
    {
        m_name = "Crushed";
        name = "Crushed";
        HitData.DamageModPair damageModPair = default;

        damageModPair.m_type = HitData.DamageType.Blunt;
        // One pair, Blunt set to Weak; each Awake call appends another.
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
        // Bandages add an extra 5×dt to m_time while m_ttl drops by dt.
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

    /// <summary>
    /// Adds baseSpeed × m_speedModifier on land and half of that while swimming, then clamps
    /// negative speed to 0. With base 5, modifier -0.4 and speed 5, the result is 3 on land and 4
    /// in water. The default modifier of 0 leaves speed unchanged.
    /// </summary>
    public override void ModifySpeed(float baseSpeed, ref float speed)
    {
        speed = !m_character.IsSwimming()
            ? speed + baseSpeed * m_speedModifier
            : speed + (float)(baseSpeed * m_speedModifier * 0.5);
        if (speed >= 0.0)
            return;
        speed = 0.0f;
    }
}
