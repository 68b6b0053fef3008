using UnityEngine.InputSystem;

namespace SYSALIN.Input
{
    public partial class InputActionReferences
    {
        /// <summary>
        /// The turret's third fire action: it fires every pivoted weapon of the seat.
        /// </summary>
        public InputActionReference Tertiary;
    }
}
