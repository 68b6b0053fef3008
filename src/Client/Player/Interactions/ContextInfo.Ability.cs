namespace Client.Player.Interactions
{
    public partial class ContextInfo
    {
        /// <summary>
        /// The id of the ability the info is about; null for info about no ability.
        /// </summary>
        public string ReferencedAbilityId;
    }
}
