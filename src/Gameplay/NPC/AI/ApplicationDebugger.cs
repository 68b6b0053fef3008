using System;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Reports problems the spawner finds in its data: logs exceptions and checks that required
    /// parts are set, without stopping the game.
    /// </summary>
    public static class ApplicationDebugger
    {
        public static void LogException(Exception exception)
        {
            Debug.LogException(exception);
        }

        /// <summary>
        /// Logs an error naming the part when it is missing; true when it is set.
        /// </summary>
        public static bool AssertNotNull(object value, string name)
        {
            if (value != null)
            {
                return true;
            }

            Debug.LogError($"{name} must not be null");
            return false;
        }
    }
}
