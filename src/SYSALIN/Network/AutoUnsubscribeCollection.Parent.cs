using System;

namespace SYSALIN.Network
{
    public partial class AutoUnsubscribeCollection
    {
        /// <summary>
        /// Binds the subscription under a parent collection, so disposing the parent drops it too;
        /// under this collection when the parent is not a collection.
        /// </summary>
        public void Bind(IDisposable subscription, IDisposable parent)
        {
            if (parent is AutoUnsubscribeCollection parentCollection && !ReferenceEquals(parentCollection, this))
            {
                parentCollection.Add(subscription);
            }
            else
            {
                Add(subscription);
            }
        }
    }
}
