/*
 * Checks getting up from a TakeoverChair in an offline Photon room. Each test builds an inactive
 * crewman template and registers it in the default pool's ResourceCache. It then spawns the
 * crewman with PhotonNetwork.Instantiate, adds a Manual-start SittingInChair ability and builds a
 * seat whose view grants ownership on request. The first test checks that LeaveChair clears the
 * seat's owner, raises the static ChairFreed event with that chair and lets another player take
 * the seat. The second sits and leaves twice, then moves the player on the grid and expects no
 * exception.
 */
using System;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using Xunit;

/// <summary>
/// Job 42, leaving a seat: getting up gives the seat's view back, so the seat is free again.
/// </summary>
[Collection("Engine")]
public class ChairLeaveTests
{
    /// <summary>
    /// The seated player leaving through the sitting ability releases the seat's view; the freed
    /// notice goes out and another player's request to sit is granted.
    /// </summary>
    [Fact]
    public void LeavingTheChairReleasesTheSeatForAnotherPlayer()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        new GameObject("GameplayManager").AddComponent<SYSALIN.Game.GameplayManager>();
        var crewObject = new GameObject("Crewman");
        crewObject.SetActive(false);
        crewObject.AddComponent<PhotonView>();
        var locomotion = crewObject.AddComponent<CustomCharacterLocomotion>();
        crewObject.AddComponent<SYSALIN.Game.Player.LocalPlayer>().Locomotion = locomotion;
        ((DefaultPool)PhotonNetwork.PrefabPool).ResourceCache["Crewman"] = crewObject;
        var character = PhotonNetwork.Instantiate("Crewman", Vector3.zero, Quaternion.identity);
        var sitting = character.GetComponent<CustomCharacterLocomotion>().AddAbility<SittingInChair>();
        sitting.StartType = Opsive.UltimateCharacterController.Character.Abilities.Ability.AbilityStartType.Manual;
        var seat = new GameObject("Seat");
        seat.SetActive(false);
        // The seat stays inactive while its ownership option, chair and carrier are set, then gets
        // a frame before anyone sits.
        seat.AddComponent<PhotonView>().OwnershipTransfer = OwnershipOption.Request;
        var chair = seat.AddComponent<TakeoverChair>();
        chair._playerCarryableCarrier = seat.AddComponent<Gameplay.Carryables.Carrier>();
        seat.SetActive(true);
        Engine.RunFrames(1);
        chair.TrySitInChair();
        Assert.True(sitting.IsActive);
        ChairBase freed = null;
        Action<ChairBase> heard = c => freed = c;
        // ChairFreed is static, so the handler is removed right after LeaveChair; left attached,
        // it would go on catching chair events from later tests.
        ChairBase.ChairFreed += heard;

        sitting.LeaveChair(default);

        ChairBase.ChairFreed -= heard;
        Assert.False(sitting.IsActive);
        Assert.Null(chair.photonView.Owner);
        Assert.Same(chair, freed);
        // Bob is a second, non-local player added to the room. His sit request, built as a message
        // from him, is granted, so the seat's view is now owned by him.
        var bob = new Player("Bob", 2, false);
        PhotonNetwork.CurrentRoom.AddPlayer(bob);
        chair.RequestSitInChair(new PhotonMessageInfo(bob, 0, chair.photonView));
        Assert.Same(bob, chair.photonView.Owner);
    }

    /// <summary>
    /// Sitting down and getting up again twice leaves no grid-cell watch behind: a move on the
    /// grid after leaving does not reach the sitting ability.
    /// </summary>
    [Fact]
    public void AMoveAfterLeavingTheChairNoLongerReachesTheSittingAbility()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        new GameObject("GameplayManager").AddComponent<SYSALIN.Game.GameplayManager>();
        var crewObject = new GameObject("Crewman");
        crewObject.SetActive(false);
        crewObject.AddComponent<PhotonView>();
        var locomotion = crewObject.AddComponent<CustomCharacterLocomotion>();
        crewObject.AddComponent<SYSALIN.Game.Player.LocalPlayer>().Locomotion = locomotion;
        ((DefaultPool)PhotonNetwork.PrefabPool).ResourceCache["Crewman"] = crewObject;
        var character = PhotonNetwork.Instantiate("Crewman", Vector3.zero, Quaternion.identity);
        var sitting = character.GetComponent<CustomCharacterLocomotion>().AddAbility<SittingInChair>();
        sitting.StartType = Opsive.UltimateCharacterController.Character.Abilities.Ability.AbilityStartType.Manual;
        var seat = new GameObject("Seat");
        seat.SetActive(false);
        seat.AddComponent<PhotonView>().OwnershipTransfer = OwnershipOption.Request;
        var chair = seat.AddComponent<TakeoverChair>();
        chair._playerCarryableCarrier = seat.AddComponent<Gameplay.Carryables.Carrier>();
        seat.SetActive(true);
        Engine.RunFrames(1);
        // Two full sit-and-leave rounds come before the move, so anything left over from either
        // round would still be in place.
        for (int i = 0; i < 2; i++)
        {
            chair.TrySitInChair();
            Assert.True(sitting.IsActive);
            sitting.LeaveChair(default);
            Assert.False(sitting.IsActive);
        }

        // Record.Exception runs the grid move and returns any exception it throws, or null
        // otherwise.
        var moved = Record.Exception(() => character.GetComponent<SYSALIN.Game.Player.Player>().GridPosition =
            new SYSALIN.Game.Player.PlayerGridPosition(new Gameplay.Atmosphere.RoomPoint { X = 4, Y = 2 }));

        Assert.Null(moved);
        Assert.False(sitting.IsActive);
    }
}
