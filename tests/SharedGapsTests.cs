/*
 * Tests door, switch, socket, profile, kill, breaker, impact-sound, loot and enhancement behaviour
 * through the same calls the game makes. Each test starts from Engine.Reset and builds only the
 * scene objects it needs. Objects are usually built inactive, filled in and then activated, so
 * their Unity start-up callbacks find the fields already set. Engine.RunFrame or RunFrames
 * advances the scene where a result only shows after an update, and host-side tests first join an
 * offline room. The Engine collection stops xUnit from running these tests in parallel with others
 * that share the engine state.
 */
using Gameplay.Carryables;
using Gameplay.Power;
using Gameplay.SpacePlatforms;
using Gameplay.Utilities;
using Photon.Pun;
using PlatformAbstractionLayer;
using ResourceAssets;
using SYSALIN.Objects;
using SYSALIN.Profile;
using SYSALIN.Space;
using SYSALIN.Client.Ship.Interactions;
using UnityEngine;
using Xunit;

/// <summary>
/// Gaps that many jobs share: the state values behind doors and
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
        // The object stays inactive while components and fields are added, so the door's Awake and
        // OnEnable run only once SetActive(true) is called, with IsOpen and DoorAnimator already
        // assigned.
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

    /// <summary>
    /// Builds a switch whose controlled value is the ChangeResponsiveBool member named by member on
    /// owner; callers pass nameof so the string follows a rename.
    /// </summary>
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
        // The blocker points at the lock switch's own stateIndicator, so setting that bool to true
        // is what stops the door switch.
        doorSwitch.ChangeBlocker = new MemberReference<ChangeResponsiveBool> { Component = lockHolder, Member = nameof(SwitchClicker.stateIndicator) };
        // One frame lets the newly added components start before the first click.
        Engine.RunFrame();

        // Each StartClick flips the controlled value, false to true here and true to false on the
        // next click, and the animator's isOpen parameter follows within the same call.
        doorSwitch.StartClick();
        Assert.True(door.IsOpen.Value);
        Assert.True(door.DoorAnimator.GetBool("isOpen"));
        Assert.True(doorSwitch.OnState);

        doorSwitch.StartClick();
        Assert.False(door.IsOpen.Value);
        Assert.False(door.DoorAnimator.GetBool("isOpen"));

        // With the blocker true, the third click is expected to leave the door closed and the
        // animator unchanged.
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
        // The validator refuses any set to the value already held. Trace: false to true passes,
        // the lock's nested true to false passes, and the last false to false is refused, so
        // declined ends at 1.
        door.IsOpen.AddValidator((oldVal, newVal) => newVal != oldVal);
        // The door is disabled while the lock subscribes and enabled afterwards, which is what
        // orders the lock's handler ahead of the door's.
        door.enabled = false;
        // A lock that shuts the door again the moment it opens, heard before the door's own reaction.
        door.IsOpen.OnChange += open =>
        {
            if (open)
                door.IsOpen.Value = false;
        };
        door.enabled = true;

        // The outer set to true ends as false, and the animator must show the nested false rather
        // than the outer true.
        door.IsOpen.Value = true;
        Assert.False(door.IsOpen.Value);
        Assert.False(door.DoorAnimator.GetBool("isOpen"));

        door.IsOpen.Value = false;
        Assert.Equal(1, declined);
    }

    /// <summary>
    /// Builds a carryable battery whose provider gives the requested power; the object is activated
    /// only after the provider's fields are set.
    /// </summary>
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
        // In an offline room the local client is the master, which is the host path under test.
        Rooms.JoinOfflineRoom();
        var go = new GameObject("BatterySocket");
        go.SetActive(false);
        go.AddComponent<PhotonView>();
        var socket = go.AddComponent<PowerProvidingSocket>();
        socket._carrier = go.AddComponent<Carrier>();
        // An empty IntModifier starts the socket with no power; the insert sets its Amount from
        // the battery's provider.
        socket.PowerProvided = new IntModifier();
        go.SetActive(true);
        Engine.RunFrame();
        var battery = MakeBattery(5);
        var inserted = new System.Collections.Generic.List<CarryableObject>();
        // Records each carryable the socket reports as inserted, so the test can check that the
        // event fires exactly once, for the first battery.
        socket.onCarryableInserted.actionEvent += (s, player, carryable) => inserted.Add(carryable);

        bool done = false;
        // done is true right after the call, so the insert finished without a frame passing.
        socket.TryInsertCarryable(battery).Done(() => done = true);
        Assert.True(done);
        Assert.Same(battery, socket.Payload);
        Assert.Same(battery.GetComponent<PowerProvider>(), socket.ConnectedProvider);
        Assert.Equal(5, socket.PowerProvided.Amount);
        Assert.Equal(new[] { battery }, inserted);

        bool refused = false;
        // The 7-power battery is refused through Catch, and the socket keeps the first battery
        // with Amount 5, not 7.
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
        // Clears local preferences so the first login finds nothing left over from earlier runs.
        PlayerPrefs.DeleteAll();
        var flashlights = ScriptableObject.CreateInstance<PlayerFlashlightContainer>();
        var wide = ScriptableObject.CreateInstance<PlayerFlashlight>();
        // The same string is parsed into wideId below, and the assertions rely on that id matching
        // the flashlight registered here.
        wide.name = "FLASHLIGHT-FRESH-PROFILE";
        flashlights.TryRegisterAsset(wide);
        var wideId = GUIDUnion.Parse("FLASHLIGHT-FRESH-PROFILE");

        // Each Login(true) yields a new PlayerProfile.Instance, so the second login must read back
        // what the first one saved.
        PlayFabPlayerManager.Login(true);
        var profile = PlayerProfile.Instance;
        Assert.Empty(profile.UnlockedItems.Items);
        Assert.Empty(profile.PlayerBlockList.Items);
        Assert.False(profile.Achievements.IsCompleted(wideId));
        var unlocked = new System.Collections.Generic.List<GUIDUnion?>();
        // Captures the item of each unlock notification; the single add should yield exactly
        // wideId.
        profile.UnlockedItems.Events.OnNotification += (kind, category, item) => unlocked.Add(item);

        profile.UnlockedItems.AddItem(flashlights, wideId);
        profile.PlayerBlockList.BlockPlayer(new BlockedPlayerEntry("PF-RIVAL", Platform.Windows, new UserID("7656"), "Rival", System.DateTime.UtcNow));
        Assert.Equal(new GUIDUnion?[] { wideId }, unlocked);
        // LastSaveError is checked before and after SaveAll, so a failure can be pinned to the
        // explicit save.
        Assert.False(profile.Profile.LastSaveError);
        ((LocalPlayerProfile)profile).SaveAll();
        Assert.False(profile.Profile.LastSaveError);

        PlayFabPlayerManager.Login(true);
        var reloaded = PlayerProfile.Instance;
        Assert.NotSame(profile, reloaded);
        Assert.True(reloaded.UnlockedItems.HasItem(flashlights, wideId));
        // Only the one blocked entry survives the reload, and it is matched by its PlayFab id.
        Assert.Equal("PF-RIVAL", Assert.Single(reloaded.PlayerBlockList.Items).PlayFabID);
    }

    // The host kills an object: every peer checks it with the master, and its owner destroys it
    // as a death, so the listeners (loot droppers, missions, markers) hear OnDestroyed.
    [Fact]
    public void AnOrbitObjectKilledOnTheHostDiesWithItsDestroyedEvent()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var go = new GameObject("Drone");
        go.AddComponent<PhotonView>();
        var drone = go.AddComponent<OrbitObject>();
        Engine.RunFrame();
        var destroyed = new System.Collections.Generic.List<OrbitObject>();
        // Subscribed before Kill so that the death event, which arrives on a later frame, is
        // caught.
        drone.OnDestroyed += destroyed.Add;

        drone.Kill();
        // The kill resolves over one frame. The drone must then have raised OnDestroyed exactly
        // once and been destroyed, which Unity's overloaded == null reports.
        Engine.RunFrame();

        Assert.Equal(new[] { drone }, destroyed);
        Assert.True(drone == null);
    }

    // Two breakers carry one power type each to the systems under the ship's protected system:
    // the one that trips turns off only the system it carries, and that one comes back with it.
    [Fact]
    public void ATrippedBreakerTurnsOffOnlyTheSystemItCarries()
    {
        Engine.Reset();
        var ship = new GameObject("Ship");
        ship.AddComponent<PhotonView>();
        ship.AddComponent<MovingSpacePlatform>();
        var systemObject = new GameObject("Power");
        systemObject.transform.SetParent(ship.transform);
        systemObject.AddComponent<PhotonView>();
        var system = systemObject.AddComponent<ProtectedPowerSystem>();
        // These small break, shift-speed and temperature values are what let the trip and the
        // recovery happen within the loop caps below.
        system.PowerBreakerConfig = ScriptableObject.CreateInstance<PowerBreakerConfig>();
        system.PowerBreakerConfig.BreakTime = 1f;
        system.BreakerTemperatureShiftSpeed = new ModifiableFloat(1f);
        system.NextBreakTemperature = 10f;
        var children = new PowerSystem[2];
        for (int i = 0; i < 2; i++)
        {
            var childObject = new GameObject("Grid" + i);
            childObject.transform.SetParent(systemObject.transform);
            childObject.AddComponent<PhotonView>();
            children[i] = childObject.AddComponent<PowerSystem>();
            // Power types 1 and 2 tie child i to breaker i through breaker.Powers.
            children[i].PowerType = i + 1;
            var breaker = new GameObject("Breaker" + i).AddComponent<PowerBreaker>();
            breaker.PowerSystem = system;
            breaker.BreakerDiode = breaker.gameObject.AddComponent<SYSALIN.Client.Ship.Views.Diode>();
            breaker.Powers.Add(i + 1);
            // Power is 1 for the first breaker and 0 for the second; the test expects only the
            // first to trip.
            breaker.Power = new ModifiableFloat(1f - i);
            breaker.isOn = true;
            system.Breakers.Add(breaker);
        }
        // The protected system and both children are switched on before ticking, so each child's
        // powered state depends only on its breaker.
        system.RequestPowerChange(true);
        children[0].RequestPowerChange(true);
        children[1].RequestPowerChange(true);

        // FixedUpdate is called directly, at most 100 times, and the loop stops as soon as breaker
        // 0 opens; the cap keeps it from spinning forever if the breaker never trips.
        for (int i = 0; i < 100 && system.Breakers[0].isOn; i++)
        {
            system.FixedUpdate();
        }
        Assert.False(system.Breakers[0].isOn);
        Assert.False(children[0].IsPowered());
        Assert.True(children[1].IsPowered());
        // The parent stays powered, because the trip cuts only the child fed by that breaker's
        // power type.
        Assert.True(system.IsPowered());

        // Ticking goes on, at most 200 times, until breaker 0 closes again; its child must then be
        // powered with no new request.
        for (int i = 0; i < 200 && !system.Breakers[0].isOn; i++)
        {
            system.FixedUpdate();
        }
        Assert.True(system.Breakers[0].isOn);
        Assert.True(children[0].IsPowered());
    }

    // Another player's hit meets no defense: the sound processor looks its effects up under None.
    [Fact]
    public void AnotherPlayersBufferedHitIsHeardWithNoDefense()
    {
        Engine.Reset();
        var hud = new GameObject("ImpactSounds");
        var sounds = hud.AddComponent<BufferedEvents.Impacts.SFXImpactsProcessor>();
        var buffer = hud.AddComponent<BufferedEvents.Impacts.ImpactsBuffer>();
        var manager = BufferedEvents.EventBuffersManager.Instance;
        // The buffer and the sound processor are put straight into the manager's tables under
        // ImpactData, so AddEvent reaches them without any scene lookup.
        manager._buffers[typeof(BufferedEvents.Impacts.ImpactData)] = buffer;
        manager._processorLists[typeof(BufferedEvents.Impacts.ImpactData)] = new System.Collections.Generic.List<BufferedEvents.EventsProcessor> { sounds };
        var part = new GameObject("HullPart");
        part.SetActive(false);
        var hull = part.AddComponent<DestroyableComponent>();
        hull.MaxHitPoints.SetBaseValue(100f);
        hull.centralPosition = part.transform;
        Engine.RunFrame();

        // The hit is built with Shield, yet the next assertion expects its DefenseType to read
        // None.
        var hit = new BufferedEvents.Impacts.ImpactData(hull, SYSALIN.Client.Combat.DefenseType.Shield, 10f, BufferedEvents.Impacts.ImpactSize.Medium, ScriptableObject.CreateInstance<Gameplay.Damage.DamageType>(), Vector3.up, Quaternion.identity, false);
        Assert.Same(SYSALIN.Client.Combat.DefenseType.None, hit.DefenseType);
        manager.AddEvent(hit);
        // After one frame the buffer must be empty, meaning the processor has taken the hit.
        Engine.RunFrames(1);

        Assert.Empty(buffer.Buffer);
    }

    // Gameplay job 17: an NPC the host kills drops the sector's loot where it died.
    [Fact]
    public void AKilledNpcDropsTheSectorsLootWhereItDied()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var prefab = new GameObject("ITEM-DEATH-MEDKIT");
        prefab.SetActive(false);
        prefab.AddComponent<PhotonView>();
        // The prefab is registered under its object name, which is the same string the medkit's
        // guid is parsed from.
        ScriptableObject.CreateInstance<CloneStarObjectContainer>().TryRegisterAsset(prefab.AddComponent<CarryableObject>());
        var medkit = new CraftableItemRef { guid = GUIDUnion.Parse("ITEM-DEATH-MEDKIT") };
        var table = ScriptableObject.CreateInstance<Gameplay.Loot.LootTable>();
        // The UNCOMMON drop limit, the loot entry and the roll config must all agree on rarity for
        // the one medkit to be rolled.
        table.MaxDropsPerSectorPerRarity = new System.Collections.Generic.Dictionary<Gameplay.Loot.LootRarities, Gameplay.Loot.MaxDropConfig> { [Gameplay.Loot.LootRarities.UNCOMMON] = new Gameplay.Loot.MaxDropConfig() };
        table.Loot = new System.Collections.Generic.List<Gameplay.Loot.LootTableEntry>
        {
            new Gameplay.Loot.LootTableEntry { ItemRef = medkit, Amount = 1, LootRarity = Gameplay.Loot.LootRarities.UNCOMMON },
        };
        var sector = new GameSessionSector("Wreck", 0);
        sector.CompiledSectorData.Settings.deathLootTable = table;
        sector.CompiledSectorData.Settings.deathLootRollConfigs.Add(new Gameplay.Loot.LootRollConfig { Rarity = Gameplay.Loot.LootRarities.UNCOMMON });
        var session = new GameSession();
        session.AvailableSectors[0] = sector;
        new GameObject("GameSessionManager").AddComponent<GameSessionManager>().GameSession = session;
        SYSALIN.Game.Scenarios.GameSessionSectorManager.Instance.CurrentSector = sector;
        var tracker = new GameObject("RoomPlayersTracker").AddComponent<RoomPlayersTracker>();
        // Adds the local player to the room tracker under its actor number.
        tracker.Players[PhotonNetwork.LocalPlayer.ActorNumber] = new RoomPlayer { Player = PhotonNetwork.LocalPlayer };
        var managerObject = new GameObject("LootManager");
        managerObject.AddComponent<PhotonView>();
        managerObject.AddComponent<Gameplay.Loot.LootManager>();
        new GameObject("Hangar").AddComponent<Gameplay.Loot.Hangar>();
        var npc = new GameObject("Drone");
        // The drop is expected at exactly this position.
        npc.transform.position = new Vector3(50, 0, 0);
        npc.AddComponent<PhotonView>();
        var drone = npc.AddComponent<OrbitObject>();
        npc.AddComponent<Gameplay.Loot.LootOnDeathDropper>();
        Engine.RunFrames(1);

        drone.Kill();
        Engine.RunFrame();

        // Unity names instantiated copies with a (Clone) suffix, and FindObjectsOfType(true) also
        // returns inactive objects, which matters because the prefab was inactive when it was
        // registered.
        var dropped = System.Array.Find(Object.FindObjectsOfType<CarryableObject>(true), c => c.name == "ITEM-DEATH-MEDKIT(Clone)");
        Assert.NotNull(dropped);
        Assert.Equal(new Vector3(50, 0, 0), dropped.transform.position);
    }

    // Gameplay job 14: an activated enhancement stays active for its duration, then cools down
    // and is ready again; its state is what the terminal and HUD read.
    [Fact]
    public void AnActivatedEnhancementRunsItsDurationThenCoolsDownToInactive()
    {
        Engine.Reset();
        var go = new GameObject("Enhancement");
        go.AddComponent<PhotonView>();
        var enhancement = go.AddComponent<Gameplay.Enhancements.Enhancement>();
        var effect = ScriptableObject.CreateInstance<Gameplay.Enhancements.EnhancementEffectAsset>();
        // Active and cooldown durations are both 4; the frame counts below put one check inside
        // the active span, one in the cooldown and one after it.
        effect.ActiveDuration = 4f;
        effect.CooldownDuration = 4f;
        effect.SuccessfulEffects = new[] { new Gameplay.Enhancements.EnhancementEffectAsset.Effect { Modifiers = new System.Collections.Generic.List<StatMod>() } };
        enhancement.AppliedEnhancementEffect = effect;
        // Sixty frames before subscribing let the enhancement start, so only changes caused by the
        // request are recorded.
        Engine.RunFrames(60);
        var heard = new System.Collections.Generic.List<Gameplay.Enhancements.EnhancementState>();
        enhancement.CurrentState.Changed += heard.Add;

        // The state is already Active right after the call, before any frame runs.
        enhancement.RequestStateChange(Gameplay.Enhancements.EnhancementState.Active, 1f);
        Assert.Equal(Gameplay.Enhancements.EnhancementState.Active, enhancement.CurrentState.Value);
        Engine.RunFrames(60);
        Assert.Equal(Gameplay.Enhancements.EnhancementState.Active, enhancement.State);
        Engine.RunFrames(270);
        Assert.Equal(Gameplay.Enhancements.EnhancementState.Cooldown, enhancement.State);
        Engine.RunFrames(300);
        Assert.Equal(Gameplay.Enhancements.EnhancementState.Inactive, enhancement.State);
        // Changed must report each of the three transitions once and in this order.
        Assert.Equal(new[] { Gameplay.Enhancements.EnhancementState.Active, Gameplay.Enhancements.EnhancementState.Cooldown, Gameplay.Enhancements.EnhancementState.Inactive }, heard);
    }
}
