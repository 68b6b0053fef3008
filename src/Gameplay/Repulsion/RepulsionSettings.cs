using UnityEngine;

namespace Gameplay.Repulsion
{
    /// <summary>
    /// All three fields default to zero in a newly created asset.
    /// </summary>
    [CreateAssetMenu(fileName = "new Repulsion setting", menuName = "ScriptableObjects/Repulsion setting")]
    public class RepulsionSettings : ScriptableObject
    {
        public float SpeedMltp;
        public float ForceMltp;
        public float MaxForce;
    }
}
