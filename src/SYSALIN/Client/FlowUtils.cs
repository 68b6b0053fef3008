
/*
 * Turns a Flow value into one of the fixed strings in the static fields. Any flow without a case
 * gets an empty string.
 */
namespace SYSALIN.Client
{
    public static class FlowUtils
    {
        /// <summary>
        /// These fields are public, mutable statics, so reassigning one changes what FlowToString
        /// returns from then on.
        /// </summary>
        public static string LoadingString = "Loading";
        public static string LobbyString = "Lobby";
        public static string InGameString = "InGame";
        /// <summary>
        /// FlowToString never returns this field. Only Loading, Lobby and InGame have cases.
        /// </summary>
        public static string ResultsScreen = "ResultsScreen";

        public static string FlowToString(Flow flow)
        {
            switch (flow)
            {
                case Flow.Loading:
                {
                    return LoadingString;
                }
                case Flow.Lobby:
                {
                    return LobbyString;
                }
                case Flow.InGame:
                {
                    return InGameString;
                } 
                    
                default:
                {
                    return "";
                }
            }
        }
    }
}
