using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using Gameplay.CompositeWeapons;
using Gameplay.Damage;
using Interactions;
using IngameDebugConsole;
using ResourceAssets;
using PlayFab;
using UnityEngine;
using UnityEngine.Serialization;
using Opsive.Shared.Events;
using Opsive.UltimateCharacterController.Camera;
using Opsive.UltimateCharacterController.Networking.Character;
using Opsive.UltimateCharacterController.Objects;
using Photon.Pun;
using Opsive.Shared.Input;
using Opsive.Shared.Utility;
using Opsive.UltimateCharacterController.Examples.CameraSystem.PerspectivePresets;
using Opsive.UltimateCharacterController.Inventory;
using Unity.Mathematics;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;
using Button = UnityEngine.UIElements.Button;
using UnityEngine.Rendering.HighDefinition;
using Gameplay.Utilities;
using SYSALIN.Ship.Object;
using Gameplay.Carryables;
using Gameplay.Ship.VoidJump;
using SYSALIN.Client.Combat;
using SYSALIN.Game.Missions;

namespace SYSALIN.Client.Player.Input
{
    public static partial class DebugInput
    {
        /// <summary>
        /// Snapshot of one enemy taken by PersistEnemiesStart: its OrbitTarget GUID, the live
        /// GameObject and the world position it had at capture time. RespawnDeadEnemies works from
        /// the Object reference and re-enables it where it is, rather than creating a new enemy.
        /// </summary>
        public class PersistEnemy
        {
            public GUIDUnion ID;
            public GameObject Object;
            public Vector3 Position;
        }

        /// <summary>
        /// Damage type used by the parameterless damage_player command, which forwards its display
        /// name, or an empty string when this is null. DamagePlayerType replaces any name other
        /// than "DamageTypePlayerPickupStasis" with one chosen from the selected character's class,
        /// so the value set here only survives when it is that stasis type.
        /// </summary>
        public static Gameplay.Damage.DamageType DamageType;

        /// <summary>
        /// Enemies captured by persist_enemies_start. Both persist commands clear it first, and
        /// RespawnDeadEnemies walks it to reactivate disabled entries.
        /// </summary>
        public static List<PersistEnemy> storedPersistEnemies = new();
        public static RepeatEventScheduler.RepeatEventHandle respawnEnemiesHandle;
        /// <summary>
        /// Pending handle from Resources.UnloadUnusedAssets, set by unload_assets. OnUnloadComplete
        /// sets it back to null, so a non-null value means an unload has been started and its
        /// completion has not yet been reported.
        /// </summary>
        public static AsyncOperation unloadAssetsTask = null;
        /// <summary>
        /// Asset GUID written right before an object is spawned or a module is built. Off-world
        /// spawns, composite build boxes, composite weapon construction and the forced debug weapon
        /// all write it, so it holds the tag of the most recent of those requests.
        /// </summary>
        public static GUIDUnion spawnTagGuid;
        /// <summary>
        /// Proficiency modifier created on the first set_enhancement_proficiency call. It is kept
        /// so that later calls can change its value instead of adding another modifier.
        /// </summary>
        public static FloatModifier _enhancementProficienyModifier;
        /// <summary>
        /// True once the proficiency modifier has been added to the stats. It is never reset, so
        /// every later call takes the update-value branch.
        /// </summary>
        public static bool _enhancementProficienyModifierRegistered;
        /// <summary>
        /// Duration multiplier modifier kept between set_enhancement_duration_multiplier calls. It
        /// is paired with the flag below in the same add-once, update-afterwards scheme.
        /// </summary>
        public static FloatModifier _enhancementDurationMultiplierModifier;
        public static bool _enhancementDurationMultiplierModifierRegistered;
        /// <summary>
        /// Integer repair-skill modifier for set_enhancement_repair_skill, following the same
        /// pattern as the float modifiers above with its own registration flag.
        /// </summary>
        public static IntModifier _enhancementRepairSkillModifier;
        public static bool _enhancementRepairSkillModifierRegistered;

        /// <summary>
        /// The work happens in the load callback: once the LiveSyncPowerbreaker asset is available,
        /// it calls SpawnByGUID twice for each of four power breaker GUIDs with an offset of 200.
        /// Each of those calls returns without spawning unless the first local player is seated at
        /// a spot inside a CompositeWeaponModule.
        /// </summary>
        [ConsoleMethod("break_power_breaker", "Break one random powerbreaker")]
        public static void BreakerPowerBreaker()
        {
            ResourceAssets.ResourceAssets.LoadOrFetchGameAsset(GUIDUnion.LiveSyncPowerbreaker, asset =>
            {
                // With distanceOffset 200, each of the eight marker objects lands 200 to 399 units
                // from the Initial_Weapons reward pool on every axis, plus 75 up from the default
                // vector offset.
                SpawnByGUID(GUIDUnion.LiveSyncPowerbreaker, 200);
                SpawnByGUID(GUIDUnion.LiveSyncPowerbreaker, 200);
                SpawnByGUID(GUIDUnion.Live1LiveSyncPb, 200);
                SpawnByGUID(GUIDUnion.Live1LiveSyncPb, 200);
                SpawnByGUID(GUIDUnion.Live2LiveSyncPb, 200);
                SpawnByGUID(GUIDUnion.Live2LiveSyncPb, 200);
                SpawnByGUID(GUIDUnion.Live3LiveSyncPb, 200);
                SpawnByGUID(GUIDUnion.Live3LiveSyncPb, 200);
            }, null);
            
        }
        
        /// <summary>
        /// Marks the current session as modded through ModdingSystem. The next two commands are
        /// similar thin wrappers: one for a user with local mods and one for checking the joined
        /// room.
        /// </summary>
        [ConsoleMethod("modding_register_session", "Registers this session as modded")]
        public static void RegisterModdedSession() =>
            ModdingSystem.ModdingSystem.RegisterLocalModdedSession();
        
        [ConsoleMethod("modding_register_local", "Registers this session as containing an user with local mods")]
        public static void RegisterModdedLocal() =>
            ModdingSystem.ModdingSystem.RegisterLocalModded();
        
        [ConsoleMethod("modding_check_room", "Checks if this room as modded")]
        public static void CheckModdedRoom() =>
            ModdingSystem.ModdingSystem.CheckClientRoom();

        /// <summary>
        /// PhotonView.Find returns null when no view carries the given ID, so the null branch logs
        /// a warning instead of dereferencing. A match is logged through CloudPrinter with the
        /// view's GameObject as context.
        /// </summary>
        [ConsoleMethod("get_name_of_photon_id", "Get name of an object with a specific photon id")]
        public static void GetNameOfPhotonId(int photonId)
        {
            PhotonView view = PhotonView.Find(photonId);
            if (view != null)
                CloudPrinter.LogWithCloud(view.gameObject , "Photon Id: " + photonId);
            else
                Debug.LogWarning("No object with ID: " + photonId);
        }

        /// <summary>
        /// Resets the Unity cloud session held by ResourceAssets; unity_reconnect calls
        /// ConnectToUnity to open a new one.
        /// </summary>
        [ConsoleMethod("unity_disconnect", "Disconnect from unity cloud")]
        public static void UnityDisconnect() => ResourceAssets.ResourceAssets.ResetUnitySession();

        [ConsoleMethod("unity_reconnect", "Reconnect to unity cloud")]
        public static void UnityReconnect() => ResourceAssets.ResourceAssets.ConnectToUnity();

        /// <summary>
        /// Only raises a flag on ResourceAssets; nothing is cleared at the moment the command runs.
        /// </summary>
        [ConsoleMethod("unity_clear_session_token", "Clear Unity session token")]
        public static void UnityClearToken() =>
            ResourceAssets.ResourceAssets.resetAuthenticationOnLoginSession = true;

        /// <summary>
        /// Forces UnityAuthTokenManager to treat the current authentication token as expired.
        /// </summary>
        [ConsoleMethod("unity_force_expire_token", "Forcibly expire the unity authentication token")]
        public static void UnityForceExpireAccessToken() => UnityAuthTokenManager.ForceTokenExpiration();

        /// <summary>
        /// Reaches the ship selection through the LocalPlayerStatPanelModal. Its localContainer
        /// must be a PlayerShipDataContainer, because the `as` cast yields null for any other
        /// container and the following member access would then throw. The index is stored on the
        /// UnityPlayerManager exactly as typed.
        /// </summary>
        [ConsoleMethod("select_ship", "Set selected ship index from PlayerShipDataContainer - only in hub.")]
        public static void SelectShip(int shipIndex)
        {
            PlayerShipDataContainer psdContainer = ModalManager.FindModal<LocalPlayerStatPanelModal>()
                .localContainer as
                PlayerShipDataContainer;
            UnityPlayerManager manager = psdContainer.manager;

            manager.selectedIndex = shipIndex;
        }

        /// <summary>
        /// Picks an amount with Random.Range(0f, 5f), where both ends can be returned, and hands it
        /// to the one-argument overload, which picks the position.
        /// </summary>
        [ConsoleMethod("apply_ship_damage", "Apply 0-5 damage to playership at random position")]
        public static void ApplyShipDamage()
        {
            ApplyShipDamage(UnityEngine.Random.Range(0f, 5f));
        }

        [ConsoleMethod("apply_ship_damage", "Apply [amount] damage to playership at random position")]
        public static void ApplyShipDamage(float amount)
        {
            // Falls back to the world origin when there is no active ship. The final overload then
            // does nothing, because it checks for the ship again.
            Vector3 pos = Vector3.zero;
            if (SectorPhysicsManager.Instance.activePlayerShip)
            {
                // Random point on the unit sphere, rotated into the ship's orientation and offset
                // by its position, so the hit lands one unit from the ship's pivot. For a ship at
                // (10, 0, 0) with identity rotation and a sample of (0, 1, 0), the hit is at (10,
                // 1, 0).
                pos = SectorPhysicsManager.Instance.activePlayerShip.transform.position +
                      SectorPhysicsManager.Instance.activePlayerShip.transform.rotation *
                      UnityEngine.Random
                          .onUnitSphere;
            }

            ApplyShipDamage(amount, pos);
        }

        /// <summary>
        /// Terminal overload of apply_ship_damage. Damage is always reported as a Collision hit,
        /// whatever amount or position is given.
        /// </summary>
        [ConsoleMethod("apply_ship_damage", "Apply [amount] damage to playership at [position]")]
        public static void ApplyShipDamage(float amount, Vector3 position)
        {
            if (SectorPhysicsManager.Instance.activePlayerShip)
            {
                SectorPhysicsManager.Instance.activePlayerShip.ApplyDamage(amount,
                    position, SpaceCrafts.HitType.Collision);
            }
        }

        /// <summary>
        /// Applies float.MaxValue damage as a Laser hit. The position passed is the fixed world
        /// point Vector3.left, not a point relative to the ship.
        /// </summary>
        [ConsoleMethod("destroy_ship", "")]
        public static void DestroyPlayerShip()
        {
            if (SectorPhysicsManager.Instance.activePlayerShip)
            {
                SectorPhysicsManager.Instance.activePlayerShip.ApplyDamage(float.MaxValue,
                    Vector3.left, SpaceCrafts.HitType.Laser);
            }
        }

        /// <summary>
        /// Finds every registered player manager whose selected class asset name contains "Ectype"
        /// (case-sensitive). For each, it raises the race base vitality and health to one million
        /// and recalculates stats. Running it again writes the same values.
        /// </summary>
        [ConsoleMethod("make_invincible_ectype", "Toggles Ectypes invincible")]
        public static void MakeInvincibleEctype()
        {
            List<UnityPlayerManager> managers = PlayerDataRegistry.playerManagers;

            foreach (UnityPlayerManager manager in managers)
            {
                if (manager.SelectedClassDef.assetName.proposedName.Contains("Ectype"))
                {
                    manager.RaceData.baseVitality = 1000000f;
                    manager.RaceData.baseHealth = 1000000f;
                    manager.CalculatePlayerStats();
                }
            }
        }

        /// <summary>
        /// Sets the initial and current hit points to 100000 together so both agree;
        /// make_vulnerable below writes different values to each, 0.01 and 1.
        /// </summary>
        [ConsoleMethod("make_invincible", "Give ship loads of health")]
        public static void MakeInvincible()
        {
            if (SectorPhysicsManager.Instance.activePlayerShip)
            {
                SectorPhysicsManager.Instance.activePlayerShip.HitPointsInit = 100000;
                SectorPhysicsManager.Instance.activePlayerShip.HitPoints = 100000;
            }
        }

        [ConsoleMethod("make_vulnerable", "Give ship very little health")]
        public static void MakeVulnerable()
        {
            if (SectorPhysicsManager.Instance.activePlayerShip)
            {
                SectorPhysicsManager.Instance.activePlayerShip.HitPointsInit = 0.01f;
                SectorPhysicsManager.Instance.activePlayerShip.HitPoints = 1f;
            }
        }

        /// <summary>
        /// Shortcut that routes through SetShipHP with 999999999.
        /// </summary>
        [ConsoleMethod("set_high_health", "Give ship loads of health")]
        public static void SetHighHealth()
        {
            SetShipHP(999999999f);
        }

        [ConsoleMethod("set_ship_hp", "Set Ship to HP")]
        public static void SetShipHP(float hp)
        {
            // Zero is turned into 1, so the command can never set the ship to zero hit points.
            // Negative values pass through unchanged, so set_ship_hp -5 writes -5.
            hp = hp == 0 ? 1 : hp;
            if (SectorPhysicsManager.Instance.activePlayerShip)
            {
                SectorPhysicsManager.Instance.activePlayerShip.HitPointsInit = hp;
                SectorPhysicsManager.Instance.activePlayerShip.HitPoints = hp;
            }
        }

        /// <summary>
        /// Dumps two sources of cursor visibility: first the requester entries held by
        /// CursorVisibilityManager, then every interactable registered with ModalManager whose
        /// ForceDisplaysCursor is set.
        /// </summary>
        [ConsoleMethod("show_cursor_req", "Displays a list of systems requesting Mouse cursor visibility.")]
        public static void ShowCursorSubscribed()
        {
            var count = CursorVisibilityManager.currentVisibilityRequests.Count;
            Debug.Log($"[InGame Console] Show Cursor Count: {count}");

            foreach (var s in CursorVisibilityManager.currentVisibilityRequests)
                Debug.Log($"[InGame Console] Show Cursor Requester: {s}");

            // Counts only the forcing interactables, so the printed indices run 0, 1, 2 and so on
            // over matches, not over positions in the Interactables collection.
            var index = 0;
            foreach (var s in ModalManager.Instance.Interactables)
            {
                if (s.ForceDisplaysCursor)
                {
                    Debug.Log($"[InGame Console] Force Displays Cursor {index}: {s.gameObject.name}");
                    index++;
                }
            }
        }

        /// <summary>
        /// SendMessage requires a receiver by default, so if no component on the player transform
        /// has a Die method, Unity logs an error instead of killing the player.
        /// </summary>
        [ConsoleMethod("suicide", "Suicide")]
        public static void KillPlayer()
        {
            Player.PlayerRef.PlayerTransform.SendMessage("Die");
        }

        /// <summary>
        /// Compares NetworkName exactly and kicks every player with that name, not just the first.
        /// Entries whose Player reference is missing or destroyed are skipped by the Unity bool
        /// check.
        /// </summary>
        [ConsoleMethod("kick", "Kick a player")]
        public static void KickPlayer(string playerName)
        {
            foreach (PlayerRef player in PlayerRef.PlayerRefs)
            {
                if (player.Player && player.Player.NetworkName == playerName)
                    player.Player.Kick();
            }
        }

        /// <summary>
        /// Logs one line per PlayerRef that still has a live Player, in the order of
        /// PlayerRef.PlayerRefs.
        /// </summary>
        [ConsoleMethod("player_names", "List all player names")]
        public static void PlayerNames()
        {
            foreach (PlayerRef player in PlayerRef.PlayerRefs)
            {
                if (player.Player)
                    Debug.Log(player.Player.NetworkName);
            }
        }

        /// <summary>
        /// Opens the current Photon room to joins and makes it listed. PhotonNetwork.CurrentRoom is
        /// null outside a room, so this needs an active room.
        /// </summary>
        [ConsoleMethod("make_room_public", "Make room public")]
        public static void MakeRoomPublic()
        {
            PhotonNetwork.CurrentRoom.IsOpen = true;
            PhotonNetwork.CurrentRoom.IsVisible = true;
        }

        /// <summary>
        /// Sets maximum and current power to the same value, so the ship starts full at the new
        /// cap.
        /// </summary>
        [ConsoleMethod("set_max_power", "Set Max Power")]
        public static void SetMaxPower(int power)
        {
            if (SectorPhysicsManager.Instance.activePlayerShip)
            {
                SectorPhysicsManager.Instance.activePlayerShip.MaxPower = power;
                SectorPhysicsManager.Instance.activePlayerShip.Power = power;
            }
        }

        /// <summary>
        /// The guard checks the active ship, but the power change goes to
        /// SectorPhysicsManager.Instance.shipComputer; unpower_ship mirrors this with
        /// SetPower(false).
        /// </summary>
        [ConsoleMethod("power_ship", "Power the Ship Computer")]
        public static void PowerShip()
        {
            if (SectorPhysicsManager.Instance.activePlayerShip)
            {
                SectorPhysicsManager.Instance.shipComputer.SetPower(true);
            }
        }

        [ConsoleMethod("unpower_ship", "Unpower the Ship Computer")]
        public static void UnpowerShip()
        {
            if (SectorPhysicsManager.Instance.activePlayerShip)
            {
                SectorPhysicsManager.Instance.shipComputer.SetPower(false);
            }
        }

        /// <summary>
        /// Matches ModuleName exactly and powers every module with that name, logging once per
        /// match. An unknown name does nothing and logs nothing. There is no active-ship check, so
        /// it needs a player ship.
        /// </summary>
        [ConsoleMethod("power_modules", "Power On All Modules Of Type")]
        public static void PowerModules(string moduleName)
        {
            foreach (var cellModule in SectorPhysicsManager.Instance.activePlayerShip.Modules)
            {
                if (cellModule.ModuleName == moduleName)
                {
                    cellModule.SetPower(true);
                    Debug.Log($"[InGame Console] Powered On Module: {moduleName}");
                }
            }
        }

        /// <summary>
        /// Powers every module of the active ship, regardless of name or current state.
        /// </summary>
        [ConsoleMethod("power_all_modules", "Power On All Modules")]
        public static void PowerAllModules()
        {
            foreach (var cellModule in SectorPhysicsManager.Instance.activePlayerShip.Modules)
            {
                cellModule.SetPower(true);
            }
        }

        /// <summary>
        /// Powers every module registered with the ship's ShipMovement component, whatever its
        /// type.
        /// </summary>
        [ConsoleMethod("power_helm", "Power On Helm")]
        public static void PowerHelm()
        {
            foreach (var gunner in SectorPhysicsManager.Instance.shipMovement.Modules)
            {
                gunner.SetPower(true);
            }
        }

        [ConsoleMethod("unpower_modules", "Unpower All Modules Of Type")]
        public static void UnpowerModules(string moduleName)
        {
            foreach (var cellModule in SectorPhysicsManager.Instance.activePlayerShip.Modules)
            {
                if (cellModule.ModuleName == moduleName)
                {
                    cellModule.SetPower(false);
                    Debug.Log($"[InGame Console] Unpowered Module: {moduleName}");
                }
            }
        }

        /// <summary>
        /// Flips each matching module from its own current powered flag. Modules with the same name
        /// that start in different states therefore end in different states.
        /// </summary>
        [ConsoleMethod("toggle_power_modules", "Toggle Power for All Modules Of Type")]
        public static void TogglePowerModules(string moduleName)
        {
            foreach (var cellModule in SectorPhysicsManager.Instance.activePlayerShip.Modules)
            {
                if (cellModule.ModuleName == moduleName)
                {
                    cellModule.SetPower(!cellModule.powered);
                    Debug.Log($"[InGame Console] Toggling Power for Module: {moduleName}");
                }
            }
        }

        /// <summary>
        /// The selection is advanced before launching, so the socket that fires is the one after
        /// the currently selected one, not the selected one itself.
        /// </summary>
        [ConsoleMethod("launcher_fire", "Fire selected Payload Launcher")]
        public static void PilotFirePayload()
        {
            SectorPhysicsManager.Instance.activePlayerShip.GetComponent<SocketContainerSpaceCraft>()
                .CallUnitySocketSelectNext();
            SectorPhysicsManager.Instance.activePlayerShip.GetComponent<SocketContainerSpaceCraft>()
                .CallUnityLaunchActiveSocket();
        }

        /// <summary>
        /// Moves the launcher selection on the ship's SocketContainerSpaceCraft without firing; the
        /// downwards command below does the same in the other direction.
        /// </summary>
        [ConsoleMethod("launcher_select_next_upwards", "Select next loaded Payload Launcher (upwards)")]
        public static void PilotSelectNextLauncherUpwards()
        {
            SectorPhysicsManager.Instance.activePlayerShip.GetComponent<SocketContainerSpaceCraft>()
                .CallUnitySocketSelectNextUpwards();
        }

        [ConsoleMethod("launcher_select_next_downwards", "Select next loaded Payload Launcher (downwards)")]
        public static void PilotSelectNextLauncherDownwards()
        {
            SectorPhysicsManager.Instance.activePlayerShip.GetComponent<SocketContainerSpaceCraft>()
                .CallUnitySocketSelectNextDownwards();
        }

        /// <summary>
        /// Hands the room code and region to Quickplay's join-by-code path.
        /// </summary>
        [ConsoleMethod("join_room", "Join a room")]
        public static void JoinRoom(string roomName, string region)
        {
            Data.Client.Quickplay.AttemptToJoinAgainstCode(roomName, region);
        }

        /// <summary>
        /// Sets both charge values of the first EngineComponent found under the active ship to 1;
        /// any further engines are left as they are.
        /// </summary>
        [ConsoleMethod("charge_all_boosters", "Charge All Booster Thrusters")]
        public static void ChargeAllThrusterBoosters()
        {
            EngineComponent ecomp =
                SectorPhysicsManager.Instance.activePlayerShip.GetComponentInChildren<EngineComponent>();
            ecomp.ABCharge = 1f;
            ecomp.CDCharge = 1f;
        }

        /// <summary>
        /// Collects the names of ship modules that are TurretModules and passes a random one to
        /// SitAt, which looks the module up again by name. Random.Range with int bounds excludes
        /// the upper one, so every index is reachable. An empty list makes Range(0, 0) return 0,
        /// and the indexing then throws.
        /// </summary>
        [ConsoleMethod("sit_at_random_gun", "Sit At A Gun")]
        public static void SitAtRandomGun()
        {
            List<string> turrets = new List<string>();
            foreach (var module in SectorPhysicsManager.Instance.activePlayerShip.GetComponent<ShipMovement>()
                         .Modules)
            {
                if (module as TurretModule)
                    turrets.Add(module.name);
            }

            SitAt(turrets[UnityEngine.Random.Range(0, turrets.Count)]);
        }

        /// <summary>
        /// Searches the ShipMovement modules (the component may be inactive) for the first one with
        /// this exact GameObject name, and sends PullUp with its position to the first local
        /// player. Because of DontRequireReceiver, nothing is logged if no component handles
        /// PullUp.
        /// </summary>
        [ConsoleMethod("sit_at_gun", "Sit At A Gun")]
        public static void SitAt(string gunname)
        {
            ShipMovement smove =
                SectorPhysicsManager.Instance.activePlayerShip.GetComponentInChildren<ShipMovement>(true);
            CellModule[] modules = smove.Modules;
            foreach (var module in modules)
            {
                if (module.name == gunname)
                {
                    PlayerRef.PlayerRefs[0].Player.SendMessage("PullUp", module.transform.position,
                        SendMessageOptions.DontRequireReceiver);
                    return;
                }
            }
        }

