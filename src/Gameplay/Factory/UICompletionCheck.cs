using System;
using UnityEngine;

namespace Gameplay.Factory
{
    /// <summary>
    /// Part of an item's display that shows whether the item is complete; it refreshes from the
    /// item's info when the fabricator finished printing it.
    /// </summary>
    public class UICompletionCheck : MonoBehaviour
    {
        [NonSerialized]
        public CarryableObjectInfo Data;

        public Action<CarryableObjectInfo> OnDataRefreshed;

        public void AutoRefreshData(CarryableObjectInfo info)
        {
            Data = info;
            OnDataRefreshed?.Invoke(info);
        }
    }
}
