using System;
using SYSALIN.Ship.Modules;

namespace SYSALIN.Space
{
    public partial class OrbitObject
    {
        /// <summary>
        /// The crew's focus leaves a module: the focus is cleared when it was on that module, or
        /// whatever it was on when module is null.
        /// </summary>
        public void OnFocusLost(CellModule module)
        {
            if (module == null || FocusedModule == module)
                FocusedModule = null;
        }

        public sealed partial class PilotedCraft
        {
            /// <summary>
            /// Whether a player is aboard in person, flying the craft.
            /// </summary>
            public bool embodiment => Owner != null;
        }

        public sealed partial class ModuleSelection
        {
            /// <summary>
            /// Calls handler with each module the selection moves to, until the handle is disposed.
            /// </summary>
            public IDisposable Subscribe(Action<CellModule> handler)
            {
                OnAction += handler;
                return new Unsubscriber(() => OnAction -= handler);
            }

            /// <summary>
            /// Raises OnAction with the module the selection moved to.
            /// </summary>
            public void Select(CellModule module)
            {
                OnAction?.Invoke(module);
            }

            private sealed class Unsubscriber : IDisposable
            {
                private Action _undo;

                public Unsubscriber(Action undo)
                {
                    _undo = undo;
                }

                public void Dispose()
                {
                    _undo?.Invoke();
                    _undo = null;
                }
            }
        }
    }
}
