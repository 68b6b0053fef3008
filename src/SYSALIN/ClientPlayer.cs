namespace SYSALIN
{
    /// <summary>
    /// This client's player: whether its input drives the character.
    /// </summary>
    public static partial class ClientPlayer
    {
        public static bool InputEnabled { get; set; } = true;
    }
}
