using System;
using System.Collections.Generic;
using SYSALIN.Client.Player;
using SYSALIN.Ship.Modules;
using UnityEngine;

namespace Data.Client
{
    /// <summary>
    /// Quick play: joining another player's game by its room code.
    /// </summary>
    public static class Quickplay
    {
        /// <summary>
        /// Joins the room with this code in this region, through the external-join state.
        /// </summary>
        public static void AttemptToJoinAgainstCode(string roomCode, string region)
        {
            SYSALIN.GameLoopStateMachine.GameStates.GSJoinExternalGame.Join(roomCode, region);
        }
    }
}

namespace Data.Loadouts
{
    /// <summary>
    /// The loadout challenge's data, with the seed it is generated from.
    /// </summary>
    public class LoadoutDataProvider
    {
        public int seed;
    }
}

namespace Data.Outfitting
{
    /// <summary>
    /// The gravity training seat's terminal.
    /// </summary>
    public class GravityTrainingInterface : CellModule
    {
    }
}

namespace MissionSystem.Core
{
    public enum MissionType
    {
        None,
        PilgrimageMission,
        EndlessMission,
        SurvivorMission
    }

    /// <summary>
    /// A sector mission of the mission system, with the tally its players are scored in.
    /// </summary>
    public class SectorMission : SYSALIN.Space.SectorMission
    {
        public class PlayerTallyData
        {
            public MainFrame.ProfileData playerProfileData;
            public float time;
        }
    }
}

namespace ModdingSystem
{
    /// <summary>
    /// Marks the session and the room as modded, through the room's properties.
    /// </summary>
    public static class ModdingSystem
    {
        public const string ModdedKey = "modded";
        public static bool LocalModded;

        public static void RegisterLocalModdedSession()
        {
            if (Photon.Pun.PhotonNetwork.CurrentRoom != null)
            {
                Photon.Pun.PhotonNetwork.CurrentRoom.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { ModdedKey, true } });
            }
        }

        public static void RegisterLocalModded()
        {
            LocalModded = true;
        }

        public static bool CheckClientRoom()
        {
            var room = Photon.Pun.PhotonNetwork.CurrentRoom;
            var modded = room != null && room.CustomProperties.TryGetValue(ModdedKey, out var v) && v is bool b && b;
            Debug.Log("Room modded: " + modded);
            return modded;
        }
    }
}

namespace CloneStar.UI.Quicktime.QuicktimeEvents.Pickables
{
    public static class PickablesQuicktime
    {
        public enum Subject
        {
            None,
            MapSelect
        }
    }
}

namespace CloneStar.UI.Common
{
    public static class ActiveMission
    {
        public const string MissionLabelKey = "active_mission";
    }
}

namespace Systems
{
    /// <summary>
    /// The voice parties, as the systems namespace names them.
    /// </summary>
    public class VoipParty : SYSALIN.Client.Player.VoipParty
    {
    }
}

namespace SYSALIN.Game
{
    /// <summary>
    /// The sector mission, as the game namespace names it.
    /// </summary>
    public class SectorMission : SYSALIN.Space.SectorMission
    {
    }
}

namespace SYSALIN.Client.Player.Interactions
{
    /// <summary>
    /// The loadout challenge station: a new local seed for the challenge.
    /// </summary>
    public static class LoadoutChallengeStation
    {
        public static int EvaluateSeed() => UnityEngine.Random.Range(int.MinValue, int.MaxValue);
    }
}
