using SYSALIN.Ship;
using SYSALIN.Ship.Modules;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace SYSALIN.Client.Player.HUD
{
    /// <summary>
    /// Base for screens the player can focus; Activated fires on every ActivateScreen call, even
    /// when the state does not change.
    /// </summary>
    public abstract class AbstractControlScreen : MonoBehaviour
    {
        public event Action<bool> Activated;

        /// <summary>
        ///     Lets us know if the control screen is in focus by the player.
        /// </summary>
        public bool isActive = false;
        
        public bool IsActive
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => isActive;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ActivateScreen(bool active)
        {
            // The flag is set before listeners run, so IsActive already reflects the new state
            // inside handlers.
            isActive = active;
            Activated?.Invoke(active);
        }
    }
}
