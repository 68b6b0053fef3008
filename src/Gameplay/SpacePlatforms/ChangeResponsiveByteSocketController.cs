/*
 * Opens exactly one carryables socket from a list, the one at the index given by the observed
 * byte, and closes the one opened before. While blocked, all sockets are closed. The base class
 * refreshes it on Start and on each change of the byte or the blocker.
 */
using System.Collections.Generic;
using SYSALIN.Ship.Hull;
using UnityEngine;

namespace Gameplay.SpacePlatforms
{
    public class ChangeResponsiveByteSocketController : ChangeResponsiveByteObserver
    {
        [SerializeField] public List<CarryablesSocket> targetSockets;

        /// <summary>
        /// Index of the open socket, or -1 when none is open.
        /// </summary>
        public int currentOpenSocketIndex = -1;
        
        public override void UpdateState(byte b)
        {
            if (!isBlocked)
            {
                // Quickly deactivate previously active sockets
                if (b >= 0)
                {
                    if (currentOpenSocketIndex >= 0 && currentOpenSocketIndex < targetSockets.Count)
                    {
                        targetSockets[currentOpenSocketIndex].Open = false;
                    }
                }
            
                // Activate the new socket if within range
                if (b >= 0 && b < targetSockets.Count)
                {
                    // Example with three sockets: a value of 1 has already closed the old socket
                    // and lands here, opening socket 1 and storing 1. A value of 4 skips this
                    // branch and stores -1, leaving all sockets closed.
                    targetSockets[b].Open = true;
                    currentOpenSocketIndex = b;
                }
                else if (b >= targetSockets.Count)
                {
                    // Just reset if out of bounds
                    currentOpenSocketIndex = -1;
                }
            }
            else
            {
                foreach (CarryablesSocket cs in targetSockets)
                {
                    cs.Open = false;
                }
            }
        }

        public override void UpdateAvailability(bool b)
        {
            if (isBlocked)
            {
                foreach (CarryablesSocket cs in targetSockets)
                {
                    cs.Open = false;
                }
            }
            else
            {
                // Unblocking reapplies the current byte, so the matching socket opens again.
                UpdateState(ObservedValue.Value);
            }
        }
    }
}
