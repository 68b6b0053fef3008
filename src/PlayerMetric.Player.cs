using SYSALIN.Game.Player;

/// <summary>
/// PlayerMetric as the metrics that follow the local player read it: the player counted for, the
/// progress under its older name, and the report of a change.
/// </summary>
public abstract partial class PlayerMetric
{
    /// <summary>
    /// Points at the player a metric counts for: the local player of this machine.
    /// </summary>
    public sealed class LocalPlayerRef
    {
        public Player Player => Player.Local;
    }

    private static readonly LocalPlayerRef s_localPlayerRef = new LocalPlayerRef();

    public LocalPlayerRef PlayerRef => s_localPlayerRef;

    public int CurrentProgress
    {
        get => progress;
        set => progress = value;
    }

    /// <summary>
    /// Reports the progress after it was changed directly.
    /// </summary>
    public void ProgressUpdated()
    {
        CheckProgress();
    }
}
