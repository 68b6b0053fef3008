using System;
using SYSALIN.Objects;
using UnityEngine;

namespace SYSALIN.Ship.Object
{
    /// <summary>
    /// Sits on an item slot and hands carryables on for its master (the carryable it serves);
    /// when the master dies the link is dropped and listeners are told.
    /// </summary>
    public class PostmanPatCarryableHandler : MonoBehaviour
    {
        [NonSerialized] public CarryableObject Master;

        public event Action<PostmanPatCarryableHandler> MasterDied;

        public void OnMasterDeath()
        {
            Master = null;
            MasterDied?.Invoke(this);
        }
    }
}
