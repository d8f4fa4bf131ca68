/*
 * Stores a stamina bonus in m_bonus. The tooltip shows m_bonus + 1, so SetStaminaBonus(20) reads
 * "increased by 21 points".
 */
using UnityEngine;

namespace NorleLix;

public class SE_BonusStamina : StatusEffect
{
    public float m_bonus = 0f;

    public void Awake()
    {
        m_name = "BonusStamina";
        name = "BonusStamina";
        m_tooltip = "Stamina is increased by " + (m_bonus + 1f) + " points.";
    }

    public void SetStaminaBonus(float bonus)
    {
        m_bonus = bonus;
        m_tooltip = "Stamina is increased by " + (m_bonus + 1f) + " points.";
    }

    public float GetStaminaBonus()
    {
        return m_bonus;
    }
}
