namespace Gameplay.Perks
{
    /// <summary>
    /// Byte-backed perk display styles with explicit values 0 to 10; Normal is zero, the default.
    /// </summary>
    public enum PerkDisplayType : byte
    {
        Normal = 0,
        Wide = 1,
        Hero = 2,
        Empty = 3,
        Mastery = 4,
        Amp = 5,
        Hacker = 6,
        Signature = 7,
        Aeon = 8,
        Kinetic = 9,
        Shared = 10
    }
}
