// Stand-in for the Knife HDRP Outline package (Knife.HDRPOutline.Core): an outline component that keeps its colour and width; nothing is drawn.
using UnityEngine;

namespace Knife.HDRPOutline.Core
{
    /// <summary>
    /// Outline drawn around the renderers of its object; here it only keeps its settings.
    /// </summary>
    public class OutlineObject : MonoBehaviour
    {
        /// <summary>Outline colour.</summary>
        public Color Color { get; set; } = Color.white;

        /// <summary>Width the outline grows to, in pixels.</summary>
        public float TargetWidth { get; set; }
    }
}
