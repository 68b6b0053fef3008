using Gameplay.Carryables;
using Gameplay.Power;
using Gameplay.SpacePlatforms;
using Gameplay.Utilities;
using Photon.Pun;
using PlatformAbstractionLayer;
using ResourceAssets;
using SYSALIN.Objects;
using SYSALIN.Profile;
using SYSALIN.Client.Ship.Interactions;
using UnityEngine;
using Xunit;

/// <summary>
/// Gaps that many jobs share (issue 28, points 1, 2, 3 and 6): the state values behind doors and
/// switches, socket inserts on the host, the player's profile collections, and first-commit code
/// whose meaning had changed.
/// </summary>
[Collection("Engine")]
public class SharedGapsTests
{
    /// <summary>
    /// A platform door as a scene holds it: its view, its animator, no power drain.
    /// </summary>
    static SpacePlatformPoweredDoor MakeDoor()
    {
        var go = new GameObject("Door");
        go.SetActive(false);
        go.AddComponent<PhotonView>();
        var door = go.AddComponent<SpacePlatformPoweredDoor>();
        door.ignorePowerSystem = true;
        door.IsOpen = new ChangeResponsiveBool();
        door.DoorAnimator = go.AddComponent<Animator>();
        go.SetActive(true);
        return door;
    }

    static SwitchClicker MakeSwitch(MonoBehaviour owner, string member)
    {
        var clicker = new GameObject("Switch").AddComponent<SwitchClicker>();
        clicker.ControlledValue = new MemberReference<ChangeResponsiveBool> { Component = owner, Member = member };
        return clicker;
    }

    [Fact]
    public void ASwitchOpensAndClosesItsDoorUnlessTheLockIsOn()
    {
        Engine.Reset();
        var door = MakeDoor();
        var doorSwitch = MakeSwitch(door, nameof(SpacePlatformPoweredDoor.IsOpen));
        var lockHolder = new GameObject("Lock").AddComponent<SwitchClicker>();
        lockHolder.stateIndicator = new ChangeResponsiveBool();
        doorSwitch.ChangeBlocker = new MemberReference<ChangeResponsiveBool> { Component = lockHolder, Member = nameof(SwitchClicker.stateIndicator) };
        Engine.RunFrame();

        doorSwitch.StartClick();
        Assert.True(door.IsOpen.Value);
        Assert.True(door.DoorAnimator.GetBool("isOpen"));
        Assert.True(doorSwitch.OnState);

        doorSwitch.StartClick();
        Assert.False(door.IsOpen.Value);
        Assert.False(door.DoorAnimator.GetBool("isOpen"));

        lockHolder.stateIndicator.Value = true;
        doorSwitch.StartClick();
        Assert.False(door.IsOpen.Value);
        Assert.False(door.DoorAnimator.GetBool("isOpen"));
    }

    [Fact]
    public void AChangeItsConditionsRefuseIsDeclinedAndANestedChangeIsTheLastTheReactionsHear()
    {
        Engine.Reset();
        var door = MakeDoor();
        int declined = 0;
        door.IsOpen.OnChangeDeclined += () => declined++;
        door.IsOpen.AddValidator((oldVal, newVal) => newVal != oldVal);
        door.enabled = false;
        // A lock that shuts the door again the moment it opens, heard before the door's own reaction.
        door.IsOpen.OnChange += open =>
        {
            if (open)
                door.IsOpen.Value = false;
        };
        door.enabled = true;

        door.IsOpen.Value = true;
        Assert.False(door.IsOpen.Value);
        Assert.False(door.DoorAnimator.GetBool("isOpen"));

        door.IsOpen.Value = false;
        Assert.Equal(1, declined);
    }

    static CarryableObject MakeBattery(int power)
    {
        var go = new GameObject("Battery");
        go.SetActive(false);
        go.AddComponent<PhotonView>();
        var battery = go.AddComponent<CarryableObject>();
        var provider = go.AddComponent<PowerProvider>();
        provider.PowerProvided = new ModifiableInt(power);
        provider.powerProvidedExternallyBlocked = true;
        go.SetActive(true);
        return battery;
    }

    // The host inserts at once: the socket hears the battery come in and takes its power; a
    // full socket refuses the next one.
    [Fact]
    public void ABatteryInsertedOnTheHostFeedsItsSocketAndAFullSocketRefusesTheNext()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var go = new GameObject("BatterySocket");
        go.SetActive(false);
        go.AddComponent<PhotonView>();
        var socket = go.AddComponent<PowerProvidingSocket>();
        socket._carrier = go.AddComponent<Carrier>();
        socket.PowerProvided = new IntModifier();
        go.SetActive(true);
        Engine.RunFrame();
        var battery = MakeBattery(5);
        var inserted = new System.Collections.Generic.List<CarryableObject>();
        socket.onCarryableInserted.actionEvent += (s, player, carryable) => inserted.Add(carryable);

        bool done = false;
        socket.TryInsertCarryable(battery).Done(() => done = true);
        Assert.True(done);
        Assert.Same(battery, socket.Payload);
        Assert.Same(battery.GetComponent<PowerProvider>(), socket.ConnectedProvider);
        Assert.Equal(5, socket.PowerProvided.Amount);
        Assert.Equal(new[] { battery }, inserted);

        bool refused = false;
        socket.TryInsertCarryable(MakeBattery(7)).Catch(e => refused = true);
        Assert.True(refused);
        Assert.Same(battery, socket.Payload);
        Assert.Equal(5, socket.PowerProvided.Amount);
    }

    // A first start: nothing saved. The profile loads and saves empty, takes an unlock and a
    // block, and the next login reads both back.
    [Fact]
    public void AFreshProfileLoadsSavesUnlocksAndBlocksAndTheNextLoginReadsThemBack()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        var flashlights = ScriptableObject.CreateInstance<PlayerFlashlightContainer>();
        var wide = ScriptableObject.CreateInstance<PlayerFlashlight>();
        wide.name = "FLASHLIGHT-FRESH-PROFILE";
        flashlights.TryRegisterAsset(wide);
        var wideId = GUIDUnion.Parse("FLASHLIGHT-FRESH-PROFILE");

        PlayFabPlayerManager.Login(true);
        var profile = PlayerProfile.Instance;
        Assert.Empty(profile.UnlockedItems.Items);
        Assert.Empty(profile.PlayerBlockList.Items);
        Assert.False(profile.Achievements.IsCompleted(wideId));
        var unlocked = new System.Collections.Generic.List<GUIDUnion?>();
        profile.UnlockedItems.Events.OnNotification += (kind, category, item) => unlocked.Add(item);

        profile.UnlockedItems.AddItem(flashlights, wideId);
        profile.PlayerBlockList.BlockPlayer(new BlockedPlayerEntry("PF-RIVAL", Platform.Windows, new UserID("7656"), "Rival", System.DateTime.UtcNow));
        Assert.Equal(new GUIDUnion?[] { wideId }, unlocked);
        Assert.False(profile.Profile.LastSaveError);
        ((LocalPlayerProfile)profile).SaveAll();
        Assert.False(profile.Profile.LastSaveError);

        PlayFabPlayerManager.Login(true);
        var reloaded = PlayerProfile.Instance;
        Assert.NotSame(profile, reloaded);
        Assert.True(reloaded.UnlockedItems.HasItem(flashlights, wideId));
        Assert.Equal("PF-RIVAL", Assert.Single(reloaded.PlayerBlockList.Items).PlayFabID);
    }
}
