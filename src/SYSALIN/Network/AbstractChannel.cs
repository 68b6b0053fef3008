/*
 * The base for channels on a bus. Each channel keeps the bus it belongs to and an id built from
 * its own type, and subclasses report their subscribers.
 */
namespace SYSALIN.Network
{
    public abstract class AbstractChannel
    {
        public readonly AbstractBus bus;
        public AbstractBus Bus => bus;
        /// <summary>
        /// The channel's kind and argument types joined by '_' (Channel_T_TU_TV).
        /// </summary>
        public string Id { get; set; }

        protected AbstractChannel()
        {
            var args = GetType().GetGenericArguments();
            // For Channel<int>, the id is "Channel_" followed by int's assembly-qualified name;
            // the split drops the "`1" arity suffix, and a non-generic type gets only its name.
            Id = GetType().Name.Split('`')[0] + (args.Length > 0 ? "_" + string.Join("_", System.Array.ConvertAll(args, a => a.AssemblyQualifiedName)) : "");
        }

        protected AbstractChannel(AbstractBus bus) : this() { this.bus = bus; }
        public abstract int VerifySubscribers();
        public abstract string Subscribers();
    }
}
