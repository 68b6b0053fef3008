using System.Collections.Generic;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// A mission made from its data asset: its name, icon and one behaviour state per behaviour.
    /// </summary>
    public partial class Mission
    {
        private static int s_lastCreatedId;

        public Mission()
        {
        }

        /// <summary>
        /// A mission run from the data, with an id of its own among the missions made this way.
        /// </summary>
        public Mission(MissionData data)
        {
            Id = ++s_lastCreatedId;
            MyMissionData = data;
            BehaviourStates = new List<MissionBehaviourState>();
            if (data == null)
            {
                return;
            }

            MissionName = data.MissionText;
            Icon = data.MissionIcon;
            if (data.MissionBehaviours != null)
            {
                for (var i = 0; i < data.MissionBehaviours.Count; i++)
                {
                    BehaviourStates.Add(new MissionBehaviourState(i, data.MissionBehaviours[i]));
                }
            }
        }

        /// <summary>
        /// The id of the mission's data asset.
        /// </summary>
        public MissionGuid guid => new MissionGuid(MyMissionData != null ? MyMissionData.guid : null);
    }
}
