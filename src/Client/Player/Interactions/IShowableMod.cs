namespace Client.Player.Interactions
{
    /// <summary>
    /// A mod that decides itself whether it is described in context popups.
    /// </summary>
    public interface IShowableMod
    {
        bool ShowMod();
    }
}
