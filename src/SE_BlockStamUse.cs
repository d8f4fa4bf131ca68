/*
 * Stores a block stamina multiplier in m_bonus, read back through getBlockStaminaUse. Awake builds
 * the tooltip from the current m_bonus (0 unless preset), and setBlockStaminaUse keeps the tooltip
 * in step with a new value.
 */
using UnityEngine;

namespace NorleLix;

public class SE_BlockStamUse : StatusEffect
{
    public float m_bonus = 0f;
    public float m_baseConsumption = 0f;

    public void Awake()
    {
        m_name = "BlockStaminaUse";
        name = "BlockStaminaUse";
        m_tooltip = "Block Stamina Use decreased by " + m_bonus + "x";
    }

    public void setBlockStaminaUse(float bonus)
    {
        m_bonus = bonus;
        m_tooltip = "Block Stamina Use decreased by " + bonus + "x";
    }

    public float getBlockStaminaUse()
    {
        return m_bonus;
    }
}
