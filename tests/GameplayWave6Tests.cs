using System.Collections.Generic;
using Gameplay.Utilities;
using Photon.Pun;
using UnityEngine;
using Xunit;

/// <summary>
/// Gameplay jobs of issue 45, second pass, from their entries: the gaps that showed once the
/// first pass's were mended.
/// </summary>
[Collection("Engine")]
public class GameplayWave6Tests
{
    // Job 14: an enhancement's boost lasts its active time; the cooldown that follows takes it off.
    [Fact]
    public void AnEnhancementsBoostEndsWithItsActiveTime()
    {
        Engine.Reset();
        var shipObject = new GameObject("Ship");
        shipObject.AddComponent<PhotonView>();
        var ship = shipObject.AddComponent<SYSALIN.Space.PlayerControlledShip>();
        ship.MaxHitPoints = new ModifiableFloat(150f);
        var go = new GameObject("Enhancement");
        go.SetActive(false);
        go.transform.SetParent(shipObject.transform);
        go.AddComponent<PhotonView>();
        var enhancement = go.AddComponent<Gameplay.Enhancements.Enhancement>();
        typeof(Gameplay.Enhancements.Enhancement).GetField("useRootTarget", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(enhancement, true);
        var effect = ScriptableObject.CreateInstance<Gameplay.Enhancements.EnhancementEffectAsset>();
        effect.ActiveDuration = 2f;
        effect.CooldownDuration = 5f;
        effect.SuccessfulEffects = new[] { new Gameplay.Enhancements.EnhancementEffectAsset.Effect { Modifiers = new List<StatMod> { new StatMod((int)Gameplay.StatType.HullPoints, StatModType.Flat, 25f, null) } } };
        effect.FailedModifiers = new List<StatMod>();
        enhancement.AppliedEnhancementEffect = effect;
        go.SetActive(true);
        Engine.RunFrames(60);

        enhancement.RequestStateChange(Gameplay.Enhancements.EnhancementState.Active, 1f);
        Engine.RunFrames(60);
        Assert.Equal(175f, ship.MaxHitPoints.Value);
        Engine.RunFrames(120);

        Assert.Equal(Gameplay.Enhancements.EnhancementState.Cooldown, enhancement.State);
        Assert.Equal(150f, ship.MaxHitPoints.Value);
    }
}
