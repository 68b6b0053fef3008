// Stand-in for the PlayFab SDK (PlayFab): the answers of finished calls, run on the engine frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PlayFab
{
    /// <summary>
    /// Runs the callbacks of finished calls at the engine's update, in the frame after the call at
    /// the earliest, as the real SDK answers once the request has come back. Engine.Reset forgets
    /// the local account and the unanswered calls.
    /// </summary>
    internal static class PlayFabCallbackRunner
    {
        private static readonly object Gate = new object();
        private static List<KeyValuePair<int, Action>> pending = new List<KeyValuePair<int, Action>>();

        static PlayFabCallbackRunner()
        {
            Engine.Updated += RunDue;
            Engine.Resetting += PlayFabLocalAccount.Reset;
        }

        internal static void Post(Action callback)
        {
            lock (Gate)
            {
                pending.Add(new KeyValuePair<int, Action>(Time.frameCount, callback));
            }
        }

        internal static void DropPending()
        {
            lock (Gate)
            {
                pending.Clear();
            }
        }

        private static void RunDue()
        {
            var due = new List<Action>();
            lock (Gate)
            {
                if (pending.Count == 0)
                {
                    return;
                }
                var later = new List<KeyValuePair<int, Action>>();
                foreach (var entry in pending)
                {
                    if (entry.Key < Time.frameCount)
                    {
                        due.Add(entry.Value);
                    }
                    else
                    {
                        later.Add(entry);
                    }
                }
                pending = later;
            }
            foreach (var callback in due)
            {
                try
                {
                    callback();
                }
                catch (Exception exception)
                {
                    Debug.LogException(exception);
                }
            }
        }
    }
}
