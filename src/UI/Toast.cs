using System.Collections.Generic;
using SYSALIN.Client.Player.Interactions;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// Short messages on the HUD that come up when the local player enters an interaction mode.
    /// </summary>
    public static class Toast
    {
        /// <summary>
        /// Where a toast stands on the screen: its anchor in screen fractions and its pivot.
        /// </summary>
        public class Position
        {
            public Vector2 localAnchor;
            public Vector2 pivot;
        }

        public enum ColorType
        {
            Blue,
            Green,
            Yellow,
            Red
        }

        /// <summary>
        /// A toast waiting for its mode.
        /// </summary>
        public class Entry
        {
            public Position position;
            public InteractionMode mode;
            public string title;
            public string body;
            public Color color;
            public float duration;
        }

        public static readonly List<Entry> Registered = new List<Entry>();

        private static bool s_Listening;

        /// <summary>
        /// Shows the toast each time the local player enters <paramref name="mode"/>.
        /// </summary>
        public static void RegisterInteractionModeEnter(Position position, InteractionMode mode, string title, string body, Color color, float duration)
        {
            Registered.Add(new Entry { position = position, mode = mode, title = title, body = body, color = color, duration = duration });
            if (!s_Listening)
            {
                s_Listening = true;
                InteractionManager.ActiveMode.ValueChanged += OnModeEntered;
            }
        }

        public static void OnModeEntered(InteractionMode mode)
        {
            foreach (Entry entry in Registered.ToArray())
            {
                if (entry.mode == mode)
                {
                    ToastMessagesController.Instance.Show(entry.title, entry.body, entry.color, entry.duration);
                }
            }
        }

        /// <summary>
        /// The colour of a toast category by its name (a <see cref="ColorType"/>); white for
        /// another name.
        /// </summary>
        public static Color GetCategoryColor(string category)
        {
            switch (category)
            {
                case nameof(ColorType.Blue): return new Color(0.2f, 0.6f, 1f);
                case nameof(ColorType.Green): return new Color(0.3f, 0.9f, 0.4f);
                case nameof(ColorType.Yellow): return new Color(1f, 0.85f, 0.2f);
                case nameof(ColorType.Red): return new Color(1f, 0.25f, 0.2f);
                default: return Color.white;
            }
        }
    }
}
