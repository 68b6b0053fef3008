namespace Client.Player.Interactions {
    public partial class OnlineNewsInfo
    {
        /// <summary>
        /// The tag a news entry shows beside its title.
        /// </summary>
        public enum TagType
        {
            None,
            New,
            Event,
            Update,
            Highlight
        }

        /// <summary>
        /// How the entry's call-to-action button looks; None and Error show no button.
        /// </summary>
        public enum ButtonTypeStyleType
        {
            None,
            Error,
            Standard,
            StandardConfirm
        }

        /// <summary>
        /// Whether the link leads off the game's own pages (External: opened as it is) or to them
        /// (Internal: the player's ids are appended).
        /// </summary>
        public enum UrlRelevancy
        {
            External,
            Internal
        }

        public TagType Tag;
        public ButtonTypeStyleType ButtonStyle;
        public string ButtonText;
        public UrlRelevancy Relevancy;
        public int BackgroundId;
        public bool ImageEnabled;
        public string PublishedDate;
    }
}
