public partial class SettingsModel
{
    /// <summary>
    /// The chosen entry of the screen settings' resolution list.
    /// </summary>
    public int Resolution;

    /// <summary>
    /// The chosen entry of the screen settings' refresh rate list.
    /// </summary>
    public int RefreshRate;
}