        /// <summary>
        /// The loop returns on its first pass, so only the first entry of cellModuleNames is used
        /// as the helm. An empty list leaves the player where they are.
        /// </summary>
        [ConsoleMethod("sit_at_helm", "Sit At Helm")]
        public static void SitAtHelm()
        {
            ShipMovement smove =
                SectorPhysicsManager.Instance.activePlayerShip.GetComponent<ShipMovement>();
            foreach (var moduleName in smove.cellModuleNames)
            {
                CellModule module = smove.GetComponentByName<CellModule>(moduleName);
                PlayerRef.PlayerRefs[0].Player.SendMessage("PullUp", module.transform.position,
                    SendMessageOptions.DontRequireReceiver);
                return;
            }
        }

        /// <summary>
        /// Plotting with a null object clears the destination; PlotCourse's result is returned to
        /// the console.
        /// </summary>
        [ConsoleMethod("voidjump_clear_destination", "Clear the Void Jump Destination")]
        public static bool VoidJumpClearDestination()
        {
            return PlayerVoidJump.Local.PlotCourse(withObj: null);
        }

        /// <summary>
        /// Chooses the destination by mission kind: Pilgrimage uses the first main objective from
        /// the current location, and Endless the deepest main objective. If neither mission is
        /// active, it returns false without touching the jump state.
        /// </summary>
        [ConsoleMethod("voidjump_next_objective", "Set Jump Destination to next Main Objective Sector")]
        public static bool VoidJumpPlotCourseToNextMissionSector()
        {
            var player = PlayerVoidJump.Local;
            var sector = player.ActiveLocation;

            bool success;
            if (PlayerMissions.Local.PilgrimageActive)
            {
                success = player.PlotCourse(destination: sector.ToFirstMainObjective());
            }
            else if (PlayerMissions.Local.EndlessActive)
            {
                success = player.PlotCourse(destination: sector.ToDeepMostMainObjective());
            }
            else
            {
                // wrong mission active? exit early for this test.
                return false;
            }

            // On success the jump is forced straight into Departing, with a 5-second timer stamped
            // at serverLocalTime, and the state is then pushed to owner, server and master client.
            // The fields are set before the sends, so each send carries the new state.
            if (success)
            {
                player.voidJumpState = VoidJumpState.Departing;
                player.voidJumpStateOffsetDateTime = player.serverLocalTime;
                player.voidJumpTimer = 5;
                player.SendDataToOwner();
                player.SendDataToServer();
                player.SendDataToMasterClient();
                return true;
            }
            else
            {
                // PlotCourse is expected to have logged the cause already; this only marks the
                // failure.
                Debug.LogError("Failed to plot course, see earlier error.");
                return false;
            }
        }

        [ConsoleMethod("voidjump_to", "Set Jump Destination")]
        public static bool VoidJumpPlotCourseTo(string destination)
        {
            return PlayerVoidJump.Local.PlotCourse(destination);
        }

        /// <summary>
        /// Starts an asynchronous Resources.UnloadUnusedAssets and keeps the operation in
        /// unloadAssetsTask until OnUnloadComplete clears it. The start message is logged only when
        /// CloudPrinter.showOnlyProgressReleated is set.
        /// </summary>
        [ConsoleMethod("unload_assets", "Unloads unused assets")]
        public static void UnloadAssets()
        {

            if (CloudPrinter.showOnlyProgressReleated)
                CloudPrinter.Log("Triggered asset UNLOAD");

            unloadAssetsTask = Resources.UnloadUnusedAssets();

            unloadAssetsTask.completed += OnUnloadComplete;
        }

        /// <summary>
        /// Completion handler for unload_assets. It clears the stored operation so unloadAssetsTask
        /// reads null again, and logs when CloudPrinter logging is enabled.
        /// </summary>
        public static void OnUnloadComplete(AsyncOperation obj)
        {
            unloadAssetsTask = null;
            if (CloudPrinter.enableLogging)
                CloudPrinter.Log("[unload assets] done. Started `GC.Collect();`");
        }

        /// <summary>
        /// Destroys the root GameObject of every active UIDocument, so anything else under those
        /// roots goes with it. Documents that share a root queue the same object more than once;
        /// Destroy is deferred to the end of the frame.
        /// </summary>
        [ConsoleMethod("destroy_all_ui", "Finds and destroys all components of type UIDocument")]
        public static void DestroyAllUI()
        {
            UIDocument[] docs = UnityEngine.Object.FindObjectsOfType<UIDocument>();
            foreach (var doc in docs)
            {
                UnityEngine.Object.Destroy(doc.transform.root.gameObject);
            }
        }
        /// <summary>
        /// LoadScene by build index uses single mode, so every currently loaded scene is unloaded
        /// as the new one loads.
        /// </summary>
        [ConsoleMethod("load_empty_scene", "Loads into an empty scene and destroys everything that remains")]
        public static void LoadEmptyScene()
        {
            SceneManager.LoadScene(99);
        }

        /// <summary>
        /// Sets the first player's ClientRoutine to the current-objective interaction, then plots a
        /// course to the first current interactable whose name check matches "Main Portal". When
        /// nothing matches, the plot receives a null object, which is the same call
        /// voidjump_clear_destination makes.
        /// </summary>
        [ConsoleMethod("plot_impulse_jump_nearby", "Set Jump Destination")]
        public static void PlotImpulseJumpNearby()
        {
            PlayerRef.PlayerRefs[0].ClientRoutine = SectorMission.InteractCurrentObjective;
            PlayerVoidJump.Local.PlotCourse(withObj: PlayerRef.PlayerRefs[0].CurrentInteractable.Find(z =>
                z.CompareName("Main Portal")));
        }

        /// <summary>
        /// Same plotting as plot_impulse_jump_nearby, followed by SetState(Departing). Unlike
        /// impulse_jump_fast, it makes no SendData calls of its own.
        /// </summary>
        [ConsoleMethod("impulse_jump", "Impulse Jump")]
        public static void DebugImpulseJump()
        {
            PlayerRef.PlayerRefs[0].ClientRoutine = SectorMission.InteractCurrentObjective;
            PlayerVoidJump.Local.PlotCourse(withObj: PlayerRef.PlayerRefs[0].CurrentInteractable.Find(z =>
                z.CompareName("Main Portal")));
            PlayerVoidJump.Local.SetState(VoidJumpState.Departing);
        }

        /// <summary>
        /// Shortens departureInterval to three seconds, plots toward "Main Portal" and enters
        /// Departing, then pushes the state to master client, owner and server. ClientRoutine is
        /// not touched here.
        /// </summary>
        [ConsoleMethod("impulse_jump_fast", "Sets jump duration to 3 seconds. Then Impulse Jump")]
        public static void DebugImpulseJumpFast()
        {
            PlayerVoidJump.Local.departureInterval = TimeSpan.FromSeconds(3);
            PlayerVoidJump.Local.PlotCourse(withObj: PlayerRef.PlayerRefs[0].CurrentInteractable.Find(z =>
                z.CompareName("Main Portal")));
            PlayerVoidJump.Local.SetState(VoidJumpState.Departing);
            PlayerVoidJump.Local.SendDataToMasterClient();
            PlayerVoidJump.Local.SendDataToOwner();
            PlayerVoidJump.Local.SendDataToServer();
        }

        /// <summary>
        /// Inverts visibility and openness independently, so a room that is visible but closed
        /// becomes hidden but open. The log reports only the new visibility.
        /// </summary>
        [ConsoleMethod("toggle_game_public", "Toggles if the game is public")]
        public static void ToggleGameIsPublic()
        {
            PhotonNetwork.CurrentRoom.IsVisible = !PhotonNetwork.CurrentRoom.IsVisible;
            PhotonNetwork.CurrentRoom.IsOpen = !PhotonNetwork.CurrentRoom.IsOpen;
            Debug.Log("PhotonRoom set to public? : " + PhotonNetwork.CurrentRoom.IsVisible);
        }

        /// <summary>
        /// Runs only when DebugBuildBox.Weapon is set. The coroutine is hosted on whichever
        /// DebugBuildBox FindObjectOfType returns, so one must be active in the scene.
        /// </summary>
        [ConsoleMethod("debug_weapon", "Spawn and Sit at the weapon defined in DebugSettings Window")]
        public static void DebugWeapon()
        {
            if (DebugBuildBox.Weapon != null)
            {
                DebugBuildBox dbb = UnityEngine.Object.FindObjectOfType<DebugBuildBox>();
                dbb.StartCoroutine(WaitAndSitAtWeapon(DebugBuildBox.Weapon));
            }
        }

        /// <summary>
        /// Destroys the current debug weapon and builds a fresh module from the GUID in its
        /// definition's PrefabMetaData. Destroy is deferred to the end of the frame, so
        /// DebugBuildBox.Weapon can still be read on the next two lines. The new module replaces
        /// DebugBuildBox.Weapon before the seat coroutine starts.
        /// </summary>
        [ConsoleMethod("debug_weapon_force", "Spawn and Sit at the weapon defined in DebugSettings Window (Force construct new Weapon)")]
        public static void ForceDebugWeapon()
        {
            if (DebugBuildBox.Weapon != null)
            {
                UnityEngine.Object.Destroy(DebugBuildBox.Weapon.gameObject);
                // ConstructCompositeWeaponByID returns a CellModule; the `as` cast yields null if
                // the built module is not a CompositeWeaponModule.
                var weapon = ConstructCompositeWeaponByID(DebugBuildBox.Weapon.CompositeWeaponDef.component.GetComponent<PrefabMetaData>()._guid) as CompositeWeaponModule;
                DebugInput.spawnTagGuid = DebugBuildBox.Weapon.CompositeWeaponDef.component.GetComponent<PrefabMetaData>()._guid;
                DebugBuildBox.Weapon = weapon;
                
                DebugBuildBox dbb = UnityEngine.Object.FindObjectOfType<DebugBuildBox>();
                dbb.StartCoroutine(WaitAndSitAtWeapon(DebugBuildBox.Weapon));
            }
        }
        
        /// <summary>
        /// Waits frame by frame until the first PlayerRef has a Player whose name contains "Pilot".
        /// It then sets a 100-second trigger-down time on this weapon and on the static
        /// CompositeWeaponModule.HoldTriggerDownTime, and sends PullUp with the weapon position. A
        /// player that never gets such a name keeps the coroutine waiting.
        /// </summary>
        public static IEnumerator WaitAndSitAtWeapon(CompositeWeaponModule weapon)
        {
            while (!PlayerRef.PlayerRefs[0].Player ||
                   !PlayerRef.PlayerRefs[0].Player.name.Contains("Pilot"))
                yield return null;

            weapon.TriggerDownTime = 100f;
            CompositeWeaponModule.HoldTriggerDownTime = 100f;
            PlayerRef.PlayerRefs[0].Player.SendMessage("PullUp", weapon.transform.position,
                SendMessageOptions.DontRequireReceiver);
            yield return null;
        }
        
        /// <summary>
        /// Seats the pilot by driving a module's input once a power cell is found in the ship's
        /// sockets. It waits two physics steps and for a "Pilot" player, then inspects only the
        /// first socket holding a loaded power cell. "Chair1" with 2 available limbs toggles the
        /// mission terminal, "Chair2" with 4 toggles the gravity training interface, and anything
        /// else runs the target module's tap and press actions. Every path breaks the socket loop
        /// after that first cell, and a ship with no loaded power cell does nothing.
        /// </summary>
        public static IEnumerator DelayedSitInChair(string targetModuleName)
        {
            yield return new WaitForFixedUpdate();
            yield return new WaitForFixedUpdate();

            while (!PlayerRef.PlayerRefs[0].Player ||
                   !PlayerRef.PlayerRefs[0].Player.name.Contains("Pilot"))
                yield return null;
            
            foreach (var socketCallbackProxy in SectorPhysicsManager.Instance.activePlayerShip
                         .GetComponentInChildren<SocketContainerSpaceCraft>().socketArray)
            {
                if (!socketCallbackProxy.LoadedCarryable) 
                    continue;

                // Only sockets whose full name equals ShipComputer.PowerCellAssetName are
                // considered, and the loaded carryable must also have a CarryablePowerCell
                // component.
                if (socketCallbackProxy.FullName != ShipComputer.PowerCellAssetName)
                    continue;

                if (!socketCallbackProxy.LoadedCarryable.TryGetComponent(out CarryablePowerCell powerCell)) 
                    continue;

                // The Chair1 case is evaluated on its own. "Chair1" with a cell whose
                // availableLimbs is not 2 fails here and also fails the Chair2 test, so it falls
                // into the else branch and is treated like any other module name.
                if (targetModuleName == "Chair1" && powerCell.availableLimbs == 2)
                { 
                    foreach (var module in SectorPhysicsManager.Instance.activePlayerShip.Modules)
                    {
                        if (module is MissionInterface missionTerminal)
                        {
                            missionTerminal.SetPower(true);
                            missionTerminal.TogglePower();
                            // One frame passes after the toggle before both loops break.
                            yield return null;
                            break;
                        } 
                    }
                    break;
                }
                if (targetModuleName == "Chair2" && powerCell.availableLimbs == 4)
                {
                    foreach (var module in SectorPhysicsManager.Instance.activePlayerShip.Modules)
                    {
                        if (module is Data.Outfitting.GravityTrainingInterface gti)
                        {
                            gti.SetPower(true);
                            gti.TogglePower();
                            yield return null;
                            break;
                        } 
                    }
                    break;
                }
                else
                {
                    while (!PlayerRef.PlayerRefs[0].Player ||
                           !PlayerRef.PlayerRefs[0].Player.name.Contains("Pilot"))
                        yield return null;
                    foreach (var shipModule in SectorPhysicsManager.Instance.activePlayerShip.Modules)
                    {
                        // Modules with no action configured, where the three counts sum to 0, are
                        // skipped: 0 + 0 + 0 = 0 is skipped, while 1 + 0 + 0 = 1 is kept.
                        if (shipModule.SingleTapAction + shipModule.DoubleTapAction + shipModule.LongPressAction == 0)
                            continue;
                        
                        // Only the first module with this ModuleName and a configured action is
                        // driven. Each action kind it has runs in order: single tap, double tap,
                        // then long press.
                        if (shipModule.ModuleName == targetModuleName)
                        {
                            if (shipModule.SingleTapAction > 0)
                            {
                                shipModule.PowerOn();
                                shipModule.TriggerModuleAction();
                            }

                            if (shipModule.DoubleTapAction > 0)
                            {
                                shipModule.PowerOn();
                                // For a double-tap module the interactable is first fed one input
                                // with value -1, and the module action fires one frame later.
                                shipModule.GetComponent<InteractableBase>().ProcessInput(-1, false);
                                yield return null;
                                shipModule.TriggerModuleAction();
                            }

                            if (shipModule.LongPressAction > 0)
                            {
                                shipModule.PowerOn();
                                // Long-press modules need their clickers armed. The module's own
                                // LongPressSwitchClicker and every one beneath it (inactive
                                // included) get canBeActivated, the flag is set again after a
                                // frame, then the action fires and the module is powered off.
                                var switchClick = shipModule.GetComponent<LongPressSwitchClicker>();
                                switchClick.canBeActivated = true;
                                List<LongPressSwitchClicker> clickers = shipModule.GetComponentsInChildren<LongPressSwitchClicker>(true).ToList();
                                foreach (var longPress in clickers)
                                {
                                    longPress.canBeActivated = true;
                                }

                                yield return null;
                                switchClick.canBeActivated = true; 
                                shipModule.TriggerModuleAction();
                                shipModule.PowerOff();
                            }

                            break;
                        }
                    }

                    break;
                }
            }
            
            yield return null;
        }

        /// <summary>
        /// Asks GameplayNetworkManager to disconnect, exercising the normal disconnect path.
        /// </summary>
        [ConsoleMethod("simulate_disconnect", "Simulate Photon Disconnection")]
        public static void SimulateDisconnect()
        {
            GameplayNetworkManager.Instance.Disconnect();
        }

        /// <summary>
        /// Computes a box enclosing every Renderer under go, expressed in go's own space. A
        /// temporary child with zero local position and rotation acts as the reference frame, and
        /// each renderer's world bounds are converted through its InverseTransformBounds before
        /// being merged. Assigning Transform.parent keeps the world position, so detaching and
        /// reattaching go leaves its placement unchanged.
        /// </summary>
        public static Bounds GetLocalBoundsForObject(GameObject go)
        {
            Transform ship = go.transform;
            Transform parent = ship.parent;
            // go is unparented for the duration of the walk and reattached to its original parent
            // at the end.
            ship.parent = null;
            Transform shipold = ship;
            // The temporary object is created as a child of go, so the recursive walk also visits
            // it; it has no Renderer and adds nothing.
            ship = new GameObject("TempObject").transform;
            ship.parent = shipold;

            ship.localPosition = new Vector3(0f, 0f, 0f);
            ship.localEulerAngles = new Vector3(0f, 0f, 0f);

            // The accumulator starts as a zero-size box at the reference object's world position.
            Bounds bounds = new Bounds(ship.position, Vector3.zero);

            Transform referenceTransform = ship;

            // Depth-first walk. A node's own renderer is merged before its children, and nodes
            // without a Renderer contribute nothing but are still descended into.
            void EncapsulateChild(Transform child, ref Bounds bs)
            {
                Renderer renderer = child.GetComponent<Renderer>();
                if (renderer)
                    bs.Encapsulate(referenceTransform.InverseTransformBounds(renderer.bounds));

                for (int i = 0; i < child.childCount; i++)
                {
                    EncapsulateChild(child.GetChild(i), ref bs);
                }
            }

            EncapsulateChild(shipold, ref bounds);
            // The temporary object is parented to go, where it already sits, and then destroyed.
            // Destroy is deferred to the end of the frame, after the bounds have been computed.
            ship.SetParent(go.transform);
            shipold.parent = parent;
            UnityEngine.Object.Destroy(ship.gameObject);


            return bounds;
        }

        /// <summary>
        /// The three lore commands pass an asset path as the key to Spawn(string), so the object
        /// appears at the first player's position and is dropped into space.
        /// </summary>
        [ConsoleMethod("lore_datashard_spawn_temperance", "Spawn temperance lore shard")]
        public static void SpawnTemperanceLore()
        {
            Spawn(
                "Assets/ScriptableObjects/Assets/Game/LandableObjects/Gameplay/Titans/TrapAndToolObject.asset.asset");
        }

        [ConsoleMethod("lore_datashard_spawn_vigilance", "Spawn vigilance lore shard")]
        public static void SpawnVigilanceLore()
        {
            Spawn(
                "Assets/ScriptableObjects/Assets/Game/LandableObjects/Gameplay/Titans/VigilanceLoreObject.asset.asset");
        }

        [ConsoleMethod("lore_datashard_spawn_bravery", "Spawn bravery lore shard")]
        public static void SpawnBraveryLore()
        {
            Spawn(
                "Assets/ScriptableObjects/Assets/Game/LandableObjects/Gameplay/Titans/BraverlyLoreObject.asset.asset");
        }

        /// <summary>
        /// Spawns at the first PlayerRef's position through the two-argument overload, then calls
        /// DropIntoSpace on the result.
        /// </summary>
        [ConsoleMethod("spawn", "Spawn named object")]
        public static AbstractCloneStarObject Spawn(string objectName)
        {
            var spawned = Spawn(objectName, PlayerRef.PlayerRefs[0].transform.position);
            spawned.DropIntoSpace();
            return spawned;
        }

        /// <summary>
        /// Instantiates the entry stored under objectName at pos with no rotation, makes it
        /// non-aggressive and registers it with the default sector. If it is Orbitable, automatic
        /// orbiting is stopped. TryOrbit is then attempted against every Orbitor in the scene whose
        /// orbitable has a display, after that Orbitor is snapped to its parent's origin and
        /// pointed at the display.
        /// </summary>
        [ConsoleMethod("spawn", "Spawn named object at position")]
        public static AbstractCloneStarObject Spawn(string objectName, Vector3 pos)
        {
            AbstractCloneStarObject go = UnityEngine.Object.Instantiate(connectedObjects[objectName], pos, Quaternion.identity);
            go.StartAggressive = false;
            connection.SputnikCore.defaultSector.SpawnObject(go);
            if (go.TryGetComponent(out Orbitable orb))
            {
                orb.TryStopAutomaticOrbit(PlayerPropertyUtility.DefaultPropertyAccesses);

                // With several qualifying Orbitors, each is attempted in turn. Every one of them
                // is also repositioned and retargeted, even if the object does not end up orbiting
                // it.
                foreach (var orbit in UnityEngine.Object.FindObjectsOfType<Orbitor>())
                    if (orbit.orbitable != null && orbit.orbitable.display)
                    {
                        orbit.transform.localPosition = Vector3.zero;
                        orbit.referenceTransform = orbit.orbitable.display.transform;
                        orb.TryOrbit(orbit, PlayerPropertyUtility.DefaultPropertyAccesses);
                    }
            }

            return go;
        }

        /// <summary>
        /// Places amount copies one world unit apart along +X, starting at pos: amount 3 at (0, 0,
        /// 0) gives x = 0, 1 and 2. Only the last instance is returned, and amount 0 or less spawns
        /// nothing and returns null.
        /// </summary>
        [ConsoleMethod("spawn", "Spawn multiple named objects at position")]
        public static AbstractCloneStarObject Spawn(string objectName, Vector3 pos, int amount)
        {
            AbstractCloneStarObject lastOne = null;
            for (int i = 0; i < amount; i++)
            {
                lastOne = UnityEngine.Object.Instantiate(connectedObjects[objectName], pos + Vector3.right * i, Quaternion.identity);
                lastOne.StartAggressive = false;

                connection.SputnikCore.defaultSector.SpawnObject(lastOne);

                if (lastOne.TryGetComponent(out Orbitable orb))
                {
                    orb.TryStopAutomaticOrbit(PlayerPropertyUtility.DefaultPropertyAccesses);

                    foreach (var orbit in UnityEngine.Object.FindObjectsOfType<Orbitor>())
                        if (orbit.orbitable != null && orbit.orbitable.display)
                        {
                            orbit.transform.localPosition = Vector3.zero;
                            orbit.referenceTransform = orbit.orbitable.display.transform;
                            orb.TryOrbit(orbit, PlayerPropertyUtility.DefaultPropertyAccesses);
                        }
                }
            }

            return lastOne;
        }

        /// <summary>
        /// Same as the two-argument overload, except that the aggression flag comes from the caller
        /// instead of being forced off.
        /// </summary>
        [ConsoleMethod("spawn", "Spawn named object at position")]
        public static AbstractCloneStarObject Spawn(string objectName, Vector3 pos, bool startAggressive)
        {
            AbstractCloneStarObject go = UnityEngine.Object.Instantiate(connectedObjects[objectName], pos, Quaternion.identity);
            go.StartAggressive = startAggressive;
            connection.SputnikCore.defaultSector.SpawnObject(go);
            if (go.TryGetComponent(out Orbitable orb))
            {
                orb.TryStopAutomaticOrbit(PlayerPropertyUtility.DefaultPropertyAccesses);

                foreach (var orbit in UnityEngine.Object.FindObjectsOfType<Orbitor>())
                    if (orbit.orbitable != null && orbit.orbitable.display)
                    {
                        orbit.transform.localPosition = Vector3.zero;
                        orbit.referenceTransform = orbit.orbitable.display.transform;
                        orb.TryOrbit(orbit, PlayerPropertyUtility.DefaultPropertyAccesses);
                    }
            }

            return go;
        }

