using System.Collections.Generic;
using Gameplay.Tags;

namespace SYSALIN.Client.Utils
{
    public partial class CsObjectReference
    {
        /// <summary>
        /// The tags the reference names objects by: its tag, when it has one.
        /// </summary>
        public List<CsTag> Objects => csTag != null ? new List<CsTag> { csTag } : new List<CsTag>();
    }
}
