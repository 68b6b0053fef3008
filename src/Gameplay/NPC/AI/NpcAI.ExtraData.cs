using System.Collections.Generic;
using Gameplay.Utilities;
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    public partial class NpcAI
    {
        /// <summary>
        /// What the NPC's behaviours put on the NPC itself: its stats.
        /// </summary>
        public class NpcExtraData
        {
            public StatTagCollection stats;
        }

        private NpcExtraData _extraData;

        private readonly HashSet<OrbitObject> _channelledTargets = new HashSet<OrbitObject>();

        private readonly ModifierSource _channelledModSource = new ModifierSource();

        /// <summary>
        /// The NPC's extra data; its stats are the orbit object's.
        /// </summary>
        public NpcExtraData GetExtraData()
        {
            _extraData ??= new NpcExtraData();
            if (_extraData.stats == null && OrbitObject != null)
            {
                _extraData.stats = OrbitObject.Stats;
            }
            return _extraData;
        }

        /// <summary>
        /// Keeps the mods on every object the craft's targeting knows of within range of the NPC:
        /// objects that come in range get them, objects that leave range lose them.
        /// </summary>
        public void ApplyRangedChannelledMod(ref List<StatMod> mods, float range)
        {
            var inRange = new HashSet<OrbitObject>();
            var craft = SpaceCraft;
            if (craft != null && craft.Targeting != null && mods != null)
            {
                foreach (var target in craft.Targeting.Targets)
                {
                    if (target != null && target != craft && !target.IsDead && target.Stats != null
                        && Vector3.Distance(target.Position, AgentPosition) <= range)
                    {
                        inRange.Add(target);
                    }
                }
            }

            foreach (var target in new List<OrbitObject>(_channelledTargets))
            {
                if (!inRange.Contains(target))
                {
                    if (target != null && target.Stats != null)
                    {
                        target.Stats.Remove(_channelledModSource);
                    }
                    _channelledTargets.Remove(target);
                }
            }

            foreach (var target in inRange)
            {
                if (_channelledTargets.Add(target))
                {
                    mods.ForEach(mod => mod.SetSource(_channelledModSource));
                    target.Stats.ApplyModifiers(mods, _channelledModSource);
                }
            }
        }

        /// <summary>
        /// Takes the channelled mods off every object that has them.
        /// </summary>
        public void RemoveRangedChannelledMod()
        {
            foreach (var target in _channelledTargets)
            {
                if (target != null && target.Stats != null)
                {
                    target.Stats.Remove(_channelledModSource);
                }
            }
            _channelledTargets.Clear();
        }
    }
}
