namespace SYSALIN.Objects
{
    /// <summary>
    /// Whether a client is working on a carryable (destroying it at a socket, say): the client
    /// declares the interaction when it starts and releases it when it ends or is aborted.
    /// </summary>
    public class CarryableManipulation
    {
        /// <summary>
        /// True between a declared interaction and its release.
        /// </summary>
        public bool IsInteracting { get; private set; }

        public void DeclareInteraction(bool isInteracting)
        {
            IsInteracting = isInteracting;
        }
    }
}
