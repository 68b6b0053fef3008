/*
 * Adds mutators to the list by GUID, skipping null GUIDs and any already in ListedMutators.
 */
using System.Collections.Generic;

namespace UI.Core
{
    public partial class MutatorsElementListVE
    {
        /// <summary>
        /// Lists each mutator not listed yet.
        /// </summary>
        public void AddItems(IEnumerable<GUIDUnion> mutators)
        {
            // Null input adds nothing.
            if (mutators == null)
                return;

            foreach (GUIDUnion guid in mutators)
            {
                if (guid != null && !ListedMutators.ContainsKey(guid))
                    AddMutator(guid);
            }
        }
    }
}
