// The status effects as the game runs them on a character.
using UnityEngine;
using Xunit;

namespace NorleLix.Tests;

public class StatusEffectTests
{
    /// <summary>
    /// xUnit builds a new instance of this class for each test, so every test starts with a fresh
    /// Humanoid bearer and no status effects left over from another test.
    /// </summary>
    private readonly Character bearer = new GameObject("Player").AddComponent<Humanoid>();

    [Fact]
    public void Bandages_HealPerTickAndOverTime_AndAgeFaster_MoreSoWithAWound()
    {
        var bandages = ScriptableObject.CreateInstance<SE_Bandages>();
        new StatusEffectBuilder().setBadgaesStatus(bandages, null);
        bandages.m_tickInterval = 1f;
        bandages.m_healthPerTick = 2f;
        bearer.m_currentHealth = 50f;
        bearer.GetSEMan().AddStatusEffect(bandages);
        // Adding the bandages to the bearer's status-effect manager is what sets the over-time
        // counter to 24.
        Assert.Equal(24f, bandages.m_healthOverTimeTicks);

        // A single 5.5-second update brings health from 50 to 55, drops the counter from 24 to 23,
        // and advances m_time by 51 times the elapsed time.
        bandages.UpdateStatusEffect(5.5f);
        Assert.Equal(55f, bearer.m_currentHealth);
        Assert.Equal(23f, bandages.m_healthOverTimeTicks);
        Assert.Equal(5.5f * 51f, bandages.m_time, 3);

        // With a pierced wound also on the bearer, a 1-second update advances m_time by 61 rather
        // than 51. A negative per-tick value of -4 takes health from 55 to 51.
        bearer.GetSEMan().AddStatusEffect(ScriptableObject.CreateInstance<SE_pierced>());
        bandages.m_time = 0f;
        bandages.m_healthPerTick = -4f;
        bandages.UpdateStatusEffect(1f);
        Assert.Equal(51f, bearer.m_currentHealth);
        Assert.Equal(61f, bandages.m_time, 3);
    }

    [Fact]
    public void Wounds_MakeTheirDamageTypeWeak_AndAgeFasterUnderBandages()
    {
        var builder = new StatusEffectBuilder();
        var bleed = ScriptableObject.CreateInstance<SE_bleed>();
        var pierced = ScriptableObject.CreateInstance<SE_pierced>();
        var crushed = ScriptableObject.CreateInstance<SE_crushed>();
        builder.setBleedingStatus(bleed, null);
        builder.setPiercedStatus(pierced, null);
        builder.setCrushedStatus(crushed, null);
        // The modifiers are passed by ref to every wound in turn, so the changes build up across
        // all three. By the end, slash, pierce and blunt all read Weak.
        HitData.DamageModifiers modifiers = bearer.m_damageModifiers;
        foreach (StatusEffect wound in builder.statusEffects)
        {
            bearer.GetSEMan().AddStatusEffect(wound);
            wound.ModifyDamageMods(ref modifiers);
            wound.UpdateStatusEffect(1f);
            Assert.Equal(1f, wound.m_time);
            // Without bandages, a 1-second update leaves m_time at 1 and m_ttl at 59.
            Assert.Equal(59f, wound.m_ttl);
        }
        Assert.Equal(HitData.DamageModifier.Weak, modifiers.m_slash);
        Assert.Equal(HitData.DamageModifier.Weak, modifiers.m_pierce);
        Assert.Equal(HitData.DamageModifier.Weak, modifiers.m_blunt);

        var bandages = ScriptableObject.CreateInstance<SE_Bandages>();
        builder.setBadgaesStatus(bandages, null);
        bearer.GetSEMan().AddStatusEffect(bandages);
        foreach (StatusEffect wound in new StatusEffect[] { bleed, pierced, crushed })
        {
            // With bandages on, the same 1-second update moves each wound's m_time from 1 to 7,
            // while m_ttl only drops from 59 to 58.
            wound.UpdateStatusEffect(1f);
            Assert.Equal(7f, wound.m_time);
            Assert.Equal(58f, wound.m_ttl);
        }
    }

    [Fact]
    public void Crushed_ChangesSpeed_HalfInWater_AndNeverBelowZero()
    {
        var crushed = ScriptableObject.CreateInstance<SE_crushed>();
        crushed.m_speedModifier = -0.4f;
        bearer.GetSEMan().AddStatusEffect(crushed);
        float onLand = 5f;
        // On land, a -0.4 modifier gives 5 × (1 - 0.4) = 3. While swimming, half the modifier
        // applies: 5 × (1 - 0.2) = 4.
        crushed.ModifySpeed(5f, ref onLand);
        bearer.m_swimming = true;
        float inWater = 5f;
        crushed.ModifySpeed(5f, ref inWater);
        // Swimming is switched off again so the last case runs on land. There, -2 would give 5 ×
        // (1 - 2) = -5, which is clamped to 0.
        bearer.m_swimming = false;
        crushed.m_speedModifier = -2f;
        float stopped = 5f;
        crushed.ModifySpeed(5f, ref stopped);
        Assert.Equal(new[] { 3f, 4f, 0f }, new[] { onLand, inWater, stopped });
    }

    [Fact]
    public void BonusEffects_HoldTheirBonus_AndShowItInTheirTooltip()
    {
        var health = ScriptableObject.CreateInstance<SE_BonusHealth>();
        var healthRegen = ScriptableObject.CreateInstance<SE_BonusHealthRegen>();
        var stamina = ScriptableObject.CreateInstance<SE_BonusStamina>();
        var staminaRegen = ScriptableObject.CreateInstance<SE_BonusStaminaRegen>();
        var block = ScriptableObject.CreateInstance<SE_BlockStamUse>();
        // Before any setter is called, the tooltip already reads 1 point.
        Assert.Equal("Health is increased by 1 points.", health.m_tooltip);
        health.SetHealthBonus(10f);
        healthRegen.setHealPercent(0.5f);
        stamina.SetStaminaBonus(20f);
        staminaRegen.SetRegenPercent(25f);
        block.setBlockStaminaUse(2f);
        Assert.Equal(new[] { 10f, 0.5f, 20f, 25f, 2f },
            new[] { health.getHealthBonus(), healthRegen.getHealPercent(), stamina.GetStaminaBonus(), staminaRegen.GetRegenPercent(), block.getBlockStaminaUse() });
        // Each getter returns the stored value. The health and stamina tooltips show one more
        // point than that value, and health regen shows 0.5 as 1.5x. Stamina regen and block
        // stamina use show the value unchanged.
        Assert.Equal("Health is increased by 11 points.", health.m_tooltip);
        Assert.Equal("Health Regen is increased by 1.5x.", healthRegen.m_tooltip);
        Assert.Equal("Stamina is increased by 21 points.", stamina.m_tooltip);
        Assert.Equal("Stamina Regen is increased by 25%.", staminaRegen.m_tooltip);
        Assert.Equal("Block Stamina Use decreased by 2x", block.m_tooltip);
        Assert.Equal("BonusHealth", health.name);
    }
}
