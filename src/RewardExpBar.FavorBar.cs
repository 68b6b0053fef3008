public partial class RewardExpBar
{
    /// <summary>
    /// The favor menu's bar: experience held in the rank, the experience the rank takes, and the
    /// fill (in percent) the bar moves from and to.
    /// </summary>
    public int currentExp;
    public int maxExp;
    public int startFill;
    public int endFill;
}
