using SYSALIN.Space.SpaceObjects;

namespace SYSALIN
{
    public abstract partial class AbstractCloneStarObject : SpaceBehaviour
    {
        /// <summary>
        /// The asset the object was made from.
        /// </summary>
        public SpaceObjectTemplate Template => new SpaceObjectTemplate(assetGuid);
    }
}
