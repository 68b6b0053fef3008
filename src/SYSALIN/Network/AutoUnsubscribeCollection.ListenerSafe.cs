using System;

namespace SYSALIN.Network
{
    public partial class AutoUnsubscribeCollection
    {
        /// <summary>
        /// Keeps a listener, disposed with the others; a null listener is ignored.
        /// </summary>
        public void AddListenerSafe(IDisposable listener)
        {
            if (listener != null)
            {
                AddListener(listener);
            }
        }
    }
}
