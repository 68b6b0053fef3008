using System;
using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Input
{
    /// <summary>
    /// The scene's cursor manager: takes the cursor messages of the UI and abilities, records the
    /// show requests of their senders and shows the cursor, and tells its listeners of every
    /// message.
    /// </summary>
    public class CursorManagerComponent : MonoBehaviour
    {
        public static CursorManagerComponent _instance;

        public readonly List<Message> Received = new List<Message>();

        public event Action<Message> OnMessage;

        /// <summary>
        /// The scene's cursor manager, made on its own object when the scene has none.
        /// </summary>
        public static CursorManagerComponent Get()
        {
            if (_instance == null)
            {
                _instance = new GameObject(nameof(CursorManagerComponent)).AddComponent<CursorManagerComponent>();
            }

            return _instance;
        }

        public void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
            }
        }

        public void OnDestroy()
        {
            if (_instance == this)
            {
                _instance = null;
            }
        }

        public void NewMessage(Message msg)
        {
            if (msg == null)
            {
                return;
            }

            Received.Add(msg);
            if (msg.messageType == typeof(Message_ShowCursor) && msg.data is IShowCursorSource source)
            {
                CursorUtility.ShowCursor(source, true);
                CursorVisibilityControl.SetCursorVisible(true);
            }

            OnMessage?.Invoke(msg);
        }
    }
}
