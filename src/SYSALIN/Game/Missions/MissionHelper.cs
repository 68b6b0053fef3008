/*
 * Queries the player's ship for carryable objects, build boxes and terminals, and matches build
 * boxes against build sockets. GetAllBuildBoxesOfType narrows GetAllCarryablesOnShip to boxes with
 * a given target. GetValidBuildSockets tests each socket against a box list through
 * IsValidPlacement, so a caller can gather boxes with the first, turn them into a list and pass it
 * to the second. The enumerating methods are iterators: nothing runs, including the ship check,
 * until the caller starts enumerating.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using SYSALIN.Ship.Object;
using SYSALIN.Ship.Hull;
using SYSALIN.Objects;
using SYSALIN.Space;
using UnityEngine.Playables;
using System.Runtime.CompilerServices;
using SYSALIN.Ship.Modules;
using SYSALIN.Client.Utils;
using SYSALIN.Ship;
using SYSALIN.Game.Scenarios;

namespace SYSALIN.Game.Missions
{
    public static class MissionHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<CarryableObject> GetAllCarryablesOnShip()
        {
            // This check runs on the first MoveNext, not at the call. With no valid ship the
            // sequence is empty rather than an error.
            if (!SessionProvider.IsPlayerShipValid())
                yield break;

            foreach (AbstractCloneStarObject obj in SpaceObjectHelper.EnumerateFilterFast<AbstractCloneStarObject>(SessionProvider.PlayerShip.ObjData))
            {
                // Only CarryableObject instances pass; other clone-star objects on the ship are
                // skipped.
                if (obj is CarryableObject carryableObject)
                {
                    yield return carryableObject;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsValidPlacement(BuildBox buildBox, BuildSocket socket)
        {
            bool atLeastOneMatch = false;
            // A match needs one socket type of the box, other than None, for which the socket
            // holds a count above zero. Example: a box type that the socket maps to 0 gives no
            // match, and the same type mapped to 1 gives true. A type missing from the socket's
            // dictionary also counts as no match.
            foreach (BuildSize socketType in buildBox.GetSocketTypes())
            {
                if (socketType != BuildSize.None)
                {
                    if (socket.SocketTypes.TryGetValue(socketType, out byte b) && b > 0)
                    {
                        atLeastOneMatch = true;
                        break;
                    }
                }
            }

            return atLeastOneMatch;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<BuildBox> GetAllBuildBoxesOfType(CsObjectReference reference)
        {
            foreach (CarryableObject carryableObject in GetAllCarryablesOnShip())
            {
                // A box is kept when its build data's target equals reference under ==.
                if (carryableObject is BuildBox buildBox && buildBox.BuildBoxData.TargetReference == reference)
                {
                    yield return buildBox;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<BuildSocket> GetValidBuildSockets(List<BuildBox> validBuildBoxes)
        {
            // get valid build sockets
            foreach (BuildSocket buildSocket in WSZSingleton<SessionProvider>.Instance.ObjData.AbstractCloneStarObjectData.EnumerateDeepWithLimit<BuildSocket>(-1, 200))
            {
                // empty: skip
                if (buildSocket.IsFull == false)
                    continue;

                // not valid: skip
                bool isValid = false;
                // A socket is kept when any box fits, so an empty validBuildBoxes list yields no
                // sockets.
                foreach (BuildBox box in validBuildBoxes)
                {
                    if (MissionHelper.IsValidPlacement(box, buildSocket))
                    {
                        isValid = true;
                        break;
                    }
                }

                if (!isValid)
                    continue;
                yield return buildSocket;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TerminalModule GetTerminalModule(string terminalName)
        {
            // auto generated terminal ids are typically built using the character name, we can use this to reverse engineer the goal terminal without depending on clientID which is what would happen if we searched for the terminal reference
            foreach (TerminalModule terminalModule in SpaceObjectHelper.EnumerateFilterFast<TerminalModule>(CrewGame.Instance.Session.PlayerShip.ObjData))
            {
                if (terminalModule.TerminalInfo == null)
                    continue;

                // The first terminal in enumeration order whose id contains terminalName as a
                // case-sensitive substring wins, so a short name can match a longer id. A null
                // terminalName makes Contains throw ArgumentNullException. Null is returned when
                // nothing matches.
                if (terminalModule.TerminalInfo.TerminalReference.IdString.Contains(terminalName))
                {
                    return terminalModule;
                }
            }

            return null;
        }
    }
}
