/*
 * Tracks which ship zones the local player occupies by adding and removing this trigger's zone in
 * OccupancyController's CurrentZoneType table as the player's collider enters and exits, calling
 * UpdateZoneChanged after each change. GetZoneString turns a zone into a fixed string.
 */
using System.Collections.Generic;
using SYSALIN.Game.Player;
using SYSALIN.Ship.Object;
using SYSALIN.Ship.Repair;
using Gameplay;
using UnityEngine;
using UnityEngine.Playables;

namespace SYSALIN.Graphics
{
    public class PlayerShipZoneTrigger : MonoBehaviour
    {
        [SerializeField] 
        public ZoneType zoneType;

        /// <summary>
        /// Maps each zone to a fixed string that is not always the enum name (Bridge gives "Helm",
        /// CloneTube gives "Medical"); None and any unlisted value give "None".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetZoneString(ZoneType zone)
        {
	        switch (zone)
	        {
                case ZoneType.Forward:
                    return "ForwardCorridor";
                case ZoneType.Backward:
                    return "ReferenceCorridor";
                case ZoneType.ForwardLeft:
                    return "ForwardLeftCorridor";
                case ZoneType.ForwardRight:
                    return "ForwardRightCorridor";
                case ZoneType.Left:
                    return "LeftCorridor";
                case ZoneType.Right:
                    return "RightCorridor";
                case ZoneType.Shield:
                    return "ShieldRoom";
                case ZoneType.Bridge:
                    return "Helm";
                case ZoneType.Lounge:
                    return "Lounge";
                case ZoneType.Generator:
                    return "Generator";
                case ZoneType.Fabricator:
                    return "Fabricator";
                case ZoneType.CloneTube:
                    return "Medical";
                case ZoneType.Airlock:
                    return "Airlock";
                case ZoneType.AirlockLeft:
                    return "AirlockLeft";
                case ZoneType.AirlockRight:
                    return "AirlockRight";
                case ZoneType.AirlockForward:
                    return "AirlockForward";
                case ZoneType.AirlockBackward:
                    return "AirlockBackward";
                case ZoneType.CenterCorridor:
                    return "CenterCorridor";
                case ZoneType.Engine:
                    return "Engine";
	        }
	        return "None";
        }

        public ZoneType GetZoneType => zoneType;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnTriggerEnter(Collider other)
        {
	        // The collider must be tagged Player and its nearest parent Player component must be a
	        // LocalPlayer, so remote players never change occupancy.
	        if (other.CompareTag("Player") && other.GetComponentInParent<SYSALIN.Game.Player.Player>() is LocalPlayer)
	        {
		        // The key is the zone's integer value; the ContainsKey check means overlapping
		        // triggers of the same zone add one entry and send one change notice.
		        if (!OccupancyController.Instance.CurrentZoneType.ContainsKey((int)zoneType))
		        {
			        // The stored flag is true only for CenterCorridor.
			        OccupancyController.Instance.CurrentZoneType.Add((int)zoneType, zoneType == ZoneType.CenterCorridor);
			        OccupancyController.UpdateZoneChanged();
		        }
	        }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnTriggerExit(Collider other)
        {
	        if (other.CompareTag("Player") && other.GetComponentInParent<SYSALIN.Game.Player.Player>() is LocalPlayer)
	        {
		        // Only removes and notifies when this zone is present, so an exit without a
		        // matching entry is ignored.
		        if (OccupancyController.Instance.CurrentZoneType.ContainsKey((int)zoneType))
		        {
			        OccupancyController.Instance.CurrentZoneType.Remove((int)zoneType);
			        OccupancyController.UpdateZoneChanged();
		        }
	        }
        }

        /// <summary>
        /// Values count from 0 in declaration order, Forward = 0 through Engine = 18, while None is
        /// fixed at 9999; these integers are the table keys, so reordering members changes them.
        /// </summary>
        public enum ZoneType
        {
	        Forward, ForwardLeft, ForwardRight, Backward, Left, Right, //Corridors
	        Shield, Bridge, Lounge, Generator, Fabricator, CloneTube, //Rooms
	        Airlock, AirlockLeft, AirlockRight, AirlockForward, AirlockBackward, //Airlocks
	        CenterCorridor, Engine,//Special
	        None = 9999
        }
    }
}
