using ResourceAssets;

namespace SYSALIN
{
    /// <summary>
    /// The perks the debug tools name directly; each reference is assigned by whoever loads the
    /// perk assets and stays empty until then.
    /// </summary>
    public static class PerkBuffs
    {
        public static PerkBuffRef PerkMercenary { get; set; } = new PerkBuffRef();
    }
}
