using SYSALIN.Network;

public partial class TerminalControls
{
    /// <summary>
    /// Published when this ability's object is destroyed; the exit listeners stop the ability on it.
    /// </summary>
    public readonly Channel OnDestroyed = new Channel();
}
