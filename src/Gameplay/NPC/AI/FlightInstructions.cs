/*
 * Declares the flight instructions a movement controller acts on: stop, head toward a near and a
 * far point, or stop and turn to a rotation.
 */
using UnityEngine;

namespace Gameplay.NPC.AI
{
    public partial class FIStop : FlightInstruction
    {

    }
    public partial class FITowardsTarget : FlightInstruction
    {
        public Vector3 NearTarget;
        public Vector3 FarTarget;
    }

    public class FIStopAndRotateTo : FlightInstruction
    {
        public Quaternion TargetRotation;
    }
}
