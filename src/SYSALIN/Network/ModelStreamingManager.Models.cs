using SYSALIN.Utils;

namespace SYSALIN.Network
{
    public partial class ModelStreamingManager
    {
        /// <summary>
        /// Registers the object for streaming when it is a clone star object.
        /// </summary>
        public void AddModel(ICloneStarObject model)
        {
            AddModel(model as AbstractCloneStarObject);
        }
    }
}