        /// <summary>
        /// Loads a selectable composite weapon instance into a socket of the weapon the first
        /// player is seated at, then places a marker object near the "Initial_Weapons" reward pool.
        /// The instance always comes from SpaceBuildBox.compositeWeapon.prefabSelectable; guid only
        /// chooses the socket, picking the one whose BuildSocketCloneStarObject describes that
        /// GUID, or a random socket otherwise. Returns null without instantiating anything unless
        /// the player sits at a spot inside a CompositeWeaponModule.
        /// </summary>
        public static AbstractCloneStarObject SpawnByGUID(GUIDUnion guid, int distanceOffset, Vector3 vectorOffset = default)
        {
            AbstractCloneStarObject spawnedObject = null;
            SpaceBuildBox sbb = UnityEngine.Object.FindObjectOfType<SpaceBuildBox>();
            var spot = PlayerRef.PlayerRefs[0].CurrentlySittingSpot;
            var gun = spot ? spot.GetComponentInParent<CompositeWeaponModule>() : null;
            // Any zero offset, including one passed explicitly, is replaced by 75 units up,
            // because default(Vector3) is the zero vector.
            vectorOffset = vectorOffset == default ? Vector3.up * 75 : vectorOffset;
            if (!spot || !gun) return spawnedObject;
            spawnedObject = UnityEngine.Object.Instantiate(sbb.compositeWeapon.prefabSelectable);

            var sockets = gun.socketContainer.ResolveSockets(true);
            BuildSocket sock = sockets.Find(z =>
                z.TryGetComponent(out BuildSocketCloneStarObject socket) && socket.assetDescription.guid == guid);
            // IndexOf on the search result gives -1 when no socket matched, which selects a random
            // socket. Random.Range's upper bound is exclusive, so any existing socket can be
            // chosen.
            int idx = sockets.IndexOf(sock) == -1
                ? UnityEngine.Random.Range(0, sockets.Count)
                : sockets.IndexOf(sock);
            Carryable tag = sockets[idx].Load(spawnedObject.component);
            // The seat's power toggle is switched on only if it is off, so repeated calls do not
            // turn it back off.
            ToggleButton button = spot.PowerToggleUI.GetComponent<ToggleButton>();
            if (!button.IsActive)
            {
                button.Toggle();
            }

            // Marker position: the reward pool's position, plus an independent random offset per
            // axis, plus vectorOffset. Int Random.Range excludes the upper bound, so with
            // distanceOffset 200 each axis adds 200 to 399, and the default offset adds 75 on Y.
            GameObject go = new GameObject
            {
                transform =
                {
                    position = AssetStore.FindAsset<RewardPoolDef>(z => z.id == "Initial_Weapons").transform.position +
                               new Vector3(UnityEngine.Random.Range(distanceOffset, distanceOffset * 2),
                                   UnityEngine.Random.Range(distanceOffset, distanceOffset * 2),
                                   UnityEngine.Random.Range(distanceOffset, distanceOffset * 2)) + vectorOffset
                },
                name = tag.name
            };
            // The marker gets a PickableItem and both a box and a capsule collider, with both
            // colliders left disabled.
            go.AddComponent<PickableItem>();
            BoxCollider bc = go.AddComponent<BoxCollider>();
            CapsuleCollider cc = go.AddComponent<CapsuleCollider>();
            bc.enabled = false;
            cc.enabled = false;
            // Merges the bounds of every collider under the chosen socket, inactive ones included:
            // the first collider seeds the box and the rest are encapsulated. With no colliders,
            // the box stays at its default of origin and zero size.
            Bounds bnds = new Bounds();
            bool first = false;
            foreach (var col in sockets[idx].gameObject.GetComponentsInChildren<Collider>(true))
            {
                if (!first)
                {
                    bnds = col.bounds;
                    first = true;
                    continue;
                }

                bnds.Encapsulate(col.bounds);
            }

            // Two debug rays drawn for float.MaxValue seconds show the merged extents from the
            // marker; they are the only use of the computed bounds in this method.
            Debug.DrawRay(go.transform.position, bnds.extents, Color.yellow, float.MaxValue);
            Debug.DrawRay(go.transform.position + bnds.extents, Vector3.up * 5, Color.cyan, float.MaxValue);

            return spawnedObject;
        }

        /// <summary>
        /// Spawns an asset definition's CloneStarObject everywhere in the player's current sector
        /// once ResourceAssets has the asset. The return value is whatever the callback has
        /// assigned by the time LoadOrFetchGameAsset returns; if the callback runs later, the
        /// caller receives null even though the spawn still happens. Load failures are logged
        /// through the status callback.
        /// </summary>
        public static AbstractCloneStarObject SpawnByGUIDOffWorld(GUIDUnion guid, int distanceOffset)
        {
            AbstractCloneStarObject spawnedObject = null;
            var spot = PlayerRef.PlayerRefs[0];
            ResourceAssets.ResourceAssets.LoadOrFetchGameAsset(guid, a =>
            {
                CloneStarObjectDef assetDef = (CloneStarObjectDef)a.Asset;
                // spawnTagGuid is set from the definition before the spawn call, so it already
                // carries this asset's GUID while SpawnObjectEverywhere runs.
                spawnTagGuid = assetDef.guid;
                Debug.LogError("GUIDTEST ON SPAWN: " + spawnTagGuid);

                // The component is taken from the definition's own component GameObject.
                // SpawnObjectEverywhere receives it with a point offset from the player by
                // distanceOffset on every axis, e.g. 250 gives (+250, +250, +250).
                spawnedObject = assetDef.component.gameObject.GetComponent<ResourceAssets.CloneStarObject>();
                Debug.Log($"Spawning Object: {spawnedObject.name}");
                spot.logicalParent = true;
                spot.CurrentSector.SpawnObjectEverywhere(spawnedObject, spot.transform.position +
                                                              Vector3.one * distanceOffset);
                if (spawnedObject.TryGetComponent(out Orbitable orb))
                {
                    orb.TryStopAutomaticOrbit(PlayerPropertyUtility.DefaultPropertyAccesses);

                    foreach (var orbit in UnityEngine.Object.FindObjectsOfType<Orbitor>())
                        if (orbit.orbitable != null && orbit.orbitable.display)
                        {
                            orbit.transform.localPosition = Vector3.zero;

                            orbit.referenceTransform = orbit.orbitable.display.transform;
                            orb.TryOrbit(orbit, PlayerPropertyUtility.DefaultPropertyAccesses);
                        }
                }
            }, status => { Debug.LogError(status); });
            return spawnedObject;
        }

        /// <summary>
        /// Finds the first composite build box whose selectable prefab name, with leading
        /// whitespace trimmed, contains the given text (case-sensitive), and waits synchronously
        /// for its descriptor's asset. spawnTagGuid is filled from that asset: AssetType "Weapon",
        /// ClassName from the "WeaponClassName" tag, and Rarity parsed from the "WeaponGUID" tag.
        /// The box is then added. If no box matches, nothing happens.
        /// </summary>
        [ConsoleMethod("spawn_composite_bb", "Spawns Composite Weapon BuildBox by name")]
        public static void SpawnCompositeBuildBox(string name)
        {
            SpaceBuildBox bb = UnityEngine.Object.FindObjectOfType<SpaceBuildBox>();

            CompositeWeaponBuildBox dbb =
                bb.compositeWeapons.Find(z => z.prefabSelectable.name.TrimStart().Contains(name));
            if (dbb != null)
            {
                var ass = ResourceAssets.ResourceAssets.LoadOrFetchGameAsset(dbb.cloneStarModularBuildBox.buildableObject.Descriptor)
                    .WaitForCompletionAndGetAsset<CloneStarObjectDef>();

                Debug.LogError("ASSET GU@ID??? " + ass._GUID);

                spawnTagGuid = ass._GUID;
                spawnTagGuid.AssetType = "Weapon";

                spawnTagGuid.ClassName = AssetStore
                    .FindAsset<CloneStarObjectDef>(z => z.guid == spawnTagGuid).ObjectTags
                    .FindTag(x => x.Id == "WeaponClassName").Value;
                // Rarity comes from the text before the first '.' of the WeaponGUID tag, e.g.
                // "Foo.Bar" gives "Foo". Enum.Parse throws unless that text names a
                // GUIDUnion.AssetRarity member, matched case-sensitively by default.
                spawnTagGuid.Rarity = Enum.Parse<GUIDUnion.AssetRarity>(AssetStore
                    .FindAsset<CloneStarObjectDef>(z => z.guid == spawnTagGuid).ObjectTags
                    .FindTag(x => x.Id == "WeaponGUID").Value.Split('.').ToList()[0]);
                
                Debug.LogError("GUIDTEST ON SPAWN WEAPON BB: " + spawnTagGuid);
                bb.AddTo(dbb);
            }
        }

        /// <summary>
        /// Looks the GUID up in the pack for the "WEAP" asset type, casts the found asset to
        /// CompositeWeaponDataRef and adds it to the scene's SpaceBuildBox, returning the created
        /// build box. An asset of another type fails the direct cast with an InvalidCastException.
        /// </summary>
        public static CompositeWeaponBuildBox SpawnCompositeBuildBoxByGUID(GUIDUnion guid)
        {
            SpaceBuildBox bb = UnityEngine.Object.FindObjectOfType<SpaceBuildBox>();
            string pack = AssetPaths.GetPackPathFromAssetType("WEAP");
            CompositeWeaponDataRef data = (CompositeWeaponDataRef)AssetRepository.LiveSyncFindAsset(guid, $"{pack}.asset.asset").Asset;
            return bb.AddTo(data);
        }

        /// <summary>
        /// Off-world spawn of the ship power battery, 250 units from the player on every axis.
        /// SpawnByGUIDOffWorld explains why the returned value can be null.
        /// </summary>
        [ConsoleMethod("spawn_battery", "")]
        public static AbstractCloneStarObject SpawnBattery()
        {
            return SpawnByGUIDOffWorld(GUIDUnion.ShipPowerBattery, 250);
        }

        /// <summary>
        /// Starts from the first SocketCallbackProxy under the local player (inactive included),
        /// resolves every socket of its root container and empties each one: the carryable's
        /// GameObject is destroyed and the socket is unloaded. Destroy is deferred to the end of
        /// the frame, so UnloadCarryable still sees the object.
        /// </summary>
        [ConsoleMethod("remove_socket_payloads", "Destroy socket content")]
        public static void DestroySocketPayloads()
        {
            SocketCallbackProxy[] sockets =
                PlayerRef.PlayerRefs[0].Player.GetComponentInChildren<SocketCallbackProxy>(true).rootContainer
                    .ResolveSockets(true).ToArray();
            foreach (var socket in sockets)
            {
                if (!socket.LoadedCarryable || !socket) continue;
                UnityEngine.Object.Destroy(socket.LoadedCarryable.gameObject);
                socket.UnloadCarryable();
            }
        }

        /// <summary>
        /// Looks up the named carryable in the "Pilot Assets" asset table by exact Carryable name.
        /// It then loads it into every active SocketCallbackProxy under the player and refreshes
        /// the socket panel. An unknown or blank name logs an error and stops.
        /// </summary>
        [ConsoleMethod("fill_sockets_with", "Fill sockets with {carryable}")]
        public static void FillSockets(string carryable)
        {
            AssetTable assetTable = AssetStore.FindAsset<AssetTableMetaData>(z => z.displayName == "Pilot Assets")
                .component
                .GetComponent<AssetTable>();
            CarryableDef carryableDef = assetTable.Lookup<CarryableAssetTable>().carryables.Find(z => z.component.GetComponent<Carryable>().name == carryable);
            if (!carryableDef || carryable.IsNullOrWhitespace())
            {
                Debug.LogError("Couldnt find carryable!");
                return;
            }
            InsertAmmoIntoSockets(carryableDef, Player.PlayerRef.Player.GetComponentsInChildren<SocketCallbackProxy>().AsEnumerable());
            Player.PlayerRef.Player.GetComponentInChildren<SocketPanel>().RefreshSockets();
        }

        /// <summary>
        /// Same lookup as fill_sockets_with, but the target is the object currently selected in the
        /// player's SocketPanel. With nothing selected, it returns quietly after the name check.
        /// </summary>
        [ConsoleMethod("fill_module_sockets_with", "Fill {module} sockets with {carryable}")]
        public static void FillModuleSockets(string module, string carryable)
        {
            AssetTable assetTable = AssetStore.FindAsset<AssetTableMetaData>(z => z.displayName == "Pilot Assets")
                .component
                .GetComponent<AssetTable>();
            CarryableDef carryableDef = assetTable.Lookup<CarryableAssetTable>().carryables.Find(z => z.component.GetComponent<Carryable>().name == carryable);
            if (!carryableDef || carryable.IsNullOrWhitespace())
            {
                Debug.LogError("Couldnt find carryable!");
                return;
            }

            if (!Player.PlayerRef.Player.GetComponentInChildren<SocketPanel>().SelectedObject) return;

            InsertAmmoIntoSockets(carryableDef,
                Player.PlayerRef.Player.GetComponentInChildren<SocketPanel>().SelectedObject
                    .GetComponentsInChildren<SocketCallbackProxy>().AsEnumerable());
            Player.PlayerRef.Player.GetComponentInChildren<SocketPanel>().RefreshSockets();
        }

        /// <summary>
        /// Takes the weapon the player is seated in, searched upwards through parents. It chooses
        /// "RailCannon" for a PulseCannon weapon and "AmmunitionSmallCaliber" for anything else.
        /// </summary>
        [ConsoleMethod("quick_ammo", "Inserts SmallCaliber Ammo into current Weapon")]
        public static void QuickAmmo()
        {
            var weapon = Player.PlayerRef.Player.GetComponentInParent<CompositeWeaponModule>();
            if(weapon.carryableAmmoName == "PulseCannon")
                InsertAmmoInto("RailCannon", weapon);
            else
                InsertAmmoInto("AmmunitionSmallCaliber", weapon);
        }

        /// <summary>
        /// The stacked attributes register the method under two command names. It returns silently
        /// when the player is not inside a CompositeWeaponModule.
        /// </summary>
        [ConsoleMethod("insert_ammo", "Inserts Ammo into current Weapon")]
        [ConsoleMethod("load_ammo", "Inserts Ammo into current Weapon")]
        public static void InsertAmmo(string carryableAmmoName)
        {
            var weapon = Player.PlayerRef.Player.GetComponentInParent<CompositeWeaponModule>();
            if(!weapon) return;
            InsertAmmoInto(carryableAmmoName, weapon);
        }

        /// <summary>
        /// Resolves an ammunition definition by a fixed GUID through
        /// AssetRepository.LiveSyncFindAsset, and hands it, with every socket of the target weapon,
        /// to InsertAmmoIntoSockets.
        /// </summary>
        public static void InsertAmmoInto(string carryableAmmoName, CompositeWeaponModule targetWeaponModule)
        {
            
            CarryableDef ammoAssetDef = (CarryableDef)AssetRepository
                .LiveSyncFindAsset(GUIDUnion.Parse($"WEAP-COSM-COMM-AMM03-01")).Asset;

            InsertAmmoIntoSockets(ammoAssetDef, targetWeaponModule.socketContainer.ResolveSockets(true));
        }

        /// <summary>
        /// Loads or fetches the definition, then in the success callback loads the same Carryable,
        /// taken from the definition's component, into each socket, logging each socket name
        /// through LogError. The sequence is enumerated inside the callback, so a lazy sequence is
        /// evaluated only when the asset is ready.
        /// </summary>
        public static void InsertAmmoIntoSockets(CarryableDef ammoAssetDef, IEnumerable<SocketCallbackProxy> sockets)
        {
            ResourceAssets.ResourceAssets.LoadOrFetchGameAsset(ammoAssetDef, a =>
            {
                var assetDef = (CarryableDef)a.Asset;
                var carryable = assetDef.component.gameObject.GetComponent<Carryable>();
                foreach (var socketCallbackProxy in sockets)
                {
                    Debug.LogError("Loaded " + socketCallbackProxy.name);
                    socketCallbackProxy.Load(carryable);
                }
            }, status =>
            {
                Debug.LogError(status);
            });
        }
       
        /// <summary>
        /// Registered under two command names; the target is the CompositeWeaponModule found in the
        /// player's parents.
        /// </summary>
        [ConsoleMethod("insert_mod", "Inserts ModName into current Weapon")]
        [ConsoleMethod("load_mod", "Inserts ModName into current Weapon")]
        public static void InsertMod(string carryableModName)
        {
            var weapon = Player.PlayerRef.Player.GetComponentInParent<CompositeWeaponModule>();
            InsertModInto(carryableModName, weapon);
        }

        /// <summary>
        /// Finds the mod definition whose proposed name equals OptionModForType(carryableModName).
        /// Once it is loaded, the mod goes into every socket the weapon resolves at that moment.
        /// translationLabel's name is then set to "weapon_mod_" plus the class part of the mod's
        /// name. Failures log the status with a marker suffix.
        /// </summary>
        public static void InsertModInto(string carryableModName, CompositeWeaponModule targetWeaponModule)
        {
            CarryableDef assetDefMod = AssetStore
                .FindAssetWithLiveSync<CarryableDef>(x => x.assetName.proposedName == OptionModForType(carryableModName));

            ResourceAssets.ResourceAssets.LoadOrFetchGameAsset(assetDefMod, a =>
            {
                CarryableDef assetDef = (CarryableDef)a.Asset;
                var carryableMod = assetDef.component.gameObject.GetComponent<Carryable>();

                var sockets = targetWeaponModule.socketContainer.ResolveSockets(true);

                foreach (var socketCallbackProxy in sockets)
                {
                    socketCallbackProxy.Load(carryableMod);
                }
                translationLabel.LabelName = "weapon_mod_" + AssetPaths.SplitClassNameFromType(carryableMod.name);
            }, status =>
            {
                Debug.LogError(status + " ERROR HERE");
            });
        }

        /// <summary>
        /// Picks one random target from the default sector's activeTargets that is active, has no
        /// "swarm" in its name (case-sensitive) and belongs to a faction the player ship treats as
        /// an enemy.
        /// </summary>
        [ConsoleMethod("destroy_enemy", "Destroy random active-orbit target from enemy faction, excluding swarm controllers")]
        public static void DestroyEnemy()
        {
            DestroyRandomCandidate(connection.SputnikCore.defaultSector.activeTargets.FindAll(z =>
                z.IsActive && !z.name.Contains("swarm") &&
                SectorPhysicsManager.Instance.activePlayerShip.FactionData.IsEnemy(z.OrbitTarget.FactionData)));
        }

        /// <summary>
        /// Works from the active orbit's fullyChildren instead of the sector's activeTargets, also
        /// requires an OrbitTarget, and destroys every match rather than one.
        /// </summary>
        [ConsoleMethod("destroy_enemies", "Destroy all active-orbit targets from enemy factions")]
        public static void DestroyEnemiesAll()
        {
            DestroyAllCandidates(PlanetSystem.Instance.activeOrbit.fullyChildren.FindAll(z =>
                z.OrbitTarget && z.IsActive && !z.name.Contains("swarm") &&
                SectorPhysicsManager.Instance.activePlayerShip.FactionData.IsEnemy(z.OrbitTarget.FactionData)));
        }

        /// <summary>
        /// Selects by the numeric faction ID of each target's OrbitTarget instead of by enemy
        /// relation; the "swarm" exclusion still applies. destroy_faction_all below destroys every
        /// such match.
        /// </summary>
        [ConsoleMethod("destroy_faction", "Destroy random active-orbit targets with designated faction ID")]
        public static void DestroyFactionRandom(int id)
        {
            DestroyRandomCandidate(PlanetSystem.Instance.activeOrbit.fullyChildren.FindAll(z =>
                z.OrbitTarget && z.IsActive && !z.name.Contains("swarm") && z.OrbitTarget.FactionData.ID == id));
        }

        [ConsoleMethod("destroy_faction_all", "Destroy all active-orbit targets with designated faction ID")]
        public static void DestroyFactionAll(int id)
        {
            DestroyAllCandidates(PlanetSystem.Instance.activeOrbit.fullyChildren.FindAll(z =>
                z.OrbitTarget && z.IsActive && !z.name.Contains("swarm") && z.OrbitTarget.FactionData.ID == id));
        }

        /// <summary>
        /// Matches any substring of the OrbitTarget's name, case-sensitive. Unlike the faction
        /// commands, it does not exclude swarm controllers.
        /// </summary>
        [ConsoleMethod("destroy_type", "Destroy a random active-orbit target of type")]
        public static void DestroyTypeRandom(string type)
        {
            DestroyRandomCandidate(PlanetSystem.Instance.activeOrbit.fullyChildren.FindAll(z =>
                z.OrbitTarget && z.IsActive && z.OrbitTarget.name.Contains(type)));
        }

        [ConsoleMethod("destroy_type_all", "Destroy all active-orbit targets of type")]
        public static void DestroyTypeAll(string type)
        {
            DestroyAllCandidates(PlanetSystem.Instance.activeOrbit.fullyChildren.FindAll(z =>
                z.OrbitTarget && z.IsActive && z.OrbitTarget.name.Contains(type)));
        }

        /// <summary>
        /// Destroys every active target whose OrbitTarget name contains "SpaceObject" and whose
        /// faction the player ship considers neutral.
        /// </summary>
        [ConsoleMethod("destroy_neutral_spaceobjects", "Destroy all neutral spaceobjects in current orbit")]
        public static void DestroyNeutralSpaceObjects()
        {
            DestroyAllCandidates(PlanetSystem.Instance.activeOrbit.fullyChildren.FindAll(z =>
                z.OrbitTarget && z.IsActive && z.OrbitTarget.name.Contains("SpaceObject") &&
                SectorPhysicsManager.Instance.activePlayerShip.FactionData.IsNeutral(z.OrbitTarget
                    .FactionData)));
        }

        /// <summary>
        /// Each target is flagged IsBeingDestroyed before Destroy is queued. Unity destroys at the
        /// end of the frame, so the flag is already set for anything that runs before the object is
        /// gone. An empty list does nothing.
        /// </summary>
        public static void DestroyAllCandidates(List<SpaceCraft> candidates)
        {
            foreach (var t in candidates)
            {
                t.IsBeingDestroyed = true;
                UnityEngine.Object.Destroy(t.gameObject);
            }
        }

        /// <summary>
        /// Empty lists return early. Otherwise int Random.Range excludes the upper bound, so each
        /// index from 0 to Count - 1 is equally likely.
        /// </summary>
        public static void DestroyRandomCandidate(List<SpaceCraft> candidates)
        {
            if (candidates.Count < 1) return;
            var candidate = candidates[UnityEngine.Random.Range(0, candidates.Count)];
            candidate.IsBeingDestroyed = true;
            UnityEngine.Object.Destroy(candidate.gameObject);
        }

        /// <summary>
        /// Sets the overflow delay to the given seconds, bumps the overflow counter and applies the
        /// change through UpdateOverflow with the same value.
        /// </summary>
        [ConsoleMethod("time_overflow", "Cause a time overflow in {seconds}")]
        public static void TimeOverflow(int seconds)
        {
            LifeTimeCounter.timeToOverFlow = seconds;
            LifeTimeCounter.timeOfOverflow++;
            LifeTimeCounter.UpdateOverflow(LifeTimeCounter.timeToOverFlow);
        }

