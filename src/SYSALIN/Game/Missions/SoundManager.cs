using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Plays the missions' sounds by name; keeps the ones played, in order.
    /// </summary>
    public class SoundManager
    {
        public readonly List<string> played = new List<string>();

        public void PlaySound(string soundName)
        {
            if (string.IsNullOrEmpty(soundName))
                return;
            played.Add(soundName);
            Debug.Log($"Sound: {soundName}");
        }
    }
}
