/*
 * Gathers the game's localized message strings into one DataTable asset. Each group is a
 * serializable nested class of UnityEngine.Localization LocalizedString fields, held in a field
 * named after the class with Entry added, so code reads a text as, for example,
 * WarningHelperEntry.DoorIsLocked. Only SetStarMapDestination sits directly on the table. The
 * asset holds only string references; turning one into text for the current locale goes through
 * the LocalizedString API.
 */
using UnityEngine;
using UnityEngine.Localization;
using Sirenix.OdinInspector;
using Object = UnityEngine.Object;
using SYSALIN.Game;
using UnityEngine.XR;
using ResourceAssets;

[CreateAssetMenu(menuName = "SYSALIN/Data Tables/LocalizedStringsDataTable")]
public class LocalizedStringsDataTable : DataTable<LocalizedStringsDataTable>
{
    /// <summary>
    /// Warning texts for refused or failed actions, such as occupied spots, invalid placement,
    /// unpowered modules or weapons, weapons cooling or reloading, locked doors and lack of power.
    /// </summary>
    public WarningHelper WarningHelperEntry;
    /// <summary>
    /// Each group class is Serializable, so Unity stores its fields inside the table asset; without
    /// the attribute the group's strings would not be saved.
    /// </summary>
    [System.Serializable]
    public class WarningHelper
    {
        public LocalizedString UnknownError;
        public LocalizedString BodyIntegrityLow;
        public LocalizedString Declined;
        public LocalizedString FriendlyFire;
        public LocalizedString AlreadyOccupied;
        public LocalizedString InvalidPlacement;
        public LocalizedString ClearAreaOfObjectsOrPersonal;
        public LocalizedString ClearLoadedComponents;
        public LocalizedString OccupiedByEctype;
        public LocalizedString RepairModuleFirst;
        public LocalizedString UnableToConstructHere;
        public LocalizedString Only1ModuleOfThisTypeAllowed;
        public LocalizedString ConstructError;
        public LocalizedString NotInFiringPosition;
        public LocalizedString InsertMissilesInLaunchTubes;
        public LocalizedString MissingLockTarget;
        public LocalizedString ModuleIsNotPowered;
        public LocalizedString WeaponIsNotPowered;
        public LocalizedString WeaponIsCooling;
        public LocalizedString WeaponIsReloading;
        public LocalizedString ModuleIsInUse;
        public LocalizedString NoNewsAvailable;
        public LocalizedString CannotUseWearingJetpack;
        public LocalizedString CannotUseCarryingSomething;
        public LocalizedString DoorIsLocked;
        public LocalizedString TargetModuleNotUpgradable;
        public LocalizedString RequiresPower;
        public LocalizedString NotEnoughPower;
        public LocalizedString TargetItemCannotBeCopied;
    }

    /// <summary>
    /// Texts for the central ship computer's homunculus: required, connected and removed.
    /// </summary>
    public CentralShipComputerModule CentralShipComputerModuleEntry;
    [System.Serializable]
    public class CentralShipComputerModule
    {
        public LocalizedString HomunculusRequired;
        public LocalizedString HomunculusConnected;
        public LocalizedString HomunculusRemoved;
    }

    /// <summary>
    /// Names for ship zones and directions, one string each, such as the bridge, the airlocks and
    /// the engine.
    /// </summary>
    public PlayerShipZoneTrigger PlayerShipZoneTriggerEntry;
    [System.Serializable]
    public class PlayerShipZoneTrigger
    {
        public LocalizedString Forward;
        public LocalizedString ForwardLeft;
        public LocalizedString ForwardRight;
        public LocalizedString Backward;
        public LocalizedString Left;
        public LocalizedString Right;
        public LocalizedString Shield;
        public LocalizedString Bridge;
        public LocalizedString Lounge;
        public LocalizedString Generator;
        public LocalizedString Factory;
        public LocalizedString Clonetube;
        public LocalizedString Airlock;
        public LocalizedString AirlockLeft;
        public LocalizedString AirlockRight;
        public LocalizedString AirlockForward;
        public LocalizedString AirlockBackward;
        public LocalizedString CenterCorridor;
        public LocalizedString Engine ;
    }

    /// <summary>
    /// Reload and ammo texts for weapons, including the label for an empty ammo socket entry.
    /// </summary>
    public WeaponStatus WeaponStatusEntry;
    [System.Serializable]
    public class WeaponStatus
    {
        public LocalizedString ReloadingInfo;
        public LocalizedString ReloadNoAmmoInfo;
        public LocalizedString ReloadFull;

        public LocalizedString AmmoSocketEntryEmptyLabel;
    }

    /// <summary>
    /// Failure texts for cryptic cores: not powered, cryptic failed, cryptic damage, and a failed
    /// key combo.
    /// </summary>
    public Cryptic CrypticEntry;
    [System.Serializable]
    public class Cryptic
    {
        public LocalizedString CrypticCoreNotPowered;
        public LocalizedString CrypticCoreCrypticFailed;
        public LocalizedString CrypticCoreCrypticDamage;
        public LocalizedString CrypticKeyComboFailed;
    }

    /// <summary>
    /// The text shown when thrusters are not ready.
    /// </summary>
    public ThrusterBoosterController ThrusterBoosterControllerEntry;
    [System.Serializable]
    public class ThrusterBoosterController
    {
        public LocalizedString ThrustersNotReady;
    }

    /// <summary>
    /// Reasons a void jump cannot start: the void drive or the helm is unpowered, the drive is not
    /// fully charged, or there is no escape vector or target sector.
    /// </summary>
    public VoidDriveControl VoidDriveControlEntry;
    [System.Serializable]
    public class VoidDriveControl
    {
        public LocalizedString VoidDriveIsNotPowered;
        public LocalizedString HelmIsNotPowered;
        public LocalizedString VoidDriveNotFullyCharged;
        public LocalizedString NoVoidJumpEscapeVector;
        public LocalizedString NoVoidJumpTargetSector;
    }

    /// <summary>
    /// The two ship state messages: warning and clear.
    /// </summary>
    public PlayerShipEffects PlayerShipEffectsEntry;
    [System.Serializable]
    public class PlayerShipEffects
    {
        public LocalizedString WarningStateMessage;
        public LocalizedString ClearStateMessage;
    }

    /// <summary>
    /// Airlock panel texts for a locked airlock, uneven pressure, pressurization in progress, and
    /// doors that must close before pressurizing.
    /// </summary>
    public AirlockButtonPanel AirlockButtonPanelEntry;
    [System.Serializable]
    public class AirlockButtonPanel
    {
        public LocalizedString AirlockIsLocked;
        public LocalizedString UnevenPressure;
        public LocalizedString PressurizationInProgress;
        public LocalizedString CloseDoorsToPressurize;
    }

    /// <summary>
    /// The one text held on the table itself instead of in a group.
    /// </summary>
    public LocalizedString SetStarMapDestination;

    /// <summary>
    /// The text asking for a repair plate to fix a hull breach.
    /// </summary>
    public HullBreach HullBreachEntry;
    [System.Serializable]
    public class HullBreach
    {
        public LocalizedString RepairPlateRequired;
    }

    /// <summary>
    /// Status labels for an enhancement effect: inactive, active, cooldown, disabled and failed.
    /// </summary>
    public EnhancementEffect EnhancementEffectEntry;

    [System.Serializable]
    public class EnhancementEffect
    {
        public LocalizedString Inactive;
        public LocalizedString Active;
        public LocalizedString Cooldown;
        public LocalizedString Disabled;
        public LocalizedString Failed;
    }
}
