/*
 * Drives gameplay systems through the calls the engine or the player reaches: a ship's void jump
 * system with an autopilot scenario condition, session statistics fed by damage calls, hold and
 * hammer consoles driven by ability input, a data shard that unlocks a ship through a reward pool
 * socket, and claiming achievements from the achievements screen. Every test resets the engine
 * first, and some join an offline room before creating objects that carry Photon views. Static
 * state that outlives the reset, such as the profile, the achievement container and the ship
 * manager's unlocked list, is restored in finally blocks.
 */
using Gameplay.Carryables;
using System.Linq;
using Gameplay.Ship.VoidJump;
using Photon.Pun;
using SYSALIN.Space;
using SYSALIN.Profile;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// Ui-code-client-root jobs 27 to 52 swept again, each from the entry the engine or the player
/// reaches: the void-jump flow, run statistics, ship stations and the rest left open.
/// </summary>
[Collection("Engine")]
public class AutopilotStatsConsolesRewardsTests
{
    /// <summary>
    /// Job 44: the crew ship's jump system setting its exit vector puts the ship on autopilot: the
    /// ship keeps the state, and a scenario condition waiting for the autopilot is met, and unmet
    /// again once the vector is cleared.
    /// </summary>
    [Fact]
    public void TheCrewShipsExitVectorMeetsTheAutopilotCondition()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var shipObject = new GameObject("Ship");
        // The ship stays inactive while the jump system is wired to its view and ship, so it wakes
        // with both set.
        shipObject.SetActive(false);
        shipObject.AddComponent<PhotonView>().ViewID = 4401;
        var ship = shipObject.AddComponent<PlayerControlledShip>();
        var jumpSystem = shipObject.AddComponent<VoidJumpSystem>();
        jumpSystem.photonView = shipObject.GetComponent<PhotonView>();
        jumpSystem.PlayerShip = ship;
        shipObject.SetActive(true);
        // The condition waits for the Autopilot jump state; it gets a classifier owner and is
        // activated before the exit vector changes, and the test expects it to follow each later
        // change.
        var autopilot = new PlayerShipVoidJumpState { JumpState = (int)VoidJumpStateKind.Autopilot, classifierOwner = ScriptableObject.CreateInstance<ClassifierData>() };
        autopilot.Activate();

        // Setting the exit vector is expected to put the ship in the unstable travelling state and
        // to make the condition true.
        jumpSystem.ExitVectorSet(true);
        Assert.IsType<VoidJumpTravellingUnstable>(ship.CurrentVoidJumpState);
        Assert.True(autopilot.IsTrue);

