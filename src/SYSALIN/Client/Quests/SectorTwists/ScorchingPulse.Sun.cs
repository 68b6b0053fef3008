using UnityEngine;

namespace SYSALIN.Client.Quests.SectorTwists
{
    /// <summary>
    /// The sun the pulse comes from, as its post effects read it.
    /// </summary>
    public partial class ScorchingPulse
    {
        [SerializeField] public Transform sunTransform;

        /// <summary>
        /// The sun's radius in world units.
        /// </summary>
        [SerializeField] public float sunRadius = 100f;

        /// <summary>
        /// When set, the post effects start showing at the warning, before the pulse hits.
        /// </summary>
        [SerializeField] public bool _earlyVolumeOnUI;

        /// <summary>
        /// How far the local player ship is from the sun; infinity without either.
        /// </summary>
        public float DistanceFromShipToSun
        {
            get
            {
                var ship = SYSALIN.Game.Player.LocalPlayer.Ship;
                if (ship == null || sunTransform == null)
                {
                    return float.PositiveInfinity;
                }
                return Vector3.Distance(ship.transform.position, sunTransform.position);
            }
        }
    }
}
