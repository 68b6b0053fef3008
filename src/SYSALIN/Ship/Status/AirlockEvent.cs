/*
 * Gives DoorEvent a filter that accepts only openable doors flagged interior, exterior and airlock
 * together.
 */
using SYSALIN.Client;
using SYSALIN.Network;
using SYSALIN.Ship.Hull;
using FMODUnity;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    public class AirlockEvent : DoorEvent
    {
        public AirlockEvent() : base(IsAirlock)
        {}

        public static bool IsAirlock(AbstractDoor door) => door is OpenableDoor { Interior: true, Exterior: true, Airlock: true };
    }
}
