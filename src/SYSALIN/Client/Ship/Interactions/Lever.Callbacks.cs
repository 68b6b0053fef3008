using UnityEngine.Events;

namespace SYSALIN.Client.Ship.Interactions
{
    public partial class Lever
    {
        /// <summary>
        /// True once the lever has been pulled to its trigger threshold.
        /// </summary>
        public bool IsToggled => Every;

        /// <summary>
        /// Calls back with the lever's value whenever it changes.
        /// </summary>
        public void RegisterCb(UnityAction<float> callback)
        {
            leverChangedEvent.AddListener(callback);
        }

        public void UnregisterCb(UnityAction<float> callback)
        {
            leverChangedEvent.RemoveListener(callback);
        }
    }
}
