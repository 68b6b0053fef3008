using UnityEngine;

namespace SYSALIN.Ship.Modules.PayloadLauncher
{
    public partial class PayloadLauncherModule
    {
        [SerializeField] public PayloadLauncherBarrel _attachedBarrel;

        /// <summary>
        /// The launcher's barrel: the one set, else the first under the launcher.
        /// </summary>
        public PayloadLauncherBarrel AttachedBarrel
        {
            get
            {
                if (_attachedBarrel == null)
                    _attachedBarrel = GetComponentInChildren<PayloadLauncherBarrel>(true);
                return _attachedBarrel;
            }
            set => _attachedBarrel = value;
        }
    }
}
