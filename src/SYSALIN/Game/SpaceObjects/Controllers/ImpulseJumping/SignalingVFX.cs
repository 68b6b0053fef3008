using System.Collections.Generic;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping
{
    /// <summary>
    /// The signal a jumping craft shows (its charge glow and its map icon): whether each is shown
    /// and the glow's colour, kept per craft.
    /// </summary>
    public static class SignalingVFX
    {
        /// <summary>
        /// What one craft's signal shows.
        /// </summary>
        public class Signal
        {
            public bool IsVisible;
            public bool MapIconVisible;
            public Color MainColor = Color.white;
        }

        public static readonly Dictionary<SpaceCraft, Signal> Signals = new Dictionary<SpaceCraft, Signal>();

        /// <summary>
        /// The craft's signal; null for no craft.
        /// </summary>
        public static Signal Get(SpaceCraft craft)
        {
            if (craft == null)
                return null;
            if (!Signals.TryGetValue(craft, out var signal))
            {
                signal = new Signal();
                Signals[craft] = signal;
            }
            return signal;
        }

        public static void SetIsVisible(SpaceCraft craft, bool visible)
        {
            var signal = Get(craft);
            if (signal != null)
                signal.IsVisible = visible;
        }

        public static void SetMapIconVisible(SpaceCraft craft, bool visible)
        {
            var signal = Get(craft);
            if (signal != null)
                signal.MapIconVisible = visible;
        }

        public static void SetMainColor(SpaceCraft craft, Color color)
        {
            var signal = Get(craft);
            if (signal != null)
                signal.MainColor = color;
        }
    }
}
