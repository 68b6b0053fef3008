using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    public partial class NpcShooter
    {
        /// <summary>
        /// A muzzle on one of the craft's bones, and how well it faces the shooter's target.
        /// </summary>
        [System.Serializable]
        public class BoneShooter
        {
            public Transform Muzzle;

            [System.NonSerialized]
            public NpcShooter Shooter;

            /// <summary>
            /// The dot of the muzzle's forward and the direction to the target: 1 when it points
            /// straight at it, 0 without a muzzle or a target.
            /// </summary>
            public float MuzzleForwardDotTargetPosition
            {
                get
                {
                    var target = Shooter != null ? Shooter._currentTarget : null;
                    if (Muzzle == null || target == null)
                    {
                        return 0f;
                    }
                    return Vector3.Dot(Muzzle.forward, (target.Position - Muzzle.position).normalized);
                }
            }
        }

        [SerializeField]
        private List<BoneShooter> _boneShooters = new List<BoneShooter>();

        /// <summary>
        /// The craft's bone muzzles, each measured against this shooter's target.
        /// </summary>
        public List<BoneShooter> boneShooters
        {
            get
            {
                foreach (var boneShooter in _boneShooters)
                {
                    boneShooter.Shooter = this;
                }
                return _boneShooters;
            }
        }
    }
}
