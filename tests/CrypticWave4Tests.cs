using Code.Gameplay.Cryptics;
using UnityEngine;
using Xunit;

/// <summary>
/// Job 41 of ui-code-client-root: the ping-pong console and the cryptic HUDs, from the console's
/// activation and the player's key presses.
/// </summary>
[Collection("Engine")]
public class CrypticWave4Tests
{
    /// <summary>
    /// Job 41: on the ping-pong console the bouncing cursor must be over an obstacle when its key
    /// is pressed; a press beside it or with the other key fails and starts over, the matching key
    /// clears the last obstacle and solves the console.
    /// </summary>
    [Fact]
    public void APingPongConsoleIsSolvedByHittingItsObstacleWithItsKey()
    {
        Engine.Reset();
        var pingPong = new GameObject("PingPongConsole").AddComponent<CrypticPingPong>();
        pingPong.ReferenceCursor = new GameObject("Cursor").AddComponent<CrypticPingPongCursor>();
        pingPong.ReferenceObstacle = new GameObject("Obstacle").AddComponent<CrypticPingPongObstacle>();
        pingPong.PingPongProfileData = ScriptableObject.CreateInstance<CrypticPingPongProfileData>();
        pingPong.PingPongProfileData.Profile = new CrypticPingPongProfile
        {
            CursorVelocity = 1,
            CursorWidth = 0.1f,
            MinNumberObstacles = 1,
            MaxNumberObstacles = 1,
            ObstacleChanceToBe1Hp = 1,
        };
        int fails = 0, successes = 0;
        pingPong.OnFail += _ => fails++;
        pingPong.CompletionSuccess.AddListener(_ => successes++);
        pingPong.Activate();
        Assert.Single(pingPong.Obstacles);

        RunUntil(pingPong, colliding: false);
        pingPong.OnAbilityInput(new AbilityInputData(AbilityInputAction.Up, AbilityInputActionType.Down));
        Assert.Equal(1, fails);

        RunUntil(pingPong, colliding: true);
        var obstacle = pingPong.Obstacles[0];
        var key = obstacle.Type == ObstacleType.W ? AbilityInputAction.Up : AbilityInputAction.Down;
        var otherKey = key == AbilityInputAction.Up ? AbilityInputAction.Down : AbilityInputAction.Up;
        pingPong.OnAbilityInput(new AbilityInputData(otherKey, AbilityInputActionType.Down));
        Assert.Equal(2, fails);
        Assert.False(obstacle.IsDeactivated);

        RunUntil(pingPong, colliding: true);
        key = pingPong.Obstacles[0].Type == ObstacleType.W ? AbilityInputAction.Up : AbilityInputAction.Down;
        pingPong.OnAbilityInput(new AbilityInputData(key, AbilityInputActionType.Down));

        Assert.Equal(2, fails);
        Assert.Equal(1, successes);
        Assert.True(pingPong.CompletedSuccessfully);
        Assert.Null(pingPong.Cursor);
    }

    private static void RunUntil(CrypticPingPong pingPong, bool colliding)
    {
        for (int i = 0; i < 1000 && pingPong.Cursor.IsCollidingObstacle(pingPong.Obstacles[0]) != colliding; i++)
        {
            Engine.RunFrame();
        }
        Assert.Equal(colliding, pingPong.Cursor.IsCollidingObstacle(pingPong.Obstacles[0]));
    }
}
