namespace SYSALIN
{
    /// <summary>
    /// The platform abstraction layer's services that the game reaches from anywhere: its hub of
    /// global events.
    /// </summary>
    public static class PAL
    {
        /// <summary>
        /// Events of the whole game, published and subscribed by their argument type.
        /// </summary>
        public static readonly MessageHub GlobalEvents = new MessageHub();
    }
}
