using System.Collections.Generic;
using SYSALIN.Network;

namespace SYSALIN
{
    public abstract partial class AbstractCloneStarObject
    {
        /// <summary>
        /// The ids of the photon views this object owns (its nodes' views too).
        /// </summary>
        public readonly List<int> ViewIDs = new List<int>();

        /// <summary>
        /// The bus that streams clone star objects: the one in the scene; null without one.
        /// </summary>
        public AbstractBus Bus => FindObjectOfType<ModelStreamingManager>();

        public void OnNewViewOwned(int viewId)
        {
            if (!ViewIDs.Contains(viewId))
                ViewIDs.Add(viewId);
        }
    }
}
