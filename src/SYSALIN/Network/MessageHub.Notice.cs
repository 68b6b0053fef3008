using System;

namespace SYSALIN
{
    public partial class MessageHub
    {
        /// <summary>
        /// Tells the handlers that take no arguments under <paramref name="eventName"/>.
        /// </summary>
        public void Publish(string eventName)
        {
            foreach (var handler in Handlers(eventName))
                (handler as Action)?.Invoke();
        }
    }
}
