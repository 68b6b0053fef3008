namespace SYSALIN.Input
{
    /// <summary>
    /// Something that asks InputActionMapRequests to enable or disable input action maps; the
    /// requests are stacked per map and kept by their source.
    /// </summary>
    public interface IInputActionMapRequest
    {
        /// <summary>
        /// Enables the maps this source needs; a source that requests its maps through
        /// AddOrChangeRequest has nothing to do here.
        /// </summary>
        void EnabledInputActionMaps()
        {
        }
    }
}
