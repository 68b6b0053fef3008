using UnityEngine;

/// <summary>
/// Marks an int field (or a list of ints) as holding stat type ids, so the inspector shows the
/// stat names; also holds the formats in which stat values are shown.
/// </summary>
public class StatTypeField : PropertyAttribute
{
    public const string DefaultFormatingFloat = "0.##";
    public const string DefaultFormatingInt = "0";
}
