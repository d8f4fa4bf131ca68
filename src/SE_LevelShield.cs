/*
 * The shield that levelled monsters raise. StatusEffectBuilder names it in setShieldStatus and gives it
 * its break, hit and start effects in setupVisualsForStatus; cloneShield copies it as any SE_Shield.
 */
namespace NorleLix;

public class SE_LevelShield : SE_Shield
{
}
