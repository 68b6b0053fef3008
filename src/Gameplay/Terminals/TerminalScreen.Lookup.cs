using System;
using System.Collections.Generic;
using SYSALIN.Game.Missions;
using UnityEngine;

namespace Gameplay.Terminals
{
    public partial class TerminalScreen
    {
        /// <summary>
        /// Screens found so far, keyed by the hash of their GameObject's name (see GameHashIDs).
        /// </summary>
        public static readonly Dictionary<int, TerminalScreen> _screensByHash = new Dictionary<int, TerminalScreen>();

        public TerminalScreenBus _bus;

        /// <summary>
        /// Raises the screen's open state each time its panel is shown or hidden.
        /// </summary>
        public TerminalScreenBus Bus
        {
            get
            {
                if (_bus == null)
                {
                    _bus = new TerminalScreenBus();
                    OnPanelActivationChanged += _bus.Raise;
                }
                return _bus;
            }
        }

        /// <summary>
        /// True while the screen's panel is shown.
        /// </summary>
        public bool IsOpenScreen => isActive;

        /// <summary>
        /// The GameObject this screen hangs under, or null at the root.
        /// </summary>
        public GameObject Parent => transform.parent != null ? transform.parent.gameObject : null;

        /// <summary>
        /// The screen whose GameObject name hashes to <paramref name="hashId"/>, or null when the
        /// scene holds none.
        /// </summary>
        public static TerminalScreen Get(int hashId)
        {
            if (_screensByHash.TryGetValue(hashId, out TerminalScreen cached) && cached != null)
            {
                return cached;
            }

            foreach (TerminalScreen screen in FindObjectsOfType<TerminalScreen>(true))
            {
                if (GameHashIDs.Of(screen.gameObject.name) == hashId)
                {
                    _screensByHash[hashId] = screen;
                    return screen;
                }
            }
            return null;
        }

        /// <summary>
        /// The open-state bus of the screen <see cref="Get"/> finds, or null when there is none.
        /// </summary>
        public static TerminalScreenBus GetObs(int hashId)
        {
            return Get(hashId)?.Bus;
        }
    }

    /// <summary>
    /// Open-state notifications of one terminal screen; listeners added once are dropped after
    /// their first call.
    /// </summary>
    public class TerminalScreenBus
    {
        public readonly List<Action<bool>> _listeners = new List<Action<bool>>();
        public readonly List<Action<bool>> _onceListeners = new List<Action<bool>>();

        public void AddListener(Action<bool> listener)
        {
            _listeners.Add(listener);
        }

        public void AddOnceListener(Action<bool> listener)
        {
            _onceListeners.Add(listener);
        }

        public void RemoveListenerIfExists(Action<bool> listener)
        {
            _listeners.Remove(listener);
            _onceListeners.Remove(listener);
        }

        public void Raise(bool isOpen)
        {
            var once = new List<Action<bool>>(_onceListeners);
            _onceListeners.Clear();
            foreach (Action<bool> listener in new List<Action<bool>>(_listeners))
            {
                listener(isOpen);
            }
            foreach (Action<bool> listener in once)
            {
                listener(isOpen);
            }
        }
    }
}
