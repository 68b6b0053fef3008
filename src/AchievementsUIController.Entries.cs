using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;

/// <summary>
/// The achievement list's own parts: the entry template, the sorted entries, the unclaimed count
/// label and the hover animation state that decides whether hidden achievements are listed.
/// </summary>
public partial class AchievementsUIController
{
    /// <summary>
    /// Where the hover animation of the list is heading.
    /// </summary>
    public enum AnimateHover
    {
        NONE,
        TO_VISIBLE,
        TO_INVISIBLE
    }

    [SerializeField] public VisualTreeAsset template;
    public Label entryCount;
    public AnimateHover animateHover = AnimateHover.NONE;

    /// <summary>
    /// The number of completed achievements whose reward waits to be claimed.
    /// </summary>
    public int count;

    public PlayerTaskHandler taskHandler;

    /// <summary>
    /// The entries in list order.
    /// </summary>
    public readonly List<KeyValuePair<ResourceAssets.AchievementDef, CareerEntryBase>> entries = new();

    public override void UpdateEntry(ResourceAssets.AchievementDef def)
    {
        bool isNew = !Entries.ContainsKey(def);
        base.UpdateEntry(def);
        if (isNew && Entries.TryGetValue(def, out var entry))
            entries.Add(new KeyValuePair<ResourceAssets.AchievementDef, CareerEntryBase>(def, entry));
    }

    /// <summary>
    /// One achievement row: its parts are found by name in the cloned panel.
    /// </summary>
    public class AchievementEntry : CareerEntryBase
    {
        public readonly AchievementsUIController Owner;

        public AchievementEntry(AchievementsUIController owner, VisualElement panel)
        {
            Owner = owner;
            Root = panel;
            Info = panel.Q<VisualElement>("Info");
            Icon = panel.Q<VisualElement>("Icon");
            BarFill = panel.Q<VisualElement>("BarFill");
            Rewards = panel.Q<VisualElement>("Rewards");
            StatusIcon = panel.Q<VisualElement>("StatusIcon");
            NameLabel = panel.Q<Label>("Name");
            DescriptionLabel = panel.Q<Label>("Description");
            ProgressLabel = panel.Q<Label>("Progress");
            ClaimButton = panel.Q<Button>("ClaimButton");
            _state = panel.Q<StateVE>(className: ACHIEVEMENT_STATE);
            _focusOverride = panel.Q<FocusOverrideVE>();
        }
    }
}
