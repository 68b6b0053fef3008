using System;
using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// The game's running definitions: the physics tick count, the scheduler for delayed game
    /// actions, and whether it runs without graphics.
    /// </summary>
    public static class GameDef
    {
        public static readonly TickCounter Ticks = new TickCounter();

        public static readonly GameActionScheduler GameActions = new GameActionScheduler();

        public static bool IsHeadless => Application.isBatchMode;

        /// <summary>
        /// The number of physics steps since the start.
        /// </summary>
        public class TickCounter
        {
            public int Value => Time.fixedDeltaTime > 0f ? Mathf.FloorToInt(Time.fixedTime / Time.fixedDeltaTime) : 0;
        }

        /// <summary>
        /// Runs game actions after a delay.
        /// </summary>
        public class GameActionScheduler
        {
            /// <summary>
            /// Runs <paramref name="action"/> once, <paramref name="delaySeconds"/> from now.
            /// </summary>
            public RepeatEventScheduler.RepeatEventHandle Schedule(int priority, float delaySeconds, Action action, object context)
            {
                return RepeatEventScheduler.Instance.CreateRepeatEvent(action, delaySeconds, false, true);
            }

            /// <summary>
            /// Runs <paramref name="action"/> once, <paramref name="delayMilliseconds"/> from now.
            /// </summary>
            public RepeatEventScheduler.RepeatEventHandle Schedule(int delayMilliseconds, int priority, Action action)
            {
                return Schedule(priority, delayMilliseconds / 1000f, action, null);
            }
        }
    }
}
