using System;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// A pause in a mission: completes once its duration has passed since it started.
    /// </summary>
    [Serializable]
    public class MissionPause : MissionBehaviour
    {
        [SerializeField] public float Duration = 5f;

        [NonSerialized] public float _endTime;

        public override float UpdateInterval => 0.5f;

        public override void Run()
        {
            _endTime = Time.time + Duration;
        }

        public override void CheckCompletionState()
        {
            if (Enabled && Time.time >= _endTime)
            {
                IsComplete = true;
            }
            base.CheckCompletionState();
        }
    }
}
