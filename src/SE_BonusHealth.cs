/*
 * Stores a health bonus in m_bonus for other code to read. The tooltip shows m_bonus + 1, so
 * SetHealthBonus(10) reads "increased by 11 points".
 */
using UnityEngine;

namespace NorleLix;

public class SE_BonusHealth : StatusEffect
{
    public float m_bonus = 0f;

    public void Awake()
    {
        m_name = "BonusHealth";
        name = "BonusHealth";
        m_tooltip = "Health is increased by " + (m_bonus + 1f) + " points.";
    }

    public void SetHealthBonus(float bonus)
    {
        m_bonus = bonus;
        m_tooltip = "Health is increased by " + (m_bonus + 1f) + " points.";
    }

    public float getHealthBonus()
    {
        return m_bonus;
    }
}
