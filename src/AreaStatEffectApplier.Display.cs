using UnityEngine;

/// <summary>
/// How the area's effect is shown on the pilot's HUD: its name, its icon, and whether the short
/// form (the icon alone) is shown.
/// </summary>
public partial class AreaStatEffectApplier
{
    /// <summary>The name shown for the effect; empty gives the object's name.</summary>
    [SerializeField]
    public string effectName;

    /// <summary>The icon shown for the effect.</summary>
    [SerializeField]
    public Sprite EffectIcon;

    /// <summary>Whether the HUD shows the effect in its short form, the icon alone.</summary>
    [SerializeField]
    public bool ShortEffectIconEnabled;

    /// <summary>The name shown for the effect.</summary>
    public string EffectName => string.IsNullOrEmpty(effectName) ? name : effectName;
}
