/*
 * Gives implementers of the interface a default lookup that walks the sockets in order and hands
 * back the first loaded carryable carrying a Magazine component.
 */
namespace Gameplay.CompositeWeapons
{
    public partial interface ISocketedWeaponMagazine
    {
        /// <summary>
        /// The first magazine found among the items loaded in the sockets.
        /// </summary>
        public bool TryToGetSockedMagazine(out Magazine magazine)
        {
            if (Sockets != null)
            {
                foreach (var proxy in Sockets)
                {
                    // Empty sockets and null entries yield null here and are skipped.
                    var loaded = proxy?.LoadedCarryable;
                    if (loaded != null && loaded.TryGetComponent(out magazine))
                    {
                        return true;
                    }
                }
            }

            // Reached when Sockets is null or no socket holds a magazine; the out value must still
            // be set.
            magazine = null;
            return false;
        }
    }
}
