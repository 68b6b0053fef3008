using System;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// The ghost an NPC's passive ability shows in place of its real effect while the target is
    /// hidden or lags behind: the direction it points in and the tick clock time (ms) it lasts to.
    /// Effects listen to <see cref="GhostShown"/>.
    /// </summary>
    public class NpcPassiveVisualizer
    {
        public NpcAI Ai { get; private set; }
        public Vector3 Direction { get; private set; }
        public float ShownUntil { get; private set; }

        public event Action<NpcPassiveVisualizer> GhostShown;

        public bool IsShowing => Ai != null && DeterministicTickRate.ElapsedTimeMilliseconds < ShownUntil;

        public void ShowGhostForTime(NpcAI ai, Vector3 direction, float atTime)
        {
            Ai = ai;
            Direction = direction;
            ShownUntil = atTime;
            GhostShown?.Invoke(this);
        }
    }
}
