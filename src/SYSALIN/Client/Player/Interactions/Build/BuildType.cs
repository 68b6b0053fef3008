namespace SYSALIN.Client.Player.Interactions.Build
{
    /// <summary>
    /// Byte-sized values. The explicit numbers keep the stored form stable.
    /// </summary>
    public enum BuildType : byte
    {
        Construct = 0, //Construct anything
        Deconstruct = 1, //Deconstruct anything
        Upgrade = 2, //Constructing an upgrade of built object
    }
}
