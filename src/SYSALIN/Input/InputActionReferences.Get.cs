using UnityEngine.InputSystem;

namespace SYSALIN.Input
{
    public partial class InputActionReferences
    {
        /// <summary>
        /// The action behind the reference; an unbound reference gets a stand-alone action of its
        /// name, kept for the next call.
        /// </summary>
        public InputAction Get(InputActionReference reference)
        {
            return ActionOf(reference, reference != null ? reference.name : nameof(Get));
        }
    }
}
