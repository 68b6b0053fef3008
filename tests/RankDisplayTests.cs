using UI.Core;
using UnityEngine;
using Xunit;

/// <summary>
/// The rank medal of the XP bar: a rank-up step shows the new rank and restarts the medal's idle
/// animation a moment later, on the frame loop.
/// </summary>
public class RankDisplayTests
{
    [Fact]
    public void ARankUpStepShowsTheNewRankAndRestartsTheIdleAnimationAMomentLater()
    {
        Engine.Reset();
        var medal = new RankDisplayVE();
        medal.Rank = 2;

        medal.Apply(new XpSliderData { Rank = 3, AnimateRank = true });

        Assert.True(medal.ClassListContains("rank-3"));
        Assert.False(medal.ClassListContains("rank-2"));
        Assert.Equal(3, medal.currentRank);
        Assert.False(medal.tier.ClassListContains(RankDisplayVE.ANIM_STATE));

        Engine.RunFrames(3);

        Assert.True(medal.tier.ClassListContains(RankDisplayVE.ANIM_STATE));

        // Ranks above 5 show the rank-5 style: ranking up from 5 keeps it, and a lower rank
        // replaces it.
        medal.Rank = 5;
        medal.Apply(new XpSliderData { Rank = 6, AnimateRank = true });
        Assert.True(medal.ClassListContains("rank-5"));
        medal.Rank = 2;
        Assert.False(medal.ClassListContains("rank-5"));
    }
}
