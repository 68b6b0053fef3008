using System.Collections.Generic;

namespace UI.Core
{
    public partial class MutatorsElementListVE
    {
        /// <summary>
        /// The hub's mutators, which RefreshMutatorsFromHub lists.
        /// </summary>
        public static readonly List<GUIDUnion> HubMutators = new List<GUIDUnion>();

        /// <summary>
        /// Lists the hub's mutators in place of the ones listed.
        /// </summary>
        public void RefreshMutatorsFromHub()
        {
            foreach (GUIDUnion guid in new List<GUIDUnion>(ListedMutators.Keys))
            {
                if (!HubMutators.Contains(guid))
                    RemoveMutator(guid);
            }
            AddItems(HubMutators);
        }

        /// <summary>
        /// Only the room's host may change the mutators.
        /// </summary>
        public void EnableFields()
        {
            SetEnabled(Photon.Pun.PhotonNetwork.IsMasterClient);
        }
    }
}
