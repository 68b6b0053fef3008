/*
 * Gives other code, and the inspector's context menu, three named calls: activate, deactivate and
 * trigger. Each one raises its own serialized UnityEvent.
 */
namespace Client.Utils
{
    using System.Runtime.CompilerServices;
    using UnityEngine;
    using UnityEngine.Events;

    public class PropagateUnityEvents : MonoBehaviour
    {   
        /// <summary>
        /// Initialized here so the events are never null, even on a component added from code.
        /// </summary>
        [SerializeField]
        public UnityEvent onActivated = new UnityEvent();

        [SerializeField]
        public UnityEvent onDeactivated = new UnityEvent();

        [SerializeField]
        public UnityEvent onTriggered = new UnityEvent();

        [MethodImpl(MethodImplOptions.NoInlining)]
        [ContextMenu("Activate")]
        public void Activate()
        {
            this.onActivated.Invoke();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [ContextMenu("Deactivate")]
        public void Deactivate()
        {
            this.onDeactivated.Invoke();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [ContextMenu("Trigger")]
        public void Trigger()
        {
            this.onTriggered.Invoke();
        }
    }
}
