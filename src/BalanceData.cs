/// <summary>
/// Balance values of the class abilities, set from the game's balance data; they stay at 0 until
/// set.
/// </summary>
public static partial class BalanceData
{
    /// <summary>
    /// The percent fire-rate mod that Channel Empower Weapon gives while it is applied.
    /// </summary>
    public static float EmpowerWeaponFireRateModifier;

    /// <summary>
    /// Channel Repair Instinct: its fixed duration with the capstone slotted, and its line-of-sight
    /// assistance.
    /// </summary>
    public static float CapstoneChannelRepairInstinctDuration;
    public static float RepairInstinctLOSAssist;
}
