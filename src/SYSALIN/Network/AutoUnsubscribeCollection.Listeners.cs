using System;

namespace SYSALIN.Network
{
    public partial class AutoUnsubscribeCollection
    {
        /// <summary>
        /// Keeps a listener's subscription handle, disposed with the others.
        /// </summary>
        public void AddListener(IDisposable subscription) => Add(subscription);
    }
}
