using System;
using System.Collections.Generic;
using Gameplay.Utilities;
using Opsive.UltimateCharacterController.Traits;
using SYSALIN.Input;
using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// LocalPlayer's session state and the notices it listens to: game data, stats and activation
    /// ranges, its sector, the cryptic in use, menu and inventory modes, missions, redeemed items,
    /// oxygen, and what the jetpack asks of it (input, drain and restore, emotes, malfunctions).
    /// </summary>
    public partial class LocalPlayer
    {
        /// <summary>
        /// The avatar that wears the player's equipment: its id in the avatar manager.
        /// </summary>
        public partial class AvatarHandle
        {
            public class AvatarInfo
            {
                public int Id;
            }

            public AvatarInfo info = new AvatarInfo();
        }

        public static LocalPlayer INSTANCE => Instance;

        public LocalPlayerGameData gamedata = new LocalPlayerGameData();
        public LocalPlayerStats localStats = new LocalPlayerStats();
        public PlayerActivationRange[] playerActivation;
        public Sector sector;
        public int sectorId;
        public LocalPlayerCamera MyCamera;
        public InputActionReferences inputActionReferences;
        public AvatarHandle m_Player = new AvatarHandle();

        /// <summary>
        /// The title of the window shown when blueprints are taken from the palette.
        /// </summary>
        public string blueprintAcquiredFromPalette = "ui_blueprint_acquired";
        public LocalPlayerAssetCache assetCache = new LocalPlayerAssetCache();

        /// <summary>
        /// The cryptic the player works at, null when none.
        /// </summary>
        public CrypticCore Cryptic;

        public bool InventoryOpen;
        public bool MenuOpen;
        public readonly List<SYSALIN.Game.Missions.Mission> ActiveMissions = new List<SYSALIN.Game.Missions.Mission>();
        public readonly List<string> RedeemedItems = new List<string>();
        public readonly List<StatTagCollection> abilityStats = new List<StatTagCollection>();

        public event Action onEnable;
        public event Action onDisable;

        /// <summary>
        /// Jetpack attribute drained and restored per second in the last physics step.
        /// </summary>
        public float Drained;
        public float Restored;

        public bool IsEmoting;
        public float EmoteSpeedBuff = 1f;
        public float MaxRaycastDistance = 2f;
        public Vector3 cachedMalfunctionLocation;
        public bool startDeath;
        public Interior CurrentInterior;
        public float LastOxygen;
        public bool GameplayIntroShown;
        public bool LootSpawned;

        /// <summary>
        /// A new display name for the player: "Clone" and a number from 1000 to 9999.
        /// </summary>
        public void RandomizeName()
        {
            name = $"Clone{UnityEngine.Random.Range(1000, 10000)}";
        }

        /// <summary>
        /// A menu opened or closed: the player's input and interactions pause while one is open.
        /// </summary>
        public void OnMenuChanged(bool isOpen)
        {
            MenuOpen = isOpen;
            if (playerInput != null)
            {
                playerInput.enabled = !isOpen;
            }
            (isOpen ? onDisable : onEnable)?.Invoke();
        }

        public void OnInventoryModeSwitch(bool isOpen)
        {
            InventoryOpen = isOpen;
            OnMenuChanged(isOpen || GameplayManager.gameplayManager.isUiOpen);
        }

        /// <summary>
        /// Another source asked for the input maps: a request stopping or starting gives them back
        /// to the player only when no menu is open.
        /// </summary>
        public void OnInputActionMapRequestStop(string actionMapName)
        {
            if (!MenuOpen && !InventoryOpen)
            {
                EnabledInputActionMaps();
            }
        }

        public void EnabledInputActionMaps()
        {
            if (playerInput != null)
            {
                playerInput.enabled = true;
            }
        }

        public void OnRealityChanged()
        {
            UpdateSector();
        }

        public void OnMissionStart(SYSALIN.Game.Missions.Mission mission)
        {
            if (!ActiveMissions.Contains(mission))
            {
                ActiveMissions.Add(mission);
            }
        }

        public void OnMissionEnd(SYSALIN.Game.Missions.Mission mission)
        {
            ActiveMissions.Remove(mission);
        }

        public void OnInventorySectorAdded(InventorySector inventorySector)
        {
            HUD.I?.ShowMinimap();
        }

        public void OnInventorySectorRemoved(InventorySector inventorySector)
        {
            OnUpdated(UpdateFlags.Inventory);
        }

        public void OnItemRedeemed(string itemId)
        {
            RedeemedItems.Add(itemId);
        }

        public void OnItemActivated(CrypticCore cryptic)
        {
            Cryptic = cryptic;
        }

        public void OnItemDeactivated(CrypticCore cryptic)
        {
            if (Cryptic == cryptic)
            {
                Cryptic = null;
            }
        }

        /// <summary>
        /// Every cryptic was destroyed: the player works at none.
        /// </summary>
        public void OnItemsDeactivated()
        {
            Cryptic = null;
        }

        /// <summary>
        /// The oxygen attribute changed: keeps its value for the HUD.
        /// </summary>
        public void OnOxygenUpdate(Opsive.UltimateCharacterController.Traits.Attribute oxygen, float change)
        {
            LastOxygen = oxygen != null ? oxygen.Value : 0f;
            OnUpdated(UpdateFlags.Oxygen);
        }

        /// <summary>
        /// How strongly the player shows on sensors: the flashlight charge and the health left.
        /// </summary>
        public ulong GetSignatureStrength()
        {
            return (ulong)Mathf.Max(0f, localStats.FlashlightCapacity.Value + localStats.health);
        }

        /// <summary>
        /// Applies the strongest impact of the last physics step as damage and clears it.
        /// </summary>
        public void ImapctAttemptedHandler()
        {
            if (tickImpactDamageableSpeed <= 0 || MaxImpactDamageSpeed <= 0)
            {
                return;
            }
            float damage = MaxImpactDamage * tickImpactDamageableSpeed / MaxImpactDamageSpeed;
            tickImpactDamageableSpeed = 0;
            ApplyHitDamage(damage, null, ImpactDamageType, impactPoint, Quaternion.LookRotation(impactNormal == Vector3.zero ? Vector3.forward : impactNormal));
        }

        public void ShowGameplayIntro()
        {
            GameplayIntroShown = true;
        }

        /// <summary>
        /// Marks the player's starting loot as spawned; it is spawned once.
        /// </summary>
        public void SpawnInLooting()
        {
            if (LootSpawned)
            {
                throw new InvalidOperationException($"{name} has already spawned its loot.");
            }
            LootSpawned = true;
        }

        public void AddAbilityStats(StatTagCollection collection)
        {
            if (!abilityStats.Contains(collection))
            {
                abilityStats.Add(collection);
            }
        }

        public void RemoveAbilityStats(StatTagCollection collection)
        {
            abilityStats.Remove(collection);
        }

        public bool IsBusyEmotting()
        {
            return IsEmoting;
        }

        public float GetEmoteSpeedBuff()
        {
            return EmoteSpeedBuff;
        }

        public void Drain(float amount)
        {
            Drained = amount;
        }

        public void Restore(float amount)
        {
            Restored = amount;
        }

        public float GetMaxRaycastDistance()
        {
            return MaxRaycastDistance;
        }

        public bool HasAvatar()
        {
            return m_Player != null && m_Player.info != null;
        }

        public Interior CheckInterior()
        {
            return CurrentInterior;
        }
    }
}
