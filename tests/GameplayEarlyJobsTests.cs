using Gameplay.CompositeWeapons;
using Gameplay.Tags;
using Gameplay.Utilities;
using SYSALIN.Ship.Hull;
using Photon.Pun;
using ResourceAssets;
using UnityEngine;
using Xunit;

/// <summary>
/// Gameplay jobs 1 to 20: turrets built from a design, crewed, aimed and fired, their
/// ammunition, and the player's perks.
/// </summary>
[Collection("Engine")]
public class GameplayEarlyJobsTests
{
    static T Prefab<T>(UnlockContainer parts, string name) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        var part = go.AddComponent<T>();
        parts.TryRegisterAsset(part);
        return part;
    }

    static R Ref<R>(string name) where R : ResourceAssetRef, new() => new R { guid = GUIDUnion.Parse(name) };

    /// <summary>
    /// A one-barrel turret as a ship prefab holds it: its mounts under a tagged ship, a design
    /// listed with its parts and stat descriptors, and a gunner holding it.
    /// </summary>
    internal static CompositeWeaponModule MakeTurret(float feederFireRate = 600f, SYSALIN.Ship.Modules.CarryablesSocketProvider ammoRack = null)
    {
        Rooms.JoinOfflineRoom();
        var parts = ScriptableObject.CreateInstance<UnlockContainer>();
        var pivot = Prefab<WeaponPivot>(parts, "PART-PIVOT");
        pivot.UnlockedPitch = true;
        pivot.MinAngleYaw = -45;
        pivot.MaxAngleYaw = 45;
        new GameObject("Yaw").AddComponent<PivotYawElement>().transform.SetParent(pivot.transform);
        new GameObject("Pitch").AddComponent<PivotPitchElement>().transform.SetParent(pivot.transform);
        var scope = Prefab<WeaponScope>(parts, "PART-SCOPE");
        scope.ControlFeedCamera = scope.gameObject.AddComponent<Cinemachine.CinemachineVirtualCamera>();
        scope.ZoomedInStatModifiers = new StatMod[0];
        scope.ZoomInModifier = new ModifiableFloat(1f);
        var feeder = Prefab<WeaponFeederContinous>(parts, "PART-FEEDER");
        feeder.OnFireStarted = new UnityEngine.Events.UnityEvent();
        feeder.OnFireStopped = new UnityEngine.Events.UnityEvent();
        feeder.FireMode = SYSALIN.Ship.Modules.Weapons.BarrelFireMode.ContinousFire;
        feeder.ContinuousFire = true;
        Prefab<SimpleWeaponCasing>(parts, "PART-CASING");
        var magazine = Prefab<BulletMagazine>(parts, "PART-MAGAZINE");
        magazine.MaxLoadedBullets = 4;
        magazine.ammoLoaded = 2;
        magazine._socketProvider = ammoRack ?? magazine.gameObject.AddComponent<SYSALIN.Ship.Modules.CarryablesSocketProvider>();
        var barrel = Prefab<WeaponBarrelBase>(parts, "PART-BARREL");
        barrel.OnFire = new UnityEngine.Events.UnityEvent();
        barrel._projectile = new GameObject("Ray").AddComponent<RayProjectile>();
        barrel._projectile.transform.SetParent(barrel.transform);
        var presentation = Prefab<WeaponBarrelPresentation>(parts, "PART-BARREL-LOOK");
        presentation.ElementPrefab = barrel;
        var feederStats = ScriptableObject.CreateInstance<FeederStatDescriptor>();
        feederStats.name = "STATS-FEEDER";
        feederStats.FireRate = new PipModifiableFloat(feederFireRate);
        parts.TryRegisterAsset(feederStats);

        var design = ScriptableObject.CreateInstance<CompositeWeaponData>();
        design.name = "WEAPON-TEST";
        design.Data = new CompositeWeapon
        {
            PivotElement = Ref<WeaponPivotRef>("PART-PIVOT"),
            ScopeElement = Ref<WeaponScopeRef>("PART-SCOPE"),
            FeederElement = Ref<WeaponFeederRef>("PART-FEEDER"),
            CasingElement = Ref<WeaponCasingRef>("PART-CASING"),
            MagazineElement = Ref<WeaponMagazineRef>("PART-MAGAZINE"),
            FeederStats = Ref<WeaponStatDescriptorRef>("STATS-FEEDER"),
            BarrelElements = new WeaponBarrelPresentations(),
        };
        design.Data.BarrelElements.LegacyElementReferences.Add(Ref<TypedAssetRef<WeaponBarrelPresentation>>("PART-BARREL-LOOK"));
        ScriptableObject.CreateInstance<CompositeWeaponDataContainer>().TryRegisterAsset(design);

        var ship = new GameObject("Ship");
        ship.AddComponent<TagComponent>();
        var turretObject = new GameObject("Turret");
        turretObject.SetActive(false);
        turretObject.transform.SetParent(ship.transform);
        turretObject.AddComponent<PhotonView>();
        var turret = turretObject.AddComponent<CompositeWeaponModule>();
        foreach (var mount in new[] { "Top", "Bottom", "Magazine", "ModRack" })
            new GameObject(mount).transform.SetParent(turretObject.transform);
        turret.TopPivotMountPoint = turretObject.transform.Find("Top");
        turret.BottomPivotMountPoint = turretObject.transform.Find("Bottom");
        turret.MagazineMountPoint = turretObject.transform.Find("Magazine");
        turret.ModRackMountPoint = turretObject.transform.Find("ModRack");
        turret.CompositeDataRef = Ref<CompositeWeaponDataRef>("WEAPON-TEST");
        turretObject.SetActive(true);
        Engine.RunFrames(2);
        return turret;
    }

    // Job 1: the turret builds its parts from the design and takes its fire rate from the feeder.
    [Fact]
    public void ATurretIsBuiltFromItsDesignWithTheFeedersFireRate()
    {
        Engine.Reset();
        var turret = MakeTurret(600f);

        Assert.NotNull(turret.TopElementsCollection.Feeder);
        Assert.Single(turret.barrelList);
        Assert.NotNull(turret.MagazineModule);
        Assert.Same(turret, turret.TopElementsCollection.Feeder.WeaponBase);
        Assert.Same(turret.MagazineModule, turret.TopElementsCollection.Feeder.Magazine);
        // The module's 300 plus the feeder's 600, and the feeder's 10 shots a second as a percent
        // of the base.
        Assert.Equal(300f + 600f + 300f * 10f / 100f, turret.FireRate.Value, 2);
    }

    // Job 2: the gunner's aim reaches the pivot, which turns within its yaw limits; a weapon
    // nobody controls ignores it.
    [Fact]
    public void TheGunnersAimTurnsThePivotWithinItsLimits()
    {
        Engine.Reset();
        var turret = MakeTurret();
        var pivot = turret.pivotRoot;

        turret.SendInput(WeaponActionType.TorpedoWeaponYaw, new Vector2(0, 30));
        Assert.Equal(Vector2.zero, pivot.QuatToPerspectiveRot(pivot.localRotation));

        turret.PlayerTakeoverLocal();
        turret.SendInput(WeaponActionType.TorpedoWeaponYaw, new Vector2(0, 30));
        Assert.Equal(30f, pivot.QuatToPerspectiveRot(pivot.localRotation).y, 2);
        turret.SendInput(WeaponActionType.TorpedoWeaponYaw, new Vector2(0, 30));
        Assert.Equal(45f, pivot.QuatToPerspectiveRot(pivot.localRotation).y, 2);
    }

    // A pivot with uneven yaw limits turns by the gunner's input alone and stops at its own limit.
    [Fact]
    public void APivotWithUnevenLimitsTurnsByTheInputAndStopsAtItsLimit()
    {
        Engine.Reset();
        var turret = MakeTurret();
        var pivot = turret.pivotRoot;
        pivot.MinAngleYaw = -30;
        pivot.MaxAngleYaw = 50;
        turret.PlayerTakeoverLocal();

        turret.SendInput(WeaponActionType.TorpedoWeaponYaw, new Vector2(0, 20));
        Assert.Equal(20f, pivot.QuatToPerspectiveRot(pivot.localRotation).y, 2);
        turret.SendInput(WeaponActionType.TorpedoWeaponYaw, new Vector2(0, 20));
        Assert.Equal(40f, pivot.QuatToPerspectiveRot(pivot.localRotation).y, 2);
        turret.SendInput(WeaponActionType.TorpedoWeaponYaw, new Vector2(0, 20));
        Assert.Equal(50f, pivot.QuatToPerspectiveRot(pivot.localRotation).y, 2);
    }

    // Job 3: pulling the trigger starts a salvo that fires the barrel and spends the magazine's
    // rounds; with the magazine empty the barrel stays quiet, and releasing ends the salvo.
    [Fact]
    public void PullingTheTriggerFiresTheBarrelUntilTheMagazineIsEmpty()
    {
        Engine.Reset();
        var turret = MakeTurret();
        var barrel = turret.barrelList[0];
        var magazine = (BulletMagazine)turret.MagazineModule;
        int shots = 0, salvosEnded = 0;
        barrel.OnFire.AddListener(() => shots++);
        turret.OnSalvoEnded += _ => salvosEnded++;
        turret.PlayerTakeoverLocal();

        turret.SendInput(WeaponActionType.Shoot, true);
        Engine.RunFrames(120);
        Assert.True(turret.IsShooting);
        Assert.Equal(2, shots);
        Assert.Equal(0f, magazine.AmmoLoaded);

        turret.SendInput(WeaponActionType.Shoot, false);
        Assert.False(turret.IsShooting);
        Assert.Equal(1, salvosEnded);
    }

    // A barrel that spaces its volley out fires each shot once, and each volley costs one round.
    [Fact]
    public void ABarrelWithDelayedMultiFireFiresEachShotOnce()
    {
        Engine.Reset();
        var turret = MakeTurret();
        var barrel = turret.barrelList[0];
        barrel.useDelayedMultiFire = true;
        barrel.multiFireInterval = 0.05f;
        var magazine = (BulletMagazine)turret.MagazineModule;
        int shots = 0;
        barrel.OnFire.AddListener(() => shots++);
        turret.PlayerTakeoverLocal();

        turret.SendInput(WeaponActionType.Shoot, true);
        Engine.RunFrames(120);

        Assert.Equal(2, shots);
        Assert.Equal(0f, magazine.AmmoLoaded);
    }

    // Job 4: the gunner's reload tops the magazine up from the ammo crate in its rack; a crate
    // that holds no ammunition loads nothing, and the short reload costs a round. The reload
    // takes its time before the magazine is loaded.
    [Theory]
    [InlineData(SYSALIN.Ship.Object.ResourceType.SmallAmmo, 4f, 8f)]
    [InlineData(SYSALIN.Ship.Object.ResourceType.Oxygen, 1f, 10f)]
    public void ReloadingLoadsTheMagazineFromTheCrateInItsRack(SYSALIN.Ship.Object.ResourceType kind, float loaded, float left)
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var rackObject = new GameObject("AmmoRack");
        rackObject.SetActive(false);
        rackObject.AddComponent<PhotonView>();
        var socket = rackObject.AddComponent<CarryablesSocket>();
        socket._carrier = rackObject.AddComponent<Gameplay.Carryables.Carrier>();
        var rack = rackObject.AddComponent<SYSALIN.Ship.Modules.CarryablesSocketProvider>();
        rack.Sockets = new System.Collections.Generic.List<CarryablesSocket> { socket };
        rackObject.SetActive(true);
        var crateObject = new GameObject("Crate");
        crateObject.SetActive(false);
        crateObject.AddComponent<PhotonView>();
        var crate = crateObject.AddComponent<SYSALIN.Ship.Object.ResourceContainer>();
        crate.resourceType = kind;
        crate.startingAmount = 10f;
        crateObject.SetActive(true);
        var turret = MakeTurret(ammoRack: rack);
        var magazine = (BulletMagazine)turret.MagazineModule;
        socket.InsertImmediate(crate, false);
        Engine.RunFrames(2);
        turret.PlayerTakeoverLocal();

        turret.SendInput(WeaponActionType.AltSecondary, true);
        Assert.True(magazine.IsReloading);
        Engine.RunFrames(90);

        Assert.False(magazine.IsReloading);
        Assert.Equal(loaded, magazine.AmmoLoaded, 2);
        Assert.Equal(left, crate.Amount, 2);
    }

    // Job 16: the perk levels a player publishes reach that player's perk loader, which raises
    // the update and gives the player the mods of the level bought; another player's levels are
    // not taken.
    [Fact]
    public void PublishedPerkLevelsReachThePlayersLoaderAndGiveTheLevelsMods()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var buff = ScriptableObject.CreateInstance<Gameplay.Perks.PerkBuff>();
        buff.name = "PERK-TOUGH";
        var levelTwo = new StatMod((int)Gameplay.StatType.HullPoints, StatModType.Flat, 20f, null);
        buff.Levels = new System.Collections.Generic.List<Gameplay.Perks.PerkBuffLevel>
        {
            new Gameplay.Perks.PerkBuffLevel { Mods = new System.Collections.Generic.List<StatMod> { new StatMod((int)Gameplay.StatType.HullPoints, StatModType.Flat, 10f, null) } },
            new Gameplay.Perks.PerkBuffLevel { Mods = new System.Collections.Generic.List<StatMod> { levelTwo } },
        };
        ScriptableObject.CreateInstance<PerkBuffContainer>().TryRegisterAsset(buff);
        var playerObject = new GameObject("LocalPlayer");
        playerObject.SetActive(false);
        // Spawned for the local actor, as the player's network instantiation gives it.
        playerObject.AddComponent<PhotonView>().OwnerActorNr = PhotonNetwork.LocalPlayer.ActorNumber;
        var player = playerObject.AddComponent<SYSALIN.Game.Player.LocalPlayer>();
        var loader = playerObject.AddComponent<Gameplay.Perks.PlayerPerkLoader>();
        loader.player = player;
        playerObject.SetActive(true);
        Engine.RunFrames(1);
        int updates = 0;
        System.Action counted = () => updates++;
        Gameplay.Perks.PlayerPerkLoader.OnPerkBuffLevelsUpdated += counted;
        var guid = GUIDUnion.Parse("PERK-TOUGH");

        try
        {
            loader.OnPlayerPropertiesUpdate(new Photon.Realtime.Player("Other", 2, false),
                new ExitGames.Client.Photon.Hashtable { { CloneStarConstants.PERK_BUFF_LEVELS, new[] { guid.d0, guid.d1, guid.d2, guid.d3, 1 } } });
            PhotonNetwork.LocalPlayer.SetCustomProperties(new ExitGames.Client.Photon.Hashtable
            {
                { CloneStarConstants.PERK_BUFF_LEVELS, new[] { guid.d0, guid.d1, guid.d2, guid.d3, 2 } },
            });
            Engine.RunFrames(2);
        }
        finally
        {
            Gameplay.Perks.PlayerPerkLoader.OnPerkBuffLevelsUpdated -= counted;
        }

        Assert.Equal(1, updates);
        Assert.Equal(2, loader.PerkBuffLevels[guid]);
        Assert.Equal(new[] { levelTwo }, player.PerkBuffLevelsHandler.GetMods(buff));
    }

    // Job 5: an outside power-up raises the turret's damage against a defense, and taking it off
    // brings the multiplier back.
    [Fact]
    public void AnOutsidePowerUpRaisesTheTurretsDamageUntilItIsTakenOff()
    {
        Engine.Reset();
        var turret = MakeTurret();
        var armour = ScriptableObject.CreateInstance<SYSALIN.Client.Combat.DefenseType>();
        var boost = ScriptableObject.CreateInstance<Gameplay.Damage.DamageType>();
        boost.DamageMultipliers[armour] = 0.5f;
        var powered = new System.Collections.Generic.List<bool>();
        turret.OnExternalPowerUp += powered.Add;

        turret.ApplyExternalPowerUp(boost);
        Assert.Equal(1.5f, turret.DamageType.GetDamageMultiplier(armour));
        turret.UnapplyExternalPowerUp();
        Assert.Equal(1f, turret.DamageType.GetDamageMultiplier(armour));
        Assert.Equal(new[] { false, false }, powered);
    }

    // Job 13: each stage a defect escalates to puts its own stat mods on the ship part (here the
    // turret's fire rate), and a full repair takes them off.
    [Fact]
    public void ADefectsStagesModifyItsTargetUntilFullyRepaired()
    {
        Engine.Reset();
        var turret = MakeTurret(0f);
        var defect = new GameObject("Hull breach").AddComponent<Gameplay.Defects.Defect>();
        defect.defectStages = new System.Collections.Generic.List<Gameplay.Defects.DefectStage>();
        foreach (var loss in new[] { -10f, -30f })
        {
            var stage = new Gameplay.Defects.DefectStage();
            stage.Modifiers = new System.Collections.Generic.List<StatMod> { new StatMod((int)Gameplay.StatType.FireRate, StatModType.Flat, loss, null) };
            stage.Targets.Add(turret);
            defect.defectStages.Add(stage);
        }
        Engine.RunFrames(1);

        defect.StartDefectRepair();
        Assert.Equal(290f, turret.FireRate.Value);
        defect.OnCrypticFail(null);
        Assert.Equal(270f, turret.FireRate.Value);
        defect.OnCrypticSuccess(null);
        Assert.Equal(290f, turret.FireRate.Value);
        defect.OnCrypticSuccess(null);
        Assert.Equal(300f, turret.FireRate.Value);
    }

    // Job 6: the game's cruise status reaches the pilot aid, which keeps the engine cruising until
    // the status goes back to inactive.
    [Fact]
    public void TheGamesCruiseStatusDrivesTheEnginesCruiseControl()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var gameObject = new GameObject("ClientGame");
        gameObject.AddComponent<PhotonView>();
        var game = gameObject.AddComponent<SYSALIN.Game.ClientGame>();
        var shipObject = new GameObject("Ship");
        shipObject.SetActive(false);
        var engine = shipObject.AddComponent<Gameplay.Ship.ShipEngine>();
        var aid = shipObject.AddComponent<Gameplay.Ship.PilotAid>();
        aid.Engine = engine;
        shipObject.SetActive(true);
        Engine.RunFrames(1);
        var cruise = game.ModelEventBus.OnCruisingModeStatusChanged;

        cruise.Publish(null, SYSALIN.Ship.Status.CruisingModeStatus.Cruise);
        Engine.RunFrames(2);
        Assert.True(engine.CruiseControlActive);
        cruise.Publish(null, SYSALIN.Ship.Status.CruisingModeStatus.INACTIVE);
        Engine.RunFrames(2);
        Assert.False(engine.CruiseControlActive);
    }

    // Releasing the trigger of a turret that is not firing starts no salvo.
    [Fact]
    public void ReleasingTheTriggerWhileIdleStartsNoSalvo()
    {
        Engine.Reset();
        var turret = MakeTurret();
        int shots = 0;
        turret.barrelList[0].OnFire.AddListener(() => shots++);
        turret.PlayerTakeoverLocal();

        turret.SendInput(WeaponActionType.Shoot, false);
        Engine.RunFrames(60);

        Assert.False(turret.IsShooting);
        Assert.Equal(0, shots);
    }

    // A barrel's heat glow, made before its weapon sets the barrel up, finds the weapon's heatsink.
    [Fact]
    public void ABarrelsHeatGlowFindsTheHeatsinkOfItsWeapon()
    {
        Engine.Reset();
        var barrel = new GameObject("Barrel").AddComponent<WeaponBarrelProjectile>();
        barrel.OnFire = new UnityEngine.Events.UnityEvent();
        barrel.OnFireEngaged = new UnityEngine.Events.UnityEvent();
        barrel.OnFireDissengage = new UnityEngine.Events.UnityEvent();
        var glowObject = new GameObject("Glow");
        glowObject.transform.SetParent(barrel.transform);
        var glow = glowObject.AddComponent<Gameplay.CompositeWeapons.Effects.ProjectileBarrelHeatmapEffect>();
        var weaponObject = new GameObject("Weapon");
        weaponObject.SetActive(false);
        var weapon = weaponObject.AddComponent<CompositeWeaponModule>();
        weapon.InsideElementsCollection.Magazine = weaponObject.AddComponent<HeatsinkMagazine>();

        barrel.Init(weapon, null);
        Engine.RunFrames(1);

        Assert.True(glow.useHeatsink);
    }
}
