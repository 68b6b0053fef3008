using Newtonsoft.Json;

namespace SYSALIN.Profile
{
    /// <summary>
    /// The game session the player left to return to later, kept with the profile until it is
    /// resumed or cleared.
    /// </summary>
    public class PlayerPreservedSessionData : IPlayerPreservedSessionData
    {
        public PreservedGameSession preservedSession;

        public PreservedGameSession PreservedSession
        {
            get => preservedSession;
            set => preservedSession = value;
        }

        public void StoreSession(PreservedGameSession session)
        {
            preservedSession = session;
        }

        public void ClearSession()
        {
            preservedSession = null;
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(preservedSession);
        }

        /// <summary>
        /// No session when nothing was stored.
        /// </summary>
        public static PlayerPreservedSessionData FromJson(string json)
        {
            var data = new PlayerPreservedSessionData();
            if (!string.IsNullOrEmpty(json))
                data.preservedSession = JsonConvert.DeserializeObject<PreservedGameSession>(json);
            return data;
        }
    }
}
