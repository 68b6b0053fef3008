/*
 * Changes the state of a chosen set of carryable sockets. GetCorrespondingSockets lazily yields
 * sockets according to selectionMode. Invoke applies the configured SocketState to each, asks it
 * to refresh its options, optionally syncs its UnitBasedPropertyAccess, and writes route flags
 * when any are selected. Because the selection is an iterator, sockets are looked up at the moment
 * Invoke walks them, not when the action is configured.
 */
using SYSALIN.Client.Utils;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using Code.Utilities.Attributes;
using Gameplay.Carryables;
using Gameplay.Tags;
using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    [System.Serializable]
    public class SetSocketsLockState : AbstractScenarioClassifierAction
    {
        #region Inspector        
        [System.Serializable]
        public enum SelectionMode: byte
        {
            OnModule,
            ByHeldCarryable,
            BySocketTag,
            BuildSockets,
            All
        }

        [System.Serializable]
        [System.Flags]
        public enum InputOutputFlags: byte
        {
            /// <summary>
            /// These bit values are cast directly to DockInputOutputRouteFlags in Invoke, so they
            /// must keep matching its bits.
            /// </summary>
            AllowInserting = 1 << 0,
            AllowRetrieving = 1 << 1,
        }

        [SerializeField] public SocketState setSocketState;
        [SerializeField] public SelectionMode selectionMode;
        [SerializeField] public CsObjectReference moduleTarget;
        [SerializeField] public CsObjectReference carryableTarget;
        [SerializeField] public CsTag tagTarget;
        /// <summary>
        /// Meaning depends on mode: a position in the module's combined socket order for OnModule,
        /// or an index into the tag address destinations for BySocketTag.
        /// </summary>
        [SerializeField] public int socketIndex;
        [SerializeField] public bool changeAccessibilityState;
        [SerializeField] public InputOutputFlags inputOutputFlags;
        #endregion Inspector

        #region IClassifierAction
        public override void Invoke(Classifier.ClassifierContext context)
        {
            foreach (var socket in GetCorrespondingSockets())
            {
                socket.SetSocketState(setSocketState);
                socket.ChangeShouldRefreshOptions();

                if (changeAccessibilityState)
                    SetAccessibilityState(socket);

                // With no flag selected (0) the socket's route flags are left as they were;
                // otherwise the byte value is cast straight across, e.g. AllowInserting |
                // AllowRetrieving gives 3.
                if(socket is IWithCarryablesSocket && (inputOutputFlags & (InputOutputFlags.AllowRetrieving | InputOutputFlags.AllowInserting)) != 0)
                    socket.SetInputOutputFlags((DockInputOutputRouteFlags)inputOutputFlags);
            }
        }
        #endregion IClassifierAction

        public void SetAccessibilityState(CarryablesSocket carryablesSocket)
        {
            // Inactive children are searched too; the access component is enabled only for
            // Operational and disabled for every other state, then told to update.
            var unitPropAccess = carryablesSocket.GetComponentInChildren<UnitBasedPropertyAccess>(true);

            unitPropAccess.SetLocalEnabled(setSocketState == SocketState.Operational);
            unitPropAccess.UpdateComponentState();
        }

        public IEnumerable<CarryablesSocket> GetCorrespondingSockets()
        {
            switch (selectionMode)
            {
                case SelectionMode.OnModule:
                    {
                        if (moduleTarget == null)
                            yield break;

                        // The module is looked for on the target and its parents first, then in
                        // its children.
                        CellModule module = moduleTarget.gameObject.GetComponentInParent<CellModule>();

                        if (module == null)
                            module = moduleTarget.GetComponentInChildren<CellModule>();

                        if (module == null)
                            yield break;

                        var wrappedSockets = module.GetComponentsInChildren<WrappedCarryablesSocket>();
                        var directSockets = module.GetComponentsInChildren<CarryablesSocket>();

                        // socketIndex counts through direct sockets, then wrapped sockets, then
                        // built sockets, then attached modules; e.g. with 2 direct and 3 wrapped
                        // sockets, index 1 picks direct socket 1 and index 3 picks wrapped socket
                        // 1.
                        if (socketIndex < directSockets.Length)
                        {
                            yield return directSockets[socketIndex];
                        }
                        else
                        {
                            if (socketIndex - directSockets.Length < wrappedSockets.Length)
                                yield return wrappedSockets[socketIndex - directSockets.Length];
                        }

                        if (module is ICarryablesBuildable buildable)
                        {
                            // Offset past the direct and wrapped sockets: with 2 direct, 3 wrapped
                            // and socketIndex 6 this is 1, so the second built socket is yielded;
                            // the loop keeps going, but index reaches 0 only once.
                            int index = socketIndex - directSockets.Length - wrappedSockets.Length;
                            foreach (BuildSocket socket in buildable.builtSockets)
                            {
                                if (index == 0)
                                {
                                    yield return socket;
                                }

                                index--;
                            }
                        }

                        if (module is ICarryableConsumerComposite composite)
                        {
                            // Uses the same offset as the built sockets, so a module that is both
                            // buildable and composite can yield from both; at the matching
                            // attached module every socket in its children is yielded and the
                            // iteration stops.
                            int index = socketIndex - directSockets.Length - wrappedSockets.Length;
                            foreach (var attachedModule in composite.attachedModules)
                            {
                                if (index == 0)
                                {
                                    foreach (var moduleSocket in attachedModule.GetComponentsInChildren<CarryablesSocket>())
                                        yield return moduleSocket;
                                    yield break;
                                }

                                index--;
                            }
                        }

                        break;
                    }
                case SelectionMode.ByHeldCarryable:
                    {
                        if (carryableTarget == null)
                            yield break;

                        // The carryable is looked for on the target and its parents, then in its
                        // children, then through an IWithCarryable component on the target.
                        var carryable = carryableTarget.gameObject.GetComponentInParent<Carryable>();

                        if (carryable == null)
                            carryable = carryableTarget.GetComponentInChildren<Carryable>();

                        if(carryable == null)
                            carryable = carryableTarget.gameObject.GetComponent<IWithCarryable>()?.carryable;

                        if (carryable == null)
                            yield break;

                        // Wrapped sockets are yielded before the carryable's own socket, which is
                        // skipped when null.
                        foreach(var socket in carryable.corespondingWrappedCarryablesSockets)
                            yield return socket;
                        if(carryable.corespondingCarryablesSocket != null)
                            yield return carryable.corespondingCarryablesSocket;

                        break;
                    }
                case SelectionMode.BySocketTag:
                    {
                        if (tagTarget == null)
                            yield break;

                        var address = tagTarget.tag.address;
                        
                        // An index outside 0 to dst.Count - 1 yields nothing.
                        if (socketIndex >= 0 && socketIndex < address.dst.Count)
                            yield return address.dst[socketIndex];

                        break;
                    }
                case SelectionMode.BuildSockets:
                    {
                        if (moduleTarget == null)
                            yield break;

                        CellModule module = moduleTarget.gameObject.GetComponentInParent<CellModule>();

                        if (module == null)
                            module = moduleTarget.GetComponentInChildren<CellModule>();

                        if (module == null)
                            yield break;

                        if (module is ICarryablesBuildable buildable)
                        {
                            // For a buildable module only its first built socket is yielded,
                            // because of the break after the yield.
                            foreach (BuildSocket socket in buildable.builtSockets)
                            {
                                yield return socket;
                                break;
                            }
                        }
                        else
                        {
                            // Modules that are not buildable yield all their wrapped sockets
                            // instead.
                            foreach (var socket in module.GetComponentsInChildren<WrappedCarryablesSocket>())
                                yield return socket;
                        }
                        break;
                    }
                case SelectionMode.All:
                    {
                        // Every CarryablesSocket known to the simulation is affected.
                        foreach (var socket in Simulation.GetAll<CarryablesSocket>())
                            yield return socket;

                        break;
                    }
                default:
                    {
                        // Reached only for a byte value outside the enum; it logs a warning and
                        // yields nothing.
                        Debug.LogWarning($"Unsupported {nameof(SelectionMode)}: '{selectionMode}'");
                        break;
                    }
            }
        }
    }
}
