using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// A socket that can be worn: while attached it knows the carryable it is attached to and who
    /// holds that.
    /// </summary>
    public class AttachableSocket : MonoBehaviour
    {
        /// <summary>
        /// The carryable a socket is attached to and the one holding it.
        /// </summary>
        public class RelatedCarryable
        {
            public Component owner;
        }

        /// <summary>
        /// Where the socket is attached.
        /// </summary>
        public class Attachment
        {
            public RelatedCarryable relatedCarryable = new RelatedCarryable();
        }

        public Attachment _currentlyAttachedTo;

        public bool IsAttached => _currentlyAttachedTo != null;

        public void AttachTo(Component holder)
        {
            _currentlyAttachedTo = new Attachment { relatedCarryable = new RelatedCarryable { owner = holder } };
        }

        public void Detach()
        {
            _currentlyAttachedTo = null;
        }
    }
}
