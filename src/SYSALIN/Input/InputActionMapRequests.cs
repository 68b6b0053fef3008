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
        }

        public static InputActionMap GetActionMap(string mapName)
        {
            return default;
        }

        public static void SendEvent(string str)
        {
        }

        public static void AddOrChangeRequest(IInputActionMapRequest source, InputStateRequestType state)
        {
        }

        public static void RemoveRequest(IInputActionMapRequest source)
        {
        }

        public static void SetTopState()
        {
        }

        public bool IsActionMapEnabled(string mapName)
        {
            return default;
        }

        public List<string> DebugGetMapNames()
        {
            return default;
        }

        public List<IInputActionMapRequest> DebugGetRequests(string mapName)
        {
            return default;
        }

        public static InputActionMapRequestStack GetRefCountedMap(string mapName)
        {
            return default;
        }

        /// <summary>
        /// Holds one action map and the requests made for it, with one state per request in
        /// stateRequest.
        /// </summary>
        public class InputActionMapRequestStack
        {
            public InputActionMap map;
            public List<IInputActionMapRequest> requests;
            public List<bool> stateRequest;

            /// <summary>
            /// Reports the state currently applied to the map from the request list.
            /// </summary>
            public bool PeekState()
            {
                return default;
            }
        }
    }
}
