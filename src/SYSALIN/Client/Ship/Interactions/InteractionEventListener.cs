/*
 * Registers with CachedNetworking from Start until OnDestroy. Each event name it is handed is
 * compared with interactionEvent, and OnInteractionEvent is raised on an exact match.
 */
using Networking;
using ResourceAssets;
using Client.Player.Interactions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using SYSALIN.Network;

namespace SYSALIN.Client.Ship.Interactions
{
    public class InteractionEventListener : MonoBehaviour
    {
        public UnityEvent OnInteractionEvent;
        [SerializeField] public string interactionEvent;

        public void Start()
        {
            CachedNetworking.AddOnInteractionEventListeners(this);
        }

        public void OnDestroy()
        {
            CachedNetworking.RemoveOnInteractionEventListeners(this);
        }

        public void OnInteractionEventTriggered(string triggeredEvent)
        {
            // Plain string equality, so case and spacing must match exactly.
            if (interactionEvent == triggeredEvent)
            {
                OnInteractionEvent.Invoke();
            }
        }
    }
}
