/*
 * Stores a health regen bonus in m_bonus. The tooltip shows m_bonus + 1 as a multiplier, so
 * setHealPercent(0.5f) reads "increased by 1.5x".
 */
using UnityEngine;

namespace NorleLix;

public class SE_BonusHealthRegen : StatusEffect
{
    public float m_bonus = 0f;

    public void Awake()
    {
        m_name = "HpRegen";
        name = "HpRegen";
        m_tooltip = "Health Regen is increased by " + (m_bonus + 1f) + "x.";
    }

    public void setHealPercent(float bonus)
    {
        m_bonus = bonus;
        m_tooltip = "Health Regen is increased by " + (m_bonus + 1f) + "x.";
    }

    public float getHealPercent()
    {
        return m_bonus;
    }
}
