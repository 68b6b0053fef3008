namespace Gameplay.Perks
{
    /// <summary>
    /// Bit-valued targets; SeatShip is 3, which combines the Seat and Character bits.
    /// </summary>
    public enum PerkBuffTarget
    {
        Seat = 1 << 0,
        Character = 1 << 1,
        SeatShip = 3,
        Hero = 1 << 2,
        Player = 1 << 3
    }
}
