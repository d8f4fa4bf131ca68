/*
 * Bandage effect that heals over time and ends far sooner than its nominal lifetime. Each update
 * first runs the SE_Stats base update, then applies the per-tick health change and the interval
 * healing configured by StatusEffectBuilder. Finally it pushes m_time forward at an extra rate
 * that is higher while a wound effect is active.
 */
using UnityEngine;

namespace NorleLix;

public class SE_Bandages : SE_Stats
{
    public float m_damageInterval = 0.5f;
    [Header("SE_Bandages")] public float m_waterDamage;
    private float m_timer;

    public override void Setup(Character character)
    {
        base.Setup(character);
    }


    public override void UpdateStatusEffect(float dt)
    {
        base.UpdateStatusEffect(dt);
        // Every m_tickInterval seconds, if health is at or above the threshold percentage, a
        // positive m_healthPerTick heals. A zero or negative value is applied as damage at the top
        // point, so -2 deals 2.
        if (m_tickInterval > 0.0)
        {
            m_tickTimer += dt;
            if (m_tickTimer >= m_tickInterval)
            {
                m_tickTimer = 0.0f;
                if (m_character.GetHealthPercentage() >= m_healthPerTickMinHealthPercentage)
                {
                    if (m_healthPerTick > 0.0)
                        m_character.Heal(m_healthPerTick);
                    else
                        m_character.Damage(new HitData
                        {
                            m_damage =
                            {
                                m_damage = -m_healthPerTick
                            },
                            m_point = m_character.GetTopPoint()
                        });
                }
            }
        }

        // Each time the timer exceeds m_healthOverTimeInterval (5 s from the builder), one tick is
        // spent and m_healthOverTimeTickHP (3) is healed; the strict > makes the tick land on the
        // first frame past the interval.
        if (m_healthOverTimeTicks > 0.0)
        {
            m_healthOverTimeTimer += dt;
            if (m_healthOverTimeTimer > m_healthOverTimeInterval)
            {
                m_healthOverTimeTimer = 0.0f;
                --m_healthOverTimeTicks;
                m_character.Heal(m_healthOverTimeTickHP);
            }
        }

        // m_time gains 50×dt on every update, plus 10×dt more with any wound, on top of the base
        // update. With a 120-second ttl, that extra alone adds 120 within 2.4 real seconds, or 2
        // seconds while wounded.
        if (m_character.GetSEMan().HaveStatusEffect("Pierced") ||
            m_character.GetSEMan().HaveStatusEffect("Bleeding") ||
            m_character.GetSEMan().HaveStatusEffect("Crushed"))
            m_time += dt * 10f;
        m_time += dt * 50f;
    }
}
