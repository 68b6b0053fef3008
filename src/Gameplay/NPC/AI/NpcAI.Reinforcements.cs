using System;
using System.Collections.Generic;
using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// The NPC as a reinforcement caller sees it: its targets, the one it leads with, its guid,
    /// the pirate it belongs to, and the notice of its craft's end.
    /// </summary>
    public partial class NpcAI
    {
        /// <summary>
        /// The pirate object the NPC serves; null for an NPC of no pirate.
        /// </summary>
        [NonSerialized] public OrbitObject _pirateOrbitObject;

        /// <summary>
        /// Raised with the NPC's orbit object when its state ends in destruction.
        /// </summary>
        public event Action<OrbitObject> OnOrbitObjectStateChange
        {
            add
            {
                if (OrbitObject != null)
                    OrbitObject.OnDestroyed += value;
            }
            remove
            {
                if (OrbitObject != null)
                    OrbitObject.OnDestroyed -= value;
            }
        }

        /// <summary>
        /// The objects the NPC is after: its craft's hostiles, else its target alone.
        /// </summary>
        public List<OrbitObject> CurrentTargets
        {
            get
            {
                var targets = new List<OrbitObject>();
                if (OrbitObject is SpaceCraft craft && craft.Hostiles != null)
                {
                    var hostiles = craft.Hostiles;
                    for (int i = 0; i < hostiles.Count; i++)
                    {
                        if (hostiles[i] != null)
                            targets.Add(hostiles[i]);
                    }
                }
                if (Target != null && !targets.Contains(Target))
                    targets.Insert(0, Target);
                return targets;
            }
        }

        public int TargetsCount => CurrentTargets.Count;

        /// <summary>
        /// The target the NPC leads with: its own target, else the first of its targets.
        /// </summary>
        public OrbitObject LeadTarget
        {
            get
            {
                if (Target != null)
                    return Target;
                var targets = CurrentTargets;
                return targets.Count > 0 ? targets[0] : null;
            }
        }

        public GUIDUnion _guid => OrbitObject != null ? OrbitObject.GetGuid() : default;
    }
}
