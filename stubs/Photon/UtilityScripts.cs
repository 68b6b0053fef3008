// Stand-in for Photon PUN 2's utility scripts (Photon.Pun.UtilityScripts): teams kept as player properties.
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Photon.Realtime;
using UnityEngine;

namespace Photon.Pun.UtilityScripts
{
    /// <summary>A team: name and code.</summary>
    [System.Serializable]
    public class PhotonTeam
    {
        public string Name;
        public byte Code;

        public override string ToString()
        {
            return Name + " [" + Code + "]";
        }
    }

    /// <summary>The teams of the room, as configured on this component.</summary>
    public class PhotonTeamsManager : MonoBehaviour
    {
        /// <summary>The player property holding the team code.</summary>
        public const string TeamPlayerProp = "_pt";

        [SerializeField] public List<PhotonTeam> teamsList = new List<PhotonTeam>
        {
            new PhotonTeam { Name = "Blue", Code = 1 },
            new PhotonTeam { Name = "Red", Code = 2 }
        };

        public static PhotonTeamsManager Instance { get; private set; }

        protected void Awake()
        {
            Instance = this;
        }

        public bool TryGetTeamByCode(byte code, out PhotonTeam team)
        {
            team = teamsList.Find(t => t.Code == code);
            return team != null;
        }

        public PhotonTeam[] GetAvailableTeams()
        {
            return teamsList.ToArray();
        }
    }

    /// <summary>Team helpers on players: the team is the player's "_pt" property.</summary>
    public static class PhotonTeamExtensions
    {
        /// <summary>The player's team, or null when the player has none or no teams are configured.</summary>
        public static PhotonTeam GetPhotonTeam(this Player player)
        {
            if (player?.CustomProperties[PhotonTeamsManager.TeamPlayerProp] is byte code && PhotonTeamsManager.Instance != null && PhotonTeamsManager.Instance.TryGetTeamByCode(code, out PhotonTeam team))
            {
                return team;
            }
            return null;
        }

        public static bool JoinTeam(this Player player, byte teamCode)
        {
            return player.SetCustomProperties(new Hashtable { { PhotonTeamsManager.TeamPlayerProp, teamCode } });
        }

        public static bool JoinTeam(this Player player, PhotonTeam team)
        {
            return team != null && player.JoinTeam(team.Code);
        }

        public static bool LeaveCurrentTeam(this Player player)
        {
            return player.SetCustomProperties(new Hashtable { { PhotonTeamsManager.TeamPlayerProp, null } });
        }
    }
}
