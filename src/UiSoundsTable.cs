/*
 * Stores the event references for interface, terminal, galaxy map, mission, alarm and weapon
 * sounds in an asset that is created from the editor, and exposes each one through a static
 * property. Each sound has two serialized fields. The first is a legacy string marked with FMOD's
 * EventRef attribute. The second is an EventReference, which that attribute's MigrateTo names as
 * the destination for the string. The static properties reach a table instance through the
 * inherited static Current member on every read and return its EventReference field, and this
 * class never reads the string fields. Adding a sound therefore takes three things: the string
 * field, its Reference partner, and a property that returns the partner.
 */
using System.Runtime.CompilerServices;
using FMODUnity;
using UnityEngine;
/// <summary>
/// Adds an entry at the given path to the editor's Create menu, and an asset made from it is named
/// UiSoundsTable by default. The static properties below reach an instance only through the Current
/// member inherited from this base class. They then read this class's fields from whatever instance
/// Current returns.
/// </summary>
[CreateAssetMenu(fileName = "UiSoundsTable", menuName = "CG/Data Tables/UI Sounds Table")]
public class UiSoundsTable : DataTable<UiSoundsTable>
{
    /// <summary>
    /// The string holds the event in the older path form. MigrateTo gets nameof(clickReference),
    /// which compiles to the text "clickReference" and so names the field below as the place FMOD's
    /// migration moves this value. If clickReference is renamed without this nameof following, the
    /// build fails instead of the link breaking silently. Every later pair in the class repeats
    /// this string-then-reference shape.
    /// </summary>
    [SerializeField, EventRef(MigrateTo = nameof(clickReference))] public string click;
    /// <summary>
    /// Only this half is read at runtime, because the Click property returns it. An asset whose
    /// click string is filled in but whose clickReference was never set hands callers the default
    /// EventReference value. The field is public, so Unity serializes it even without
    /// SerializeField, and other code can also assign it directly on the instance.
    /// </summary>
    [SerializeField] public EventReference clickReference;
    
    [SerializeField, EventRef(MigrateTo = nameof(enterReference))] public string enter;
    [SerializeField] public EventReference enterReference;
    
    [SerializeField, EventRef(MigrateTo = nameof(inputFieldReference))] public string inputField;
    [SerializeField] public EventReference inputFieldReference;
    
    [SerializeField, EventRef(MigrateTo = nameof(negativeReference))] public string negative;
    [SerializeField] public EventReference negativeReference;

    [SerializeField, EventRef(MigrateTo = nameof(insideTerminalLoopReference))] public string insideTerminalLoop;
    [SerializeField] public EventReference insideTerminalLoopReference;
    
    [SerializeField, EventRef(MigrateTo = nameof(terminalEnterReference))] public string terminalEnter;
    [SerializeField] public EventReference terminalEnterReference;
    
    [SerializeField, EventRef(MigrateTo = nameof(terminalLeaveReference))] public string terminalLeave;
    [SerializeField] public EventReference terminalLeaveReference;
    
    /// <summary>
    /// Field declaration order sets the order in the inspector and in the serialized asset. The
    /// properties further down list the same sounds in a different order. That changes nothing,
    /// because each property names its own field directly.
    /// </summary>
    [SerializeField, EventRef(MigrateTo = nameof(tacticalTerminalCombatMenuPressReference))] public string tacticalTerminalCombatMenuPress;
    [SerializeField] public EventReference tacticalTerminalCombatMenuPressReference;
    
    [SerializeField, EventRef(MigrateTo = nameof(tacticalTerminalScanMenuPressReference))] public string tacticalTerminalScanMenuPress;
    [SerializeField] public EventReference tacticalTerminalScanMenuPressReference;
    
    [SerializeField, EventRef(MigrateTo = nameof(tacticalTerminalScanStartReference))] public string tacticalTerminalScanStart;
    [SerializeField] public EventReference tacticalTerminalScanStartReference;
    
    [SerializeField, EventRef(MigrateTo = nameof(tacticalTerminalScanStopReference))] public string tacticalTerminalScanStop;
    [SerializeField] public EventReference tacticalTerminalScanStopReference;
    
