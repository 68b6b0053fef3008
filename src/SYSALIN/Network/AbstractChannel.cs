namespace SYSALIN.Network
{
    public abstract class AbstractChannel
    {
        /// <summary>
        /// Readonly, so the bus can only be assigned in a constructor or initializer.
        /// </summary>
        public readonly AbstractBus bus;
        /// <summary>
        /// Returns an int count; each subclass defines how subscribers are checked.
        /// </summary>
        public abstract int VerifySubscribers();
        public abstract string Subscribers();
    }
}
