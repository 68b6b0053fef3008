using System;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// A player's progression through a run: its level and the experience toward the next one.
    /// </summary>
    public class PlayerProgression : MonoBehaviour
    {
        public int Level = 1;
        public int Experience;
        public int ExperiencePerLevel = 100;

        public event Action<PlayerProgression> LevelReached;

        /// <summary>
        /// Adds experience; each full ExperiencePerLevel raises the level by one.
        /// </summary>
        public void AddExperience(int amount)
        {
            Experience += Mathf.Max(0, amount);
            while (ExperiencePerLevel > 0 && Experience >= ExperiencePerLevel)
            {
                Experience -= ExperiencePerLevel;
                Level++;
                LevelReached?.Invoke(this);
            }
        }
    }
}