    [SerializeField, EventRef(MigrateTo = nameof(tacticalTerminalTargetLockedReference))] public string tacticalTerminalTargetLocked;
    [SerializeField] public EventReference tacticalTerminalTargetLockedReference;

     /// <summary>
     /// The power and defense terminal pairs from here down to defenseTerminalAbilityOff follow the
     /// same rule: the string's MigrateTo is the only link to its partner. When adding or renaming
     /// one, keep the nameof target and the Reference field in step.
     /// </summary>
     [SerializeField, EventRef(MigrateTo = nameof(powerTerminalModuleOnReference))] public string powerTerminalModuleOn;
     [SerializeField] public EventReference powerTerminalModuleOnReference;
     
     [SerializeField, EventRef(MigrateTo = nameof(powerTerminalModuleOffReference))] public string powerTerminalModuleOff;
     [SerializeField] public EventReference powerTerminalModuleOffReference;
     
     [SerializeField, EventRef(MigrateTo = nameof(powerTerminalAbilityOnReference))] public string powerTerminalAbilityOn;
     [SerializeField] public EventReference powerTerminalAbilityOnReference;
     
     [SerializeField, EventRef(MigrateTo = nameof(powerTerminalAbilityOffReference))] public string powerTerminalAbilityOff;
     [SerializeField] public EventReference powerTerminalAbilityOffReference;
     
     [SerializeField, EventRef(MigrateTo = nameof(powerTerminalAddPowerReference))] public string powerTerminalAddPower;
     [SerializeField] public EventReference powerTerminalAddPowerReference;
     
     [SerializeField, EventRef(MigrateTo = nameof(powerTerminalRemovePowerReference))] public string powerTerminalRemovePower;
     [SerializeField] public EventReference powerTerminalRemovePowerReference;
     
     [SerializeField, EventRef(MigrateTo = nameof(defenseTerminalShieldRotateReference))] public string defenseTerminalShieldRotate;
     [SerializeField] public EventReference defenseTerminalShieldRotateReference;
     
     [SerializeField, EventRef(MigrateTo = nameof(defenseTerminalShieldChargeLoopReference))] public string defenseTerminalShieldChargeLoop;
     [SerializeField] public EventReference defenseTerminalShieldChargeLoopReference;
     
     [SerializeField, EventRef(MigrateTo = nameof(defenseTerminalShieldChargeFullReference))] public string defenseTerminalShieldChargeFull;
     [SerializeField] public EventReference defenseTerminalShieldChargeFullReference;
     
     [SerializeField, EventRef(MigrateTo = nameof(defenseTerminalShieldCollapseReference))] public string defenseTerminalShieldCollapse;
     [SerializeField] public EventReference defenseTerminalShieldCollapseReference;
     
     [SerializeField, EventRef(MigrateTo = nameof(defenseTerminalAbilityOnReference))] public string defenseTerminalAbilityOn;
     [SerializeField] public EventReference defenseTerminalAbilityOnReference;
     
    [SerializeField, EventRef(MigrateTo = nameof(defenseTerminalAbilityOffReference))] public string defenseTerminalAbilityOff;
    [SerializeField] public EventReference defenseTerminalAbilityOffReference;

    [SerializeField, EventRef(MigrateTo = nameof(galaxyMapZoomInReference))] public string galaxyMapZoomIn;
    [SerializeField] public EventReference galaxyMapZoomInReference;
    
    [SerializeField, EventRef(MigrateTo = nameof(galaxyMapZoomOutReference))] public string galaxyMapZoomOut;
    [SerializeField] public EventReference galaxyMapZoomOutReference;
    
    [SerializeField, EventRef(MigrateTo = nameof(galaxyMapTargetOrbitChangedReference))] public string galaxyMapTargetOrbitChanged;
    [SerializeField] public EventReference galaxyMapTargetOrbitChangedReference;
    
