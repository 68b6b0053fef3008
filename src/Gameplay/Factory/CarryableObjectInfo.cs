using System;
using UnityEngine;

namespace Gameplay.Factory
{
    /// <summary>
    /// What the scene knows of a carryable item: its rarity, and whether its data has loaded;
    /// listeners waiting for the data run once it has.
    /// </summary>
    public class CarryableObjectInfo : MonoBehaviour
    {
        public int Rarity;

        public GUIDUnion Guid;

        [NonSerialized]
        public bool IsLoaded;

        private Action onLoaded;

        /// <summary>
        /// Runs the action now when the data is loaded, else once it is.
        /// </summary>
        public void OnInfoLoaded(Action action)
        {
            if (action == null)
                return;

            if (IsLoaded)
                action();
            else
                onLoaded += action;
        }

        public void MarkLoaded()
        {
            IsLoaded = true;
            var pending = onLoaded;
            onLoaded = null;
            pending?.Invoke();
        }
    }
}
