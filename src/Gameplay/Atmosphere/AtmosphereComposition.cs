using System;
using UnityEngine;

namespace Gameplay.Atmosphere
{
    /// <summary>
    /// What a room's air is made of: the share of oxygen in it, from 0 (none) to 1 (pure).
    /// </summary>
    [Serializable]
    public struct AtmosphereComposition
    {
        public float OxygenShare;

        public AtmosphereComposition(float oxygenShare)
        {
            OxygenShare = Mathf.Clamp01(oxygenShare);
        }

        /// <summary>
        /// Air with no oxygen in it, as in space.
        /// </summary>
        public static AtmosphereComposition ZeroTwo => new AtmosphereComposition(0f);

        /// <summary>
        /// The mix a fraction t of the way from the current air to the aimed-for one.
        /// </summary>
        public static AtmosphereComposition LerpToAimTarget(AtmosphereComposition current, AtmosphereComposition aim, float t)
        {
            return new AtmosphereComposition(Mathf.Lerp(current.OxygenShare, aim.OxygenShare, t));
        }
    }
}
