using Gameplay.Damage;
using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// Turns damage requests against networked targets into the amount each target takes, and
    /// keeps the last amount requested against each view.
    /// </summary>
    public class CombatService
    {
        public static CombatService _instance;

        public readonly System.Collections.Generic.Dictionary<int, float> LastRequestedDamage =
            new System.Collections.Generic.Dictionary<int, float>();

        public static CombatService Instance()
        {
            return _instance ??= new CombatService();
        }

        /// <summary>
        /// The damage the target takes for this request: the requested amount, never negative.
        /// </summary>
        public float EffectRequestDamage(DamageData data, PhotonView target)
        {
            float amount = Mathf.Max(0f, data.Amount);
            if (target != null)
            {
                LastRequestedDamage[target.ViewID] = amount;
            }
            return amount;
        }
    }
}
