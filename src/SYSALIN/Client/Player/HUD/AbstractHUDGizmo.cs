/*
 * Shows or hides one group of HUD objects according to the client's current interaction mode
 * flags. OnEnable subscribes to mode changes and evaluates visibility at once, and each later
 * change re-runs the same check. OnDisable removes that subscription and anything registered in
 * _listeners. Opening the personal loadout terminal also makes the group visible without going
 * through the mode check.
 */
using SYSALIN.Client.Player.Interactions;
using SYSALIN.Client.Utils;
using SYSALIN.Network;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace SYSALIN.Client.Player.HUD
{
    public abstract class AbstractHUDGizmo : MonoBehaviour
    {
        [SerializeField]
        public GameObject gizmoGroup;

        [SerializeField, EnumFlags]
        public InteractionMode disabledModes;

        [SerializeField, EnumFlags]
        public InteractionMode requiredModes;

        public readonly AutoUnsubscribeCollection _listeners = new();
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnEnable()
        {
            // This subscription is not added to _listeners, so OnDisable removes it explicitly
            // alongside UnsubscribeAll.
            ClientManager.SClientEvent.InteractionModeChanged += OnInteractionModeChanged;
            UpdateGizmoVisibility();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnDisable()
        {
            _listeners.UnsubscribeAll();
            ClientManager.SClientEvent.InteractionModeChanged -= OnInteractionModeChanged;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Start()
        {
            PlayerGameEvent.PersonalLoadoutTerminalOpened.EventNotice += info => ActivateGizmo(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ActivateGizmo(bool active)
        {
            gizmoGroup.SetActive(active);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnInteractionModeChanged(InteractionMode mode)
        {
            UpdateGizmoVisibility();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void UpdateGizmoVisibility()
        {
            // Any overlap with disabledModes hides the group. This check runs first, so it wins
            // over requiredModes.
            if ((ClientManager.InteractionMode & disabledModes) != 0)
            {
                ActivateGizmo(false);
                return;
            }
            // HasFlag needs every required bit to be present, and with requiredModes of zero it
            // always passes. Example: required A|B with a current mode of only A fails here and
            // hides the group.
            if (!ClientManager.InteractionMode.HasFlag(requiredModes))
            {
                ActivateGizmo(false);
                return;
            }
            ActivateGizmo(true);
        }
    }
}
