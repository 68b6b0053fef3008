/*
 * Patrol order naming a waypoint type by object reference. The parameterless constructor leaves
 * WaypointType unset.
 */
using SYSALIN.Client.Utils;
using System;
using System.Runtime.CompilerServices;


namespace Gameplay.NPC.AI
{
    [Serializable]
    public class CommandPatrol : BaseCommand
    {
        public CsObjectReference WaypointType;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CommandPatrol()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CommandPatrol(CsObjectReference waypointType)
        {
            WaypointType = waypointType;
        }
    }
}
