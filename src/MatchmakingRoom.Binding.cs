using System.Collections.Generic;
using UI.Core;
using UnityEngine.UIElements;

public partial class MatchmakingRoom
{
    /// <summary>
    /// Fills the shared text table once: each entry is looked up by its own key.
    /// </summary>
    public void UpdateLocalizationStrings()
    {
        _localizationStrings ??= new Dictionary<string, string>();
        foreach (var key in new[] { "private", "public", "crossplay", "in-hub", "in-mission" })
        {
            _localizationStrings[key] = key;
        }
    }

    /// <summary>
    /// Shows this room in a list entry: the labels and icons named after the room's fields get its
    /// values (its listing carries no host name or rank, so none is shown).
    /// </summary>
    public void BindToVE(VisualElement elementRoot, Dictionary<string, VisualElement> ves, Dictionary<string, TextElement> labels, bool censor = false)
    {
        elementRoot.userData = this;
        SetLabel(labels, nameof(RoomName), RoomName);
        SetLabel(labels, nameof(CurrentPlayers), $"{CurrentPlayers}/{MaxPlayers}");
        SetLabel(labels, nameof(InHub), Text(InHub ? "in-hub" : "in-mission"));
        SetShown(ves, nameof(IsPrivate), IsPrivate);
        SetShown(ves, nameof(IsCrossPlay), IsCrossPlay);
        SetShown(ves, nameof(IsDebug), IsDebug);
    }

    /// <summary>
    /// A hovered entry shows its host as a tooltip, unless names are censored.
    /// </summary>
    public void OnHover(VisualElement roomField, bool censor = false)
    {
        roomField.tooltip = censor || HostBlocked ? string.Empty : HostName;
    }

    public bool IsSameAs(RollingScrollViewElement other) => other is MatchmakingRoom room && room.RoomId == RoomId;

    private static string Text(string key)
    {
        return _localizationStrings != null && _localizationStrings.TryGetValue(key, out var text) ? text : key;
    }

    private static void SetLabel(Dictionary<string, TextElement> labels, string name, string text)
    {
        if (labels != null && labels.TryGetValue(name, out var label) && label != null)
        {
            label.text = text;
        }
    }

    private static void SetShown(Dictionary<string, VisualElement> ves, string name, bool shown)
    {
        if (ves != null && ves.TryGetValue(name, out var element) && element != null)
        {
            element.style.display = shown ? DisplayStyle.Flex : DisplayStyle.None;
        }
    }
}
