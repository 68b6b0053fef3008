/*
 * Tests of ship enhancements, cryptic activators and an NPC void jump, each built in code under a
 * fresh engine and advanced frame by frame. The timing checks count 60 frames as a second: the
 * cooldown label drops by 2 over 120 frames. Private fields the components read are set through
 * reflection before the objects are activated, so each component starts up with its references
 * already in place.
 */
using System.Collections.Generic;
using Gameplay.Utilities;
using Photon.Pun;
using ResourceAssets;
using UnityEngine;
using Xunit;

/// <summary>
/// Gameplay jobs from their entries, each through a gap on its path.
/// </summary>
[Collection("Engine")]
public class EnhancementBoostNpcJumpTests
{
    // Job 14: an enhancement's boost lasts its active time; the cooldown that follows takes it off,
    // and the cooldown's timer counts it down.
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
        // useRootTarget is private, so it is set through reflection; with it on, the test expects
        // the boost on the MaxHitPoints of the PlayerControlledShip at the root.
        typeof(Gameplay.Enhancements.Enhancement).GetField("useRootTarget", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(enhancement, true);
        var effect = ScriptableObject.CreateInstance<Gameplay.Enhancements.EnhancementEffectAsset>();
        effect.ActiveDuration = 2f;
        effect.CooldownDuration = 5f;
        // Active for 2 seconds, then a 5 second cooldown; a successful run adds a flat 25 to hull
        // points.
        effect.SuccessfulEffects = new[] { new Gameplay.Enhancements.EnhancementEffectAsset.Effect { Modifiers = new List<StatMod> { new StatMod((int)Gameplay.StatType.HullPoints, StatModType.Flat, 25f, null) } } };
        effect.FailedModifiers = new List<StatMod>();
        enhancement.AppliedEnhancementEffect = effect;
        go.SetActive(true);
        var displayObject = new GameObject("CooldownTimer");
        displayObject.SetActive(false);
        var display = displayObject.AddComponent<Gameplay.Enhancements.DurationTimeDisplayer>();
        var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
        typeof(Gameplay.Enhancements.DurationTimeDisplayer).GetField("enhancement", flags).SetValue(display, enhancement);
        var label = displayObject.AddComponent<TMPro.TextMeshPro>();
        typeof(Gameplay.Enhancements.DurationTimeDisplayer).GetField("timer", flags).SetValue(display, label);
        // The displayer is told to show only the Cooldown state, which is why its label is empty
        // once the enhancement is Inactive.
        typeof(Gameplay.Enhancements.DurationTimeDisplayer).GetField("stateToShow", flags).SetValue(display, Gameplay.Enhancements.EnhancementState.Cooldown);
        displayObject.SetActive(true);
        Engine.RunFrames(60);

        // One second into the two-second active time the hull stands at 150 + 25 = 175.
        enhancement.RequestStateChange(Gameplay.Enhancements.EnhancementState.Active, 1f);
        Engine.RunFrames(60);
        Assert.Equal(175f, ship.MaxHitPoints.Value);
        // Three seconds in all is past the two seconds of active time, so the cooldown has begun
        // and the boost is gone.
        Engine.RunFrames(120);

        Assert.Equal(Gameplay.Enhancements.EnhancementState.Cooldown, enhancement.State);
        Assert.Equal(150f, ship.MaxHitPoints.Value);
        int shown = int.Parse(label.text);
        // The cooldown started under a second ago, so the label reads between 3 and 5, depending
        // on rounding.
        Assert.InRange(shown, 3, 5);
        Engine.RunFrames(120);
        // 120 frames are 2 seconds, so the label drops by exactly 2.
        Assert.Equal(shown - 2, int.Parse(label.text));
        // Four more seconds is well past the five-second cooldown, so the state is Inactive and
        // the label is cleared.
        Engine.RunFrames(240);
        Assert.Equal(Gameplay.Enhancements.EnhancementState.Inactive, enhancement.State);
        Assert.Equal(string.Empty, label.text);
    }