        /// <summary>
        /// The delay comes from the local Photon player's "overflowtime" custom property, and the
        /// argument is the offset passed to UpdateOverflow. Unboxing with (long) requires the
        /// stored value to be a long, so a missing key or another numeric type throws.
        /// </summary>
        [ConsoleMethod("remote_time_overflow", "Use {offset} provided by Master to sync a forced overflow")]
        public static void RemoteTimeOverflow(long offset)
        {
            LifeTimeCounter.timeToOverFlow = (long)PhotonNetwork.LocalPlayer.CustomProperties["overflowtime"];
            LifeTimeCounter.timeOfOverflow++;

            LifeTimeCounter.UpdateOverflow(offset);
        }

        /// <summary>
        /// Milliseconds from now until the next overflow moment, negative once that moment has
        /// passed. With a next moment of 1,000,500 and a current time of 1,000,000, the result is
        /// 500.
        /// </summary>
        public static long GetOverflowDeltaMs()
        {
            return LifeTimeCounter.GetNextTimeOverflowMoment() - LifeTimeCounter.GetCurrentUnixTimeMs();
        }

        [ConsoleMethod("get_next_time_overflow", "Print when the next time overflow will occur in this server")]
        public static void GetNextTimeOverflowMoment()
        {
            LifeTimeCounter.GetNextTimeOverflowMoment().LogInGame();
        }

        /// <summary>
        /// Divides by 1000d so the printed value keeps its fraction: 500 ms prints as 0.5 rather
        /// than 0.
        /// </summary>
        [ConsoleMethod("get_overflow_eta", "Print seconds until the next time overflow will occur in this server")]
        public static void GetOverflowETA()
        {
            (GetOverflowDeltaMs() / 1000d).LogInGame();
        }

        /// <summary>
        /// Moves the visual representation five units in front of the named module's ship cell,
        /// along the module's forward direction, then syncs the rest of the player to it. It uses
        /// the first ShipMovement in the scene, and returns without moving if the player has no
        /// visual or the module is not found.
        /// </summary>
        [ConsoleMethod("player_teleport", "Teleport Player To {moduleName}")]
        public static void PlayerTeleport(string moduleName)
        {
            if (!PlayerRef.PlayerRefs[0].VisualRepresentation) return;
            ShipMovement smove = UnityEngine.Object.FindObjectOfType<ShipMovement>();

            CellModule module = smove.GetComponentByName<CellModule>(moduleName);

            if (!module) return;

            PlayerRef.PlayerRefs[0].VisualRepresentation.transform.position =
                module.myShipCell.transform.position + module.transform.forward * 5;

            // Here the Rethrottle message goes to the PlayerRef component's GameObject, while
            // player_teleport_position sends it to the Player. With the default options, a missing
            // receiver logs an error.
            PlayerRef.PlayerRefs[0].SendMessage("Rethrottle");
            PlayerRef.PlayerRefs[0].CameraShipProtection.RetargetToShip();
            PlayerMovement m = PlayerRef.PlayerRefs[0].Player.GetComponentInChildren<PlayerMovement>(true);
            // OverridePosition hands PlayerMovement the visual's new position and rotation, so the
            // movement component and the visual agree.
            m.OverridePosition(PlayerRef.PlayerRefs[0].VisualRepresentation.transform.position,
                PlayerRef.PlayerRefs[0].VisualRepresentation.transform.rotation);
        }

        /// <summary>
        /// Clears InertialBodyInput, then sets the visual, the movement transform and its Rigidbody
        /// to the same point. Finally it retargets the ship camera protection and rethrottles the
        /// player.
        /// </summary>
        [ConsoleMethod("player_teleport_position", "Teleport Player To Ship {position}")]
        public static void PlayerTeleport(Vector3 position)
        {
            if (!PlayerRef.PlayerRefs[0].VisualRepresentation) return;
            ShipMovement smove = UnityEngine.Object.FindObjectOfType<ShipMovement>();

            PlayerRef.PlayerRefs[0].VisualRepresentation.transform.position =
                position;

            PlayerMovement m = PlayerRef.PlayerRefs[0].Player.GetComponentInChildren<PlayerMovement>(true);
            m.InertialBodyInput = null;
            m.transform.position = position;
            // The transform write takes effect at once, while Rigidbody.MovePosition is applied
            // during the physics step; both target the same point.
            m.GetComponent<Rigidbody>().MovePosition(position);
            PlayerRef.PlayerRefs[0].CameraShipProtection.RetargetToShip();

            PlayerRef.PlayerRefs[0].Player.SendMessage("Rethrottle");
        }

        /// <summary>
        /// Moves only the PlayerMovement object, along its own forward axis: distance 10 from (0,
        /// 0, 0) facing +Z ends at (0, 0, 10). The visual representation is only checked for
        /// existence and is not moved.
        /// </summary>
        [ConsoleMethod("player_teleport_forward", "Teleport Player forward X units")]
        public static void PlayerTeleportForward(float distance)
        {
            if (!PlayerRef.PlayerRefs[0].VisualRepresentation) return;

            PlayerMovement m = PlayerRef.PlayerRefs[0].Player.GetComponentInChildren<PlayerMovement>(true);
            Vector3 next = m.transform.position + m.transform.forward * distance;
            m.InertialBodyInput = null;
            m.transform.position = next;
            m.GetComponent<Rigidbody>().MovePosition(next);
        }

        /// <summary>
        /// Casts a ray from the centre of the main camera's view for at most 25 units against layer
        /// mask 8192. The result is not checked; if nothing is hit, hit keeps its default value and
        /// the player is moved to the world origin.
        /// </summary>
        [ConsoleMethod("player_teleport_raycast", "Teleport Player To Raycast Target")]
        public static void PlayerTeleportRaycast()
        {
            if (!PlayerRef.PlayerRefs[0].VisualRepresentation) return;

            float distanceToBuild = 25f;
            // Integer division picks the centre pixel; for example, a screen 1921 pixels wide
            // gives x = 960.
            UnityEngine.Ray ray = UnityEngine.Camera.main.ScreenPointToRay(new Vector2(Screen.width / 2, Screen.height / 2));
            Physics.Raycast(ray, out RaycastHit hit, distanceToBuild, 8192);

            PlayerRef.PlayerRefs[0].VisualRepresentation.transform.position =
                hit.point;

            PlayerMovement m = PlayerRef.PlayerRefs[0].Player.GetComponentInChildren<PlayerMovement>(true);
            m.OverridePosition(PlayerRef.PlayerRefs[0].VisualRepresentation.transform.position,
                PlayerRef.PlayerRefs[0].VisualRepresentation.transform.rotation);
        }
        
        /// <summary>
        /// Uses the first registered player manager; First throws if the registry is empty.
        /// </summary>
        [ConsoleMethod("spawn_debug_character_model", "Spawn character model.")]
        public static void SpawnLocalCharacterModel()
        {
            var player = PlayerDataRegistry.playerManagers.First();
            player.InstantiateLocalModelForMapSelect(true);
        }
        
        /// <summary>
        /// Keeps calling PlayerModelCleanupForMapSelect while any model is named
        /// "PlayerModel_Debug" or "Cell plane (Spawn)". It only finishes if each cleanup removes at
        /// least one of them.
        /// </summary>
        [ConsoleMethod("delete_debug_character_models", "Delete all debug character models.")]
        public static void DeleteDebugCharacterModels()
        {
            var player = PlayerDataRegistry.playerManagers.First();
            while(player.playerModels.Count(x => x.gameObject.name == "PlayerModel_Debug" || x.gameObject.name == "Cell plane (Spawn)") > 0)
                player.PlayerModelCleanupForMapSelect();
        }

        /// <summary>
        /// Randomizes every active StarbornModelCustomizationController with its own default
        /// randomness.
        /// </summary>
        [ConsoleMethod("randomize_all_character_models", "Randomized all character models.")]
        public static void RandomizeAllCustomizablePlayers()
        {
            var allcus = UnityEngine.Object.FindObjectsOfType<StarbornModelCustomizationController>();
            foreach (var starbornModelCustomizationController in allcus)
            {
                starbornModelCustomizationController.RandomizeAllSelectableProperties();
            }
        }
        
        /// <summary>
        /// A new System.Random is created from the same seed for each controller. Every controller
        /// therefore draws the same sequence, and controllers with the same properties receive the
        /// same choices.
        /// </summary>
        [ConsoleMethod("randomize_all_character_models", "Randomized all character models.")]
        public static void RandomizeAllCustomizablePlayers(int seed)
        {
            foreach (var player in UnityEngine.Object.FindObjectsOfType<StarbornModelCustomizationController>())
            {
                var random = new System.Random(seed);
                player.RandomizeAllSelectableProperties(random);
            }
        }

        /// <summary>
        /// Requires the active mission's exact runtime type to be MissionSystem.Core.SectorMission,
        /// so subclasses are skipped. A null ActiveMission throws at GetType.
        /// </summary>
        [ConsoleMethod("objective_complete", "Complete the currently active Pilgrimage/Endless Objective")]
        public static void CompleteObjective()
        {
            if (MissionsManager.Instance.ActiveMission.GetType() != typeof(MissionSystem.Core.SectorMission)) 
                return;
            
            var mission = MissionsManager.Instance.ActiveMission as MissionSystem.Core.SectorMission;
            mission.Complete();
        }

        /// <summary>
        /// Clears notifications, then for Pilgrimage or Endless missions delegates to
        /// CompleteTravelToMissions. That method clears notifications again and marks the fly-to
        /// target as reached.
        /// </summary>
        [ConsoleMethod("complete_active_missions", "Complete all active missions")]
        public static void CompleteActiveMissions()
        {
            UIManager.Instance.Modal.RemoveNotifications();

            if (MissionsManager.Instance.ActiveMission != null &&
                (MissionsManager.Instance.ActiveMission.MissionType ==
                 MissionSystem.Core.MissionType.PilgrimageMission ||
                 MissionsManager.Instance.ActiveMission.MissionType == MissionSystem.Core.MissionType.EndlessMission))
                CompleteTravelToMissions();
        }

        /// <summary>
        /// Marks the mission's FlyToTarget destination as reached instead of moving the ship. Other
        /// mission types, or no active mission, leave everything unchanged.
        /// </summary>
        [ConsoleMethod("complete_flyto_missions", "Complete all mission behaviours that are of type FlyToPoint")]
        public static void CompleteTravelToMissions()
        {
            UIManager.Instance.Modal.RemoveNotifications();

            if (MissionsManager.Instance.ActiveMission != null &&
                (MissionsManager.Instance.ActiveMission.MissionType ==
                 MissionSystem.Core.MissionType.PilgrimageMission ||
                 MissionsManager.Instance.ActiveMission.MissionType == MissionSystem.Core.MissionType.EndlessMission))
            {
                SectorMission mission =
                    (SectorMission) MissionsManager.Instance.ActiveMission;
                mission.FlyToTarget.destinationReached = true;
            }
        }

        /// <summary>
        /// Fires the "Console" event on every InteractionEvent behaviour of the active Pilgrimage
        /// or Endless mission; behaviours of other kinds are left alone.
        /// </summary>
        [ConsoleMethod("complete_interact_missions", "Complete all mission behaviours that are of type InteractionEvent by triggering the neededed event(s)")]
        public static void CompleteInteractMissions()
        {
            UIManager.Instance.Modal.RemoveNotifications();

            if (MissionsManager.Instance.ActiveMission != null &&
                (MissionsManager.Instance.ActiveMission.MissionType ==
                 MissionSystem.Core.MissionType.PilgrimageMission ||
                 MissionsManager.Instance.ActiveMission.MissionType == MissionSystem.Core.MissionType.EndlessMission))
            {
                SectorMission mission =
                    (SectorMission) MissionsManager.Instance.ActiveMission;

                foreach (MissionBehaviour b in mission.Behaviours)
                {
                    if (b.type == MissionBehaviour.Behaviour.InteractionEvent)
                    {
                        MissionInteractionEventTask task = (MissionInteractionEventTask) b;
                        task.TriggerEvent("Console");
                    }
                }
            }
        }

        /// <summary>
        /// Moves the completion time of every WaitDuration behaviour to five seconds before the
        /// local DateTime.Now, so it already lies in the past.
        /// </summary>
        [ConsoleMethod("complete_wait_missions", "Complete all mission behaviours that are of type WaitDuration")]
        public static void CompleteWaitMissions()
        {
            UIManager.Instance.Modal.RemoveNotifications();

            if (MissionsManager.Instance.ActiveMission != null &&
                (MissionsManager.Instance.ActiveMission.MissionType ==
                 MissionSystem.Core.MissionType.PilgrimageMission ||
                 MissionsManager.Instance.ActiveMission.MissionType == MissionSystem.Core.MissionType.EndlessMission))
            {
                SectorMission mission =
                    (SectorMission) MissionsManager.Instance.ActiveMission;

                foreach (MissionBehaviour b in mission.Behaviours)
                {
                    if (b.type == MissionBehaviour.Behaviour.WaitDuration)
                    {
                        MissionWaitForTimeDurationTask task = (MissionWaitForTimeDurationTask) b;
                        task.completionTime = DateTime.Now.AddSeconds(-5);
                    }
                }
            }
        }

        /// <summary>
        /// Cancels the active mission only when it is Pilgrimage or Endless; notifications are
        /// cleared in every case.
        /// </summary>
        [ConsoleMethod("cancel_active_missions", "Cancel all active missions")]
        public static void CancelActiveMissions()
        {
            UIManager.Instance.Modal.RemoveNotifications();

            if (MissionsManager.Instance.ActiveMission != null &&
                (MissionsManager.Instance.ActiveMission.MissionType ==
                 MissionSystem.Core.MissionType.PilgrimageMission ||
                 MissionsManager.Instance.ActiveMission.MissionType == MissionSystem.Core.MissionType.EndlessMission))
            {
                SectorMission mission =
                    (SectorMission) MissionsManager.Instance.ActiveMission;
                mission.Cancel();
            }
        }

        /// <summary>
        /// Looks up "RushingTheGatesSurvivor" only while the party is online, then uses the room's
        /// "PilgrimageSurvivor" property to decide what to complete. An even value, e.g. 4,
        /// completes the active mission once. An odd or missing value completes it twice when any
        /// VoIP party exists; otherwise it triggers "killcount_check" and OnObjectiveComplete on
        /// the survivor mission.
        /// </summary>
        [ConsoleMethod("survivor_progress_next", "Completes the current wave or intermission in Survivor Mode")]
        public static void SurvivorProgressNext()
        {
            SectorMission survivor = MissionsManager.Instance.partyState == MissionsManager.PartyStateType.Online 
                ? MissionsManager.Instance.FindAvailableMission("RushingTheGatesSurvivor", false) 
                : null;
            if (survivor == null)
            {
                Debug.LogError("Cant find Pilgrimage Survivor Mission wtf");
                return;
            }

            var result = GameplayNetworkManager.Instance.CurrentRoom.CustomProperties.TryGetValue("PilgrimageSurvivor",
                out var pilgrimageSurvivor);

            // The (int) unboxing requires the stored value to be an int; because of the &&, it is
            // evaluated only when the key exists.
            if (result && (int) pilgrimageSurvivor % 2 == 0)
            {
                SectorMission mission =
                    (SectorMission) MissionsManager.Instance.ActiveMission;
                mission.Complete();
            }
            else
            {
                var parties = Systems.VoipParty.SafelyGetVoipPartiesInScene;

                if (parties.Any())
                {
                    SectorMission mission =
                        (SectorMission) MissionsManager.Instance.ActiveMission;
                    mission.Complete();
                    mission.Complete();
                    return;
                }
                else
                {
                    survivor.TriggerInteractableEvent("killcount_check");
                    survivor.OnObjectiveComplete();
                }
            }
        }

        /// <summary>
        /// Raises the global interaction event as if the local actor triggered it, with ClientId -1
        /// and an empty object GUID, so only the event name identifies it.
        /// </summary>
        [ConsoleMethod("interaction_event", "Trigger interaction event")]
        public static void TriggerInteractionEvent(string eventName)
        {
            Game.SectorMission.onInteractionEvent.Invoke(new OccurInteractionWithEvent()
            {
                invokerId = new ActorId()
                {
                    ClientId = -1,
                    client = CloneStarActor.LocalActor
                },
                objectGuid = Guid.Empty,
                Event = eventName
            });
        }

        /// <summary>
        /// Equips the jetpack item and toggles the jetpack ability, then runs
        /// ToggleJetpackNextFrame to start EVA over the following frames. Both components are
        /// looked up by type-name string and cast with `as`, so a component of another type yields
        /// null.
        /// </summary>
        [ConsoleMethod("start_eva", "Equip jetpack and move outside ship")]
        public static void StartEva()
        {
            (Player.PlayerRef.Player.GetComponent("PlayerInventory") as PlayerInventory)
                .EquipUnequipSameType("Jetpack");
            (Player.PlayerRef.Player.GetComponent("Moveset") as Opsive.UltimateCharacterController.Character.Abilities.Jetpack)
                .ToggleEquip();

            ToggleJetpackNextFrame().Start();
        }

        /// <summary>
        /// Spreads the EVA start over frames. One frame after the equip it tries to start the
        /// Jetpack ability, the next frame it reports the character as in EVA, and the frame after
        /// that raises the transition state event with value 2.
        /// </summary>
        public static IEnumerator ToggleJetpackNextFrame()
        {
            yield return null;

            var jetpack = Player.PlayerRef.Player.GetComponent<Opsive.UltimateCharacterController.Character.Abilities.Jetpack>();

            Opsive.Shared.Events.EventHandler.ExecuteEvent(Player.PlayerRef.Player.gameObject,
                "OnAbilityTryStart", jetpack);

            yield return null;
            
            Opsive.Shared.Events.EventHandler.ExecuteEvent(Player.PlayerRef.Player.gameObject,
                "OnCharacterEVAChange", true);
            yield return null;

            Opsive.Shared.Events.EventHandler.ExecuteEvent(Player.PlayerRef.Player.gameObject, "OnEVAPlayerTransitionedStateChange", 2);
            yield return null;
        }

        /// <summary>
        /// Same equip toggles as start_eva without the EVA events, followed by a remote
        /// "RethrottleColliders" event on the player.
        /// </summary>
        [ConsoleMethod("toggle_jetpack", "Equip/Unequip Jetpack")]
        public static void ToggleJetpack()
        {
            (Player.PlayerRef.Player.GetComponent("PlayerInventory") as PlayerInventory)
                .EquipUnequipSameType("Jetpack");
            (Player.PlayerRef.Player.GetComponent("Moveset") as Opsive.UltimateCharacterController.Character.Abilities.Jetpack)
                .ToggleEquip();

            GameEventHandler.RemoteEvent(Player.PlayerRef.Player, "RethrottleColliders");
        }

        [ConsoleMethod("doors_unlock", "Unlock all doors aboard Ship")]
        public static void DoorsUnLock() => DoorsToggleLocks(false);

        [ConsoleMethod("doors_lock", "Lock all doors aboard Ship")]
        public static void DoorsLock() => DoorsToggleLocks(true);

        /// <summary>
        /// Walks the ship's Mission and Refinery power targets. A target that is itself an
        /// InteractUIDoor is set directly. Otherwise the first UIParent beneath it counts only if
        /// it has an interactable and a transform name containing "Door". Each door found gets the
        /// lock state, then ActivateTrigger, then PopUISetupPower.
        /// </summary>
        public static void DoorsToggleLocks(bool lockedState)
        {
            foreach (var m in ShipPowerTarget.Instance.Mission)
            {
                if (m.TryGetComponent(out InteractUIDoor interactDoor))
                {
                    interactDoor.locked = lockedState;
                    interactDoor.ActivateTrigger();
                    interactDoor.PopUISetupPower();
                    continue;
                }

                // GetComponentInChildren returns only the first UIParent, so a target with several
                // UI parents is judged by the first one found.
                UIParent p = m.GetComponentInChildren<UIParent>();
                if (!p || !p.interactable || !p.transform.name.Contains("Door")) continue;

                interactDoor = p.interactable.GetComponent<InteractUIDoor>();
                if (!interactDoor) continue;
                interactDoor.locked = lockedState;
                interactDoor.ActivateTrigger();
                interactDoor.PopUISetupPower();
            }

            foreach (var r in ShipPowerTarget.Instance.Refinery)
            {
                if (r.TryGetComponent(out InteractUIDoor interactDoor))
                {
                    interactDoor.locked = lockedState;
                    interactDoor.ActivateTrigger();
                    interactDoor.PopUISetupPower();
                    continue;
                }

                UIParent p = r.GetComponentInChildren<UIParent>();
                if (!p || !p.interactable || !p.transform.name.Contains("Door")) continue;
                interactDoor = p.interactable.GetComponent<InteractUIDoor>();
                if (!interactDoor) continue;
                interactDoor.locked = lockedState;
                interactDoor.ActivateTrigger();
                interactDoor.PopUISetupPower();
            }
        }

        /// <summary>
        /// Uses 20 damage and the static DamageType's display name, or an empty string when none is
        /// set.
        /// </summary>
        [ConsoleMethod("damage_player", "")]
        public static void DamagePlayer()
        {
            DamagePlayerType(20, DamageType == null ? "" : DamageType.AssetName.DisplayName);
        }

        /// <summary>
        /// Takes a percentage and passes a fraction, so 25 becomes 0.25 in ApplyDamage.
        /// </summary>
        [ConsoleMethod("damage_player", "Damages Player by amount in percentage")]
        public static void DamagePlayer(int damageAmount)
        {
            PlayerRef.PlayerRefs[0].ApplyDamage(damageAmount / 100f);
        }

