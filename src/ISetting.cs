using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

/// <summary>
/// Basic interface that all settings should implement.
/// </summary>
public partial interface ISetting
{
    /// <summary>
    /// Resets, mementos and comparisons for one setting.
    /// </summary>
    void ResetToDefault();
    void CreateMemento();
    /// <summary>
    /// Restores the value saved by CreateMemento.
    /// </summary>
    void RevertValue();
    bool HasChanges();
    bool IsEqualTo(ISetting otherSetting);
    /// <summary>
    /// By default only the value is copied, not the whole configuration.
    /// </summary>
    void CopyFrom(ISetting otherSetting, bool onlyValues = true);
}