    // Job 35: a departing NPC charges its jump for the charge time (its rift opens), jumps (its
    // behaviour follows the craft into the jump step, the rift closes) and, the jump's time later,
    // comes out in the target sector.
    [Fact]
    public void ADepartingNpcJumpsOnceCharged()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        new GameObject("RepeatEventScheduler").AddComponent<RepeatEventScheduler>();
        var sector = new GameSessionSector("Wreck", 1) { Location = new Vector3Int(2, 0, 0) };
        GameSessionSector.ClientSector = sector;
        // Client sector and session coordinates both point at the wreck, so the jump command below
        // targets the sector the NPC is in.
        GameSessionDataManager.ActiveSession.CurrentSessionCoordinates = sector.Location;
        var npcObject = new GameObject("Jumper");
        npcObject.SetActive(false);
        npcObject.AddComponent<PhotonView>();
        var npc = npcObject.AddComponent<SYSALIN.Space.SpaceCraft>();
        npcObject.AddComponent<Rigidbody>().useGravity = false;
        npcObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShooter>();
        npcObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShipMover>();
        var jump = new Gameplay.NPC.AI.BehJumpToSector { objectToSpawnOnEntryPosition = new GameObjectRef() };
        var ai = npcObject.AddComponent<Gameplay.NPC.AI.NpcAI>();
        // Shared jump data: 4 seconds of charge and 1 of jump, the times the later frame counts
        // are measured against.
        ai.sharedData.Add(new Gameplay.NPC.AI.DataVoidJump { ChargeDuration = 4f, JumpDuration = 1f });
        ai.InsertBehaviour(0, jump);
        ai.InsertBehaviour(1, new Gameplay.NPC.AI.BehIdle());
        var rift = npcObject.AddComponent<Gameplay.SectorGameplay.VoidRift>();
        rift.riftDamageCollider = npcObject.AddComponent<CapsuleCollider>();
        npcObject.SetActive(true);
        Engine.RunFrames(1);
        Assert.True(ai.ExecuteCommand(new Gameplay.NPC.AI.CommandVoidJump(sector)));
        // Waits at most 600 frames for the behaviour to reach Charging, so the timed checks below
        // start from the start of the charge.
        for (int i = 0; i < 600 && jump.ActiveBehaviourStep != Gameplay.NPC.AI.BehJumpToSector.JumpToSectorStep.Charging; i++)
            Engine.RunFrame();
        var ended = 0;
        // The counter is attached after charging begins and counts each end-of-jump event.
        npc.OnEndOfJump += () => ended++;

        Engine.RunFrames(180);
        Assert.Equal(Gameplay.NPC.AI.BehJumpToSector.JumpToSectorStep.Charging, jump.ActiveBehaviourStep);
        // 180 frames is 3 of 4 seconds of charge, so the feedback is near 3 / 4 = 0.75, while the
        // rift is open and Stable.
        Assert.InRange(ai.ClientInteractFeedback[0], 0.6f, 0.9f);
        Assert.Equal(Gameplay.SectorGameplay.VoidRift.RiftState.Stable, rift.State);
        // 300 frames in all is past the 4-second charge, so the step is Jumping but the jump has
        // not ended.
        Engine.RunFrames(120);
        Assert.Equal(Gameplay.NPC.AI.BehJumpToSector.JumpToSectorStep.Jumping, jump.ActiveBehaviourStep);
        Assert.Equal(0, ended);
        // Seventy more frames take the jump past its 1 second: it ends exactly once, the NPC is in
        // the target sector and the rift is closed.
        Engine.RunFrames(70);

