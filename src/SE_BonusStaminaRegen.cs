/*
 * Stores a stamina regen bonus in m_bonus. Unlike the other bonus effects, the tooltip shows
 * m_bonus unchanged with a percent sign, so 25 reads "25%".
 */
using UnityEngine;

namespace NorleLix;

public class SE_BonusStaminaRegen : StatusEffect
{
    public float m_bonus = 0f;

    public void Awake()
    {
        m_name = "StaminaRegen";
        name = "StaminaRegen";
        m_tooltip = "Stamina Regen is increased by " + m_bonus + "%.";
    }

    public void SetRegenPercent(float bonus)
    {
        m_bonus = bonus;
        m_tooltip = "Stamina Regen is increased by " + m_bonus + "%.";
    }

    public float GetRegenPercent()
    {
        return m_bonus;
    }
}
