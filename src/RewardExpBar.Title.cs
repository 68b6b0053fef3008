using UnityEngine.UIElements;

public partial class RewardExpBar
{
    public ProgressBar _levelBar;
    public Label _levelXpLabel;
    public Label _levelLabel;
    public Label _nextLevelLabel;
    public bool _showXpNumbers;

    /// <summary>
    /// Takes the bar and labels of a level display (the title screen's player info); showXpNumbers
    /// writes the XP into the level against the XP the level takes.
    /// </summary>
    public void Setup(ProgressBar bar, Label xpLabel, Label levelLabel, Label nextLevelLabel, bool showXpNumbers)
    {
        _levelBar = bar;
        _levelXpLabel = xpLabel;
        _levelLabel = levelLabel;
        _nextLevelLabel = nextLevelLabel;
        _showXpNumbers = showXpNumbers;
    }

    public void ResetBar()
    {
        if (_levelBar == null)
            return;

        _levelBar.lowValue = 0;
        _levelBar.highValue = 1;
        _levelBar.value = 0;
    }

    /// <summary>
    /// Sets the bar to run from inXp (the level's start) to outXp (the next level's), at xp.
    /// </summary>
    public void SetInOut(int inXp, int outXp, int xp, int level, int nextLevel)
    {
        if (_levelBar != null)
        {
            _levelBar.lowValue = inXp;
            _levelBar.highValue = outXp;
            _levelBar.value = xp;
        }

        if (_levelXpLabel != null)
            _levelXpLabel.text = _showXpNumbers ? $"{xp - inXp}/{outXp - inXp}" : string.Empty;
        if (_levelLabel != null)
            _levelLabel.text = level.ToString();
        if (_nextLevelLabel != null)
            _nextLevelLabel.text = nextLevel.ToString();
    }
}
