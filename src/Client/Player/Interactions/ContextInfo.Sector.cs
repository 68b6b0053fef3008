namespace Client.Player.Interactions
{
    public partial class ContextInfo
    {
        /// <summary>
        /// The sector this info describes, when a scenario has bound it to one.
        /// </summary>
        public SYSALIN.Game.Scenarios.DynamicSector Sector { get; set; }

        public void Hide()
        {
            OnHideRequested?.Invoke(this);
        }
    }
}
