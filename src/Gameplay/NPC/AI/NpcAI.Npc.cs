using System.Collections.Generic;

namespace Gameplay.NPC.AI
{
    public partial class NpcAI
    {
        private NpcRecord npcRecord;

        /// <summary>
        /// The NPC this AI drives, as the action effects reach it: npc.NPCData.personality.actions.
        /// </summary>
        public NpcRecord npc => npcRecord ??= new NpcRecord(this);

        /// <summary>
        /// The NPC behind an AI: its data.
        /// </summary>
        public partial class NpcRecord
        {
            public NpcRecord(NpcAI ai)
            {
                NPCData = new NpcDataRecord(ai);
            }

            public NpcDataRecord NPCData { get; }
        }

        /// <summary>
        /// The data of an NPC: its personality.
        /// </summary>
        public class NpcDataRecord
        {
            public NpcDataRecord(NpcAI ai)
            {
                personality = new NpcPersonality(ai);
            }

            public NpcPersonality personality { get; }
        }

        /// <summary>
        /// What an NPC does: the actions of all its behaviours, in behaviour priority order and then
        /// in each behaviour's own order, as an effect's actionIndex counts them.
        /// </summary>
        public class NpcPersonality
        {
            private readonly NpcAI ai;

            public NpcPersonality(NpcAI ai)
            {
                this.ai = ai;
            }

            public List<BaseAction> actions
            {
                get
                {
                    var all = new List<BaseAction>();
                    foreach (BaseBehaviour behaviour in ai.behaviours)
                    {
                        if (behaviour?.Actions != null)
                        {
                            all.AddRange(behaviour.Actions);
                        }
                    }
                    return all;
                }
            }
        }
    }
}
