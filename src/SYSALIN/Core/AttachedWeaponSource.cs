using UnityEngine;

namespace SYSALIN.Core
{
    /// <summary>
    /// The part of a weapon that shots leave from, with the muzzle effect played on each shot.
    /// </summary>
    public class AttachedWeaponSource : MonoBehaviour
    {
        [SerializeField]
        public ParticleCore MuzzleVFXCore;
    }
}
