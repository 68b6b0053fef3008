using SYSALIN.Space;

namespace SYSALIN.Client.Utils
{
    /// <summary>
    /// The referenced object as a plain value.
    /// </summary>
    public partial class CsObjectReference
    {
        /// <summary>
        /// The first object the reference points at; null when none.
        /// </summary>
        public object Value => GetObject<AbstractCloneStarObject>();
    }
}
