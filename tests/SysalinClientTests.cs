/*
 * Exercises three client helpers on a freshly reset engine. A state machine is driven by hand
 * through enter, update and exit callbacks and a guarded transition. The experience curve is
 * checked in both directions around one threshold. The block list is checked for platform-specific
 * matches and for its listener calls.
 */
using System.Collections.Generic;
using PlatformAbstractionLayer;
using SYSALIN.Client.PlayerData;
using SYSALIN.Profile;
using SYSALIN.Utils.SimpleFsm;
using UnityEngine;
using Xunit;

/// <summary>
/// The SYSALIN client's helpers: the simple state machine that NPC controllers run on, the
/// player's experience curve and the block list.
/// </summary>
public class SysalinClientTests
{
    public SysalinClientTests()
    {
        // xUnit builds a new instance of the class for every test, so this reset runs before each
        // one.
        Engine.Reset();
    }

    [Fact]
    public void SimpleFsmMovesToTheTargetStateWhenItsTransitionHolds()
    {
        var log = new List<string>();
        var fsm = new SimpleFsm();
        var idle = fsm.AddState(() => log.Add("enter idle"), () => log.Add("update idle"), () => log.Add("exit idle"));
        var attack = fsm.AddState(() => log.Add("enter attack"), null, null);
        bool enemyNear = false;
        // The guard is a closure over enemyNear, so flipping that local later changes what the
        // transition sees without registering it again.
        fsm.AddTransition(idle, attack, () => enemyNear);
        State changedTo = null;
        fsm.stateChanged += s => changedTo = s;

        fsm.TransitionTo(idle);
        fsm.UpdateFsm();
        fsm.EvaluateTransitions();
        Assert.Same(idle, fsm.CurrentState);

        enemyNear = true;
        fsm.EvaluateTransitions();

        Assert.Same(attack, fsm.CurrentState);
        Assert.Same(attack, changedTo);
        // Only one update entry appears, from the single UpdateFsm call, so evaluating transitions
        // does not run update callbacks; exit idle is logged before enter attack.
        Assert.Equal(new[] { "enter idle", "update idle", "exit idle", "enter attack" }, log);
    }

    [Fact]
    public void ExperienceCurveGivesBackTheLevelOfItsThresholds()
    {
        Assert.Equal(344, ExperienceFunctions.LevelToExperience(10));
        Assert.Equal(10, ExperienceFunctions.ExperienceToLevel(ExperienceFunctions.LevelToExperience(10) + 1));
        // Worked: 344 is the level 10 threshold, yet 344 maps to level 9 and 345 to level 10, so a
        // level is reached only once the experience exceeds its threshold.
        Assert.Equal(9, ExperienceFunctions.ExperienceToLevel(344));
    }

    [Fact]
    public void BlockedPlayerIsReportedToListenersAndFoundUntilUnblocked()
    {
        var blockList = new PlayerBlockListData();
        var updates = new List<(string, bool)>();
        blockList.AddBlockUpdateListener((id, blocked) => updates.Add((id, blocked)));
        var steamId = new UserID("7656");

        blockList.BlockPlayer(new BlockedPlayerEntry("PF1", Platform.Windows, steamId, "Rival", System.DateTime.UtcNow));

        Assert.True(blockList.IsPlayerBlocked("PF1", Platform.Windows, steamId).Result);
        // The same player ID under another platform is not a match, so the lookup compares the
        // platform as well.
        Assert.False(blockList.IsPlayerBlocked("PF1", Platform.Linux, steamId).Result);

        blockList.UnblockPlayer("PF1", Platform.Windows, steamId).Wait();

        Assert.False(blockList.IsPlayerBlocked("PF1", Platform.Windows, steamId).Result);
        // The listener is called once per change: true when the player is blocked, false when
        // unblocked.
        Assert.Equal(new[] { ("PF1", true), ("PF1", false) }, updates);
    }
}
