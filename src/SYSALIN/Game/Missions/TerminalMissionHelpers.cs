using System;
using Gameplay.Terminals;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Hash ids of the terminal screens missions look up with TerminalScreen.Get.
    /// </summary>
    public static class GameHashIDs
    {
        public static readonly int FABRICATOR = Of("Fabricator");

        /// <summary>
        /// The id of a terminal screen named <paramref name="name"/>.
        /// </summary>
        public static int Of(string name)
        {
            return Animator.StringToHash(name);
        }
    }

    /// <summary>
    /// One-shot hooks on terminal screen buses.
    /// </summary>
    public static class TriggerTask
    {
        /// <summary>
        /// Calls <paramref name="callback"/> on the bus's next change only; a null bus (no such
        /// screen) adds nothing.
        /// </summary>
        public static void CallOnceOnObs(TerminalScreenBus bus, Action<bool> callback)
        {
            bus?.AddOnceListener(callback);
        }
    }

    /// <summary>
    /// Mission diagnostics log.
    /// </summary>
    public static class WebLog
    {
        public static void Print(string message)
        {
            Debug.Log(message);
        }
    }
}
