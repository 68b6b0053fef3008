/*
 * Forwards an animator event call to the ReceivedEvent C# event; the empty default handler lets
 * the event be raised with no subscribers.
 */
using System;
using Sirenix.Utilities;
using UnityEngine;

namespace SYSALIN.Client.Ship.Views
{
    public class AnimatorEventReceiver : MonoBehaviour
    {
        public void OnAnimatorEvent()
        {
            ReceivedEvent();
        }

        // event

        public event Action ReceivedEvent = () => { };
    }
}
