using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// A space station: a platform with its modules.
    /// </summary>
    public class CsStation : MonoBehaviour
    {
        /// <summary>
        /// The station's modules of the type, inactive ones too.
        /// </summary>
        public IEnumerable<T> GetCellModulesByType<T>() where T : Component => GetComponentsInChildren<T>(true);
    }
}
