using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

namespace SYSALIN.Input
{
    public class InputActionMapRequests
    {
        /// <summary>
        /// Starts with an empty delegate so it can be invoked without a null check.
        /// </summary>
        public static Action<string> OnEvent = delegate(string data) { };

        //singleton instance
        public static InputActionMapRequests Instance;

        /// <summary>
        /// These static lists are shared across all instances, so a new instance does not reset
        /// them.
        /// </summary>
        public static List<string> _keys;
        public static List<InputActionMapRequestStack> _maps;
        public static List<IInputActionMapRequest> _sources;
        public static List<InputStateRequestType> _requests;

        /// <summary>
        /// Shuts down and performs any cleanup required by the service
        /// </summary>
        public void Shutdown()
        {
            _keys = null;
            _maps = null;
            _sources = null;
            _requests = null;
        }

        public static InputActionMap GetActionMap(string mapName)
        {
            var asset = InputService.InputActionAsset;
            return asset != null ? asset.FindActionMap(mapName) : null;
        }

        public static void SendEvent(string str)
        {
            OnEvent(str);
        }

        /// <summary>
        /// Whether a request of this state asks for the map: the UI map for UI requests, the
        /// debug and controller maps always, the other maps for gameplay; Active asks for every
        /// map and Inactive for none.
        /// </summary>
        public static bool RequestsMap(InputStateRequestType state, string mapName)
        {
            if ((state & InputStateRequestType.Inactive) != 0)
                return false;
            if ((state & InputStateRequestType.Active) != 0)
                return true;

            switch (mapName)
            {
                case InputService.INPUTMAP_UI:
                    return (state & InputStateRequestType.UI) != 0;
                case InputService.INPUTMAP_DEBUG:
                case InputService.INPUTMAP_CONTROLLER:
                    return true;
                default:
                    return (state & InputStateRequestType.GAMEPLAY) != 0;
            }
        }

        /// <summary>
        /// Puts the source's request on top of every map's stack (replacing its earlier one) and
        /// applies the top requests.
        /// </summary>
        public static void AddOrChangeRequest(IInputActionMapRequest source, InputStateRequestType state)
        {
            RemoveFromStacks(source);
            _sources.Add(source);
            _requests.Add(state);
            foreach (var mapName in _keys)
            {
                var stack = GetRefCountedMap(mapName);
                stack.requests.Add(source);
                stack.stateRequest.Add(RequestsMap(state, mapName));
            }

            SendEvent($"{source} requested {state}");
            SetTopState();
        }

        public static void RemoveRequest(IInputActionMapRequest source)
        {
            if (_sources == null || !_sources.Contains(source))
                return;

            RemoveFromStacks(source);
            SendEvent($"{source} removed its request");
            SetTopState();
        }

        public static void RemoveFromStacks(IInputActionMapRequest source)
        {
            EnsureCreated();
            var index = _sources.IndexOf(source);
            if (index >= 0)
            {
                _sources.RemoveAt(index);
                _requests.RemoveAt(index);
            }

            foreach (var stack in _maps)
            {
                var at = stack.requests.IndexOf(source);
                if (at >= 0)
                {
                    stack.requests.RemoveAt(at);
                    stack.stateRequest.RemoveAt(at);
                }
            }
        }

        /// <summary>
        /// Enables or disables each map as the top request of its stack says; a map nobody asks
        /// for is left as it is.
        /// </summary>
        public static void SetTopState()
        {
            EnsureCreated();
            foreach (var stack in _maps)
            {
                stack.map = GetActionMap(stack.name) ?? stack.map;
                if (stack.map == null || stack.requests.Count == 0)
                    continue;

                if (stack.PeekState())
                    stack.map.Enable();
                else
                    stack.map.Disable();
            }
        }

        public bool IsActionMapEnabled(string mapName)
        {
            return GetRefCountedMap(mapName).PeekState();
        }

        public List<string> DebugGetMapNames()
        {
            EnsureCreated();
            return new List<string>(_keys);
        }

        public List<IInputActionMapRequest> DebugGetRequests(string mapName)
        {
            return new List<IInputActionMapRequest>(GetRefCountedMap(mapName).requests);
        }

        /// <summary>
        /// The stack of the named map, made on first use.
        /// </summary>
        public static InputActionMapRequestStack GetRefCountedMap(string mapName)
        {
            EnsureCreated();
            var index = _keys.IndexOf(mapName);
            if (index >= 0)
                return _maps[index];

            var stack = new InputActionMapRequestStack
            {
                name = mapName,
                map = GetActionMap(mapName),
                requests = new List<IInputActionMapRequest>(),
                stateRequest = new List<bool>(),
            };
            _keys.Add(mapName);
            _maps.Add(stack);
            return stack;
        }

        /// <summary>
        /// Makes the lists and a stack for each of the game's maps.
        /// </summary>
        public static void EnsureCreated()
        {
            if (_keys != null)
                return;

            _keys = new List<string>();
            _maps = new List<InputActionMapRequestStack>();
            _sources = new List<IInputActionMapRequest>();
            _requests = new List<InputStateRequestType>();
            foreach (var mapName in new[] { InputService.INPUTMAP_GAMEPLAY, InputService.INPUTMAP_TURRET, InputService.INPUTMAP_SHIP, InputService.INPUTMAP_MISC, InputService.INPUTMAP_UI, InputService.INPUTMAP_DEBUG, InputService.INPUTMAP_CONTROLLER })
            {
                GetRefCountedMap(mapName);
            }
        }

        /// <summary>
        /// Holds one action map and the requests made for it, with one state per request in
        /// stateRequest.
        /// </summary>
        public class InputActionMapRequestStack
        {
            public string name;
            public InputActionMap map;
            public List<IInputActionMapRequest> requests;
            public List<bool> stateRequest;

            /// <summary>
            /// Reports the state currently applied to the map from the request list: the top
            /// request's; false with none.
            /// </summary>
            public bool PeekState()
            {
                return stateRequest.Count > 0 && stateRequest[stateRequest.Count - 1];
            }
        }
    }
}
