using SYSALIN.Ship.Abilities;

public partial class VoidJumpChargeMeter
{
    /// <summary>
    /// The charge from 0 to 1 as a percentage label, 0.5 giving "50.0%".
    /// </summary>
    public string GetValueAsPercentageString(float value)
    {
        return ModCarryableAbility.NormalizedValueToPercentage(value);
    }
}
