public partial class LootboxRewardDisplay
{
    /// <summary>
    /// The box has opened: its animation can no longer be skipped, and a skip now goes to the XP.
    /// </summary>
    public void OnAnimationFinished()
    {
        skippableAnimationActive = false;
        EndSkipSchedule();
        nextToSkip = NextToSkip.Xp;
    }
}
