using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// The log line of the scenario actions that steer the AI director's spawners.
    /// </summary>
    public static class Director
    {
        public static void OutputInfo(string message)
        {
            Debug.Log($"[Director] {message}");
        }
    }
}
