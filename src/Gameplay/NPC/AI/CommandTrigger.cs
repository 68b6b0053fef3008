using System;
using TypeReferences;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// This refers to what <see cref="global::Gameplay.NPC.AI.BaseCommand"/> object will need to be set to execute.
    /// </summary>
    [Serializable]
    public class CommandTrigger
    {
        /// <summary>
        /// The Inspector type picker lists only classes deriving from BaseCommand.
        /// </summary>
        [ClassExtends(typeof(BaseCommand))]
        public ClassTypeReference CommandType;
    }
}
