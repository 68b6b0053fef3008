using System.Reflection;
using SYSALIN.Client.UserData;
using SYSALIN.Game;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.GameLoopStateMachine.GameStates;
using UnityEngine;
using Xunit;

/// <summary>
/// Core job J05: the session's results carry the quest result the game ended with.
/// </summary>
[Collection("Engine")]
public class SessionResultsTests
{
    [Theory]
    [InlineData(QuestResult.Success, true)]
    [InlineData(QuestResult.Defeat, false)]
    public void AGameEndedWithAResultGivesResultsThatWinOnlyForASuccess(QuestResult result, bool won)
    {
        var create = typeof(CoreStartJobsTests).GetMethod("CreateStartScene", BindingFlags.NonPublic | BindingFlags.Static);
        var machine = (GameStateMachine)create.Invoke(null, null);
        Engine.RunFrames(120);
        Assert.True(machine.IsInState<GSIngame>());

        var endSession = machine.GetState<GSEndSession>();
        try
        {
            ClientGame.Current.EndGame((byte)result);
            Engine.RunFrames(2);

            Assert.True(machine.IsInState<GSEndSession>());
            Assert.Equal(won, endSession.Results.DidPlayersWin());
        }
        finally
        {
            // The end state waits for the tally scene through the engine's static sceneLoaded;
            // the next test's scenes are not its.
            UnityEngine.SceneManagement.SceneManager.sceneLoaded -= endSession.OnSceneLoaded;
        }
    }
}
