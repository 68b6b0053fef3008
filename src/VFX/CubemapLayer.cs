/*
 * One skybox layer: a cubemap with an enabled toggle, opacity from 0 to 1, a tint, a channel mask
 * and a blend mode.
 */
using UnityEngine;
using System;

namespace VFX
{
    [Serializable]
    public class CubemapLayer
    {
        public bool enabled;
        public string name;
        public Cubemap source;
        [Range(0f, 1f)]
        public float opacity = 1.0f;
        public Color color = Color.white;
        public EChannelRGBA channels;

        public EBlendingType blendType;
        /// <summary>
        /// Not serialized, so this flag is never saved with the asset.
        /// </summary>
        [NonSerialized]
        public bool delete;
    }
}
