/*
 * Sends the configured interaction event name through NetworkEventSender when
 * TriggerInteractionEvent is called; by default only the master client sends it.
 */
using Networking;
using ResourceAssets;
using Client.Player.Interactions;
using UnityEngine;
using UnityEngine.Serialization;
using SYSALIN.Network;

namespace SYSALIN.Client.Ship.Interactions
{
    public class InteractionEventTrigger : MonoBehaviour
    {
        [SerializeField] public string interactionEvent;
        /// <summary>
        /// FormerlySerializedAs keeps data saved under the old misspelled name.
        /// </summary>
        [SerializeField][FormerlySerializedAs("onlySendOnMaterClient")] public bool onlySendOnMasterClient = true;

        public void TriggerInteractionEvent()
        {
            // When the flag is false, every client sends.
            if (!onlySendOnMasterClient || CachedNetworking.IsMasterClient)
            {
                NetworkEventSender.SendEvent(interactionEvent);
            }
        }
    }
}
