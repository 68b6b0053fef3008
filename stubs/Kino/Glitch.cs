// Stand-in for Kino (Keijiro Takahashi's HDRP post-processing effects): the Glitch volume override keeps its settings; nothing is drawn.
using System;
using UnityEngine.Rendering;
using UnityEngine.Rendering.HighDefinition;

namespace Kino.PostProcessing
{
    /// <summary>
    /// The glitch effect's volume override: block, drift, jitter, jump and shake, each 0 to 1.
    /// </summary>
    [Serializable, VolumeComponentMenu("Post-processing/Kino/Glitch")]
    public sealed class Glitch : VolumeComponent, IPostProcessComponent
    {
        public ClampedFloatParameter block = new ClampedFloatParameter(0f, 0f, 1f);
        public ClampedFloatParameter drift = new ClampedFloatParameter(0f, 0f, 1f);
        public ClampedFloatParameter jitter = new ClampedFloatParameter(0f, 0f, 1f);
        public ClampedFloatParameter jump = new ClampedFloatParameter(0f, 0f, 1f);
        public ClampedFloatParameter shake = new ClampedFloatParameter(0f, 0f, 1f);

        public bool IsActive() => block.value > 0f || drift.value > 0f || jitter.value > 0f || jump.value > 0f || shake.value > 0f;
    }
}
