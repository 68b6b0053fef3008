using System;
using System.Reflection;

/// <summary>
/// Settings that the SettingsModel keeps under their own names (a setting's cachedTooltipKey is
/// its SettingsModel field): on/off values as 1 or 0, list choices as their index, numbers as
/// they are. Whatever reads them reads them from the model or the group that applies them.
/// </summary>
[Serializable]
public class SettingModelFields : SettingFunction
{
    public override void Load()
    {
    }

    public override void Load(SettingsModel settingsModel)
    {
        foreach (var setting in settings)
        {
            object value = Field(setting)?.GetValue(settingsModel);
            switch (setting)
            {
                case BoolSetting on when value is int number:
                    on.Value = number != 0;
                    break;
                case StringListSetting list when value is int index:
                    list.Index = index;
                    break;
                case FloatSetting slider when value is float number:
                    slider.SetValue(number);
                    break;
            }
        }
    }

    public override void Save(SettingsModel settingsModel)
    {
        foreach (var setting in settings)
        {
            object value = setting switch
            {
                BoolSetting on => on.Value ? 1 : 0,
                StringListSetting list => list.Index,
                FloatSetting slider => slider.Value,
                _ => null,
            };
            if (value != null)
                Field(setting)?.SetValue(settingsModel, value);
        }
    }

    public override void ApplySetting()
    {
    }

    public override void SetPreset(int index)
    {
    }

    private static FieldInfo Field(ISetting setting)
    {
        return setting.cachedTooltipKey == null ? null : typeof(SettingsModel).GetField(setting.cachedTooltipKey);
    }
}
