using UnityEngine;

public partial class RewardExpBar
{
    /// <summary>
    /// The button that opens the log book (the season pass) from the bar.
    /// </summary>
    [SerializeField] public UnityEngine.UI.Button OpenLogBookBtn;

    /// <summary>
    /// Whether a level-up plays its animation; the settings switch it.
    /// </summary>
    public bool animateLevelUp = true;

    public void SetLevelUpAnimation(bool animate)
    {
        animateLevelUp = animate;
    }

    /// <summary>
    /// Shows the last state of the queued sequence at once.
    /// </summary>
    public void Refresh()
    {
        ShowSequence(true);
        if (sequence != null && sequence.Count > 0 && progressBar != null)
        {
            Apply(sequence[sequence.Count - 1]);
        }
    }
}
