namespace SYSALIN.Network
{
    /// <summary>
    /// The hub of network-wide notifications; listeners subscribe through an
    /// <see cref="AutoUnsubscribeCollection"/> and leave all at once with it.
    /// </summary>
    public static class NetworkEventBus
    {
        public static void Unsubscribe(AutoUnsubscribeCollection listeners)
        {
            AutoUnsubscribeCollection.Unsubscribe(listeners);
        }
    }
}
