namespace Client.Player.Interactions {
    public partial class NewsContextInfo
    {
        /// <summary>
        /// The key the icon is found under among the content resources: the icon's name; empty without an icon.
        /// </summary>
        public string IconKey => Icon != null ? Icon.name : string.Empty;
    }
}