        /// <summary>
        /// Pushes a damage event through the player's DamageSceneManager while logging the player's
        /// state. It forces rangedDamage to 100 and, when the registry knows the player's
        /// PhotonView, resets maxHealth to the registry's initial HP. During the invoke, resistance
        /// attributes are paused and the damage spring is off. Afterwards each attribute's rating
        /// is reset to the registry's initial value for its damage type, and the attributes are
        /// resumed at the end.
        /// </summary>
        [ConsoleMethod("damage_player_type", "Damages a player an amount of the specified damageType, or default if the specified is not valid")]
        public static void DamagePlayerType(float damageAmount, string damageTypeName)
        {
            if (PlayerRef.PlayerRefs[0].Player == null)
            {
                CloudPrinter.LogWithCloud(PlayerRef.PlayerRefs[0].gameObject, "debug_damage called, but no local player!");
                Debug.LogError("No local player found!");
                return;
            }

            HealthBase pHealth = PlayerRef.PlayerRefs[0].Player.GetComponentInChildren<HealthBase>(true);
            CharacterATK pAtk = PlayerRef.PlayerRefs[0].Player.GetComponentInChildren<CharacterATK>(true);

            pAtk.rangedDamage = 100f;

            if (PlayerDataRegistry.TryGetByProxy(PlayerRef.PlayerRefs[0].Player.GetComponent<PhotonView>().ViewID,
                    out UnityPlayerManager manager))
            {
                pHealth.maxHealth = manager.InitialStats.hp;
                CloudPrinter.LogWithCloud(PlayerRef.PlayerRefs[0].gameObject, "Debug save data found, applying max HP: " + pHealth.maxHealth);
            }
            else
            {
                CloudPrinter.LogWithCloud(PlayerRef.PlayerRefs[0].gameObject, "No debug save data, not modifying player HP");
            }

            if (pHealth != null && pHealth.enabled)
                CloudPrinter.LogWithCloud(PlayerRef.PlayerRefs[0].Player, "Player health found: " + pHealth.name);
            else
            {
                CloudPrinter.LogWithCloud(PlayerRef.PlayerRefs[0].Player, "No Player HEalth");
            }

            if (pAtk != null && pAtk.enabled)
                CloudPrinter.LogWithCloud(PlayerRef.PlayerRefs[0].Player, "Player attack chain: " + pAtk.name);
            else
            {
                CloudPrinter.LogWithCloud(PlayerRef.PlayerRefs[0].Player, "No Player Attack");
            }

            DamageInfo dmgInfo = new DamageInfo()
            {
                damageAmount = damageAmount,
                character = null,
                hitPosition = PlayerRef.PlayerRefs[0].Player.transform.position,
                hitNormal = Vector3.zero,
                originalHitNormal = Vector3.zero,
                hitDirection = Vector3.zero,
                damageSource = new MultiInstigator(ActorQuery.LocalPlayerActor())
            };

            // Every name except "DamageTypePlayerPickupStasis" is replaced by the type for the
            // selected character's class: starborn gets "DamageTypeStarelement", titan gets
            // "DamageTypeHightech", and human or any other class gets "DamageTypeLowtech".
            if (damageTypeName != "DamageTypePlayerPickupStasis")
            {
                var userType = MetaDB.userablePlayer.SelectedCharacter.playerType;

                switch (userType)
                {
                    case AssetPaths.classifications.starborn:
                        damageTypeName = "DamageTypeStarelement";
                        break;
                    case AssetPaths.classifications.titan:
                        damageTypeName = "DamageTypeHightech";
                        break;
                    case AssetPaths.classifications.human:
                    default:
                        damageTypeName = "DamageTypeLowtech";
                        break;
                }
            }

            // Logs the initial resistance ratings before the hit; the same loop after the invoke
            // allows the two listings to be compared.
            foreach (var da in PlayerRef.PlayerRefs[0].Player.GetComponent<PlayerRef>().InitialStats.resistances)
            {
                CloudPrinter.LogWithCloud(PlayerRef.PlayerRefs[0].Player, da.DamageType.AssetName.DisplayName + " " + da.Rating);
            }

            // Logs how many handlers are registered for "OnResistanceGetValue" on the player.
            var curMessages = Opsive.Shared.Events.EventHandler.RegisteredEvents(
                PlayerRef.PlayerRefs[0].Player, "OnResistanceGetValue");

            CloudPrinter.LogWithCloud(PlayerRef.PlayerRefs[0].Player, "Resistance message!: "+ curMessages.size);
            
            // Resistance attributes are paused before the event and resumed at the very end of the
            // method.
            foreach (var ras in PlayerRef.PlayerRefs[0].Player.GetComponentInChildren<DamageSceneManager>()
                         .RegisteredPlayerResistanceComponent.ResistanceAttributes)
            {
                ras.Pause();
            }
            
            
            // Remembers the damage spring setting so it can be turned off for this one event and
            // restored immediately after.
            var defended = PlayerRef.PlayerRefs[0].Player.GetComponent<HealthBase>().enableDamageSpring;
            
            PlayerRef.PlayerRefs[0].Player.GetComponent<HealthBase>().enableDamageSpring = false;
            // The damage type is looked up by proposed name after the class override above has
            // been applied.
            dmgInfo.damageType = AssetStore.FindAsset<DamageTypeDef>(x => x.assetName.proposedName == damageTypeName);

            EvaluateDamage dmgEvent =
                new EvaluateDamage((GULocalActor)PlayerRef.PlayerRefs[0].Player.GetComponent<GUPlayer>(),
                    dmgInfo);
            PlayerRef.PlayerRefs[0].Player.GetComponentInChildren<DamageSceneManager>().evaluateDamageEvent
                .Invoke(dmgEvent);

            PlayerRef.PlayerRefs[0].Player.GetComponent<HealthBase>().enableDamageSpring = defended;

            foreach (var da in PlayerRef.PlayerRefs[0].Player.GetComponent<PlayerRef>().InitialStats.resistances)
            {
                CloudPrinter.LogWithCloud(PlayerRef.PlayerRefs[0].Player, da.DamageType.AssetName.DisplayName + " " + da.Rating);
            }

            // Each attribute's rating is set back to the registry's initial rating for the
            // resistance whose damage type has the same display name.
            foreach (var da in PlayerRef.PlayerRefs[0].Player.GetComponentInChildren<DamageSceneManager>()
                         .RegisteredPlayerResistanceComponent.ResistanceAttributes)
            {
                if (PlayerDataRegistry.TryGetByProxy(PlayerRef.PlayerRefs[0].Player.GetComponent<PhotonView>().ViewID,
                        out UnityPlayerManager registryManager))
                {
                    da.ChangeResistanceRating(registryManager.InitialStats.resistances.Find(z => z.DamageType.AssetName.DisplayName == da.resistanceType.Type.AssetName.DisplayName).Rating);
                }
            }
            

            DeathSequence death = PlayerRef.PlayerRefs[0].Player.GetComponentInChildren<DeathSequence>(true);

            if (death != null && death.enabled)
                CloudPrinter.LogWithCloud(PlayerRef.PlayerRefs[0].Player, "Player death sequence: " + death.name);
            else
            {
                CloudPrinter.LogWithCloud(PlayerRef.PlayerRefs[0].Player, "No player death seqeunce");
            }
            
            Opsive.Shared.Events.EventHandler.RegisteredEvents(
                PlayerRef.PlayerRefs[0].Player, "OnResistanceGetValue");

            foreach (var ras in PlayerRef.PlayerRefs[0].Player.GetComponentInChildren<DamageSceneManager>()
                         .RegisteredPlayerResistanceComponent.ResistanceAttributes)
            {
                ras.Resume();
            }
        }

        /// <summary>
        /// Looks up the DefenseTypeDef by proposed name and stores the result of
        /// ResourceAssets.Instantiate as the manager's resource data. DefenseType is set from the
        /// definition's own component.
        /// </summary>
        [ConsoleMethod("player_defensetype", "Changes a player DefenseType to the specified DefenseType, searched by name")]
        public static void ChangePlayerDefenseTypeTo(string defenseTypeName)
        {
            var am = PlayerRef.PlayerRefs[0].Player.GetComponentInChildren<DamageSceneManager>(true);

            var newDefType = AssetStore.FindAsset<DefenseTypeDef>(x => x.assetName.proposedName == defenseTypeName);

            var newDefTypeObj = ResourceAssets.ResourceAssets.Instantiate(newDefType);

            am.playerDefenseTypeResourceData = newDefTypeObj;

            am.DefenseType = newDefType.component.GetComponent<DefenseType>();
        }

        /// <summary>
        /// Finds the damage type by display name and adds the given rating through
        /// PlayerRef.AddResistance.
        /// </summary>
        [ConsoleMethod("player_resistance_add", "Adds the specified amount of the specified Resistance Rating to the local player")]
        public static void AddPlayerResistance(float resistanceAmount, string damageTypeName)
        {
            PlayerRef.PlayerRefs[0].AddResistance(resistanceAmount, AssetStore.FindAsset<DamageTypeDef>(resdamageTypeName =>
                resdamageTypeName.assetName.DisplayName == damageTypeName));
        }

        /// <summary>
        /// Adds to the Jetpack ability's speed; a negative amount slows it down.
        /// </summary>
        [ConsoleMethod("player_jetpackspeed_add", "Adds the specified amount of the jetpack speed to the local player")]
        public static void AddPlayerJetpackSpeed(float speedAmount)
        {
            PlayerRef.PlayerRefs[0].Player.GetComponent<Opsive.UltimateCharacterController.Character.Abilities.Jetpack>().Speed += speedAmount;
        }

        /// <summary>
        /// Removes every resistance whose type display name matches exactly.
        /// </summary>
        [ConsoleMethod("player_resistance_clear", "Clears the local player's Resistance Ratings for a DamageType")]
        public static void RemovePlayerResistance(string damageTypeName)
        {
            PlayerRef.PlayerRefs[0].RemoveResistance(o => o.resistanceType.Type.AssetName.DisplayName == damageTypeName);
        }

        /// <summary>
        /// Sets current health to the maximum on the first HealthBase under the player, inactive
        /// ones included.
        /// </summary>
        [ConsoleMethod("heal_player", "")]
        public static void HealPlayer()
        {
            if (PlayerRef.PlayerRefs[0].Player == null)
            {
                Debug.LogError("No local player found!");
                return;
            }

            HealthBase pHealth = PlayerRef.PlayerRefs[0].Player.GetComponentInChildren<HealthBase>(true);

            pHealth.health = pHealth.maxHealth;
        }

        /// <summary>
        /// Adds 10 to the ship's stored air only if the result stays at or below 100: 90 becomes
        /// 100, but 95 stays 95. The jetpack then gets a random amount from 1 to 999, since int
        /// Random.Range excludes 1000.
        /// </summary>
        [ConsoleMethod("add_air", "Add air to the room, or in your jetpack if EVA'ing")]
        public static void AddAir()
        {
            EvaSphereFinder esf =
                PlayerRef.PlayerRefs[0].Player.GetComponentInChildren<EvaSphereFinder>(true);

            if (SectorPhysicsManager.Instance.activePlayerShip)
            {
                PowerManager pm = SectorPhysicsManager.Instance.activePlayerShip.GetComponent<PowerManager>();
                if (pm)
                {
                    if (pm.storedAir + 10 <= 100) pm.storedAir += 10;
                }
            }

            PlayerRef.PlayerRefs[0].Player.GetComponentInChildren<Jetpack>()
                .AddAir(UnityEngine.Random.Range(1, 1000));
        }

        /// <summary>
        /// Removes the player's current EVA sphere, if there is one, fills the active ship's stored
        /// air to 100 and raises sector gravity to DirectionalGravityController.MaxValue.
        /// </summary>
        [ConsoleMethod("fill_ship_air", "Fill playership atmosphere 100%")]
        public static void FillShipAir()
        {
            EvaSphereFinder esf =
                PlayerRef.PlayerRefs[0].Player.GetComponentInChildren<EvaSphereFinder>(true);

            if (esf.sphere != null)
            {
                UnityEngine.Object.Destroy(esf.sphere.gameObject);
                esf.sphere = null;
            }

            if (SectorPhysicsManager.Instance.activePlayerShip)
            {
                PowerManager pm = SectorPhysicsManager.Instance.activePlayerShip.GetComponent<PowerManager>();
                if (pm)
                {
                    pm.storedAir = 100;
                    SectorGravityManager.Gravity = DirectionalGravityController.MaxValue;
                }
            }
        }

        /// <summary>
        /// Uses playerShip rather than activePlayerShip and opens only the first airlock in its
        /// list; close_airlocks closes every one.
        /// </summary>
        [ConsoleMethod("open_airlock", "Open one airlock")]
        public static void OpenAirlock()
        {
            if (SectorPhysicsManager.Instance.playerShip)
            {
                SectorPhysicsManager.Instance.playerShip.AirLocks[0].SetToOpen();
            }
        }

        [ConsoleMethod("close_airlocks", "Close all airlocks")]
        public static void CloseAirlocks()
        {
            if (SectorPhysicsManager.Instance.playerShip)
            {
                foreach (var airlock in SectorPhysicsManager.Instance.playerShip.AirLocks)
                {
                    airlock.SetToClose();
                }
            }
        }

        /// <summary>
        /// Defaults to 2500 alloys through the quantity overload; add_biomass below defaults to
        /// 250.
        /// </summary>
        [ConsoleMethod("add_alloys", "")]
        public static void AddAlloys()
        {
            AddAlloys(2500);
        }

        [ConsoleMethod("add_alloys", "")]
        public static void AddAlloys(int quantity)
        {
            PlayerInventory.pApp.GetComponent<PlayerInventory>().AddAlloys(quantity);
        }

        [ConsoleMethod("add_biomass", "")]
        public static void AddBiomass()
        {
            AddBiomass(250);
        }

        [ConsoleMethod("add_biomass", "")]
        public static void AddBiomass(int quantity)
        {
            PlayerInventory.pApp.GetComponent<PlayerInventory>()
                .AddBiomass(new InventoryPair(InventoryType.Resource_Biomass, quantity));
        }

