using System;

namespace ResourceAssets
{
    [Flags]
    public enum CraftMethod : byte
    {
        None = 0,
        /// <summary>
        /// Starts at bit 1, value 2; Resource | ItemExchange = 6.
        /// </summary>
        Resource = 1 << 1, //Using resources to craft an asset.
        ItemExchange = 1 << 2, //Using others assets to craft an asset.
        PrintDrone = 1 << 3, //Printed by the fabricator's drone.
        Insription = 1 << 4, //Inscribed onto an existing asset.
    }
}
