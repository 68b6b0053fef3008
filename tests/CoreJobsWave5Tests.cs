using System.Reflection;
using SYSALIN.Client;
using SYSALIN.Client.UI.Tally;
using SYSALIN.Game;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.GameLoopStateMachine.GameStates;
using UnityEngine;
using Xunit;

/// <summary>
/// SYSALIN core's jobs of issue 43, each through the gap that stopped it, from its entry.
/// </summary>
[Collection("Engine")]
public class CoreJobsWave5Tests
{
    /// <summary>The start scene as CoreStartJobsTests builds it, run into the game.</summary>
    static GameStateMachine StartIntoTheGame()
    {
        var tests = typeof(CoreStartJobsTests);
        var machine = (GameStateMachine)tests.GetMethod("CreateStartScene", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        machine.GetState<GSEndSession>().tallyScene = new SceneLoaderDefinition { sceneName = "Tally", buildIndex = 5 };
        Engine.RunFrames(120);
        return machine;
    }

    /// <summary>
    /// Job 5: the tally screen's Finish button ends the finished game and goes to the lobby.
    /// </summary>
    [Fact]
    public void J05FinishOnTheTallyScreenEndsTheGameAndGoesToTheLobby()
    {
        var machine = StartIntoTheGame();
        var session = ClientState.GameSession;
        Opsive.Shared.Events.EventHandler.ExecuteEvent(GameplaySettings.Instance.EVENTGROUPRECORDCHANGED, ClientGameState.Failure);
        Engine.RunFrames(2);
        machine.GetState<GSEndSession>().LoadTallyScreen();
        Engine.RunFrames(5);
        Assert.True(machine.IsInState<GSEndTallyScreen>());
        Assert.Same(session, ClientState.GameSession);

        new GameObject("TallyMenu").AddComponent<TallyMenu>().OnFinishClicked();

        Assert.True(machine.IsInState<GameStateCaptainLobby>());
        Assert.True(session.IsEnding);
        Assert.Null(ClientState.GameSession);
    }
}
