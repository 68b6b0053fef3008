using SYSALIN.Input;
using UnityEngine;
using Xunit;

/// <summary>
/// Job 46: the grappling hook fired by the class-ability key flies each physics step,
/// stops on the hull it hits and pulls the player towards it, lets go when its lifetime runs out,
/// and then a second hook fires.
/// </summary>
public class GrapplingHookTests
{
    [Fact]
    public void TheHookFliesHitsTheHullPullsThePlayerTimesOutAndASecondHookFires()
    {
        Engine.Reset();
        BalanceData.IsReady = true;
        BalanceData.GrabLifetime = 0.3f;
        var hook = HostInviteMenuKeyTests.GrapplingPlayer(out var key);
        hook.timeToConsiderHold = 1f;
        var hull = new GameObject("Hull") { layer = 6 };
        hull.transform.position = new Vector3(0f, 0f, 1.5f);
        hull.AddComponent<BoxCollider>();
        hull.AddComponent<Rigidbody>().isKinematic = true;
        hull.AddComponent<ShipPart>();
        hull.AddComponent<WeldPoint>();
        try
        {
            Engine.RunFrames(2);
            var player = hook.Character.transform;
            Assert.Equal(0f, player.position.z);
            key.Trigger(1f);
            key.Trigger(0f);
            var first = hook.ActiveHeadProjectileInstance;
            Engine.RunFrames(6);
            Assert.True(first.hasImpacted);
            Assert.Equal(1f, first.transform.position.z, 3);
            Assert.True(hook.attachedToValidSurface);
            Assert.True(hook.IsActive);
            Assert.InRange(player.position.z, 0.1f, 1f);

            Engine.RunFrames(20);
            Assert.True(first == null);
            Assert.False(hook.IsActive);
            key.Trigger(1f);
            key.Trigger(0f);
            Assert.NotNull(hook.ActiveHeadProjectileInstance);
        }
        finally
        {
            BalanceData.IsReady = false;
            BalanceData.GrabLifetime = 0f;
            InputService._instance = null;
        }
    }
}
