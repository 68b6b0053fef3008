/*
 * Wraps one key gizmo: an image whose color can be set and read, and an arrow highlight object
 * that is switched on or off. Activate and SelfDestroy show, hide or destroy the whole gizmo.
 */
using UnityEngine;
using UnityEngine.UI;
using Color = UnityEngine.Color;
using System.Runtime.CompilerServices;

namespace Code.Gameplay.Cryptics
{
    public class HUD_CrypticKeyGizmo : MonoBehaviour
    {
        [SerializeField] public Image baseImage;
        [SerializeField] public GameObject arrowHighlight;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Activate(bool active)
        {
            gameObject.SetActive(active);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SelfDestroy()
        {
            Destroy(gameObject);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Highlight(bool activate)
        {
            arrowHighlight.SetActive(activate);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetColor(Color color)
        {
            baseImage.color = color;
        }

        /// <summary>
        /// The key-combo HUD reads this in Awake to get its default color.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Color GetColor() => baseImage.color;
    }
}
