public partial class SettingsModel
{
    public SettingsModel()
    {
    }

    /// <summary>
    /// A model holding the current values of every settings group.
    /// </summary>
    public SettingsModel(GameSettings settings)
    {
        if (settings == null)
        {
            return;
        }
        foreach (var group in settings.Groups)
        {
            group.Save(this);
        }
    }
}
