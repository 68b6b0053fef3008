namespace SYSALIN
{
    /// <summary>
    /// Who a client packet goes to.
    /// </summary>
    public enum BroadcastTarget
    {
        SERVER_ONLY
    }
}
