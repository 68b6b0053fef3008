/*
 * Syncs only whether the scout holds a player TrackingComponent: the writer sends a single bool,
 * and a receiver that reads true fetches the TrackingComponent under its own local PlayerShip.
 */
using Photon.Pun;
using System.Runtime.CompilerServices;
using SYSALIN.Utils.SimpleFsm;
using Gameplay.Carryables;
using SYSALIN.Ship.Tracking;
using UnityEngine;
using SYSALIN.Space.SpaceObjects;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Hull;

namespace SYSALIN.Game.SpaceObjects.Controllers.Scout
{
    public partial class ScoutController
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            if (stream.IsWriting)
            {
                stream.SendNext(PlayerTrackingComponent != null);
            }
            else
            {
                if ((bool)stream.ReceiveNext())
                {
                    // A false value leaves any reference already stored here unchanged.
                    PlayerTrackingComponent = PlayerShip.GameObject.GetComponentInChildren<TrackingComponent>();
                }
            }
        }
    }
}
