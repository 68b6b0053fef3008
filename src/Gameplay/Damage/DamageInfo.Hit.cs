using ResourceAssets;
using SYSALIN.Client.Player;
using UnityEngine;

namespace Gameplay.Damage
{
    /// <summary>
    /// A hit on a character, as the player's damage scene manager evaluates it.
    /// </summary>
    public partial class DamageInfo
    {
        public float damageAmount;
        public GameObject character;
        public Vector3 hitPosition;
        public Vector3 hitNormal;
        public Vector3 originalHitNormal;
        public Vector3 hitDirection;
        public MultiInstigator damageSource;
        public DamageTypeDef damageType;

        public DamageInfo()
        {
        }
    }
}
