using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// The hit flash of a target marker, played by its animator.
    /// </summary>
    public class HitFX : MonoBehaviour
    {
        public static readonly int ShieldAnimHit = Animator.StringToHash("ShieldHit");

        [SerializeField] public Animator animator;

        public Animator Animator => animator;
    }
}
