using UnityEngine;
using UnityEngine.UI;
using Color = UnityEngine.Color;
using System.Runtime.CompilerServices;

namespace Code.Gameplay.Cryptics
{
    /// <summary>
    /// A single key icon, with a base image and a highlight arrow.
    /// </summary>
    public class HUD_CrypticKeyGizmo : MonoBehaviour
    {
        [SerializeField] public Image baseImage;
        [SerializeField] public GameObject arrowHighlight;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Activate(bool active) {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SelfDestroy() {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Highlight(bool activate) {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetColor(Color color) {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Color GetColor() => default;
    }
}
