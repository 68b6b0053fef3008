using UnityEngine.UIElements;

/// <summary>
/// A player's entry in the voice panel: shows whether the player speaks, and can be masked while
/// the list changes.
/// </summary>
public class SpeakingPlayerLabel : VisualElement
{
    public const string SpeakingClass = "speaking";
    public const string MaskedClass = "masked";

    private VisualElement _icon;
    private bool _isSpeaking;

    /// <summary>
    /// The icon that lights up while the player speaks.
    /// </summary>
    public void Setup(VisualElement icon)
    {
        _icon = icon;
        _icon?.EnableInClassList(SpeakingClass, _isSpeaking);
    }

    public bool IsSpeaking
    {
        get => _isSpeaking;
        set
        {
            _isSpeaking = value;
            EnableInClassList(SpeakingClass, value);
            _icon?.EnableInClassList(SpeakingClass, value);
        }
    }

    public bool IsMasked => ClassListContains(MaskedClass);

    public void AddMask()
    {
        AddToClassList(MaskedClass);
    }

    public void RemoveMask()
    {
        RemoveFromClassList(MaskedClass);
    }
}
