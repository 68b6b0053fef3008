/*
 * In-game debug console commands that stop NPC spacecraft in the active sector. For every faction
 * ship, both commands collect the nearby entries that are OrbitObjects and expand each into its
 * spacecraft, paired with the entry's second item. Each craft is then pacified, and an NPCPilot
 * held in that item is also told to stop. Pacify keeps only crafts whose name contains the
 * argument, ignoring case.
 */
using SYSALIN.Network;
using SYSALIN.Space;
using IngameDebugConsole;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace SYSALIN.Client.Player.Input
{
    public static class DebugNpcUtility
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [ConsoleMethod("pacify", "Pacify all NPC ships with given name in active sector")]
        public static void Pacify(string name)
        {
            // A craft near several faction ships appears once for each pairing and is pacified
            // each time. An empty name matches every craft, because Contains with an empty string
            // is true.
            ActiveSpaceManager.SActive.FactionShips
                    .SelectMany(row => row.SpaceCraftsNear
                        .Select(near => (near.Item1 as OrbitObject, near.Item2))
                        .Where(near => near.Item1)
                        .SelectMany(near => near.Item1.SpaceCrafts, (tuple, craft) => (craft, tuple.Item2)), (ship, entry) => new { craft = entry.craft, entry })
                    .Where(row => row.craft.Name.Contains(name, StringComparison.OrdinalIgnoreCase))
                    .ForEach(row =>
                    {
                        PacifyShip(row.craft);
                        var pair = row.entry.Item2;
                        if (pair.Obj is NPCPilot pilot)
                        {
                            pilot.StopPlease();
                        }
                    })
                ;
        }

        /// <summary>
        /// Registered under the same "pacify" command as Pacify, but taking no argument instead of
        /// a name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [ConsoleMethod("pacify", "Pacify all NPC ships in active sector")]
        public static void PacifyAll()
        {
            ActiveSpaceManager.SActive.FactionShips
                    .SelectMany(row => row.SpaceCraftsNear
                        .Select(near => (near.Item1 as OrbitObject, near.Item2))
                        .Where(near => near.Item1)
                        .SelectMany(near => near.Item1.SpaceCrafts, (tuple, craft) => (craft, tuple.Item2)), (ship, entry) => new { craft = entry.craft, entry })
                    .ForEach(row =>
                    {
                        PacifyShip(row.craft);
                        var pair = row.entry.Item2;
                        if (pair.Obj is NPCPilot pilot)
                        {
                            pilot.StopPlease();
                        }
                    })
                ;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void PacifyShip(SpaceCraft ship)
        {
            // This tells the pilot to do nothing, effectively.
            PilotController.PilotSetStills(ship, true);
        }
    }
}
