using System;
using System.Collections;
using UnityEngine;

namespace SYSALIN.Game
{
    /// <summary>
    /// The client application's object that runs timed work for objects that are not behaviours.
    /// </summary>
    public class ClientApp : MonoBehaviour
    {
        private static ClientApp _instance;

        /// <summary>
        /// The application's runner; made on first use.
        /// </summary>
        public static ClientApp Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameObject(nameof(ClientApp)).AddComponent<ClientApp>();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Calls the callback once the milliseconds have passed: game time, or real time when
        /// asked.
        /// </summary>
        public Coroutine WaitFor(int milliseconds, Action callback, bool realtime)
        {
            return StartCoroutine(WaitRoutine(milliseconds / 1000f, callback, realtime));
        }

        private IEnumerator WaitRoutine(float seconds, Action callback, bool realtime)
        {
            if (realtime)
                yield return new WaitForSecondsRealtime(seconds);
            else
                yield return new WaitForSeconds(seconds);
            callback?.Invoke();
        }
    }
}
