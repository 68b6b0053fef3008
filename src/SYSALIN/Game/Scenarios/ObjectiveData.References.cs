using System;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// The objective's classifier and mission as the quest references read them, and the other
    /// missions it stands for.
    /// </summary>
    public partial class ObjectiveData
    {
        /// <summary>
        /// A mission the objective stands for.
        /// </summary>
        [Serializable]
        public class MissionReference
        {
            public MissionData mission;
        }

        /// <summary>
        /// Missions any one of which the objective stands for; when set, they replace the main
        /// mission in the lookups.
        /// </summary>
        public MissionReference[] orReferences;

        /// <summary>
        /// The classifier that activates the objective.
        /// </summary>
        public ClassifierData classifier => initializeClassifier;

        public MissionData mission => mainMission;
    }
}
