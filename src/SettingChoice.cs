/// <summary>
/// A setting looked up by id: the id of the choice made, such as "On" or "Off".
/// </summary>
public class SettingChoice
{
    public SettingsId Id;
    public string CurrentValueID;
}
