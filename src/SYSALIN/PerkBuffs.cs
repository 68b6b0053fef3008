using ResourceAssets;

namespace SYSALIN
{
    /// <summary>
    /// The perks the debug tools name directly, taken from the listed perk assets by the name the
    /// member gives; each reference stays empty while no such asset is listed.
    /// </summary>
    public static class PerkBuffs
    {
        public static PerkBuffRef PerkMercenary => Find("MERCENARY");

        static PerkBuffRef Find(string name)
        {
            foreach (var def in PerkBuffContainer.Instance.Assets)
            {
                if (def?.resource != null && def.resource.name.ToUpperInvariant().Contains(name))
                {
                    return new PerkBuffRef { GUID = def.GUID };
                }
            }

            return new PerkBuffRef();
        }
    }
}
