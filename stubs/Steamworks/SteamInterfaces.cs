// Stand-in for Steamworks.NET (Steamworks): the user, friends and stats interfaces that src calls, answering offline.
namespace Steamworks
{
    /// <summary>
    /// No Steam user is signed in: no ticket is issued.
    /// </summary>
    public static class SteamUser
    {
        public static HAuthTicket GetAuthSessionTicket(byte[] pTicket, int cbMaxTicket, out uint pcbTicket)
        {
            pcbTicket = 0;
            return HAuthTicket.Invalid;
        }

        public static HAuthTicket GetAuthTicketForWebApi(string pchIdentity)
        {
            return HAuthTicket.Invalid;
        }

        public static void CancelAuthTicket(HAuthTicket hAuthTicket)
        {
        }
    }

    /// <summary>
    /// No overlay and no rich presence without the Steam client.
    /// </summary>
    public static class SteamFriends
    {
        public static void ActivateGameOverlay(string pchDialog)
        {
        }

        public static bool SetRichPresence(string pchKey, string pchValue)
        {
            return false;
        }
    }

    /// <summary>
    /// Achievements cannot be set or stored without the Steam client.
    /// </summary>
    public static class SteamUserStats
    {
        public static bool SetAchievement(string pchName)
        {
            return false;
        }

        public static bool StoreStats()
        {
            return false;
        }
    }
}