    [SerializeField, EventRef(MigrateTo = nameof(galaxyMapVoidJumpTargetLockedReference))] public string galaxyMapVoidJumpTargetLocked;
    [SerializeField] public EventReference galaxyMapVoidJumpTargetLockedReference;   
    
    [SerializeField, EventRef(MigrateTo = nameof(oxygenAlarmReference))] public string oxygenAlarm;
    [SerializeField] public EventReference oxygenAlarmReference;
    
    [SerializeField, EventRef(MigrateTo = nameof(tooFarFromShipAlarmReference))] public string tooFarFromShipAlarm;
    [SerializeField] public EventReference tooFarFromShipAlarmReference;
    
    [SerializeField, EventRef(MigrateTo = nameof(activateJetpackReference))] public string activateJetpack;
    [SerializeField] public EventReference activateJetpackReference;
    
    [SerializeField, EventRef(MigrateTo = nameof(deactivateJetpackReference))] public string deactivateJetpack;
    [SerializeField] public EventReference deactivateJetpackReference;
    
    [SerializeField, EventRef(MigrateTo = nameof(repairProgressionLoopReference))] public string repairProgressionLoop;
    [SerializeField] public EventReference repairProgressionLoopReference;

    [SerializeField, EventRef(MigrateTo = nameof(helmGizmoActivationReference))] public string helmGizmoActivation;
    [SerializeField] public EventReference helmGizmoActivationReference;

    [SerializeField, EventRef(MigrateTo = nameof(helmWarningReference))] public string helmWarning;
    [SerializeField] public EventReference helmWarningReference;
    
    [SerializeField, EventRef(MigrateTo = nameof(missionAcceptedReference))] public string missionAccepted;
    [SerializeField] public EventReference missionAcceptedReference;

    [SerializeField, EventRef(MigrateTo = nameof(missionStepCompletedReference))] public string missionStepCompleted;
    [SerializeField] public EventReference missionStepCompletedReference;

    [SerializeField, EventRef(MigrateTo = nameof(missionCompletedReference))] public string missionCompleted;
    [SerializeField] public EventReference missionCompletedReference;

    [SerializeField, EventRef(MigrateTo = nameof(missionFailedReference))] public string missionFailed;
    [SerializeField] public EventReference missionFailedReference;

    [SerializeField, EventRef(MigrateTo = nameof(objectiveMarkerReference))] public string objectiveMarker;
    [SerializeField] public EventReference objectiveMarkerReference;

    [SerializeField, EventRef(MigrateTo = nameof(missionWaitDurationCountdownReference))] public string missionWaitDurationCountdown;
    [SerializeField] public EventReference missionWaitDurationCountdownReference;

    /// <summary>
    /// The two turret pairs are declared before the weapon headers, so the inspector shows them
    /// above Bullet based weapon. Their properties sit under the power terminal remark further
    /// down, and both placements are layout only.
    /// </summary>
    [SerializeField, EventRef(MigrateTo = nameof(turretPowerTurnedOnReference))] public string turretPowerTurnedOn;
    [SerializeField] public EventReference turretPowerTurnedOnReference;
    
    [SerializeField, EventRef(MigrateTo = nameof(turretPowerTurnedOffReference))] public string turretPowerTurnedOff;
    [SerializeField] public EventReference turretPowerTurnedOffReference;

    /// <summary>
    /// Header draws a label in the inspector above the field it is attached to, here the outOfAmmo
    /// string. Every field declared after it appears beneath that label until the next Header,
    /// which is attached to batteryAmmoInserted.
    /// </summary>
    [Header("Bullet based weapon")] 
    
    [SerializeField, EventRef(MigrateTo = nameof(outOfAmmoReference))] public string outOfAmmo;
    [SerializeField] public EventReference outOfAmmoReference;

    [SerializeField, EventRef(MigrateTo = nameof(dryFireReference))] public string dryFire;
    [SerializeField] public EventReference dryFireReference;
    
    [SerializeField, EventRef(MigrateTo = nameof(lowAmmoWarningReference))] public string lowAmmoWarning;
    [SerializeField] public EventReference lowAmmoWarningReference;
    
