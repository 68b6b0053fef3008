using Client.Player.Interactions;

public partial class EmoteDef
{
    /// <summary>
    /// The emote's context info (name, text, icon) as the item lists read it.
    /// </summary>
    public ContextInfo Context => contextInfo;

    /// <summary>
    /// The emote's name as the item lists show it.
    /// </summary>
    public string Name => DisplayName;

    /// <summary>
    /// Whether the emote is one of its container's default slots; the container sets it when it hands out its defaults.
    /// </summary>
    public bool IsDefault { get; set; }

    public void SetIsDefault(bool value)
    {
        IsDefault = value;
    }
}
