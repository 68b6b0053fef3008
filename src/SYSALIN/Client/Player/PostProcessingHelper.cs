using System;
using Cinemachine;

namespace SYSALIN.Client
{
    /// <summary>
    /// The one post-processing volume of the client, created on first use; it holds the lens that
    /// the camera effects modify.
    /// </summary>
    public static class PostProcessingHelper
    {
        public static LensVolume _volume;

        public static LensVolume GetOrCreateVolume()
        {
            return _volume ??= new LensVolume();
        }

        /// <summary>
        /// A volume keeping a camera lens.
        /// </summary>
        public class LensVolume
        {
            public LensSettings _lens = LensSettings.Default;

            public LensSettings GetLens()
            {
                return _lens;
            }

            /// <summary>
            /// Replaces the lens with what the modifier makes of it.
            /// </summary>
            public void ModifyLens(Func<LensSettings, LensSettings> modifier)
            {
                if (modifier != null)
                {
                    _lens = modifier(_lens);
                }
            }
        }
    }
}
