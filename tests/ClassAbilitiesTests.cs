/*
 * Sets up a test player, binds the class-ability key to it and fills its locomotion with a
 * channelled ability. Each test then presses the key, advances frames and checks two things: the
 * ability's active flag, and its effect on a crate or on the player's fire-rate stat. Both tests
 * clear the shared input singleton in a finally block, so the next test builds its own.
 */
using Gameplay.Utilities;
using Opsive.UltimateCharacterController.Character.Abilities;
using Photon.Pun;
using SYSALIN.Input;
using SYSALIN.Ship.Object;
using UnityEngine;
using Xunit;

/// <summary>
/// Job 46: the class-ability key starts repair instinct, which recharges a container on
/// the ground beside the player until its duration ends (a second press while it runs changes
/// nothing), and empower weapon, whose fire-rate buff
/// lasts as long as it runs.
/// </summary>
public class ClassAbilitiesTests
{
    [Fact]
    public void TheKeyStartsRepairInstinctWhichRechargesAContainerBesideThePlayerUntilItEnds()
    {
        Engine.Reset();
        // GrapplingPlayer comes from another test class and also returns the bound key; calling
        // Trigger(1f) and then Trigger(0f) counts as one press and release.
        var locomotion = HostInviteMenuKeyTests.GrapplingPlayer(out var key).CharacterLocomotion;
        // With a duration of 1 and 50 per second, a crate starting at 10 should end near 10 + 50 ×
        // 1 = 60, which gives the 55–65 window later. A reach of 2 covers the crate placed 1 unit
        // from the origin.
        var repair = new ChannelRepairInstinct
        {
            FiniteTimeDuration = new ModifiableFloat(1f),
            DistanceRechargeCarryablesSuperior = new ModifiableFloat(2f),
            RechargeAmountPerSecCarryablesSuperior = new ModifiableFloat(50f)
        };
        locomotion.Abilities = new Ability[] { repair, new CarryableInteract() };
        var crateObject = new GameObject("Crate");
        // The crate stays inactive until its PhotonView, collider, container and startingAmount
        // are all in place, so its enable-time setup sees every component.
        crateObject.SetActive(false);
        crateObject.transform.SetParent(GameObject.Find("CrewShip").transform);
        crateObject.transform.position = new Vector3(1f, 0f, 0f);
        crateObject.AddComponent<PhotonView>();
        crateObject.AddComponent<BoxCollider>();
        var crate = crateObject.AddComponent<ResourceContainer>();
        crate.startingAmount = 10f;
        crateObject.SetActive(true);
        try
        {
            Engine.RunFrames(2);
            key.Trigger(1f);
            key.Trigger(0f);
            // The ranges assume 30 frames is about half of the one-second duration: 10 + 50 × 0.5
            // = 35, inside 30–40.
            Engine.RunFrames(30);
            Assert.True(repair.IsActive);
            Assert.InRange(crate.Amount, 30f, 40f);

            // Pressed again while it runs: refused, it still ends at its duration.
            key.Trigger(1f);
            key.Trigger(0f);
            // Sixty more frames (90 in all) pass the one-second end. Had the second press
            // restarted the channel, the crate would still be charging and the ability still
            // active.
            Engine.RunFrames(60);
            Assert.False(repair.IsActive);
            float charged = crate.Amount;
            Assert.InRange(charged, 55f, 65f);
            // Thirty idle frames leave the amount exactly unchanged, so charging stops when the
            // ability stops.
            Engine.RunFrames(30);
            Assert.Equal(charged, crate.Amount);
        }
        finally
        {
            // Clearing the input singleton lets the next test create a fresh input service.
            InputService._instance = null;
        }
    }

    [Fact]
    public void TheKeyStartsEmpowerWeaponAndTheFireRateRisesWhileItRuns()
    {
        Engine.Reset();
        // The modifier is set before the player is built and put back to 0 in finally, so other
        // tests see the default fire rate.
        BalanceData.EmpowerWeaponFireRateModifier = 50f;
        var locomotion = HostInviteMenuKeyTests.GrapplingPlayer(out var key).CharacterLocomotion;
        var empower = new ChannelEmpowerWeapon { FiniteTimeDuration = new ModifiableFloat(1f) };
        locomotion.Abilities = new Ability[] { empower };
        try
        {
            Engine.RunFrames(2);
            // A baseline of exactly 1 before the press shows that no buff is left over from an
            // earlier test.
            Assert.Equal(1f, PlayerStatManager.FireRate.Value);
            key.Trigger(1f);
            key.Trigger(0f);
            Engine.RunFrames(30);
            Assert.True(empower.IsActive);
            Assert.True(PlayerStatManager.FireRate.Value > 1f);

            // At 90 frames the one-second duration has passed, and the rate must return to exactly
            // 1, so the buff is fully removed when the ability ends.
            Engine.RunFrames(60);
            Assert.False(empower.IsActive);
            Assert.Equal(1f, PlayerStatManager.FireRate.Value);
        }
        finally
        {
            BalanceData.EmpowerWeaponFireRateModifier = 0f;
            InputService._instance = null;
        }
    }
}
