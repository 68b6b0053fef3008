using SYSALIN.Client.PlayerData;
using SYSALIN.Profile;
using UnityEngine;
using UnityEngine.UIElements;

public partial class RewardExpBar
{
    /// <summary>
    /// The element the bar was made for (a menu's root or the bar's own element); null for a bar
    /// that reads its object's document.
    /// </summary>
    public VisualElement _boundRoot;

    /// <summary>
    /// Seconds the bar takes to run to a new fill.
    /// </summary>
    public float MarqueeDuration = 1f;

    public float _barFill;
    public float _fillStartTime;

    public RewardExpBar()
    {
    }

    /// <summary>
    /// A bar over the element's parts, showing the local player's experience.
    /// </summary>
    public RewardExpBar(VisualElement root)
    {
        _boundRoot = root;
        OnEnter();
    }

    /// <summary>
    /// The share of the bar filled; setting it runs the bar there over MarqueeDuration.
    /// </summary>
    public float BarFill
    {
        get => _barFill;
        set
        {
            _barFill = value;
            _fillStartTime = Time.time;
            if (progressBar != null)
                SetProgress(value, MarqueeDuration > 0f);
        }
    }

    /// <summary>
    /// How far the run to the last fill has gone, from 0 to 1.
    /// </summary>
    public float AnimationT => MarqueeDuration <= 0f ? 1f : Mathf.Clamp01((Time.time - _fillStartTime) / MarqueeDuration);

    /// <summary>
    /// Finds the bar's parts again and shows the player's experience.
    /// </summary>
    public void OnEnter()
    {
        SetupContainers();
        UpdateExp();
    }

    /// <summary>
    /// Shows the local player's experience in their rank: the share of the way to the next rank,
    /// the experience and the rank.
    /// </summary>
    public void UpdateExp()
    {
        IPlayerProfileData profile = PlayerProfile.Instance != null ? PlayerProfile.PlayerData : null;
        if (profile == null || progressBar == null)
            return;
        int level = profile.Rank;
        long from = ExperienceFunctions.LevelToExperience(level);
        long to = ExperienceFunctions.LevelToExperience(level + 1);
        _barFill = to > from ? Mathf.Clamp01((float)(profile.Xp - from) / (to - from)) : 0f;
        progressBar.style.width = _barFill;
        if (currentXP != null)
            currentXP.text = profile.Xp.ToString();
        if (maxXp != null)
            maxXp.text = to.ToString();
        if (rank != null)
            rank.text = level.ToString();
    }
}

/// <summary>
/// Q for an experience bar: the bar made for the element of that name, made once and kept on it.
/// </summary>
public static class RewardExpBarQueryExtensions
{
    public static T Q<T>(this VisualElement root, string name = null, string className = null) where T : RewardExpBar, new()
    {
        VisualElement element = root?.Q(name, className);
        if (element == null)
            return null;
        if (element.userData is T bar)
            return bar;
        bar = new T { _boundRoot = element };
        bar.OnEnter();
        element.userData = bar;
        return bar;
    }
}