    [SerializeField, EventRef(MigrateTo = nameof(transferToReservoirLoopReference))] public string transferToReservoirLoop;
    [SerializeField] public EventReference transferToReservoirLoopReference;
    
    [SerializeField, EventRef(MigrateTo = nameof(bulletAmmoInsertedReference))] public string bulletAmmoInserted;
    [SerializeField] public EventReference bulletAmmoInsertedReference;
    
    [SerializeField, EventRef(MigrateTo = nameof(bulletAmmoRemovedReference))] public string bulletAmmoRemoved;
    [SerializeField] public EventReference bulletAmmoRemovedReference;
    
    /// <summary>
    /// The reload sounds come as start and loop pairs for three outcomes (normal, success, fail),
    /// plus reloadCompleted, making seven separate references. No two of them share a field, so
    /// each must be assigned on the asset on its own.
    /// </summary>
    [SerializeField, EventRef(MigrateTo = nameof(reloadNormalStartReference))] public string reloadNormalStart;
    [SerializeField] public EventReference reloadNormalStartReference;
    
    [SerializeField, EventRef(MigrateTo = nameof(reloadNormalLoopReference))] public string reloadNormalLoop;
    [SerializeField] public EventReference reloadNormalLoopReference;
    
    [SerializeField, EventRef(MigrateTo = nameof(reloadSuccessStartReference))] public string reloadSuccessStart;
    [SerializeField] public EventReference reloadSuccessStartReference;
    
    [SerializeField, EventRef(MigrateTo = nameof(reloadSuccessLoopReference))] public string reloadSuccessLoop;
    [SerializeField] public EventReference reloadSuccessLoopReference;
    
    [SerializeField, EventRef(MigrateTo = nameof(reloadFailStartReference))] public string reloadFailStart;
    [SerializeField] public EventReference reloadFailStartReference;
    
    [SerializeField, EventRef(MigrateTo = nameof(reloadFailLoopReference))] public string reloadFailLoop;
    [SerializeField] public EventReference reloadFailLoopReference;
    
    [SerializeField, EventRef(MigrateTo = nameof(reloadCompletedReference))] public string reloadCompleted;
    [SerializeField] public EventReference reloadCompletedReference;
    
    /// <summary>
    /// Opens the inspector group for the three battery sounds. batteryChargedShot is declared last
    /// here but its property comes first below, which does not affect serialization.
    /// </summary>
    [Header("Battery based weapon")] 
    
    [SerializeField, EventRef(MigrateTo = nameof(batteryAmmoInsertedReference))] public string batteryAmmoInserted;
    [SerializeField] public EventReference batteryAmmoInsertedReference;
    
    [SerializeField, EventRef(MigrateTo = nameof(batteryAmmoRemovedReference))] public string batteryAmmoRemoved;
    [SerializeField] public EventReference batteryAmmoRemovedReference;
    
    [SerializeField, EventRef(MigrateTo = nameof(batteryChargedShotReference))] public string batteryChargedShot;
    [SerializeField] public EventReference batteryChargedShotReference;

    /// <summary>
    /// This header is attached to defectCorrectInput. firstWaveStarted follows with no header of
    /// its own, so the inspector shows it inside the same Defects group.
    /// </summary>
    [Header("Defects")] 
    [SerializeField, EventRef(MigrateTo = nameof(defectCorrectInputReference))] public string defectCorrectInput;
    [SerializeField] public EventReference defectCorrectInputReference;

    [SerializeField, EventRef(MigrateTo = nameof(firstWaveStartedReference))] public string firstWaveStarted;
    [SerializeField] public EventReference firstWaveStartedReference;


    //Helm

    public static EventReference HelmGizmoActivation
    {
        // The getter reads Current each time it runs and keeps no cached value. If Current later
        // resolves to a different table asset, the next read returns that asset's
        // helmGizmoActivationReference. NoInlining stops the JIT from folding this getter into its
        // callers, so the property appears as its own frame in stack traces and profiler samples.
        // If Current is null, the field access throws a NullReferenceException here, inside the
        // property.
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.helmGizmoActivationReference;
    }
    
