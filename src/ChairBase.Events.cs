using System;

/// <summary>
/// ChairBase's notices to everyone who follows seats: a chair was taken or freed.
/// </summary>
public abstract partial class ChairBase
{
    public static event Action<ChairBase> ChairTaken;

    public static event Action<ChairBase> ChairFreed;

    /// <summary>
    /// Tells the listeners that the chair was taken.
    /// </summary>
    public static void RaiseChairTaken(ChairBase chair)
    {
        ChairTaken?.Invoke(chair);
        SYSALIN.Network.RPCListener<SYSALIN.Network.NetworkNames.Rpc_OnToggleDialogueChairCallback>.Send(new SYSALIN.Network.NetworkNames.Rpc_OnToggleDialogueChairCallback(chair, true));
    }

    /// <summary>
    /// Tells the listeners that the chair was freed.
    /// </summary>
    public static void RaiseChairFreed(ChairBase chair)
    {
        ChairFreed?.Invoke(chair);
        SYSALIN.Network.RPCListener<SYSALIN.Network.NetworkNames.Rpc_OnToggleDialogueChairCallback>.Send(new SYSALIN.Network.NetworkNames.Rpc_OnToggleDialogueChairCallback(chair, false));
    }
}
