/*
 * Holds a single effect entry, Eff_Bloom, at 0.
 */
namespace GlobalDef
{
	public enum EffectConfig
	{
		Eff_Bloom = 0,
	}
}
