public partial class EnumListSetting<T>
{
    /// <summary>
    /// The enum's values as choices, the first one the default, owned by the group.
    /// </summary>
    public EnumListSetting(SettingsBase owner) : this(0, false, string.Empty)
    {
        Owner = owner;
    }
}
