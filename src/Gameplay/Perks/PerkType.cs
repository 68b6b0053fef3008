namespace Gameplay.Perks
{
    /// <summary>
    /// The kinds of perk a player's devices can give; O2Fill refills oxygen from a deposit.
    /// </summary>
    public enum PerkType
    {
        O2Fill
    }
}