    public static EventReference HelmWarning
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.helmWarningReference;
    }
    
    /// <summary>
    /// Click is listed under the Helm remark but, like every property in this class, it only
    /// forwards one field. The remarks group the source text and nothing in the code depends on
    /// them. Example: reading UiSoundsTable.Click evaluates Current, takes that instance's
    /// clickReference, and returns it.
    /// </summary>
    public static EventReference Click
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.clickReference;
    }

    public static EventReference Enter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.enterReference;
    }

    public static EventReference InputField
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.inputFieldReference;
    }

    public static EventReference Negative
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.negativeReference;
    }

    public static EventReference InsideTerminalLoop
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.insideTerminalLoopReference;
    }

    public static EventReference TerminalEnter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.terminalEnterReference;
    }

    public static EventReference TerminalLeave
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.terminalLeaveReference;
    }
    
    /// <summary>
    /// These six properties map one-to-one onto the power terminal Reference fields. A new power
    /// terminal sound needs both its field pair above and a getter here that returns the Reference
    /// field, never the string.
    /// </summary>
    public static EventReference PowerTerminalModuleOn
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.powerTerminalModuleOnReference;
    }

    public static EventReference PowerTerminalModuleOff
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.powerTerminalModuleOffReference;
    }
    
    public static EventReference PowerTerminalAbilityOn
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.powerTerminalAbilityOnReference;
    }

    public static EventReference PowerTerminalAbilityOff
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.powerTerminalAbilityOffReference;
    }
    
    public static EventReference PowerTerminalAddPower
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.powerTerminalAddPowerReference;
    }

    public static EventReference PowerTerminalRemovePower
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.powerTerminalRemovePowerReference;
    }
    
    public static EventReference DefenseTerminalShieldRotate
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.defenseTerminalShieldRotateReference;
    }

    public static EventReference DefenseTerminalShieldChargeLoop
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.defenseTerminalShieldChargeLoopReference;
    }
    
    public static EventReference DefenseTerminalShieldChargeFull
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.defenseTerminalShieldChargeFullReference;
    }
    
    public static EventReference DefenseTerminalShieldCollapse
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.defenseTerminalShieldCollapseReference;
    }

    public static EventReference DefenseTerminalAbilityOn
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.defenseTerminalAbilityOnReference;
    }

    public static EventReference DefenseTerminalAbilityOff
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.defenseTerminalAbilityOffReference;
    }

    /// <summary>
    /// The galaxy map getters carry no logic beyond the field read. Choosing between the zoom in
    /// and zoom out sound, or when to play the orbit and lock sounds, happens in the caller.
    /// </summary>
    public static EventReference GalaxyMapZoomIn
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.galaxyMapZoomInReference;
    }

    public static EventReference GalaxyMapZoomOut
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.galaxyMapZoomOutReference;
    }

    public static EventReference GalaxyMapTargetOrbitChanged
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.galaxyMapTargetOrbitChangedReference;
    }

    public static EventReference GalaxyMapVoidJumpTargetLocked
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.galaxyMapVoidJumpTargetLockedReference;
    }
    
    public static EventReference TacticalTerminalCombatMenuPress
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.tacticalTerminalCombatMenuPressReference;
    }

    public static EventReference TacticalTerminalScanMenuPress
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.tacticalTerminalScanMenuPressReference;
    }

    public static EventReference TacticalTerminalScanStart
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.tacticalTerminalScanStartReference;
    }

    public static EventReference TacticalTerminalScanStop
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.tacticalTerminalScanStopReference;
    }

    public static EventReference TacticalTerminalTargetLocked
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.tacticalTerminalTargetLockedReference;
    }

    /// <summary>
    /// Alarm sounds are resolved exactly like interface clicks: one read through Current per
    /// access. An unset oxygenAlarmReference on the asset is returned as is, without a fallback to
    /// another sound.
    /// </summary>
    public static EventReference OxygenAlarm
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.oxygenAlarmReference;
    }
    
    public static EventReference TooFarFromShipAlarm
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.tooFarFromShipAlarmReference;
    }

    public static EventReference ActivateJetpack
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.activateJetpackReference;
    }

    public static EventReference DeactivateJetpack
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.deactivateJetpackReference;
    }

    public static EventReference RepairProgressionLoop
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.repairProgressionLoopReference;
    }

    /// <summary>
    /// The backing field sits under the Defects header in the inspector, while the property is
    /// listed among the mission getters. Neither placement changes what the property returns.
    /// </summary>
    public static EventReference DefectCorrectInput
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.defectCorrectInputReference;
    }

    public static EventReference MissionAccepted
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.missionAcceptedReference;
    }

    public static EventReference MissionStepCompleted
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.missionStepCompletedReference;
    }

    public static EventReference MissionCompleted
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.missionCompletedReference;
    }

    public static EventReference MissionFailed
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.missionFailedReference;
    }

    public static EventReference ObjectiveMarker
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.objectiveMarkerReference;
    }

    public static EventReference MissionWaitDurationCountdown
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.missionWaitDurationCountdownReference;
    }

    public static EventReference FirstWaveStarted
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.firstWaveStartedReference;
    }
    
    //Power Terminal

    public static EventReference TurretPowerTurnedOn
    {
        // The turret getters are grouped under the power terminal remark but read the turret
        // fields, which are declared separately from the powerTerminal pairs. Changing a
        // powerTerminal field has no effect on what these two return.
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.turretPowerTurnedOnReference;
    }
    
    public static EventReference TurretPowerTurnedOff
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.turretPowerTurnedOffReference;
    }
    
    //Ammo-based Weapon

    public static EventReference OutOfAmmo
    {
        // OutOfAmmo, LowAmmoWarning and DryFire read three separate fields. Leaving one of them
        // unset on the asset affects only that property, because no getter falls back to another.
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.outOfAmmoReference;
    }

    public static EventReference LowAmmoWarning
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.lowAmmoWarningReference;
    }
    
    public static EventReference DryFire
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.dryFireReference;
    }
    
    public static EventReference TransferToReservoirLoop
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.transferToReservoirLoopReference;
    }
    
    public static EventReference BulletAmmoInserted
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.bulletAmmoInsertedReference;
    }
    
    public static EventReference BulletAmmoRemoved
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.bulletAmmoRemovedReference;
    }
    
    /// <summary>
    /// Each reload outcome has its own start and loop property. This class only hands out the
    /// references, so the caller decides which outcome applies, and whether the start or loop sound
    /// is wanted.
    /// </summary>
    public static EventReference ReloadNormalStart
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.reloadNormalStartReference;
    }
    
    public static EventReference ReloadNormalLoop
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.reloadNormalLoopReference;
    }
    
    public static EventReference ReloadSuccessStart
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.reloadSuccessStartReference;
    }
    
    public static EventReference ReloadSuccessLoop
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.reloadSuccessLoopReference;
    }
    
    public static EventReference ReloadFailStart
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.reloadFailStartReference;
    }

    public static EventReference ReloadFailLoop
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.reloadFailLoopReference;
    }

    public static EventReference ReloadCompleted
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.reloadCompletedReference;
    }
    

    //Battery-based Weapon

    public static EventReference BatteryChargedShot
    {
        // This class has no lookup by name. Every sound therefore needs its own forwarding getter
        // like these three, and a field pair without a getter stays reachable only through the
        // instance fields.
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.batteryChargedShotReference;
    }
    
    public static EventReference BatteryAmmoInserted
    {
        // BatteryAmmoInserted and BatteryAmmoRemoved read different fields. If the two references
        // are swapped on the asset, the sounds swap with no error raised here.
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.batteryAmmoInsertedReference;
    }
    
    public static EventReference BatteryAmmoRemoved
    {
        // This is the last getter and matches batteryAmmoRemovedReference, completing the battery
        // group. Every serialized EventReference field declared above has a matching static
        // property in this class.
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Current.batteryAmmoRemovedReference;
    }
}
