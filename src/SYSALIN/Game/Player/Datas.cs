namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Plain data records that travel between clients.
    /// </summary>
    public static class Datas
    {
        /// <summary>
        /// A voiced message: its id, the portrait shown and the clip played.
        /// </summary>
        public class VoicedMessage
        {
            public string id;
            public Enums.PortraitId portraitId;
            public Enums.VoicedClipId voicedClipId;
        }
    }
}