        /// <summary>
        /// Removes 10 air only while the result stays above zero: 15 becomes 5, but 10 stays 10
        /// because 0 is not above zero. Gravity is set to 2 only when air was actually removed.
        /// </summary>
        [ConsoleMethod("remove_air", "")]
        public static void RemoveAir()
        {
            if (SectorPhysicsManager.Instance.activePlayerShip)
            {
                PowerManager pm = SectorPhysicsManager.Instance.activePlayerShip.GetComponent<PowerManager>();
                if (pm)
                {
                    if (pm.storedAir - 10 > 0)
                    {
                        pm.storedAir -= 10;
                        SectorGravityManager.Gravity = 2f;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the first engine's charges after a one-second delay, using the ship computer as the
        /// coroutine host.
        /// </summary>
        [ConsoleMethod("charge_engines", "")]
        public static void ChargeEngines()
        {
            if (SectorPhysicsManager.Instance.activePlayerShip)
            {
                SpaceCraftConsoleComputer shipComputer = SectorPhysicsManager.Instance.shipComputer;
                shipComputer.StartCoroutine(SetDeplayedEngineCharge(1f, 100f));
            }
        }

        /// <summary>
        /// Waits the given time, sets ABCharge and CDCharge of the first engine to 1, then sends
        /// the ship power monitor's data to the server.
        /// </summary>
        public static IEnumerator SetDeplayedEngineCharge(float time, float charge)
        {
            yield return new WaitForSeconds(time);
            EngineComponent ecomp =
                SectorPhysicsManager.Instance.activePlayerShip.Engines[0];
            ecomp.ABCharge = 1f;
            ecomp.CDCharge = 1f;
            SectorPhysicsManager.Instance.activePlayerShip
                .GetComponent<PowerManager>()
                .powerMonitor.SendDataToServer();
        }

        /// <summary>
        /// Powers every long-press switch in the scene, starting with those of the scenario's
        /// doors. Door switches are removed from the general list first, so the second loop does
        /// not process them again, and only door switches get canBeActivated. Each switch gets
        /// infinite power at 0.5 and is marked unbroken. Its latch door and cover animations are
        /// played, and a PullUp is sent to its position.
        /// </summary>
        [ConsoleMethod("power_wrecks_in_sector", "")]
        public static void PowerWrecksInSector()
        {
            if (!SectorPhysicsManager.Instance.scenarioGameInterface)
                return;

            var switchClickers = UnityEngine.Object.FindObjectsOfType<LongPressSwitchClicker>().ToList();
            foreach (var scenarioGameInterfaceDoor in
                SectorPhysicsManager.Instance.scenarioGameInterface.doors)
            {
                if (scenarioGameInterfaceDoor.SwitchClicker)
                {
                    switchClickers.Remove(scenarioGameInterfaceDoor.SwitchClicker);
                    scenarioGameInterfaceDoor.SwitchClicker.canBeActivated = true;
                    scenarioGameInterfaceDoor.SwitchClicker.ThisBase.infinitePower = true;
                    scenarioGameInterfaceDoor.SwitchClicker.ThisBase.Power = 0.5f;
                    scenarioGameInterfaceDoor.SwitchClicker.ThisBase.broken = false;
                    PlayerRef.PlayerRefs[0].Player.SendMessage("PullUp",
                        scenarioGameInterfaceDoor.SwitchClicker.transform.position,
                        SendMessageOptions.DontRequireReceiver);
                    foreach (var LatchAnim in scenarioGameInterfaceDoor.SwitchClicker
                                 .GetComponentsInChildren<LatchAnimationMap>())
                    {
                        LatchAnim.refDoor.DoorAnim.Play();
                        LatchAnim.refDoor.TurnOnCover.Play();
                    }
                }
            }

            foreach (var clicker in switchClickers)
            {
                clicker.ThisBase.infinitePower = true;
                clicker.ThisBase.Power = 0.5f;
                clicker.ThisBase.broken = false;
                PlayerRef.PlayerRefs[0].Player.SendMessage("PullUp",
                        clicker.transform.position,
                        SendMessageOptions.DontRequireReceiver);                
                foreach (var LatchAnim in clicker
                             .GetComponentsInChildren<LatchAnimationMap>())
                {
                    LatchAnim.refDoor.DoorAnim.Play();
                    LatchAnim.refDoor.TurnOnCover.Play();
                }
            }
        }

        /// <summary>
        /// Coroutine that waits one frame and then drives every active LongPressSwitchClicker
        /// directly. It arms each clicker, feeds 0.5 input to the clicker and its base, and marks
        /// the base special, infinitely powered at 0.5 and unbroken. Destroyed entries are skipped
        /// by the Unity bool check.
        /// </summary>
        public static IEnumerator PowerWrecks()
        {
            yield return null;

            var powerSwitch = UnityEngine.Object.FindObjectsOfType<LongPressSwitchClicker>().ToList();

            foreach (var longPressSwitchClicker in powerSwitch)
            {
                if (longPressSwitchClicker)
                {
                    longPressSwitchClicker.canBeActivated = true;
                    longPressSwitchClicker.ProcessInput(0.5f, false);
                    longPressSwitchClicker.ThisBase.ProcessInput(0.5f, false);
                    longPressSwitchClicker.ThisBase.isSpecial = true;
                    longPressSwitchClicker.ThisBase.infinitePower = true;
                    longPressSwitchClicker.ThisBase.Power = 0.5f;
                    longPressSwitchClicker.ThisBase.broken = false;
                }
            }
        }

        /// <summary>
        /// Turns shields off through PowerShieldsOn(false); power_shields_on passes true.
        /// </summary>
        [ConsoleMethod("power_shields_off", "")]
        public static void PowerShieldsOff()
        {
            if (SectorPhysicsManager.Instance.activePlayerShip)
                SectorPhysicsManager.Instance.activePlayerShip.PowerShieldsOn(false);
        }

        [ConsoleMethod("power_shields_on", "")]
        public static void PowerShieldsOn()
        {
            if (SectorPhysicsManager.Instance.activePlayerShip)
                SectorPhysicsManager.Instance.activePlayerShip.PowerShieldsOn(true);
        }

        /// <summary>
        /// Finds the CloneStarObjectDef by asset name and builds it through ConstructModuleByID.
        /// </summary>
        [ConsoleMethod("construct", "construct <Module Asset Name>")]
        public static void ConstructModule(string moduleAssetName)
        {
            ConstructModuleByID(AssetStore
                .FindAssetByName<CloneStarObjectDef>(moduleAssetName).GUID);
        }

        /// <summary>
        /// Targets the cell one row and one column past the player ship's CasinoCell point; for
        /// example, a CasinoCell at (3, 4) targets (4, 5). The module comes from
        /// ConstructCompositeWeaponByID, which uses the same cell. Once it is built here, its
        /// hologram is hidden and its base is activated on that cell.
        /// </summary>
        public static void ConstructModuleByID(GUIDUnion guid)
        {
            var cellModule = ConstructCompositeWeaponByID(guid);
            var row = SectorPhysicsManager.Instance.playerShip.CasinoCell.Point.row + 1;
            var column = SectorPhysicsManager.Instance.playerShip.CasinoCell.Point.column + 1;
            
            SectorPhysicsManager.Instance.playerShip.RemoveModule(SectorPhysicsManager.Instance.playerShip.FindCell(new Vector2(row, column)).Module);

            
            SectorPhysicsManager.Instance.playerShip.BuildCellModule(cellModule,
                new Vector2(row,column));
            cellModule.ActivateHologram(false);
            cellModule.ActivateModuleBase(SectorPhysicsManager.Instance.playerShip.FindCell(new Vector2(row,column)));
        }
        
        /// <summary>
        /// Scans every asset name in every pack listed by GetAllEnglishTalkyPackPaths, asking
        /// LiveSyncFindAsset for the GUID in each "&lt;name&gt;.asset.asset", and keeps the results
        /// that are CompositeWeaponDataRef. The first whose OriginalGUID equals guid is built into
        /// the target cell. The method returns the module then bound to that row and column on the
        /// player ship, or null if there is none.
        /// </summary>
        public static CellModule ConstructCompositeWeaponByID(GUIDUnion guid)
        {
            var packs = AssetPaths.GetAllEnglishTalkyPackPaths();
            var allData = new List<CompositeWeaponDataRef>();
            foreach (var pack in packs)
            {
                var talkyPackAssetNames = AssetStore
                    .FindAsset<AssetPackManifest>(z => z.assetName.proposedName == pack).component
                    .GetComponent<AssetPackManifest>().GetNames();

                foreach (var assetName in talkyPackAssetNames)
                {
                    var asset = AssetRepository.LiveSyncFindAsset(guid, assetName + ".asset.asset");

                    if (asset.Asset is CompositeWeaponDataRef cwdr)
                    {
                        allData.Add(cwdr);
                    }
                }

            }

            var data = allData.Find(z => z.OriginalGUID == guid);
            var row = SectorPhysicsManager.Instance.playerShip.CasinoCell.Point.row + 1;
            var column = SectorPhysicsManager.Instance.playerShip.CasinoCell.Point.column + 1;
            SectorPhysicsManager.Instance.playerShip.RemoveModule(SectorPhysicsManager.Instance.playerShip.FindCell(new Vector2(row, column)).Module);
            // spawnTagGuid is set before BuildCellModule, so it already holds this GUID during the
            // build.
            spawnTagGuid = guid;
            SectorPhysicsManager.Instance.playerShip.BuildCellModule(data, new Vector2(row, column));
            var cellModule = SectorPhysicsManager.Instance.playerShip.Modules.Find(z =>
                z.BoundSectorCell.Owner == SectorPhysicsManager.Instance.playerShip &&
                z.BoundSectorCell.row == row && z.BoundSectorCell.column == column);
            
            return cellModule;
        }

        [ConsoleMethod("deconstruct", "")]
        public static void DeconstructModule(string moduleName)
        {
        }

        /// <summary>
        /// Starts from the first CellModule of the default sector's first ship and keeps any module
        /// whose ship cell is strictly closer to the local player, so ties keep the earlier one. If
        /// the closest module has a BuildSocketCloneStarObject, each holderArray entry whose name
        /// matches the module's display name, ignoring case, dismantles it and calls
        /// ConstructModule with that entry; "weaponssocket" is compared as "Weapons".
        /// </summary>
        [ConsoleMethod("upgrade_closest_module", "Upgrade closest module")]
        public static void UpgradeModule()
        {
            var closestModule = connection.SputnikCore.defaultSector.ships[0].GetComponentInChildren<CellModule>();

            foreach (var module in connection.SputnikCore.defaultSector.ships[0].GetComponentsInChildren<CellModule>())
            {
                if (Vector3.Distance(module.myShipCell.transform.position,
                    PlayerMovement.LocalPlayer.transform.position) < Vector3.Distance(
                    closestModule.myShipCell.transform.position, PlayerMovement.LocalPlayer.transform.position))
                    closestModule = module;
            }

            var target = closestModule.gameObject;
            if (target.TryGetComponent(out BuildSocketCloneStarObject moduleSocket))
            {
                foreach (var holder in holderArray)
                {
                    if (string.Equals(holder == "weaponssocket" ? "Weapons" : holder,
                        moduleSocket.assetDescription.assetName.DisplayName,
                        StringComparison.CurrentCultureIgnoreCase))
                    {
                        moduleSocket.OnModuleDismantle();
                        UnityEngine.Object.Destroy(closestModule.gameObject);
                        ConstructModule(holder);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the transform position directly; nothing else about the ship's motion is touched.
        /// </summary>
        [ConsoleMethod("set_ship_position", "")]
        public static void SetShipPosition(Vector3 pos)
        {
            if (SectorPhysicsManager.Instance.activePlayerShip) SectorPhysicsManager.Instance.activePlayerShip.transform.position = pos;
        }
        
        /// <summary>
        /// Adds a random point inside a sphere of the given radius, so the ship ends no more than
        /// range units from where it was.
        /// </summary>
        [ConsoleMethod("randomize_ship_position", "")]
        public static void RandomizeShipPosition(float range)
        {
            if (SectorPhysicsManager.Instance.activePlayerShip) 
                SectorPhysicsManager.Instance.activePlayerShip.transform.position = 
                    SectorPhysicsManager.Instance.activePlayerShip.transform.position + UnityEngine.Random.insideUnitSphere * range;
        }

        /// <summary>
        /// Forces a scenario win. A SectorMission in the scene first gets RoleplayProgress and
        /// AddComplete. If any VoIP party exists, the active mission is closed as successful and
        /// complete through onCloseMission. Otherwise the solo path may grant the reward once, then
        /// drains all ship power and raises the outside-ship and drop-stasis events.
        /// </summary>
        [ConsoleMethod("win", "Instantly win scenario")]
        public static void Win()
        {
            SectorMission mission = UnityEngine.Object.FindObjectOfType<SectorMission>();

            if (mission)
            {
                mission.RoleplayProgress();
                mission.AddComplete();
            }
            
            var parties = VoipParty.SafelyGetVoipPartiesInScene;

            if (parties.Any())
            {
                SectorMission.SectorMissionData data = new SectorMission.SectorMissionData()
                    { objectiveCompleteText = "default" };
                CloseMissionEvent result = new CloseMissionEvent
                {
                    invoker = ActorQuery.LocalPlayerActor().client,
                    closingStatus = Mission.MissionStatus.Successful,
                    closingMessage = data,
                    missionProgress = Mission.MissionProgress.Complete
                };
                SectorPhysicsManager.Instance.activeMission.onCloseMission.Invoke(result);
            }
            else
            {
                // itemReceived makes the reward block one-shot: once it is set, later wins skip
                // it.
                if (!PlayerRef.PlayerRefs[0].itemReceived)
                {
                    if (MainFrame.VerifyFirstMissionCompleted())
                    {
                        // The inventory and ship containers are pointed at the database containers
                        // before the reward flag is set and the energy event is raised.
                        MainFrame.instance.InventoryContainer.components = MainFrame.instance.dbInventoryContainer;
                        MainFrame.instance.shipContainer.components = MainFrame.instance.dbShipContainer;
                        PlayerRef.PlayerRefs[0].giveReward = true;
                        // The turning-point check for the most recent expedition and sector
                        // chooses between the foregame and the regular mission-complete energy
                        // events.
                        if (MissionArcBank.GetTurningPoint_Endless(MainFrame.RecentAppliedPilgExpeditionId,
                                MainFrame.RecentAppliedPilgSectorId))
                        {
                            Opsive.Shared.Events.EventHandler.ExecuteEvent(PlayerRef.PlayerRefs[0].Player, "OnReceiveEnergyForForegameMissionComplete");
                        }
                        else
                        {
                            Opsive.Shared.Events.EventHandler.ExecuteEvent(PlayerRef.PlayerRefs[0].Player, "OnReceiveEnergyForMissionComplete");
                        }

                        PlayerRef.PlayerRefs[0].itemReceived = true;
                        PlayerRef.PlayerRefs[0].StartCoroutine(Waiting());
                    }
                }
                SectorPhysicsManager.Instance.activePlayerShip.DrainAllPower();
                Opsive.Shared.Events.EventHandler.ExecuteEvent(PlayerRef.PlayerRefs[0].Player.gameObject, "OnCharacterOutsideShipChange", true);
                Opsive.Shared.Events.EventHandler.ExecuteEvent(PlayerRef.PlayerRefs[0].Player.gameObject, "OnCharacterDropStasisItem");
            }
        }

        /// <summary>
        /// Raises the drop-stasis event on the player and writes a log line with the player as
        /// context.
        /// </summary>
        [ConsoleMethod("lose", "Instantly lose scenario")]
        public static void Lose()
        {
            Opsive.Shared.Events.EventHandler.ExecuteEvent(PlayerRef.PlayerRefs[0].Player.gameObject, "OnCharacterDropStasisItem");
            CloudPrinter.LogWithCloud(PlayerRef.PlayerRefs[0].Player, "Shit,", PlayerRef.PlayerRefs[0].Player);
        }

        /// <summary>
        /// Deactivates the GameObject of every camera and every light listed on the active ship.
        /// </summary>
        [ConsoleMethod("deactivate_camera_and_lights", "")]
        public static void DeactivateCameraAndLights()
        {
            for (int i = 0; i < SectorPhysicsManager.Instance.activePlayerShip.Cameras.Count; i++)
            {
                UnityEngine.Camera camera = SectorPhysicsManager.Instance.activePlayerShip.Cameras[i];
                camera.gameObject.SetActive(false);
            }

            for (int i = 0; i < SectorPhysicsManager.Instance.activePlayerShip.ShipLights.Count; i++)
            {
                Light light = SectorPhysicsManager.Instance.activePlayerShip.ShipLights[i];
                light.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Sets up a test in which the player's visual representation moves on its own. The visual
        /// is reparented to the ship at the ship's origin, gets its own TestPlayerMovement,
        /// CharacterController, StandAndLookController and AimController, and the player's original
        /// controller is disabled. A copy of the visual is also parented, through a new object, to
        /// the ship.
        /// </summary>
        [ConsoleMethod("inertia_test", "")]
        public static void TestInertia(float forceMul = 1f)
        {
            GameObject ship = SectorPhysicsManager.Instance.activePlayerShip.gameObject;
            PlayerRef player = PlayerRef.PlayerRefs[0];

            TestPlayerMovement tpm = player.Player.GetComponentInChildren<TestPlayerMovement>(true);
            player.Player.SendMessage("Rethrottle");

            CharacterController cc = player.Player.GetComponentInChildren<CharacterController>();
            cc.center = Vector3.zero;

            GameObject localObject = new GameObject();
            var visualCopy = UnityEngine.Object.Instantiate(PlayerRef.PlayerRefs[0].VisualRepresentation);

            localObject.transform.rotation = player.VisualRepresentation.transform.rotation;
            visualCopy.transform.parent = localObject.transform;
            localObject.transform.position = player.VisualRepresentation.transform.position;
            localObject.transform.parent = ship.gameObject.transform;

            player.VisualRepresentation.transform.parent = ship.gameObject.transform;
            player.VisualRepresentation.transform.localPosition = Vector3.zero;
            player.VisualRepresentation.transform.localEulerAngles = Vector3.zero;

            // Force scales linearly with forceMul: the default of 1 gives 0.0125, and 2 gives
            // 0.025.
            tpm.ForceMultiplier = 0.0125f * forceMul;

            // Registers the player's existing TestPlayerMovement with the input manager, then adds
            // a new one to the visual and subscribes it as well.
            InputManager.Add(tpm);
            player.VisualRepresentation.AddComponentWithReturn<TestPlayerMovement>().SubscribeToInputManager();

            // The player's own CharacterController is disabled, and a new, enabled one is added to
            // the visual.
            cc.enabled = false;
            player.VisualRepresentation.AddComponent<CharacterController>().enabled = true;

            // The look controller added to the visual reuses the player's camera, character and
            // view references.
            StandAndLookController sa = player.Player.transform.GetComponentInChildren<StandAndLookController>();
            player.VisualRepresentation.AddComponent<StandAndLookController>().Camera =
                sa.Camera;
            player.VisualRepresentation.GetComponent<StandAndLookController>().Character =
                sa.Player;
            player.VisualRepresentation.GetComponent<StandAndLookController>().View =
                sa.View;
            player.VisualRepresentation.GetComponent<StandAndLookController>().enabled = true;

            // The aim controller on the visual copies the player's aim settings field by field,
            // except UpdateAimObjectPosition, which is forced off.
            AimController ac = player.Player.GetComponentInChildren<AimController>();
            player.VisualRepresentation.AddComponent<AimController>().m_Aim =
                ac.m_Aim;

            player.VisualRepresentation.GetComponent<AimController>().m_Camera = ac.m_Camera;
            player.VisualRepresentation.GetComponent<AimController>().AimObjectPosition =
                ac.AimObjectPosition;
            player.VisualRepresentation.GetComponent<AimController>().CameraRaycastBounciness =
                ac.CameraRaycastBounciness;
            player.VisualRepresentation.GetComponent<AimController>().CameraRecoil =
                ac.CameraRecoil;
            player.VisualRepresentation.GetComponent<AimController>().FirstRaycastType =
                ac.FirstRaycastType;
            player.VisualRepresentation.GetComponent<AimController>().FirstRaycastCameraRadius =
                ac.FirstRaycastCameraRadius;
            player.VisualRepresentation.GetComponent<AimController>().PrimaryRaycastLayers =
                ac.PrimaryRaycastLayers;
            player.VisualRepresentation.GetComponent<AimController>().PrimaryRaycastDistance =
                ac.PrimaryRaycastDistance;
            player.VisualRepresentation.GetComponent<AimController>().RaycastRotation =
                ac.RaycastRotation;
            player.VisualRepresentation.GetComponent<AimController>().SecondaryRaycastRadius =
                ac.SecondaryRaycastRadius;
            player.VisualRepresentation.GetComponent<AimController>().UpdateAimObjectPosition =
                false;
            player.VisualRepresentation.GetComponent<AimController>().RaycastOrigin =
                ac.RaycastOrigin;
            player.VisualRepresentation.GetComponent<AimController>().View =
                ac.View;
            player.VisualRepresentation.GetComponent<AimController>().enabled = true;
        }

        /// <summary>
        /// Unlocks every cosmetic option in MetaDB, including those set to be unavailable.
        /// </summary>
        [ConsoleMethod("unlock_all", "Unlock ALL Cosmetics, including items set to be unavailable.")]
        public static void UnlockAll()
        {
            MetaDB.cosmeticOptions.Unlock();
        }

        /// <summary>
        /// Asks the local player, by message, to unlock the cosmetic choices currently available.
        /// The default SendMessage options log an error if nothing handles it.
        /// </summary>
        [ConsoleMethod("unlock_available_cosmetics", "Unlock Cosmetics that are available to the player.")]
        public static void UnlockAvailableCosmetics()
        {
            PlayerRef.Local.SendMessage("UnlockCurrentlyAvailableCosmeticChoices");
        }

        /// <summary>
        /// Sends 100 experience points with no unlock references; the int overload sends the given
        /// quantity in the same way.
        /// </summary>
        [ConsoleMethod("add_player_xp", "Add 100 xp")]
        public static void AddPlayerXP()
        {
           PlayerRef.Local.SendMessage("AddExperiencePoints", new PlayfabExpData(0, new List<ResourceAssets.UnlockReference>(), 100));
        }

        [ConsoleMethod("add_player_xp", "Add custom xp quantity")]
        public static void AddPlayerXP(int quantity)
        {
              PlayerRef.Local.SendMessage("AddExperiencePoints", new PlayfabExpData(0, new List<ResourceAssets.UnlockReference>(), quantity));
        }

        /// <summary>
        /// Adds to the "Premium" currency, one unit by default.
        /// </summary>
        [ConsoleMethod("add_tokens", "Add tokens")]
        public static void AddTokens(int quantity = 1)
        {
            IngameEconomy.Add("Premium", quantity);
        }

        /// <summary>
        /// Sends a custom telemetry request with debug logging enabled and no flush delay, then
        /// logs SUCCESS or FAILED from the callbacks.
        /// </summary>
        [ConsoleMethod("show_telemetry", "All telemetry events will be printed to debug log.")]
        public static void TelemetryVerbose(int enable)
        {
            PlayFabClientAPI.SendCustomTelemetryEvents(new PlayFab.ClientModels.SendCustomTelemetryEventsRequest()
            {
                EnableDebugLogging = true,
                FlushEventsDelayMS = 0
            }, ret =>
            {
                CloudPrinter.Log("SUCCESS");
            }, error =>
            {
                CloudPrinter.Log("FAILED");
            });
        }

        /// <summary>
        /// Applies the rank through the local manager; without one, nothing happens.
        /// </summary>
        [ConsoleMethod("player_rank", "Set player rank by value (can only go up)")]
        public static void SetPlayerRank(int rank)
        {
            UnityPlayerManager manager = PlayerRef.Local.myLocalManager;

            if (manager != null)
            {
                manager.ApplyPlayerRank(rank);
            }
        }

        /// <summary>
        /// Forces the Xbox controller layout in the in-context assets; the next command does the
        /// same for PS5.
        /// </summary>
        [ConsoleMethod("controller_layout_force_xbox", "Forces xbox layout to be shown in escape menu and settings")]
        public static void ForceXboxLayout()
        {
            ResourceAssets.ResourceAssets.InContextAssets.ForceControllerLayout(GameInputManager.ControllerLayoutType.Xbox);
        }

        [ConsoleMethod("controller_layout_force_ps5", "Forces ps5 layout to be shown in escape menu and settings")]
        public static void ForcePS5Layout()
        {
            ResourceAssets.ResourceAssets.InContextAssets.ForceControllerLayout(GameInputManager.ControllerLayoutType.PS5);
        }

        /// <summary>
        /// Repeats FinishExpired until no enhancement is active, so it relies on each call
        /// finishing at least one.
        /// </summary>
        [ConsoleMethod("enhancement_disable_all", "Finish all active Enhancement")]
        public static void DisableEnhancements()
        {
            var session = ModalManager.FindModal<TransitionalModal<SceneChange>>().PlayerDataManager.session;
            while (session.EnhancementSession.HasAnyActive())
            {
                session.EnhancementSession.FinishExpired(session.GetContainer<EnhancementDataContainer>());
            }
        }

        /// <summary>
        /// For each of two taps, walks every queue slot in order. A slot not in FinishInCountdown
        /// gets a queued server write built from the first ExpectedArrayStates key, using that
        /// manifest's required checkpoint, its enhancement time and the boot duration multiplier,
        /// followed by SubmitToServer. A slot in countdown is finished and the same index is
        /// checked again.
        /// </summary>
        [ConsoleMethod("enhancement_enable_all", "Start all active Enhancement")]
        public static void EnableEnhancements()
        {
            var manager = ModalManager.FindModal<TransitionalModal<SceneChange>>().PlayerDataManager;
            var session = manager.session;

            // we can queue 2 enhancements for a single interact
            int tapCount = 2;
            for (int tap = 0; tap < tapCount; tap++)
            {
                // find a free enhancement slot, else finish the oldest (first element in queue)
                for (int queueIndex = 0; queueIndex < session.EnhancementSession.EnhancementCount; queueIndex++)
                {
                    var enhancementSlot = session.EnhancementSession.QueueController.GetArray(queueIndex);
                    var enhancementContainer = session.Data.member.enhancement;

                    // if a free slot was found, then submit pending enhancement start request
                    if (enhancementSlot != EnhancementDataContainer.FinishInCountdown)
                    {
                        // Because of the inner break, only the first expected key is written for
                        // each free slot; with no keys, nothing is submitted.
                        foreach (var key in session.EnhancementSession.ExpectedArrayStates.Keys)
                        {
                            // submit the data to the server
                            var game = key.asset.FindArrayManifest(key.type);
                            session.EnhancementSession.QueueController.QueueForServerWrite(new EnhancementGameSession.EnhancementQueueManager.EnhancementStepKey
                            {
                                array = queueIndex,
                                asset = key.asset,
                                type = key.type
                            }, game.requiredCheckpoint, 
                                game.checkpoints[game.requiredCheckpoint].enhancementTimeSeconds,
                                manager.BootAppliedStats.enhancementDurationMultiplier.value);

                            manager.SubmitToServer();
                            break;
                        }
                    }
                    else
                    {
                        // finish the enhancement that is counting down
                        session.EnhancementSession.FinishExpired(session.GetContainer<EnhancementDataContainer>());

                        // try again
                        --queueIndex;
                    }
                }
            }
        }

        /// <summary>
        /// Overwrites DamageRequired on the active ship's DefectShip.
        /// </summary>
        [ConsoleMethod("defect_set_damage_required", "Set defect damage escalation value on PlayerShip.")]
        public static void SetDefectDamageRequired(float value)
        {
            SectorPhysicsManager.Instance.activePlayerShip.GetComponent<DefectShip>().DamageRequired = value;
        }

        /// <summary>
        /// Hands off to the DefectShip highlighting to activate the highlighted or nearest defect.
        /// </summary>
        [ConsoleMethod("defect_activate_highlighted", "Activate currently highlighted defect (or nearest).")]
        public static void DefectActivateHighlighted()
        {
            SectorPhysicsManager.Instance.activePlayerShip.GetComponent<DefectShip>().highlighting.ActivateHighlighted();
        }

        /// <summary>
        /// For each enabled defect system under the active ship, the loop bound is re-rolled on
        /// every check, so the number of activations is not uniform. Range(0, 3) gives 0, 1 or 2,
        /// which leads to 0 activations with probability 1/3, 1 with 4/9 and 2 with 2/9.
        /// </summary>
        [ConsoleMethod("defect_activate_random", "Activate random defects on PlayerShip.")]
        public static void DefectActivateRandom()
        {
            foreach (DefectShipSystem s in SectorPhysicsManager.Instance.activePlayerShip.GetComponentsInChildren<DefectShipSystem>().Where(z => z.enabled))
            {
                for (int i = 0; i < UnityEngine.Random.Range(0, 3); i++)
                {
                    s.SetRandomNotNotDefectActive();
                }
            }
        }

        /// <summary>
        /// Limits the planet-wide defect systems to enabled ones whose damage type faction ID
        /// equals the player ship's faction ID. Each is logged, then CallTimedIncrements is called
        /// on it once.
        /// </summary>
        [ConsoleMethod("defect_increment_all", "Increment all found defects once.")]
        public static void DefectIncrementAll()
        {
            foreach (DefectShipSystem s in PlanetSystem.Instance.defectShipSystems.Where(z => z.enabled &&
                                                                                              SectorPhysicsManager.Instance.activePlayerShip.FactionData.ID == z.DamageClassArchetype.DamageType.Faction.ID))
            {
                CloudPrinter.Log($"INCREMENT DEFECT!  {s.gameObject.name}");

                s.CallTimedIncrements();
            }
        }

        /// <summary>
        /// Increments only the enabled defect systems under the active player ship.
        /// </summary>
        [ConsoleMethod("defect_increment_ship", "Increment all defects on PlayerShip once.")]
        public static void DefectIncrementShip()
        {
            foreach (DefectShipSystem s in SectorPhysicsManager.Instance.activePlayerShip.GetComponentsInChildren<DefectShipSystem>().Where(z => z.enabled))
            {
                s.CallTimedIncrements();
            }
        }

        /// <summary>
        /// After defectGo, sets a 0.1 timer interval on every enabled defect system of the player
        /// ship's faction. GetTimer is polled in a loop with no yield until it returns a timer, so
        /// each such system needs one.
        /// </summary>
        [ConsoleMethod("defect_fix_all", "Fix all found Defects.")]
        public static void DefectFixAll()
        {
            defectGo();
            foreach (DefectShipSystem s in PlanetSystem.Instance.defectShipSystems.Where(z => z.enabled && 
                    SectorPhysicsManager.Instance.activePlayerShip.FactionData.ID == z.DamageClassArchetype.DamageType.Faction.ID))
            {
                Timer time = null;

                while (time == null)
                {
                    time = s.GetTimer();
                }
                 time._timeInterval = 0.1f;
            }
        }

        /// <summary>
        /// Identifies the player's systems by comparing each enabled system's
        /// ShipContainer.shipBase with the active ship. For those, it clears both defect lists and
        /// resets the highlighter.
        /// </summary>
        [ConsoleMethod("defect_fix_ship", "Fix all defects on PlayerShip.")]
        public static void DefectFixPlayerShip()
        {
            foreach (DefectShipSystem s in PlanetSystem.Instance.defectShipSystems.Where(z => z.enabled))
            {
                if (SectorPhysicsManager.Instance.activePlayerShip == s.ShipContainer.shipBase)
                {
                    s.HighlightedDefects.Clear();
                    s.ActiveDefects.Clear();
                    s.Highlighter.ResetHighlightList();
                }
            }
        }

        /// <summary>
        /// Hands off to the DefectShip repairing component; the system variant below fixes every
        /// defect in the highlighted defect's system.
        /// </summary>
        [ConsoleMethod("defect_fix_highlighted", "Fix currently highlighted defect.")]
        public static void DefectFixHighlighted()
        {
            SectorPhysicsManager.Instance.activePlayerShip.GetComponent<DefectShip>().repairing.FixHighlighted();
        }

        [ConsoleMethod("defect_fix_highlighted_system", "Fix all defects in the system attached to currently highlighted defect.")]
        public static void DefectFixHighlightedSystem()
        {
            CloudPrinter.Log("GO FIX ALL SYSTEM");
            SectorPhysicsManager.Instance.activePlayerShip.GetComponent<DefectShip>().repairing.FixHighlightedSystem();
        }

        /// <summary>
        /// Selects the enabled systems whose damage class archetype name contains "Weapon", across
        /// the planet system and for any ship.
        /// </summary>
        [ConsoleMethod("defect_increment_weapons", "Increment all weapon defects once.")]
        public static void DefectIncrementWeapon()
        {
            foreach (DefectShipSystem s in PlanetSystem.Instance.defectShipSystems.Where(z => z.DamageClassArchetype.name.Contains("Weapon") && z.enabled))
            {
                s.CallTimedIncrements();
            }
        }

        /// <summary>
        /// Clears the highlighted and active defects on those weapon systems; the highlighter is
        /// not reset here, unlike in defect_fix_ship.
        /// </summary>
        [ConsoleMethod("defect_fix_weapons", "Fix all weapon defects.")]
        public static void DisableFixWeapons()
        {
            foreach (DefectShipSystem s in PlanetSystem.Instance.defectShipSystems.Where(z => z.DamageClassArchetype.name.Contains("Weapon") && z.enabled))
            {
                s.HighlightedDefects.Clear();
                s.ActiveDefects.Clear();
            }
        }

        /// <summary>
        /// Records every active, non-swarm enemy in the active orbit's allChildren by its
        /// OrbitTarget, then raises the global "OnStartRepeatingTimer" event. It uses allChildren,
        /// whereas the destroy commands use fullyChildren.
        /// </summary>
        [ConsoleMethod("persist_enemies_start", "Stores a reference to all the enemies active in the sector as well as their position. Respawns them at said position until persist_enemies_stop is called")]
        public static void PersistEnemiesStart()
        {
            storedPersistEnemies.Clear();

            OrbitTarget[] enemies = PlanetSystem.Instance.activeOrbit.allChildren.FindAll(z =>
                    z.OrbitTarget && z.IsActive && !z.name.Contains("swarm") &&
                    SectorPhysicsManager.Instance.activePlayerShip.FactionData.IsEnemy(z.OrbitTarget.FactionData))
                .Select(z => z.OrbitTarget).ToArray();

            foreach (OrbitTarget target in enemies)
            {
                storedPersistEnemies.Add(new PersistEnemy
                {
                    ID = target.GUID,
                    Position = target.transform.position,
                    Object = target.gameObject
                });
            }
            
            // Raised without a target object, so only global listeners receive it.
            Opsive.Shared.Events.EventHandler.ExecuteEvent("OnStartRepeatingTimer");
        }

        /// <summary>
        /// Clears the record, and raises "OnStopRepeatingTimer" only when the transitional modal's
        /// periodic timer reports that it is running.
        /// </summary>
        [ConsoleMethod("persist_enemies_stop", "Stops the respawning of enemies caused by persist_enemies start and clears the known enemies list")]
        public static void PersistEnemiesStop()
        {
            storedPersistEnemies.Clear();

            if (ModalManager.FindModal<TransitionalModal<SceneChange>>().PerodicTimer.IsCurrentlyRunning)
                Opsive.Shared.Events.EventHandler.ExecuteEvent("OnStopRepeatingTimer");
        }
        

        /// <summary>
        /// Reactivates stored enemies that still exist but are disabled. Destroyed ones fail the
        /// Unity bool check and stay gone, and positions are not restored.
        /// </summary>
        public static void RespawnDeadEnemies()
        {
            foreach (GameObject o in storedPersistEnemies.Select(z => z.Object))
            {
                if (o && !o.activeSelf)
                {
                    o.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Resets all cloud profile data through MainFrame.
        /// </summary>
        [ConsoleMethod("profile_reset", "resets player profile on cloud to default value")]
        public static void CloudProfileReset()
        {
            MainFrame.instance.ResetAllProfileData();
        }

        /// <summary>
        /// Runs the "resetAchievemnts" cloud script function with no parameters and a PlayStream
        /// event; the metaquest and print commands below use the same request shape.
        /// </summary>
        [ConsoleMethod("achievements_reset", "resets achievements")]
        public static void AchievementsReset()
        {
            PlayFabClientAPI.ExecuteCloudScript(new PlayFab.ClientModels.ExecuteCloudScriptRequest
            {
                FunctionName = "resetAchievemnts",
                FunctionParameter = new { },
                GeneratePlayStreamEvent = true
            }, result =>
            {
                Debug.Log($"Cloud Script executed");
            }, error => Debug.LogWarning($"Failed to executed cloud script function: achievments data, {error.GenerateErrorReport()}"));
        }

        [ConsoleMethod("metaquests_reset", "resets metaquests")]
        public static void MetaquestsReset()
        {
            PlayFabClientAPI.ExecuteCloudScript(new PlayFab.ClientModels.ExecuteCloudScriptRequest
            {
                FunctionName = "resetMetaquests",
                FunctionParameter = new { },
                GeneratePlayStreamEvent = true
            }, result =>
            {
                Debug.Log($"Cloud Script executed");
            }, error => Debug.LogWarning($"Failed to executed cloud script function: achievments data, {error.GenerateErrorReport()}"));
        }

         [ConsoleMethod("print_all_achievements", "prints all achievements")]
        public static void PrintAchievements()
        {
            PlayFabClientAPI.ExecuteCloudScript(new PlayFab.ClientModels.ExecuteCloudScriptRequest
            {
                FunctionName = "allAchievementsCompleted",
                FunctionParameter = new { },
                GeneratePlayStreamEvent = true
            }, result =>
            {
                // Keeps only log lines starting with "AchievementManager" and prints them sorted
                // by message text.
                var messages = result.Logs.Where(l => 
                        l.Message.StartsWith("AchievementManager")
                        )
                    .OrderBy(l => l.Message);
                foreach (var message in messages)
                {
                    Debug.Log($"{message.Message}");
                }
            }, error => Debug.LogWarning($"Failed to executed cloud script function: achievments data, {error.GenerateErrorReport()}"));
        }

        /// <summary>
        /// Adds the amount to the achievement's score, so negative values subtract; an unknown ID
        /// logs an error.
        /// </summary>
        [ConsoleMethod("achievement_add_progress", "adds achievement progress")]
        public static void AchievementsProgress(string id, int progress)
        {
            if (!MetaDB.userablePlayer.achievements.TryGet(id, out var p))
            {
                Debug.LogError("Achievement not found");
                return;
            }
            
            p.achievementScore += progress;
        }

        /// <summary>
        /// Handle to the coroutine started by random_pilot. Starting again overwrites it, so
        /// random_pilot_stop can only stop the latest routine.
        /// </summary>
        private static Coroutine randomPilotingRoutine;

        [ConsoleMethod("random_pilot", "the ship will fly by itself")]
        public static void RandomPiloting()
        {
            // Runs InputProvider.InputTester as a coroutine on the local player.
            randomPilotingRoutine = PlayerRef.Local.StartCoroutine(InputProvider.InputTester());
        }
        
        [ConsoleMethod("random_pilot_stop", "the ship will NOT fly by itself")]
        public static void RandomPilotingStop()
        {
            // Stops the routine that random_pilot started, if one is running.
            if (randomPilotingRoutine != null)
                PlayerRef.Local.StopCoroutine(randomPilotingRoutine);
            randomPilotingRoutine = null;
        }

        /// <summary>
        /// Turns on the input override and stores the thrust and torque vectors. engine_input_reset
        /// only clears the flag and leaves the stored vectors in place.
        /// </summary>
        [ConsoleMethod("engine_input", "set engine input for steering")]
        public static void SetEngineInput(Vector3 thrust, Vector3 torque)
        {
            enableInputHack = true;
            hackThrust = thrust;
            hackTorque = torque;
        }
        
        [ConsoleMethod("engine_input_reset", "set engine input for steering")]
        public static void ResetInput()
        {
            enableInputHack = false;
        }

        /// <summary>
        /// The chained assignment sets stationary, directional and rotational sensitivity to
        /// float.MaxValue together.
        /// </summary>
        [ConsoleMethod("engine_overdrive", "Set Engine values to ridiculous values")]
        public static void BoostEngineValues()
        {
            PlayerRef.Local.ClientShip.StationarySensitivity =
                PlayerRef.Local.ClientShip.PhysicsEngine.directionalSensitivityPrecursor =
                    PlayerRef.Local.ClientShip.PhysicsEngine.rotationalSensitivityPrecursor = float.MaxValue;
        }

        /// <summary>
        /// Resolves every asset listed by the repository registry path and writes a note into the
        /// build sockets of each CarryableDef among them.
        /// </summary>
        [ConsoleMethod("profile_validate", "Revalidate profile")]
        public static void ProfileValidate()
        {
            var allAssets = AssetRepository.ResolveAllAssets(Type.GetType("BotConductor"), "Assets/ScriptableObjects/Repositories/RepositoryRegistryDef.asset.asset").ToList();

            foreach (var asset in allAssets)
            {
                if (asset is CarryableDef carryableDef)
                {
                    carryableDef.buildSockets.notes = "added by modder";
                }
            }

            Debug.Log("Successfully caught em");
        }

        /// <summary>
        /// Unlocks carryables up to the given rank; lock_carryables below resets the inventory to
        /// the map-select scene state.
        /// </summary>
        [ConsoleMethod("unlock_carryables", "Unlock carryables to rank")]
        public static void UnlockCarryables(int rank)
        {
            PlayerInventory.LocalPlayerInventory.UnlockCarryablesToRank(rank);
        }

        [ConsoleMethod("lock_carryables", "Revalidate profile")]
        public static void LockCarryables()
        {
            PlayerInventory.LocalPlayerInventory.InitializeStateForScene(CloneStar.UI.Quicktime.QuicktimeEvents.Pickables.PickablesQuicktime.Subject.MapSelect);
        }
        /// <summary>
        /// Clears the class ability cooldown by setting it to zero.
        /// </summary>
        [ConsoleMethod("class_ability_cooldown_reset", "Reset Class Ability Cooldown")]
        public static void ResetClassAbilityCooldown()
        {
            PlayerRef.Local.AbilityManager.CooldownTime = 0;
        }
        
        /// <summary>
        /// Stops the local void jump and puts it into ExitVectorSet, resetting movement values from
        /// PlayerMovement with forward thrust at speed 1. The target advances from the initial
        /// position by speed × min(ETA seconds, 1) × deltaTime × 60 along the initial direction.
        /// With an ETA of 0.5 s and a 1/60 s frame, that is 1 × 0.5 × 1 = 0.5 units.
        /// </summary>
        [ConsoleMethod("set_escape_vector", "Set escape vector")]
        public static void SetExitVector()
        {
            var voidJump = PlayerVoidJump.Local;
            var curMovement = voidJump.PlayerMovement;
            voidJump.voidJumpState = VoidJumpState.ExitVectorSet;
            voidJump.ForceComeToStop();
            voidJump.CurrentMovementValues = curMovement;
            voidJump.CurrentMovementValues.InitialMoveState = EngineState.ForwardThrust;
            voidJump.CurrentMovementValues.InitialMoveSpeed = 1.0f;
            voidJump.humanoidTargetPosition = voidJump.CurrentMovementValues.InitialMovePosition +
                                              voidJump.CurrentMovementValues.InitialMoveSpeed *
                                              (float)Math.Min(voidJump.ETATimeSpan.TotalSeconds, 1.0) *
                                              Time.deltaTime * 60.0f * voidJump.CurrentMovementValues.InitialMoveDirection;
            voidJump.humanoidTargetRotation = voidJump.CurrentMovementValues.InitialMoveRotation;
        }

        /// <summary>
        /// Same setup as set_escape_vector, but returns to Active with speed 0.58. With an ETA of 2
        /// s, capped at 1, and a 1/60 s frame, the target moves 0.58 units.
        /// </summary>
        [ConsoleMethod("unset_escape_vector", "Unset escape vector")]
        public static void UnsetExitVector()
        {
            var voidJump = PlayerVoidJump.Local;
            var curMovement = voidJump.PlayerMovement;
            voidJump.voidJumpState = VoidJumpState.Active;
            voidJump.ForceComeToStop();
            voidJump.CurrentMovementValues = curMovement;
            voidJump.CurrentMovementValues.InitialMoveState = EngineState.ForwardThrust;
            voidJump.CurrentMovementValues.InitialMoveSpeed = 0.58f;
            voidJump.humanoidTargetPosition = voidJump.CurrentMovementValues.InitialMovePosition +
                                              voidJump.CurrentMovementValues.InitialMoveSpeed *
                                              (float)Math.Min(voidJump.ETATimeSpan.TotalSeconds, 1.0) *
                                              Time.deltaTime * 60.0f * voidJump.CurrentMovementValues.InitialMoveDirection;
            voidJump.humanoidTargetRotation = voidJump.CurrentMovementValues.InitialMoveRotation;
        }

        /// <summary>
        /// Plays only the transition effects for ExitVectorSet and does not change the state; the
        /// commands below do the same for the other states.
        /// </summary>
        [ConsoleMethod("VoidJumpEffectsForTransitionIntoExitVectorSet",
            "Plays the void jump effects for transitioning into ExitVectorSet")]
        public static void DebugPlayEffectsForTransitionIntoExitVectorSet() =>
            PlayerVoidJump.Local.PlayEffectsForTransitionIntoExitVectorSet();
        
        [ConsoleMethod("VoidJumpEffectsForTransitionIntoRotating",
            "Plays the void jump effects for transitioning into Rotating")]
        public static void DebugPlayEffectsForTransitionIntoRotating() =>
            PlayerVoidJump.Local.PlayEffectsForTransitionIntoRotating();
        
        [ConsoleMethod("VoidJumpEffectsForTransitionIntoSpinningUp",
            "Plays the void jump effects for transitioning into SpinningUp")]
        public static void DebugPlayEffectsForTransitionIntoSpinningUp() =>
            PlayerVoidJump.Local.PlayEffectsForTransitionIntoSpinningUp();
        
        [ConsoleMethod("VoidJumpEffectsForTransitionIntoTravelling",
            "Plays the void jump effects for transitioning into Travelling")]
        public static void DebugPlayEffectsForTransitionIntoTravelling() =>
            PlayerVoidJump.Local.PlayEffectsForTransitionIntoTravelling();
        
        [ConsoleMethod("VoidJumpEffectsForTransitionIntoApproachingDestination",
            "Plays the void jump effects for transitioning into ApproachingDestination")]
        public static void DebugPlayEffectsForTransitionIntoApproachingDestination() =>
            PlayerVoidJump.Local.PlayEffectsForTransitionIntoApproachingDestination();
        
        [ConsoleMethod("VoidJumpEffectsForTransitionIntoSpinningDown",
            "Plays the void jump effects for transitioning into SpinningDown")]
        public static void DebugPlayEffectsForTransitionIntoSpinningDown() =>
            PlayerVoidJump.Local.PlayEffectsForTransitionIntoSpinningDown();
        
        [ConsoleMethod("VoidJumpEffectsForTransitionIntoInactive",
            "Plays the void jump effects for transitioning into Inactive")]
        public static void DebugPlayEffectsForTransitionIntoInactive() =>
            PlayerVoidJump.Local.PlayEffectsForTransitionIntoInactive();
        
        /// <summary>
        /// Advances the local void jump by one state, then pushes it to master client, server and
        /// owner. Inactive and Disabled stay put, Completed restarts at Rotating, and ExitVectorSet
        /// nudges the humanoid target 2.5 units along forwardVector instead of changing state. Any
        /// state without a case throws before the sends.
        /// </summary>
        [ConsoleMethod("VoidJumpTransitionToNextStep",
            "Transitions the void jump into the next state")]
        public static void VoidJumpTransitionToNextStep()
        {
            var voidJump = PlayerVoidJump.Local;
            
            switch (voidJump.voidJumpState)
            {
                case VoidJumpState.Rotating:
                    voidJump.SetState(VoidJumpState.SpinningUp);
                    break;
                case VoidJumpState.SpinningUp:
                    voidJump.SetState(VoidJumpState.Travelling);
                    break;
                case VoidJumpState.Travelling:
                    voidJump.SetState(VoidJumpState.ApproachingDestination);
                    break;
                case VoidJumpState.ApproachingDestination:
                    voidJump.SetState(VoidJumpState.SpinningDown);
                    break;
                case VoidJumpState.SpinningDown:
                    voidJump.SetState(VoidJumpState.Inactive);
                    break;
                case VoidJumpState.Inactive:
                    break;
                case VoidJumpState.DepartingWithoutWaypoint:
                    voidJump.SetState(VoidJumpState.UnstableSpinUp);
                    break;
                case VoidJumpState.Departing:
                    voidJump.SetState(VoidJumpState.Rotating);
                    break;
                case VoidJumpState.Completed:
                    voidJump.SetState(VoidJumpState.Rotating);
                    break;
                case VoidJumpState.Disabled:
                    break;
                case VoidJumpState.UnstableSpinUp:
                    voidJump.SetState(VoidJumpState.UnstableTravelling);
                    break;
                case VoidJumpState.UnstableLowTravelling:
                    voidJump.SetState(VoidJumpState.UnstableSpinDown);
                    break;
                case VoidJumpState.UnstableHighTravelling:
                    voidJump.SetState(VoidJumpState.UnstableSpinDown);
                    break;
                case VoidJumpState.UnstablePreDestination:
                    voidJump.SetState(VoidJumpState.UnstablePostDestination);
                    break;
                case VoidJumpState.UnstableSpinningPreDestination:
                    voidJump.SetState(VoidJumpState.UnstableSpinningPostDestination);
                    break;
                case VoidJumpState.UnstableSpinningPostDestination:
                    voidJump.SetState(VoidJumpState.ApproachingDestination);
                    break;
                case VoidJumpState.UnstablePostDestination:
                    voidJump.SetState(VoidJumpState.UnstableSpinDown);
                    break;
                case VoidJumpState.UnstableSpinDown:
                    voidJump.SetState(VoidJumpState.SpinningDown);
                    break;
                case VoidJumpState.ExitVectorSet:
                    voidJump.humanoidTargetPosition += voidJump.forwardVector * 2.5f;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            voidJump.SendDataToMasterClient();
            voidJump.SendDataToServer();
            voidJump.SendDataToOwner();
        }
        
        
        /// <summary>
        /// Unstable variant: Rotating, SpinningUp, Departing and DepartingWithoutWaypoint go to
        /// UnstableSpinUp, Travelling goes to UnstableLowTravelling, and ApproachingDestination
        /// goes to UnstableSpinDown. Every other case matches VoidJumpTransitionToNextStep.
        /// </summary>
        [ConsoleMethod("VoidJumpUnstableTransitionToNextStep",
            "Transitions the void jump into the next state (forcing unstable)")]
        public static void VoidJumpUnstableTransitionToNextStep()
        {
            var voidJump = PlayerVoidJump.Local;
            
            switch (voidJump.voidJumpState)
            {
                case VoidJumpState.Rotating:
                    voidJump.SetState(VoidJumpState.UnstableSpinUp);
                    break;
                case VoidJumpState.SpinningUp:
                    voidJump.SetState(VoidJumpState.UnstableSpinUp);
                    break;
                case VoidJumpState.Travelling:
                    voidJump.SetState(VoidJumpState.UnstableLowTravelling);
                    break;
                case VoidJumpState.ApproachingDestination:
                    voidJump.SetState(VoidJumpState.UnstableSpinDown);
                    break;
                case VoidJumpState.SpinningDown:
                    voidJump.SetState(VoidJumpState.Inactive);
                    break;
                case VoidJumpState.Inactive:
                    break;
                case VoidJumpState.DepartingWithoutWaypoint:
                    voidJump.SetState(VoidJumpState.UnstableSpinUp);
                    break;
                case VoidJumpState.Departing:
                    voidJump.SetState(VoidJumpState.UnstableSpinUp);
                    break;
                case VoidJumpState.Completed:
                    voidJump.SetState(VoidJumpState.Rotating);
                    break;
                case VoidJumpState.Disabled:
                    break;
                case VoidJumpState.UnstableSpinUp:
                    voidJump.SetState(VoidJumpState.UnstableTravelling);
                    break;
                case VoidJumpState.UnstableLowTravelling:
                    voidJump.SetState(VoidJumpState.UnstableSpinDown);
                    break;
                case VoidJumpState.UnstableHighTravelling:
                    voidJump.SetState(VoidJumpState.UnstableSpinDown);
                    break;
                case VoidJumpState.UnstablePreDestination:
                    voidJump.SetState(VoidJumpState.UnstablePostDestination);
                    break;
                case VoidJumpState.UnstableSpinningPreDestination:
                    voidJump.SetState(VoidJumpState.UnstableSpinningPostDestination);
                    break;
                case VoidJumpState.UnstableSpinningPostDestination:
                    voidJump.SetState(VoidJumpState.ApproachingDestination);
                    break;
                case VoidJumpState.UnstablePostDestination:
                    voidJump.SetState(VoidJumpState.UnstableSpinDown);
                    break;
                case VoidJumpState.UnstableSpinDown:
                    voidJump.SetState(VoidJumpState.SpinningDown);
                    break;
                case VoidJumpState.ExitVectorSet:
                    voidJump.humanoidTargetPosition += voidJump.forwardVector * 2.5f;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            voidJump.SendDataToMasterClient();
            voidJump.SendDataToServer();
            voidJump.SendDataToOwner();
        }

        /// <summary>
        /// Plays only the effects for entering Rotating; there is no state change and no sync.
        /// </summary>
        [ConsoleMethod("charge_engines_once", "Transitions the void jump into the next state (forcing unstable)")]
        public static void ChargeEnginesOnce()
        {
            var voidJump = PlayerVoidJump.Local;

            voidJump.PlayEffectsForTransitionIntoRotating();
        }

        /// <summary>
        /// Prints PhotonNetwork.ServerTimestamp, the server's millisecond counter as an int.
        /// </summary>
        [ConsoleMethod("print_photonservertimestamp", "Prints photon server timestamp to console")]
        public static void PrintPhotonServerTimeStamp()
        {
            PhotonNetwork.ServerTimestamp.LogInGame();
        }

        /// <summary>
        /// The first call adds a Sum modifier with the value; later calls change that modifier's
        /// value, so values replace rather than add, and 5 then 3 leaves a single +3.
        /// ApplyPlayerBaseStats then runs on the stats.
        /// </summary>
        [ConsoleMethod("set_enhancement_proficiency", "change the player enhancement proficiency stat")]
        public static void SetPlayerEnhancementProficiency(float value)
        {
            var playerDataManager = ModalManager.FindModal<TransitionalModal<SceneChange>>().PlayerDataManager;

            if (!_enhancementProficienyModifierRegistered)
            {
                _enhancementProficienyModifier = new FloatModifier(FloatModifier.ModifierOperation.Sum, value);
                playerDataManager.stats.proficiency.AddModifier(_enhancementProficienyModifier);
                _enhancementProficienyModifierRegistered = true;
            }
            else
                _enhancementProficienyModifier.value = value;

            playerDataManager.ApplyPlayerBaseStats(playerDataManager.stats);
        }

        /// <summary>
        /// Same add-once, update-afterwards scheme for the enhancement duration multiplier.
        /// </summary>
        [ConsoleMethod("set_enhancement_duration_multiplier", "change the player enhancement duration multiplier stat")]
        public static void SetPlayerEnhancementDurationMultiplier(float value)
        {
            var playerDataManager = ModalManager.FindModal<TransitionalModal<SceneChange>>().PlayerDataManager;
            
            if (!_enhancementDurationMultiplierModifierRegistered)
            {
                _enhancementDurationMultiplierModifier = new FloatModifier(FloatModifier.ModifierOperation.Sum, value);
                playerDataManager.stats.enhancementDurationMultiplier.AddModifier(_enhancementDurationMultiplierModifier);
                _enhancementDurationMultiplierModifierRegistered = true;
            }
            else
                _enhancementDurationMultiplierModifier.value = value;

            playerDataManager.ApplyPlayerBaseStats(playerDataManager.stats);
        }

        /// <summary>
        /// Same scheme with an integer modifier for repair skill.
        /// </summary>
        [ConsoleMethod("set_enhancement_repair_skill", "change the player enhancement repair skill stat")]
        public static void SetPlayerEnhancementRepairSkill(int value)
        {
            var playerDataManager = ModalManager.FindModal<TransitionalModal<SceneChange>>().PlayerDataManager;

            if (!_enhancementRepairSkillModifierRegistered)
            {
                _enhancementRepairSkillModifier = new IntModifier(IntModifier.ModifierOperation.Sum, value);
                playerDataManager.stats.repairSkill.AddModifier(_enhancementRepairSkillModifier);
                _enhancementRepairSkillModifierRegistered = true;
            }
            else
                _enhancementRepairSkillModifier.value = value;

            playerDataManager.ApplyPlayerBaseStats(playerDataManager.stats);
        }

        /// <summary>
        /// Subtracts directly from the highlighted object's HealthBase health, so negative values
        /// add health.
        /// </summary>
        [ConsoleMethod("remove_hp_from_target", "Removes hp from hovered target (marker)")]
        public static void RemoveHpFromTarget(float value)
        {
            var target = PlayerRef.PlayerRefs[0].highlightedCloneStarObject.GetComponent<HealthBase>();
            target.health -= value;
        }

        /// <summary>
        /// Subtracts from Perseverence on the highlighted object's RewardContainer.
        /// </summary>
        [ConsoleMethod("remove_shields_from_target", "Removes SHIELD from hovered target (marker)")]
        public static void RemoveShieldsFromTarget(float value)
        {
            PlayerRef.PlayerRefs[0].highlightedCloneStarObject.GetComponent<RewardContainer>().Perseverence -= value;
        }

        /// <summary>
        /// Sends the visited piece's marker reference as a MarkerPosition event and a PlayerCheck
        /// event for the local player.
        /// </summary>
        [ConsoleMethod("debug_marker", "Removes SHIELD from hovered target (marker)")]
        public static void DebugMarker()
        {

            MarkerPosition.SendEvent(SystemScanner.VisitedPiece.MarkerRef);

            PlayerCheck.SendEvent(PlayerRef.Local, true, null);
        }

        /// <summary>
        /// Enqueues a tier reward picked from the player's stat pool data.
        /// </summary>
        [ConsoleMethod("reward_lootbox", "Add Random Loot Box as a reward. Will not Pull unavailable Reward Pools")]
        public static void RewardLootBox()
        {
            var player = PlayerRef.PlayerRefs[0];
            player.pendingLootBoxQueue.Enqueue(LootboxRewardManager.PickTierReward(player.StatPoolData, true));
        }

        /// <summary>
        /// Grants a cosmetic only while itemReceived is false. It instantiates a reward picked from
        /// the stat pool, assigns it to the ReceiveLootboxCosmetic unlock, raises the receive event
        /// and marks the item as received. A repeat call only logs the warning.
        /// </summary>
        [ConsoleMethod("reward_random_cosmetic", "Rewards random cosmetic as a reward to a player")]
        public static void RewardCosmetic()
        {
            var player = PlayerRef.PlayerRefs[0];
            if (player.itemReceived)
                Debug.LogWarning("Item was already received!");
            if (player.Player.TryGetComponent(out ReceiveLootboxCosmetic recLb) && !player.itemReceived)
            {
                var cloney = UnityEngine.Object.Instantiate(LootboxRewardManager.PickCramReward(player.StatPoolData));

                recLb.cosmeticUnlock.component =
                    cloney;
                Opsive.Shared.Events.EventHandler.ExecuteEvent(player.Player.gameObject, "OnCharacterReceiveLootboxCosmetic");
                player.itemReceived = true;
            }
        }

        /// <summary>
        /// Shows the debug localization labels if that object exists; the hide command below
        /// mirrors this.
        /// </summary>
        [ConsoleMethod("localization_labels_show", "")]
        public static void ShowDebugLocalizationLabels()
        {
            if (UIManager.Instance.Modal.DebugLog.debugLabels != null)
                UIManager.Instance.Modal.DebugLog.debugLabels.SetActive(true);
        }

        [ConsoleMethod("localization_labels_hide", "")]
        public static void HideDebugLocalizationLabels()
        {
            if (UIManager.Instance.Modal.DebugLog.debugLabels != null)
                UIManager.Instance.Modal.DebugLog.debugLabels.SetActive(false);
        }

        /// <summary>
        /// Logs every matchmaking key and value, one line each, through LogError.
        /// </summary>
        [ConsoleMethod("print_matchmaking_data", "Prints matchmaking data")]
        public static void PrintMatchmakingData()
        {
            var matchInfo = GameplayNetworkManager.Instance.GetComponent<MatchMakingQueueService>()
                .GetMatchMakingData();

            foreach (var keyPair in matchInfo.Keys)
            {
                Debug.LogError($"{keyPair}-{matchInfo[keyPair]}");
            }
        }

        [ConsoleMethod("memory_clear", "Invoke resources memory clearing call")]
        public static void MemoryClear()
        {
            GameManager.ClearResourcesMemory();
        }
        
        [ConsoleMethod("print_custom_room_data", "Prints custom photon room data")]
        public static void PrintCustomRoomData()
        {
            GameplayNetworkManager.Instance.CurrentRoom.CustomProperties.LogInGame();
        }
        
        /// <summary>
        /// Simulates the given number of rooms in the Private lobby division.
        /// </summary>
        [ConsoleMethod("matchmaking_simulate_rooms", "Simulates x number of private rooms")]
        public static void SimulatePrivateRooms( int numberToSimulate)
        {
            GameplayNetworkManager.Instance.GetComponent<ILobbyManager>().SimulateNumberOfRooms(
                MatchMakingQueueService.LobbyDivision.Private, numberToSimulate);
        }

        [ConsoleMethod("navigator_debug", "Enables UI navigator debug mode")]
        public static void NavigatorDebug()
        {
        }

        /// <summary>
        /// Flips IgnoreEmulatedPlatforms on the pointer visibility component on each call.
        /// </summary>
        [ConsoleMethod("virtual_mouse_debug", "Overrides using Unity's virtual mouse instead of hardware mouse in Editor or Steam")]
        public static void DebugUnityVirtualMouse()
        {
            StartUpUI.Instance.LoadedUIComponents.getPointerVisibility.IgnoreEmulatedPlatforms =
                !StartUpUI.Instance.LoadedUIComponents.getPointerVisibility.IgnoreEmulatedPlatforms;
        }

        /// <summary>
        /// Reports amount fake completions, each sent through CurrentMissionComplete with a
        /// remote-actor invoker. If at least one was reported, onCompleteObjective is raised once
        /// with the last entry. An amount of 0 or less only produces the log line.
        /// </summary>
        [ConsoleMethod("duplicate_completed_objectives_in_tally_by", "")]
        public static void DuplicateCompletedObjectives(int amount)
        {
            Game.SectorMission.SectorMissionData data = new Game.SectorMission.SectorMissionData()
                { objectiveCompleteText = "default" };
            ActorId actorId = default;
            actorId.ClientId = -1;
            actorId.client = CloneStarActor.remoteActor;
            var invoker = actorId;

            int completeObjectiveCount = 0;

            MissionSystem.Core.SectorMission.PlayerTallyData tallyData = null;
            for (int i = 0; i < amount; i++)
            {
                // Each fake entry gets a random player ID from 0 to int.MaxValue - 1 and a record
                // with an empty first field. The second field is the completed status enum
                // member's name, as produced by ToString.
                tallyData = new MissionSystem.Core.SectorMission.PlayerTallyData
                {
                    playerProfileData = new MainFrame.ProfileData
                    {
                        playerID = UnityEngine.Random.Range(0, int.MaxValue),
                        displayName = "",
                        recordData = new[] { "", (MainFrame.MissionStatus.k2eMissionStatusCompleted).ToString() },
                        achievementCategory = string.Empty,
                        availableDailyObjective = string.Empty,
                        dailyObjectiveRewarded = string.Empty,
                        timestampDailyObjective = string.Empty
                    }
                };

                ++completeObjectiveCount;

                Game.SectorMission.CurrentMissionComplete(invoker, data, tallyData);
            }

            // The log pairs the room's player count with the number of fake completions sent.
            CloudPrinter.LogWithCloud(GameplayNetworkManager.Instance.gameObject, $"Debug tally fill complete. Final tally: [active][complete] - [{GameplayNetworkManager.Instance.CurrentRoom.PlayerCount}][{completeObjectiveCount}]");

            if (tallyData != null)
            {
                Game.SectorMission.onCompleteObjective.Invoke(new ObjectiveComplete()
                {
                    invoker = ActorQuery.LocalPlayerActor().client,
                    objectiveCompleteMessage = data,
                    tallyComplete = tallyData
                });
            }
        }
        
        /// <summary>
        /// Pads the mission tally with copies of the current player's record and opens the debrief
        /// with them. It reports the current player's completion and reads the room's "tally"
        /// property. It then adds slotsToFill copies with player IDs counting up from the original
        /// (ID 100 with 3 slots gives 101, 102, 103), runs TallyUpdate, and sets up the debrief
        /// with the longest time and the completion alert.
        /// </summary>
        [ConsoleMethod("tally_fill_slots", "Fills the given number of slots with duplicates of the first player")]
        public static void TallyFillSlots(int slotsToFill)
        {
            var benchdata = 0.0;

            var objectiveStatus = true;
        
            var currentMissionTally = MissionsManager.GetCurrentMissionTallyData(out var curVar);
            
            // The clone copies the current tally profile. UpdateRecordData's result replaces the
            // record when it is not null; otherwise the original array is kept.
            MainFrame.ProfileData clone = new MainFrame.ProfileData()
            {
                playerID = currentMissionTally.playerID,
                displayName = currentMissionTally.displayName,
                recordData = MainFrame.UpdateRecordData(
                    currentMissionTally.recordData,
                    currentMissionTally.recordData[2],
                    CloneStar.UI.Common.ActiveMission.MissionLabelKey) ?? currentMissionTally.recordData,
                achievementCategory = currentMissionTally.achievementCategory,
                availableDailyObjective = currentMissionTally.availableDailyObjective,
                dailyObjectiveRewarded = currentMissionTally.dailyObjectiveRewarded,
                timestampDailyObjective = currentMissionTally.timestampDailyObjective
            };

            Game.SectorMission.CurrentMissionComplete(new ActorId()
            {
                ClientId = -1,
                client = CloneStarActor.remoteActor
            }, new Game.SectorMission.SectorMissionData()
            {
                objectiveCompleteText = "default"
            }, clone);
            
            // The room property is cast directly to the tally array type, so it must be present
            // and of exactly that type.
            var tallyData =
                (MissionSystem.Core.SectorMission.PlayerTallyData[])GameplayNetworkManager.Instance.CurrentRoom.CustomProperties[
                    "tally"];
        
            var tallyDataList = new List<MissionSystem.Core.SectorMission.PlayerTallyData>(tallyData);
            for (var i = 0; i < slotsToFill; i++)
            {
                MainFrame.ProfileData profileData = new MainFrame.ProfileData()
                {
                    playerID = clone.playerID+i+1,
                    displayName = clone.displayName,
                    recordData = MainFrame.UpdateRecordData(
                        clone.recordData,
                        clone.recordData[2],
                        CloneStar.UI.Common.ActiveMission.MissionLabelKey) ?? clone.recordData,
                    achievementCategory = clone.achievementCategory,
                    availableDailyObjective = clone.availableDailyObjective,
                    dailyObjectiveRewarded = clone.dailyObjectiveRewarded,
                    timestampDailyObjective = clone.timestampDailyObjective
                };

                tallyDataList.Add(new MissionSystem.Core.SectorMission.PlayerTallyData()
                {
                    playerProfileData = profileData
                });
            }

            var finalTally = tallyDataList.ToArray();
        
            tallyData = (MissionSystem.Core.SectorMission.PlayerTallyData[])finalTally.TallyUpdate(slotsToFill);

            for (int i = 0; i < tallyData.Length; i++)
            {
                if (tallyData[i] != null &&
                    tallyData[i].playerProfileData != null &&
                    tallyData[i].playerProfileData.recordData != null)
                {
                    // Only the first character of the third record field is compared with the
                    // first digit of the completed status value.
                    bool missionCompleted = tallyData[i].playerProfileData.recordData[2][0] == ((int)MainFrame.MissionStatus.k2eMissionStatusCompleted).ToString()[0];

                    // if at least one player has a complete objective, then don't show the alert
                    if (missionCompleted)
                        objectiveStatus = false;

                    // benchdata ends as the longest time among the valid entries and is shown as
                    // the debrief time.
                    if (benchdata < tallyData[i].time)
                        benchdata = (double) tallyData[i].time;
                }
            }
            
            UIManager.Instance.Modal.MatchHistory
                .SetupDebrief(MissionsManager.VoidTransitionMission, benchdata.ToString(), tallyData);
        
            UIManager.Instance.Modal.debriefTableAlert.visible = objectiveStatus;
        }

        /// <summary>
        /// Adds 10 to the current build point capacity upgrade.
        /// </summary>
        [ConsoleMethod("fabricator_upgrade", "Tries to Upgrade Fabricator")]
        public static void UpgradeFabricator()
        {
            SectorPhysicsManager.Instance.activePlayerShip.SetBuildPointCapacityUpgrade(
                SectorPhysicsManager.Instance.activePlayerShip.GetBuildPointCapacityUpgrade() + 10);
        }

        /// <summary>
        /// Destroys every active Carryable in the scene; Destroy runs at the end of the frame.
        /// </summary>
        [ConsoleMethod("carryables_sector_destroy", "Destroys all carryables in the sector. Useful for clearing loot dropped")]
        public static void DestroyCarryablesInSector()
        {
            var carryables = UnityEngine.Object.FindObjectsOfType<Carryable>();
            for (int i = 0; i < carryables.Length; i++)
                UnityEngine.Object.Destroy(carryables[i].gameObject);
        }

        [ConsoleMethod("print_session_progress", "Prints session progress")]
        public static void PrintSessionProgress()
        {
            GameplayNetworkManager.replicatedSessionProgress.Save().LogInGame();
        }

        [ConsoleMethod("print_net_time", "Prints network time")]
        public static void PrintNetTime()
        {
            PingNetworkTime.GetTrustedNetworkTimeMs().LogInGame();
        }

        [ConsoleMethod("perks_change_loadout", "")]
        public static void ChangeLoadout(int index)
        {
            GameManager.UserablePlayer.ChangeActiveLoadout(index);
        }
        
        [ConsoleMethod("loadout_challenge_reseed", "Generates a new local seed for the Loadout Challenge")]
        public static void ReseedLoadoutChallenge()
        {
            GameplayNetworkManager.Instance.Get<Data.Loadouts.LoadoutDataProvider>().seed = Interactions.LoadoutChallengeStation.EvaluateSeed();
        }

        [ConsoleMethod("enemy_spawn_and_destroy", "Spawns and destroys enemies")]
        public static void SpawnDestroyEnemies()
        {
            SpawnDestroyEnemies(5);
        }
        
        /// <summary>
        /// Finds a NavMesh point within 30 units of a random spot up to 2 units from the local
        /// player, retrying with new offsets until one is found, so it never returns if none is
        /// reachable. It then computes two paths with area mask 228, one outward and one back to
        /// the start, into PathAgent's Path and Path2. Finally it starts the spawn-and-destroy
        /// coroutine on the local player.
        /// </summary>
        [ConsoleMethod("enemy_spawn_and_destroy", "Spawns and destroys enemies")]
        public static void SpawnDestroyEnemies(int count)
        {
            UnityEngine.AI.NavMeshHit nmh;

            Vector3 sourcePosition;

            var randomDirection = UnityEngine.Random.insideUnitSphere * 2f;

            // get random positions around the player
            do
            {
                var found = UnityEngine.AI.NavMesh.SamplePosition(PlayerMovement.LocalPlayer.transform.position + randomDirection,
                out nmh, 30, 228);

                if (found)
                {
                    sourcePosition = nmh.position;
                    break;
                }
                
                randomDirection = UnityEngine.Random.insideUnitSphere * 2f;
            }
            while (true);

            // nmh is overwritten by each sample, so the return path begins at a point sampled near
            // the end of the outward path and ends at the first point found.
            UnityEngine.AI.NavMesh.SamplePosition(sourcePosition + randomDirection, out nmh, 10, 228);

            UnityEngine.AI.NavMesh.CalculatePath(sourcePosition, nmh.position,
                228, GameInstance.Instance.Get<PathAgent>().Path);

            randomDirection = UnityEngine.Random.insideUnitSphere * 2f;

            UnityEngine.AI.NavMesh.SamplePosition(nmh.position + randomDirection, out nmh, 10, 228);

            UnityEngine.AI.NavMesh.CalculatePath(nmh.position, sourcePosition,
                228, GameInstance.Instance.Get<PathAgent>().Path2);

            PlayerRef.Local.StartCoroutine(SpawnDestroyEnemiesCoroutine(count));
            
            // Logs as soon as the coroutine has been started; spawning and destroying continue
            // over later frames.
            Debug.LogError("Goodbye!");
        }

        /// <summary>
        /// Spawns and then destroys Clamp(count, 1, 10) enemies, so 0 becomes 1 and 25 becomes 10.
        /// Each spawn is a random enemy GUID placed off-world 250 units away on every axis, with a
        /// zero-second wait between steps. Entries can be null, because SpawnByGUIDOffWorld may
        /// return before its load callback runs.
        /// </summary>
        public static IEnumerator SpawnDestroyEnemiesCoroutine(int count)
        {
            List<AbstractCloneStarObject> enemies = new List<AbstractCloneStarObject>();

            for (int i = 0; i < Mathf.Clamp(count, 1, 10); i++)
            {
                yield return new WaitForSeconds(0);
                var enemy = SpawnByGUIDOffWorld(GetRandomEnemyId(), 250);
                enemies.Add(enemy);
            }

            for (int i = 0; i < Mathf.Clamp(count, 1, 10); i++)
            {
                // Each pass handles only the last remaining entry, since every branch breaks.
                // Unity's == null also reports destroyed objects, so a null or destroyed entry is
                // just removed.
                for (int j = enemies.Count-1; j > -1; j--)
                {
                    if (enemies[j] == null)
                    {
                        enemies.RemoveAt(j);
                        break;
                    }

                    // The destroyed entry is removed from the list, so the next pass moves on to
                    // the next object.
                    UnityEngine.Object.Destroy(enemies[j].gameObject);
                    enemies.RemoveAt(j);
                    break;
                }
                yield return new WaitForSeconds(0);
            }

            Debug.LogError("Finished " + count + ": " + (Mathf.Clamp(count, 1, 10)));

        }
        
        /// <summary>
        /// Random.Range(0, 7) returns 0 to 6, so each of the seven fixed GUIDs has a 1 in 7 chance.
        /// The fallback after the switch repeats case 0 and exists because C# requires every path
        /// to return a value.
        /// </summary>
        public static GUIDUnion GetRandomEnemyId()
        {
            switch (UnityEngine.Random.Range(0, 7))
            {
                case 0:
                    return GUIDUnion.Parse("SHIP-ENMY-COM-CUTES-01");
                case 1:
                    return GUIDUnion.Parse("SHIP-ENMY-COM-NTBRS-01");
                case 2:
                    return GUIDUnion.Parse("SHIP-ENMY-COM-NTBRS-02");
                case 3:
                    return GUIDUnion.Parse("SHIP-ENMY-COM-UNISM-01");
                case 4:
                    return GUIDUnion.Parse("SHIP-ENMY-COM-UNISM-02");
                case 5:
                    return GUIDUnion.Parse("SHIP-ENMY-COM-COREP-01");
                case 6:
                    return GUIDUnion.Parse("SHIP-ENMY-COM-COREP-02");
            }

            return GUIDUnion.Parse("SHIP-ENMY-COM-CUTES-01");
        }

        /// <summary>
        /// Validates the audio clips of every StaticUIAudioElements under the main UI document.
        /// </summary>
        [ConsoleMethod("validate_audio_elements", "Validates static UI audio elements for leaks")]
        public static void ValidateAudioElements()
        {
            StaticUIAudioElements[] audioElements = ModalManager.Instance.MainUIDocument.GetComponentsInChildren<StaticUIAudioElements>();
            for (int i = 0; i < audioElements.Length; i++)
            {
                audioElements[i].ValidateAudioClips();
            }
        }

        /// <summary>
        /// Collects pickable elements from up to three UI roots found in the scene: the main
        /// frame's transitional modal root, OkoniiTinyHead and MasterPopUI, skipping any that are
        /// absent. It prints the list between start and end markers. Each element is also logged
        /// once as it is found, so it appears twice in the output.
        /// </summary>
        [ConsoleMethod("log_all_pickable_elements", "Logs all visual elements that can currently intercept clicks")]
        public static void LogAllPickableElements()
        {
            List<string> pickableElements = new List<string>();

            MainFrame inst =
                UnityEngine.Object.FindObjectOfType<MainFrame>();
            if (inst)
            {
                pickableElements = GetPickableChildrenRecursive(pickableElements, inst.TransitionalModal.Root);
            }

            OkoniiTinyHead topUI =
                UnityEngine.Object.FindObjectOfType<OkoniiTinyHead>();
            if (topUI != null)
            {
                pickableElements = GetPickableChildrenRecursive(pickableElements, topUI);
            }
            MasterPopUI pop =
                UnityEngine.Object.FindObjectOfType<MasterPopUI>();
            if (pop != null)
            {
                pickableElements = GetPickableChildrenRecursive(pickableElements, pop);
            }
            
            CloudPrinter.Log("------------ PICKABLE ELEMENT START ------------");
            pickableElements.ForEach(CloudPrinter.Log);
            CloudPrinter.Log("------------ PICKABLE ELEMENT END ------------");
        }


        /// <summary>
        /// Depth-first over a VisualElement tree. A node with PickingMode.Ignore stops the walk,
        /// leaving out its whole subtree, and each child's descendants are visited before the child
        /// itself is recorded. A child is recorded when its picking mode is Position, with its
        /// path, layout, the panel's data source and, for player panels, the Transform found there.
        /// The root passed in is never recorded; the list is appended in place and returned.
        /// </summary>
        public static List<string> GetPickableChildrenRecursive(List<string> pickableElements, VisualElement parent)
        {
            if (parent.pickingMode == PickingMode.Ignore) return pickableElements;

            for (int i = 0; i < parent.childCount; i++)
            {
                VisualElement child = parent.ElementAt(i);
                GetPickableChildrenRecursive(pickableElements, child);

                if (child.pickingMode != PickingMode.Position) continue;

                var message = $"Child is pickable: {child.name}, {child.layout}";
                CloudPrinter.Log(message);

                // Only panels whose context type is Player are asked for a Transform; the `as`
                // cast gives null when the data source is something else.
                Transform t = child.panel.contextType == ContextType.Player
                    ? child.panel.visualTree.dataSource as Transform
                    : null;
                
                if(t == null)
                    pickableElements.Add( $"{VisualElementPath(child)}({child.name}, {child.layout}) dataSource {child.panel.visualTree.dataSource}" );
                else
                    pickableElements.Add( $"{VisualElementPath(child)}({child.name}, {child.layout}) dataSource {child.panel.visualTree.dataSource}  (t: {t?.name})");
            }
            
            return pickableElements;
        }
        
        /// <summary>
        /// Runs SanityCheckVisualElement over the same three roots as log_all_pickable_elements and
        /// logs how many milliseconds the checks took.
        /// </summary>
        [ConsoleMethod("analyse_uitk", "performs analysis on UITK")]
        public static void PerformUITKAnalysis()
        {
            CloudPrinter.Log( $"------------ UITK ANALYSIS START ------------");
            
            System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
            stopwatch.Start();

            MainFrame inst =
                UnityEngine.Object.FindObjectOfType<MainFrame>();
            if (inst)
            {
                SanityCheckVisualElement(inst.TransitionalModal.Root);
            }

            OkoniiTinyHead topUI =
                UnityEngine.Object.FindObjectOfType<OkoniiTinyHead>();
            if (topUI != null)
            {
                SanityCheckVisualElement(topUI);
            }

            MasterPopUI pop =
                UnityEngine.Object.FindObjectOfType<MasterPopUI>();
            if (pop != null)
            {
                SanityCheckVisualElement(pop);
            }

            stopwatch.Stop();
            CloudPrinter.Log( $"safety check of uitk verified in {stopwatch.ElapsedMilliseconds}");
            
            CloudPrinter.Log( $"------------ UITK ANALYSIS END ------------");
        }


        /// <summary>
        /// Builds a slash-separated path by prepending each ancestor's name up to the root, so
        /// "btn" under "panel" under "root" gives "root/panel/btn". An unnamed ancestor leaves an
        /// empty segment.
        /// </summary>
        public static string VisualElementPath(VisualElement ve)
        {
            var path = ve.name;
            var p = ve.parent;

            while (p != null)
            {
                path = p.name + "/" + path;
                p = p.parent;
            }

            return path;
        }

        /// <summary>
        /// Logs an error for each element returned by the query that is pickable by position yet
        /// has a bounding box of zero width and zero height. An element with only one zero
        /// dimension passes.
        /// </summary>
        public static void SanityCheckVisualElement(VisualElement ve)
        {
            var allElements = ve.Query<VisualElement>(null).ToList();

            foreach (var pickable in allElements)
            {
                if (!pickable.pickingMode.Equals(PickingMode.Position))
                    continue;

                if (pickable.boundingBox.width != 0f ||
                    pickable.boundingBox.height != 0f) continue;

                    
                Debug.LogError($"Pickable element {VisualElementPath(pickable)} has 0 bounds");
            }
        }

        /// <summary>
        /// Adds 99 to the local player's airUpgrade and sends Rethrottle to the player.
        /// </summary>
        [ConsoleMethod("voidjump_enable_playership", "Adds +99 to VoidJumpCapable PlayerShip Stat")]
        public static void EnableVoidJumpPlayerShip()
        {
            PlayerRef.Local.airUpgrade += 99;
            PlayerRef.Local.Player.SendMessage("Rethrottle");
        }
    }
}
