/*
 * Mirrors an Enhancement's state on a Diode, registering in OnEnable and unregistering in
 * OnDisable.
 */
using SYSALIN.Client.Ship.Views;
using UnityEngine;

namespace Gameplay.Enhancements
{
    public partial class EnhancementDiode : MonoBehaviour
    {
        [SerializeField]
        Enhancement enhancement;
        [SerializeField]
        Diode diodeController;
        
        /// <summary>
        /// Unity calls Reset when the component is added or reset in the editor, which fills in an
        /// Enhancement from the same object.
        /// </summary>
        public void Reset()
        {
            enhancement = GetComponent<Enhancement>();
        }

        public void OnEnable()
        {
            if (enhancement == null)
                return;
            enhancement.Register(this, ApplyEnhancementState, nameof(enhancement.CurrentState));
        }

        public void Inactive()
        {
            diodeController.InActiveComponentDiode();
        }

        public void CoolingDown()
        {
            diodeController.CoolingDownComponentDiode();
        }

        public void Activated()
        {
            diodeController.ActivatedComponentDiode();
        }

        /// <summary>
        /// Shows the state on the diode: active, cooling down, or off for every other state.
        /// </summary>
        public void ApplyEnhancementState(EnhancementState state)
        {
            // Matches exact values only, so combined flags such as Disabled plus Inactive fall to
            // the default branch.
            switch (state)
            {
                case EnhancementState.Active:
                    Activated();
                    break;
                case EnhancementState.Cooldown:
                    CoolingDown();
                    break;
                default:
                    Inactive();
                    break;
            }
        }

        public void OnDisable()
        {
            enhancement.Unregister(this, ApplyEnhancementState, nameof(enhancement.CurrentState));
        }
    }
}
