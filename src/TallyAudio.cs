/*
 * Serializable delayed audio cues for the tally screen: success, failure, objectives and rewards
 * appearing or vanishing, and XP pool additions.
 */
using System;

[Serializable]
public partial class TallyAudio
{
    public DelayedAudio TallySuccess;
    public DelayedAudio TallyFailure;
    public DelayedAudio CompletedObjectiveAppear;
    public DelayedAudio CompletedRewardAppear;
    public DelayedAudio RewardAddingToPool;
    public DelayedAudio XPPoolAdded;
    public DelayedAudio FailedObjectiveAppear;
    public DelayedAudio FailedObjectiveDisappear;
    public DelayedAudio FailedRewardVanish;
}
