// Stand-in for Steamworks.NET (Steamworks): the Steam client API, answering as when Steam is not running on this machine.
namespace Steamworks
{
    /// <summary>
    /// Steam is not running here: initialising fails and no restart through Steam is asked for.
    /// </summary>
    public static class SteamAPI
    {
        public static bool Init()
        {
            return false;
        }

        public static bool IsSteamRunning()
        {
            return false;
        }

        public static bool RestartAppIfNecessary(AppId_t unOwnAppID)
        {
            return false;
        }

        /// <summary>
        /// Nothing is pending: with no Steam client, no callback ever arrives.
        /// </summary>
        public static void RunCallbacks()
        {
        }

        public static void Shutdown()
        {
        }
    }

    /// <summary>
    /// A Steam application id.
    /// </summary>
    public struct AppId_t
    {
        public uint m_AppId;

        public AppId_t(uint value)
        {
            m_AppId = value;
        }
    }

    /// <summary>
    /// The result codes Steam answers with (those the stand-in or src names).
    /// </summary>
    public enum EResult
    {
        k_EResultNone = 0,
        k_EResultOK = 1,
        k_EResultFail = 2,
        k_EResultNoConnection = 3
    }

    /// <summary>
    /// A handle to an authentication ticket; Invalid when none was issued.
    /// </summary>
    public struct HAuthTicket : System.IEquatable<HAuthTicket>
    {
        public static readonly HAuthTicket Invalid = new HAuthTicket(0);

        public uint m_HAuthTicket;

        public HAuthTicket(uint value)
        {
            m_HAuthTicket = value;
        }

        public bool Equals(HAuthTicket other)
        {
            return m_HAuthTicket == other.m_HAuthTicket;
        }

        public override bool Equals(object other)
        {
            return other is HAuthTicket ticket && Equals(ticket);
        }

        public override int GetHashCode()
        {
            return m_HAuthTicket.GetHashCode();
        }

        public static bool operator ==(HAuthTicket x, HAuthTicket y)
        {
            return x.m_HAuthTicket == y.m_HAuthTicket;
        }

        public static bool operator !=(HAuthTicket x, HAuthTicket y)
        {
            return !(x == y);
        }
    }
}
