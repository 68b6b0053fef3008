using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// A stat shown to players; percentage stats show their value as a percent.
    /// </summary>
    public class StatDef : DescriptiveDef
    {
        [SerializeField] public bool ValueTypeIsPercentage;
    }
}
