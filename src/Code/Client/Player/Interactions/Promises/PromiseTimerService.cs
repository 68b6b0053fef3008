using ToolClasses;
using UnityEngine;
using RSG;

namespace Code.Client.Player.Interactions.Promises
{
    /// <summary>
    /// Service that handles asyncronous waiting unity independent logic. makes use of the promise pattern
    /// </summary>
    public class PromiseTimerService : Singleton<PromiseTimerService>
    {
        public RSG.IPromiseTimer promiseTimer;

        /// <summary>
        /// Advances all promise timers by the frame time once per frame, so timers pause whenever
        /// this object stops updating.
        /// </summary>
        public void Update()
        {
            promiseTimer.Update(Time.deltaTime);
        }
    }
}
