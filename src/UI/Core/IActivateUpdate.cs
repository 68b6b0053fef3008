namespace UI.Core
{
    /// <summary>
    /// Paired calls; the interface tracks no active state itself.
    /// </summary>
    public interface IActivateUpdate
    {
        void Activate();
        void Deactivate();
    }
}
