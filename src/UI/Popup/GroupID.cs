namespace UI.Popup
{
    /// <summary>
    /// The group the local player is in; its ID is the join code other players type in.
    /// Group is null while the player is in no group.
    /// </summary>
    public static class GroupID
    {
        public static JoinGroup Group { get; set; }

        /// <summary>
        /// A joinable group, known by its ID.
        /// </summary>
        public class JoinGroup
        {
            public readonly string ID;

            public JoinGroup(string id)
            {
                ID = id;
            }
        }
    }
}
