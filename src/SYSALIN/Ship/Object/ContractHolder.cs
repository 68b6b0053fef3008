using SYSALIN.Objects;
using UnityEngine;

namespace SYSALIN.Ship.Object
{
    /// <summary>
    /// A carryable that holds a contract: the contract asset it stands for.
    /// </summary>
    public class ContractHolder : CarryableObject
    {
        [SerializeField]
        public ScriptableObject RawContract;
    }
}