        jumpSystem.ExitVectorSet(false);
        Assert.False(autopilot.IsTrue);
        // Deactivating the condition keeps it from outliving the test.
        autopilot.Deactivate(true);
    }

    /// <summary>
    /// Builds a bare craft of the given type and faction with the Photon view it needs; the
    /// statistics test uses faction 2 for the crew and 3 for the raider.
    /// </summary>
    static T MakeCraft<T>(string name, int faction) where T : SpaceCraft
    {
        var craftObject = new GameObject(name);
        craftObject.AddComponent<PhotonView>();
        var craft = craftObject.AddComponent<T>();
        craft.faction = faction;
        return craft;
    }

    /// <summary>
    /// Jobs 31 and 45: the session's statistics count the damage the crew deals to an enemy, the
    /// damage its ship takes, and a crewman's death, but not damage to a craft of its own faction.
    /// </summary>
    [Fact]
    public void DamageDealtAndTakenAndACrewmansDeathCountInTheSessionStatistics()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        // A one-entry damage type table is made current, so the kinetic type used for the
        // crewman's hit is a registered one.
        var kinetic = ScriptableObject.CreateInstance<Gameplay.Damage.DamageType>();
        var table = ScriptableObject.CreateInstance<Gameplay.Damage.DamageTypesTable>();
        table.DamageTypes = new System.Collections.Generic.List<Gameplay.Damage.DamageType> { kinetic };
        Gameplay.Damage.DamageTypesTable.Current = table;
        var session = new GameObject("GameSession");
        session.AddComponent<PhotonView>();
        // The tracker gets fresh statistics, which the asserts read back through its static
        // Statistics.
        session.AddComponent<GameSessionTracker>()._statistics = new GameSessionStatistics();
        var crewShip = MakeCraft<PlayerControlledShip>("CrewShip", 2);
        var raider = MakeCraft<SpaceCraft>("Raider", 3);
        var escort = MakeCraft<SpaceCraft>("Escort", 2);
        var crewman = new GameObject("Crewman");
        // The crewman stays inactive until its controller parts, its 100-point health attribute
        // and its local player links are all in place.
        crewman.SetActive(false);
        crewman.AddComponent<PhotonView>();
        var locomotion = crewman.AddComponent<CustomCharacterLocomotion>();
        crewman.AddComponent<SYSALIN.Game.Player.PlayerParameters>();
        crewman.AddComponent<Opsive.UltimateCharacterController.Inventory.Inventory>();
        crewman.AddComponent<Opsive.Shared.Input.PlayerInput>();
        new GameObject("Model").AddComponent<Animator>().transform.SetParent(crewman.transform);
        crewman.AddComponent<Opsive.UltimateCharacterController.Traits.AttributeManager>().Attributes =
            new[] { new Opsive.UltimateCharacterController.Traits.Attribute("Health", 100) };
        var health = crewman.AddComponent<CustomCharacterHealth>();
        health.DefenseType = ScriptableObject.CreateInstance<SYSALIN.Client.Combat.DefenseType>();
        var player = crewman.AddComponent<SYSALIN.Game.Player.LocalPlayer>();
        player.Locomotion = locomotion;
        player.characterHealth = health;
        crewman.SetActive(true);
        // Two frames let the tracker and the crewman's components start before any damage.
        Engine.RunFrames(2);

        // Worked count: 25 to the faction-3 raider counts as inflicted; 40 to the faction-2
        // escort, the crew ship's own faction, does not count; 10 to the crew ship counts as
        // taken; and the 500 hit, above the crewman's 100 health, counts one death.
        raider.ApplyRawDamage(25, crewShip);
        escort.ApplyRawDamage(40, crewShip);
        crewShip.ApplyRawDamage(10, raider);
        player.ApplyHitDamage(500, raider, kinetic, Vector3.zero, Quaternion.identity);

        Assert.Equal(25, GameSessionTracker.Statistics.TotalDamageInflicted);
        Assert.Equal(10, GameSessionTracker.Statistics.TotalShipDamageTaken);
        Assert.Equal(1, GameSessionTracker.Statistics.PlayerDeaths);
    }

    /// <summary>
    /// Job 41: the hold console's progress moves only while the key is held; letting go inside the
    /// skill check's window passes it, letting go outside fails and starts over, and the full bar
    /// solves it once.
    /// </summary>
    [Fact]
    public void AHoldConsoleIsSolvedByLettingGoInsideItsSkillCheck()
    {
        Engine.Reset();
        var hold = new GameObject("HoldConsole").AddComponent<Code.Gameplay.Cryptics.CrypticHold>();
        hold.HoldProfileData = ScriptableObject.CreateInstance<Code.Gameplay.Cryptics.CrypticHoldProfileData>();
        // Progress grows by 1 per second of holding; the one skill check passes only on a release
        // with progress between 0.4 and 0.6.
        hold.HoldProfileData.Profile = new Code.Gameplay.Cryptics.CrypticHoldProfile
        {
            ProgressPerSecond = 1,
            SkillChecks = new System.Collections.Generic.List<Code.Gameplay.Cryptics.InputSkillCheck> { new() { LowerEnd = 0.4f, UpperEnd = 0.6f } },
        };
        int fails = 0, successes = 0;
        hold.OnFail += _ => fails++;
        hold.CompletionSuccess.AddListener(_ => successes++);
        var press = new AbilityInputData(AbilityInputAction.Up, AbilityInputActionType.Down);
        var release = new AbilityInputData(AbilityInputAction.Up, AbilityInputActionType.Up);
        // Activated but never pressed, the console must still show zero progress after ten frames.
        hold.Activate();
        Engine.RunFrames(10);
        Assert.Equal(0, hold.NormalizedProgress);

        // Ten frames of holding are expected to stay below the window, so this release fails the
        // check and resets progress to zero.
        hold.OnAbilityInput(press);
        Engine.RunFrames(10);
        hold.OnAbilityInput(release);
        Assert.Equal(1, fails);
        Assert.Equal(0, hold.NormalizedProgress);

        hold.OnAbilityInput(press);
        // Holds until progress reaches 0.5, the middle of the window; the 200-frame cap ends the
        // loop if progress never gets there.
        for (int i = 0; i < 200 && hold.NormalizedProgress < 0.5f; i++)
        {
            Engine.RunFrame();
        }
        // This release falls inside the window and passes the check, which leaves no skill check
        // pending.
        hold.OnAbilityInput(release);
        Assert.Empty(hold.CurrentSkillChecks);
        // Pressed again with no check left, 200 frames fill the bar: one success, while the fail
        // count stays at one.
        hold.OnAbilityInput(press);
        Engine.RunFrames(200);

        Assert.Equal(1, fails);
        Assert.Equal(1, successes);
        Assert.True(hold.CompletedSuccessfully);
    }

    /// <summary>
    /// Job 41: the hammer console fills by taps and decays between them, and the tap that fills it
    /// solves it; key releases are not taps.
    /// </summary>
    [Fact]
    public void AHammerConsoleDecaysBetweenTapsAndIsSolvedByFillingIt()
    {
        Engine.Reset();
        var hammer = new GameObject("HammerConsole").AddComponent<Code.Gameplay.Cryptics.CrypticHammer>();
        hammer.HammerProfileData = ScriptableObject.CreateInstance<Code.Gameplay.Cryptics.CrypticHammerProfileData>();
        // Each tap adds 0.3, and between taps progress decays by 0.5 per second.
        hammer.HammerProfileData.Profile = new Code.Gameplay.Cryptics.CrypticHammerProfile { ProgressPerTap = 0.3f, PassiveProgressDecayPerSecond = 0.5f };
        int successes = 0;
        hammer.CompletionSuccess.AddListener(_ => successes++);
        var tap = new AbilityInputData(AbilityInputAction.Up, AbilityInputActionType.Down);
        hammer.Activate();

        // Two taps give 0.6; the key release after them adds nothing.
        hammer.OnAbilityInput(tap);
        hammer.OnAbilityInput(tap);
        hammer.OnAbilityInput(new AbilityInputData(AbilityInputAction.Up, AbilityInputActionType.Up));
        Assert.Equal(0.6f, hammer.NormalizedProgress, 3);
        // Thirty frames of decay must leave progress between 0.01 and 0.5: some decay, but not all
        // of it.
        Engine.RunFrames(30);
        Assert.InRange(hammer.NormalizedProgress, 0.01f, 0.5f);

        // Starting below 0.5, five taps add 1.5, so one of them fills the bar; success fires once
        // and progress stays at 1.
        for (int i = 0; i < 5; i++)
        {
            hammer.OnAbilityInput(tap);
        }
        Assert.Equal(1, successes);
        Assert.Equal(1f, hammer.NormalizedProgress);
    }

    /// <summary>
    /// Job 48: a data shard of a valid reward pool placed in the host's shard socket draws the
    /// pool's reward once, and the ship it names is unlocked on every client; the scene's pool tag
    /// is its own reference to the same pool. A solo run in offline mode is its own host.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ADataShardInTheHostsSocketUnlocksItsPoolsShip(bool offline)
    {
        Engine.Reset();
        // The offline case disconnects and creates a room in Photon's offline mode, so the solo
        // player is the host; the other case uses the shared offline room helper.
        if (offline)
        {
            PhotonNetwork.Disconnect();
            PhotonNetwork.OfflineMode = true;
            PhotonNetwork.CreateRoom(null);
        }
        else
            Rooms.JoinOfflineRoom();
        // The warden is registered under its name, and the loop sets it as the axiom of the entry
        // whose GUID matches the one parsed from that name.
        var unlocks = ScriptableObject.CreateInstance<ResourceAssets.UnlockContainer>();
        var warden = ScriptableObject.CreateInstance<Emote>();
        warden.name = "SHIP-SHARD-WARDEN";
        unlocks.TryRegisterAsset(warden);
        var wardenId = GUIDUnion.Parse("SHIP-SHARD-WARDEN");
        for (int i = 0; i < unlocks.Assets.Length; i++)
        {
            if (unlocks.Assets[i].GUID == wardenId)
                unlocks.Assets[i].axiom = warden;
        }
        // The pool is registered under its own name and holds one reward that points at the
        // warden's GUID.
        var pools = ScriptableObject.CreateInstance<ResourceAssets.RewardPoolContainer>();
        var pool = ScriptableObject.CreateInstance<RewardPool>();
        pool.name = "POOL-DATA-SHARDS";
        pool.Rewards = new System.Collections.Generic.List<ResourceAssets.UnlockItemRef> { new() { GUID = wardenId } };
        pools.TryRegisterAsset(pool);
        var poolId = GUIDUnion.Parse("POOL-DATA-SHARDS");
        var ships = new GameObject("PlayerShipManager").AddComponent<PlayerShipManager>();
        var socketObject = new GameObject("ShardSocket");
        // The socket is wired to its carrier, socket actor and unlocker while inactive; the
        // unlocker's valid tags list the pool's GUID.
        socketObject.SetActive(false);
        socketObject.AddComponent<PhotonView>();
        var socket = socketObject.AddComponent<SYSALIN.Ship.Hull.ModSocket>();
        socket._carrier = socketObject.AddComponent<Carrier>();
        socket.CarryablesSocketActor = socketObject.AddComponent<SYSALIN.Client.Ship.Interactions.CarryablesSocketActor>();
        var unlocker = socketObject.AddComponent<RewardPoolItemUnlocker>();
        unlocker.DataShardsSocket = socket;
        unlocker.ValidRewardPoolTags = new System.Collections.Generic.List<ResourceAssets.ScriptableObjectRef> { new() { GUID = poolId } };
        socketObject.SetActive(true);
        // One frame lets the socket and the unlocker start before a shard arrives.
        Engine.RunFrames(1);
        var shardObject = new GameObject("DataShard");
        shardObject.AddComponent<PhotonView>();
        var shard = shardObject.AddComponent<SYSALIN.Objects.CarryableObject>();
        var rewardable = shardObject.AddComponent<RewardableCarryable>();
        // The shard's predefined rewards point at the same pool GUID as the valid tag.
        rewardable.PredefinedRewards = new ResourceAssets.ScriptableObjectRef { GUID = poolId };
        int unlocked = 0;
        ships.OnShipUnlocked += _ => unlocked++;

        try
        {
            // Inserting the shard is expected to unlock the warden during the call: it appears
            // among the unlocked ships, the unlock event fires once and the shard's rewards are
            // marked redeemed.
            socket.TryInsertCarryable(shard);

            Assert.Contains(wardenId, ships.UnlockedShips);
            Assert.Equal(1, unlocked);
            Assert.True(rewardable.RewardsData.Redeemed);
        }
        finally
        {
            // The ship manager stays the static instance after the engine's reset.
            ships.UnlockedShips.Clear();
        }
    }

    /// <summary>
    /// Job 30: the claim button of a completed achievement on the signed-in profile claims it and
    /// pays its tokens, and the profile is saved; an uncompleted one's button does nothing.
    /// </summary>
    [Fact]
    public void ClaimingACompletedAchievementClaimsItAndPaysItsTokens()
    {
        Engine.Reset();
        // The current profile and achievement container are kept here and put back in the finally
        // block, because the test replaces both.
        var profile = PlayerProfile.instance;
        var container = ResourceAssets.AchievementContainer.Instance;
        PlayerProfile.instance = null;
        // With the profile cleared, a new loader loads one; frames run until it is a cloud local
        // profile, up to 100 frames.
        PlayerProfileLoader.ResetProfile();
        new GameObject("PlayerProfileLoader").AddComponent<PlayerProfileLoader>();
        for (int i = 0; i < 100 && !(PlayerProfile.instance is SYSALIN.Cloud.CloudLocalProfile); i++)
        {
            Engine.RunFrame();
        }
        ResourceAssets.AchievementContainer.Instance = ScriptableObject.CreateInstance<ResourceAssets.AchievementContainer>();
        try
        {
            // Both achievements need 4 jetpack dashes; the DONE metric starts at 4 and the HALF
            // metric at 2.
            foreach (var (id, dashes) in new[] { ("ACH-CLAIM-DONE", 4), ("ACH-CLAIM-HALF", 2) })
            {
                var achievement = ScriptableObject.CreateInstance<Achievement>();
                achievement.name = id;
                achievement.Visibility = Achievement.AchievementVisibility.Visible;
                achievement.RequiredForCompletion = 4;
                achievement.LocalMetric = new PlayerMetricUseJetpackDashLocal();
                achievement.LocalMetric.Activate(dashes);
                Assert.True(ResourceAssets.AchievementContainer.Instance.TryRegisterAsset(achievement));
            }
            foreach (var def in ResourceAssets.AchievementContainer.Instance.Assets)
            {
                // Every registered achievement pays 3 tokens.
                def.tokens = 3;
            }
            // Only DONE is marked complete on the profile, so only its claim should pay.
            PlayerProfile.instance.Achievements.SetAchievementComplete(GUIDUnion.Parse("ACH-CLAIM-DONE"));
            long tokensBefore = PlayerProfile.PlayerData.Tokens;
            var go = new GameObject("Achievements");
            // The screen stays inactive until its document, entry template and container are set.
            go.SetActive(false);
            var screen = go.AddComponent<AchievementsUIController>();
            screen.Doc = go.AddComponent<UIDocument>();
            screen.Doc.visualTreeAsset = VisualTreeAsset.Load("src/AchievementsUIController.uxml");
            screen.template = VisualTreeAsset.Load("src/AchievementEntry.uxml");
            screen.AssetContainer = ResourceAssets.AchievementContainer.Instance;
            go.SetActive(true);
            Engine.RunFrames(2);
            // Each child of the root element is one achievement entry.
            var entries = screen.Doc.rootVisualElement.Q("Root").Children().ToList();

            // Every entry's claim button is clicked, including the uncompleted one, whose button
            // must do nothing.
            foreach (var entry in entries)
            {
                using (ClickEvent evt = ClickEvent.GetPooled())
                {
                    var button = entry.Q<Button>("ClaimButton");
                    evt.target = button;
                    button.SendEvent(evt);
                }
            }

            // Five frames give the claims time to apply before the checks.
            Engine.RunFrames(5);

            Assert.True(PlayerProfile.instance.Achievements.IsClaimed(GUIDUnion.Parse("ACH-CLAIM-DONE")));
            // Tokens rise by 3, a single payment, and HALF stays unclaimed.
            Assert.Equal(tokensBefore + 3, PlayerProfile.PlayerData.Tokens);
            Assert.False(PlayerProfile.instance.Achievements.IsClaimed(GUIDUnion.Parse("ACH-CLAIM-HALF")));
        }
        finally
        {
            PlayerProfile.instance = profile;
            ResourceAssets.AchievementContainer.Instance = container;
        }
    }
}
