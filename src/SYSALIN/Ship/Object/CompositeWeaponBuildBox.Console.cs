using System;

namespace SYSALIN.Ship.Object
{
    public partial class CompositeWeaponBuildBox
    {
        /// <summary>
        /// The selectable object the build box spawns.
        /// </summary>
        public AbstractCloneStarObject prefabSelectable;

        public ModularBuildBox cloneStarModularBuildBox = new ModularBuildBox();
    }

    /// <summary>
    /// The buildable a modular build box makes.
    /// </summary>
    [Serializable]
    public class ModularBuildBox
    {
        public BuildableObject buildableObject = new BuildableObject();
    }

    [Serializable]
    public class BuildableObject
    {
        public GUIDUnion Descriptor;
    }
}
