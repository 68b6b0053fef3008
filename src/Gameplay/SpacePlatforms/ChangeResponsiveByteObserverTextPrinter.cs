/*
 * Prints a HUD message chosen by the observed byte, indexing stateMessages, and prints the
 * unavailable message whenever the blocker blocks.
 */
using System;
using UnityEngine;

namespace Gameplay.SpacePlatforms
{
    [Serializable]
    public class ChangeResponsiveByteObserverTextPrinter : ChangeResponsiveByteObserver
    {
        [SerializeField] public HUD_TextPrinterEffect textPrinter;
        [SerializeField] public HUD_TextPrintMessage[] stateMessages;
        [SerializeField] public HUD_TextPrintMessage unavailableMessage;

        /// <summary>
        /// This path does not consult isBlocked, so a byte change while blocked still prints its
        /// state message. For example, with three messages, 2 prints stateMessages[2] and 3 prints
        /// the unavailable message.
        /// </summary>
        public override void UpdateState(byte b)
        {
            if (b < stateMessages.Length)
            {
                textPrinter.PrintText(stateMessages[b], stateMessages[b].messageType);
            }
            else
            {
                textPrinter.PrintText(unavailableMessage, unavailableMessage.messageType);
            }
        }

        /// <summary>
        /// Prints only when the blocker blocks.
        /// </summary>
        public override void UpdateAvailability(bool b)
        {
            if (isBlocked)
            {
                textPrinter.PrintText(unavailableMessage, unavailableMessage.messageType);
                
            }
        }

        public override string ToString()
        {
            return $"{base.ToString()}";
        }
    }
}
