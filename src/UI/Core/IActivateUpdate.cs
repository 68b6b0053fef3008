namespace UI.Core
{
    /// <summary>
    /// Paired calls; the interface tracks no active state itself.
    /// </summary>
    public interface IActivateUpdate
    {
        void Activate();
        void Deactivate();

        /// <summary>
        /// Activates or deactivates to match the owner's new state.
        /// </summary>
        void OnActivateUpdate(bool active)
        {
            if (active)
            {
                Activate();
            }
            else
            {
                Deactivate();
            }
        }
    }
}
