using System.Collections.Generic;
using UnityEngine;

namespace BufferedEvents.Impacts
{
    public partial class SFXImpactsProcessor
    {
        /// <summary>
        /// Gives every sound still playing back to its pool and forgets the tracked ones.
        /// </summary>
        public void ClearAllSounds()
        {
            foreach (var pool in _soundPools.Values)
            {
                pool.ReleaseAll();
            }
            instantiatedDamageSounds.Clear();
            instantiatedDefenseSounds.Clear();
            currentFrameDamageSounds.Clear();
            currentFrameDefenseSounds.Clear();
        }

        /// <summary>
        /// With stealing on, keeps at most _stealingAllowedNumberOfConcurrentEffects sounds of one
        /// kind within GroupingDistance of the newest one: the oldest of them are released first.
        /// </summary>
        public void ManageSoundStealing()
        {
            if (!_enableStealing)
            {
                return;
            }
            foreach (var sounds in instantiatedDamageSounds.Values)
            {
                StealOldestSounds(sounds);
            }
            foreach (var sounds in instantiatedDefenseSounds.Values)
            {
                StealOldestSounds(sounds);
            }
        }

        private void StealOldestSounds(List<PoolableImpactSound> sounds)
        {
            if (sounds.Count == 0)
            {
                return;
            }
            var newest = sounds[sounds.Count - 1];
            if (newest == null)
            {
                return;
            }

            var close = new List<PoolableImpactSound>();
            foreach (var sound in sounds)
            {
                if (sound != null && Vector3.Distance(sound.transform.position, newest.transform.position) <= GroupingDistance)
                {
                    close.Add(sound);
                }
            }

            int allowed = Mathf.Max(0, _stealingAllowedNumberOfConcurrentEffects);
            for (int i = 0; i < close.Count - allowed; i++)
            {
                sounds.Remove(close[i]);
                close[i].ForceRelease();
            }
        }
    }
}
