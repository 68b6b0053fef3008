namespace SYSALIN.Graphics
{
    public partial class LocalPlayerOcclusionController
    {
        /// <summary>
        /// Switched off, every node shows its renderers whatever the zone; switched on again, the
        /// rules of the current zone apply.
        /// </summary>
        public void ToggleOcclusion(bool enabled)
        {
            _isOcclusionDisabled = !enabled;
            if (enabled)
            {
                UpdateOcclusion();
                return;
            }

            foreach (IOcclusionNode node in _occlusionNodes)
            {
                node.ToggleRenderers(true);
            }
        }
    }
}
