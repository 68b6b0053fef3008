using System;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The resource a mission behaviour is about; subclasses say which kind.
    /// </summary>
    [Serializable]
    public abstract class MissionResource
    {
    }

    /// <summary>
    /// A mission resource that is ore of one type.
    /// </summary>
    [Serializable]
    public class MissionResourceOreType : MissionResource
    {
        public MissionOreType missionOreType;
    }

    /// <summary>
    /// Ore types a mission can be about; None means no particular ore.
    /// </summary>
    public enum MissionOreType
    {
        None,
        Ice
    }
}
