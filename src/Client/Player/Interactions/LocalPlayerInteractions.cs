namespace Client.Player.Interactions
{
    using System.Collections.Generic;

    /// <summary>
    /// The interactions of the local player as the HUD shows them: the reticle of the current
    /// interaction, the default one, and the interactions of a seat.
    /// </summary>
    public class LocalPlayerInteractions
    {
        /// <summary>
        /// The reticle of the interaction the player is in now; null for none.
        /// </summary>
        public InteractionInfo reticleInfo;

        /// <summary>
        /// The reticle shown when no interaction gives one.
        /// </summary>
        public InteractionInfo defaultReticleInfo;

        /// <summary>
        /// The interactions a seated player has by default, first the main one.
        /// </summary>
        public List<InteractionInfo> defaultSeatedInteractions = new List<InteractionInfo>();

        /// <summary>
        /// The reticle to show: the current interaction's, else the default.
        /// </summary>
        public InteractionInfo GetReticleInfo()
        {
            return reticleInfo != null ? reticleInfo : defaultReticleInfo;
        }
    }
}
