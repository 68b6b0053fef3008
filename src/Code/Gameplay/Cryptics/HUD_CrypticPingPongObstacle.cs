/*
 * Displays one ping-pong obstacle. It has a rect that the HUD sizes and places, a base image that
 * carries its color, and a row of key gizmos that show the remaining hit points and light up
 * together while the cursor is over it.
 */
using UnityEngine;
using UnityEngine.UI;
using Color = UnityEngine.Color;
using System.Runtime.CompilerServices;

namespace Code.Gameplay.Cryptics
{
    public class HUD_CrypticPingPongObstacle : MonoBehaviour
    {
        public RectTransform ObstacleRect;
        public HUD_CrypticKeyGizmo[] KeyGizmos;
        public Image BaseImage;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            // Unity calls Reset in the editor when the component is added or reset, and this fills
            // both references from the same object.
            ObstacleRect = GetComponent<RectTransform>();
            BaseImage = GetComponent<Image>();
        }
        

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

        /// <summary>
        /// Overload that also receives the hit points to show: one key gizmo a hit point.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Activate(bool active, int hitpoints)
        {
            Activate(active);
            // Example: with three key gizmos and 2 hit points, gizmos 0 and 1 show and gizmo 2
            // hides.
            for (int i = 0; i < KeyGizmos.Length; i++)
            {
                KeyGizmos[i].Activate(i < hitpoints);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Highlight(bool highlight)
        {
            foreach (var gizmo in KeyGizmos)
            {
                gizmo.Highlight(highlight);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetColor(Color color)
        {
            BaseImage.color = color;
        }
    }
}
