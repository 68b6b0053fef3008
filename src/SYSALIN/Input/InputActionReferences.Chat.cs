using UnityEngine.InputSystem;

namespace SYSALIN.Input
{
    /// <summary>
    /// InputActionReferences' chat actions: opening the chat and entering (sending) a message.
    /// </summary>
    public partial class InputActionReferences
    {
        public InputActionReference Open;
        public InputActionReference Enter;
    }
}
