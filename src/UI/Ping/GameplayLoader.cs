using System;
using System.Collections.Generic;

namespace UI.Ping
{
    /// <summary>
    /// Defers work until gameplay has finished loading. While a load is under way (between
    /// BeginLoad and EndLoad) PostLoad queues its actions; EndLoad runs them in the order they
    /// were posted. Outside a load PostLoad runs the action at once.
    /// </summary>
    public class GameplayLoader
    {
        private static GameplayLoader _instance;

        public static GameplayLoader Instance => _instance ??= new GameplayLoader();

        private readonly Queue<Action> _pending = new Queue<Action>();

        /// <summary>
        /// True while gameplay is loading.
        /// </summary>
        public bool IsLoading { get; private set; }

        public void BeginLoad()
        {
            IsLoading = true;
        }

        public void EndLoad()
        {
            IsLoading = false;
            while (_pending.Count > 0 && !IsLoading)
            {
                _pending.Dequeue()?.Invoke();
            }
        }

        /// <summary>
        /// Runs the action now, or once the current load has ended.
        /// </summary>
        public void PostLoad(Action action)
        {
            if (action == null)
            {
                return;
            }

            if (IsLoading)
            {
                _pending.Enqueue(action);
            }
            else
            {
                action();
            }
        }
    }
}
