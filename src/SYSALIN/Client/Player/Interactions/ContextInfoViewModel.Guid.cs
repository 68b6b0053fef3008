using Client.Player.Interactions;
using UnityEngine;

namespace SYSALIN.Client.Player.Interactions
{
    public partial class ContextInfoViewModel
    {
        /// <summary>
        /// A model for the asset with this guid, read from the given source object, with the
        /// modifier applied to it.
        /// </summary>
        public ContextInfoViewModel(GUIDUnion assetGuid, GameObject dataSource, ContextInfoModifier modifier = null)
        {
            _assetGuid = assetGuid;
            DataSource = dataSource;
            modifier?.Modify(this);
        }
    }
}
