using UnityEngine;
using UnityEngine.UI;
using Color = UnityEngine.Color;
using System.Runtime.CompilerServices;

namespace Code.Gameplay.Cryptics
{
    /// <summary>
    /// Visual for one ping-pong obstacle, with key gizmos that can show its hit points.
    /// </summary>
    public class HUD_CrypticPingPongObstacle : MonoBehaviour
    {
        public RectTransform ObstacleRect;
        public HUD_CrypticKeyGizmo[] KeyGizmos;
        public Image BaseImage;

        /// <summary>
        /// Unity calls this in the editor when the component is added or reset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset() {}
        

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Activate(bool active) {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SelfDestroy() {}

        /// <summary>
        /// Overload that also receives the hit points to show.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Activate(bool active, int hitpoints) {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Highlight(bool highlight) {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetColor(Color color) {}
    }
}
