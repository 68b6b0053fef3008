/// <summary>
/// PlayerShipManager's record of the player ship's systems, taken when a ship is loaded, and the
/// player's data about the ship.
/// </summary>
public partial class PlayerShipManager
{
    /// <summary>
    /// The systems of the ship as last recorded; a new record is made for each loaded ship.
    /// </summary>
    public static SystemStatusLogger ShipSystemStatus = new SystemStatusLogger();

    private static readonly PlayerShipData s_PlayerData = new PlayerShipData();

    /// <summary>
    /// The local player's data about the ship.
    /// </summary>
    public static PlayerShipData GetPlayerData()
    {
        return s_PlayerData;
    }

    /// <summary>
    /// What the local player holds of the ship: how its homunculus is carried.
    /// </summary>
    public class PlayerShipData
    {
        public int HomunculusCarryState;
    }

    /// <summary>
    /// The state of every ship system at one moment: health, overrides, offline flags and levels.
    /// </summary>
    public class SystemStatusLogger
    {
        public float ShipHealth;
        public int ShipIntegrityState;
        public bool WepOneEnabled;
        public bool WepOneOffline;
        public bool WepTwoEnabled;
        public bool WepTwoOffline;
        public bool DrillOverrideEnabled;
        public bool OxygenOverrideEnabled;
        public bool ShieldOverrideEnabled;
        public int PlayerVisionStatus;
        public int ShipSilhouetteStatus;
        public int ShipStatus;
        public int LightConditionStatus;
        public float DamageStressStatus;
        public float CurrentThrust;
        public float RemainingHealth;
        public float ShipShieldHealth;
        public int ShipOPStepLevel;
        public bool LowerHardpointOVRDOverload;
        public bool UpperHardpointOVRDOverload;
        public bool TractorBeamOverride;
        public bool ShieldOverride;
        public bool SheildAsymmetricalOverrideLow;
        public bool ShieldAsymmetricalOverrideUp;
        public int ShipOxygenStepLevel;
        public float ShipCurrentO2;
        public bool HasReverseThrusters;
        public int HomunculusState;
    }
}