        Assert.Equal(1, ended);
        Assert.Same(sector, npc.Sector);
        Assert.Equal(Gameplay.SectorGameplay.VoidRift.RiftState.None, rift.State);
    }
    // Job 14: the puzzle's longest run of right keys grades the boost: a short combo (keyed after
    // a slip, which breaks the run) reaches the lower tier, a long one the higher.
    [Theory]
    [InlineData(2, true, 25f)]
    [InlineData(4, false, 50f)]
    public void ThePuzzlesLongestRunGradesTheBoost(int keys, bool slip, float boost)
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
        var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
        typeof(Gameplay.Enhancements.Enhancement).GetField("useRootTarget", flags).SetValue(enhancement, true);
        var effect = ScriptableObject.CreateInstance<Gameplay.Enhancements.EnhancementEffectAsset>();
        effect.ActiveDuration = 20f;
        StatMod Hull(float amount) => new StatMod((int)Gameplay.StatType.HullPoints, StatModType.Flat, amount, null);
        // Two tiers, chosen by the run's score: required score 0 gives +25 hull, required score 1
        // gives +50.
        effect.SuccessfulEffects = new[]
        {
            new Gameplay.Enhancements.EnhancementEffectAsset.Effect { grade = new Gameplay.Enhancements.EnhancementGrade { RequiredScore = 0f }, Modifiers = new List<StatMod> { Hull(25f) } },
            new Gameplay.Enhancements.EnhancementEffectAsset.Effect { grade = new Gameplay.Enhancements.EnhancementGrade { RequiredScore = 1f }, Modifiers = new List<StatMod> { Hull(50f) } },
        };
        effect.FailedModifiers = new List<StatMod>();
        enhancement.AppliedEnhancementEffect = effect;
        var cryptic = go.AddComponent<Gameplay.Cryptic.CrypticKeyCombo>();
        // The combo is the first keys of Up, Left, Down, Right: two keys in the short case, all
        // four in the long one.
        cryptic.combo = new List<AbilityInputAction> { AbilityInputAction.Up, AbilityInputAction.Left, AbilityInputAction.Down, AbilityInputAction.Right }.GetRange(0, keys);
        cryptic.minFailureTime = 1f;
        cryptic.maxFailureTime = 4f;
        var clicker = go.AddComponent<SYSALIN.Client.Ship.Interactions.ClickerInteractable>();
        var activator = go.AddComponent<Gameplay.Enhancements.EnhancementCrypticActivator>();
        typeof(Gameplay.Enhancements.EnhancementCrypticActivator).GetField("cryptic", flags).SetValue(activator, cryptic);
        typeof(Gameplay.Enhancements.EnhancementCrypticActivator).GetField("crypticClicker", flags).SetValue(activator, clicker);
        go.SetActive(true);
        Engine.RunFrames(60);

        clicker.StartClick();
        cryptic.Activate();
        if (slip)
        {
            cryptic.OnAbilityInput(new AbilityInputData(AbilityInputAction.Up, AbilityInputActionType.Down));
            cryptic.OnAbilityInput(new AbilityInputData(AbilityInputAction.Up, AbilityInputActionType.Down));
        }
        foreach (var key in cryptic.combo)
            cryptic.OnAbilityInput(new AbilityInputData(key, AbilityInputActionType.Down));

        Assert.Equal(Gameplay.Enhancements.EnhancementState.Active, enhancement.State);
        // The two-key run after a slip lands on the +25 tier (175); four keys without a slip land
        // on +50 (200).
        Assert.Equal(150f + boost, ship.MaxHitPoints.Value);
    }

    // Find 77: an activator disabled and enabled again hears the clicker once, not twice.
    [Fact]
    public void AReenabledCrypticActivatorStartsThePuzzleOncePerClick()
    {
        Engine.Reset();
        var go = new GameObject("Enhancement");
        go.SetActive(false);
        go.AddComponent<PhotonView>();
        var enhancement = go.AddComponent<Gameplay.Enhancements.Enhancement>();
        enhancement.AppliedEnhancementEffect = ScriptableObject.CreateInstance<Gameplay.Enhancements.EnhancementEffectAsset>();
        var cryptic = go.AddComponent<Gameplay.Cryptic.CrypticKeyCombo>();
        var clicker = go.AddComponent<SYSALIN.Client.Ship.Interactions.ClickerInteractable>();
        var activator = go.AddComponent<Gameplay.Enhancements.EnhancementCrypticActivator>();
        var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
        typeof(Gameplay.Enhancements.EnhancementCrypticActivator).GetField("cryptic", flags).SetValue(activator, cryptic);
        typeof(Gameplay.Enhancements.EnhancementCrypticActivator).GetField("crypticClicker", flags).SetValue(activator, clicker);
        var started = 0;
        var onStarted = new UnityEngine.Events.UnityEvent();
        onStarted.AddListener(() => started++);
        // The private OnCrypticStarted event is swapped for one whose listener counts each start.
        typeof(Gameplay.Enhancements.EnhancementCrypticActivator).GetField("OnCrypticStarted", flags).SetValue(activator, onStarted);
        go.SetActive(true);
        Engine.RunFrames(2);

        // Toggling the activator disables and re-enables it; one click afterwards still starts the
        // puzzle exactly once.
        activator.enabled = false;
        activator.enabled = true;
        clicker.StartClick();

        Assert.Equal(1, started);
    }
}
