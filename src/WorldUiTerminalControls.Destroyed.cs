using SYSALIN.Network;

public partial class WorldUiTerminalControls
{
    /// <summary>
    /// Published when this ability's object is destroyed; the exit listener stops the ability on it.
    /// </summary>
    public readonly Channel OnDestroyed = new Channel();
}
