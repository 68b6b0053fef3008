using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Game
{
    public partial class PlayerData
    {
        /// <summary>
        /// What a faction may build on: the body type of its territory.
        /// </summary>
        public class PlayerBuildConstraint
        {
            public ScriptableObject BodyTypeData;
        }

        public static PlayerData Instance => instance;

        /// <summary>
        /// The local player's faction.
        /// </summary>
        public FactionEnum FactionType = FactionEnum.None;

        public readonly Dictionary<FactionEnum, PlayerBuildConstraint> buildConstraints = new Dictionary<FactionEnum, PlayerBuildConstraint>();

        /// <summary>
        /// The faction's build constraint; an empty one for a faction with none set.
        /// </summary>
        public PlayerBuildConstraint GetMyPlayerBuildConstraint(FactionEnum faction)
        {
            if (!buildConstraints.TryGetValue(faction, out var constraint))
            {
                constraint = new PlayerBuildConstraint();
                buildConstraints[faction] = constraint;
            }
            return constraint;
        }
    }
}
