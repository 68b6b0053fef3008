/*
 * Prints one of three HUD messages through a text printer when the observed flag changes: one for
 * on, one for off and one while blocked, each with its own message type.
 */
using System;
using UnityEngine;

namespace Gameplay.SpacePlatforms
{
    [Serializable]
    public class ChangeObservingTextPrinter : ChangeObservingObject
    {
        [SerializeField] public HUD_TextPrinterEffect textPrinter;
        [SerializeField] public HUD_TextPrintMessage switchedOnMessage;
        [SerializeField] public HUD_TextPrintMessage switchedOffMessage;
        [SerializeField] public HUD_TextPrintMessage unavailableMessage;

        public override void UpdateState(bool b)
        {
            // Blocking takes priority, so a blocked flag prints the unavailable message whatever b
            // is.
            if (!isBlocked)
            {
                if (b == true)
                {
                    textPrinter.PrintText(switchedOnMessage, switchedOnMessage.messageType);
                }
                else
                {
                    textPrinter.PrintText(switchedOffMessage, switchedOffMessage.messageType);
                }
            }
            else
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
