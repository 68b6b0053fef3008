using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// ScriptableObjectRef's asset under the name the quest code reads.
    /// </summary>
    public partial class ScriptableObjectRef
    {
        public ScriptableObject Item => Asset;
    }
}
