using System.Collections.Generic;

public partial class StringListSetting
{
    /// <summary>
    /// The settings group this list belongs to, when it was made by one.
    /// </summary>
    [System.NonSerialized] public SettingsBase Owner;

    public StringListSetting()
    {
    }

    /// <summary>
    /// An empty list of choices owned by the group; the choices are set once known.
    /// </summary>
    public StringListSetting(SettingsBase owner)
    {
        Owner = owner;
        choices = new List<string>().AsReadOnly();
    }
}
