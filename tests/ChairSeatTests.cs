using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using Xunit;

/// <summary>
/// Job 42, taking a seat: the chair's abilities on the seated character.
/// </summary>
[Collection("Engine")]
public class ChairSeatTests
{
    /// <summary>
    /// Sitting down in a free chair starts its sitting ability on the local character, with the
    /// chair as its chair; the local player freeing the seat stops it.
    /// </summary>
    [Fact]
    public void TakingAFreeChairSeatsTheLocalCharacterAndFreeingItGetsItUp()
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
        Assert.False(sitting.IsActive);

        chair.TrySitInChair();

        Assert.True(sitting.IsActive);
        Assert.Same(chair, sitting.Chair);
        Assert.Same(character, chair.assignedCharacter);

        chair.OnOwnerChange(null, PhotonNetwork.LocalPlayer);
        Assert.False(sitting.IsActive);
        Assert.Null(chair.assignedCharacter);
    }
}
