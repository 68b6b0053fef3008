namespace SYSALIN.Network
{
    public partial class AutoUnsubscribeCollection
    {
        /// <summary>
        /// Keeps the message pool listener until the collection unsubscribes; returns the
        /// collection so listeners can be chained.
        /// </summary>
        public AutoUnsubscribeCollection Add(MessageSubscription subscription)
        {
            Add(subscription.Unsubscribe);
            return this;
        }
    }
}
