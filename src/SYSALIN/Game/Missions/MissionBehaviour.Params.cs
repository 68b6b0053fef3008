using System;
using System.Collections.Generic;
using SYSALIN.Space;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The behaviour's parameters as the mission displays show them: its name, its targets and
    /// the text for one target or several.
    /// </summary>
    public abstract partial class MissionBehaviour
    {
        /// <summary>
        /// The text a behaviour shows, in its one-target and several-target forms; as a plain
        /// string it is the one-target form.
        /// </summary>
        [Serializable]
        public class BehaviourText
        {
            public string singular;
            public string plural;

            public static implicit operator string(BehaviourText text) => text?.singular;
        }

        /// <summary>
        /// The parameters of one behaviour.
        /// </summary>
        [Serializable]
        public class BehaviourParams
        {
            public string name;

            /// <summary>
            /// The objects the behaviour is about; an entry is null once its object is destroyed.
            /// </summary>
            public List<OrbitObject> targets = new List<OrbitObject>();

            /// <summary>
            /// How many targets the behaviour asks for.
            /// </summary>
            public int targetAmount;

            public BehaviourText missionBehaviourText = new BehaviourText();
        }

        [NonSerialized] private BehaviourParams _params;

        /// <summary>
        /// The behaviour's parameters; named after the behaviour's type until set otherwise.
        /// </summary>
        public BehaviourParams params_ => _params ??= new BehaviourParams { name = GetType().Name };
    }
}
