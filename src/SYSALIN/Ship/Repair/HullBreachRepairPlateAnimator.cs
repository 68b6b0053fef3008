/*
 * Feeds repair progress into an Animator float and plays place or reset triggers. While in repair
 * mode, it lets the shown amount drain back toward zero each frame.
 */
using UnityEngine;

namespace SYSALIN.Ship.Repair
{
    public class HullBreachRepairPlateAnimator : MonoBehaviour
    {
        [SerializeField]
        public Animator animator;
        [SerializeField]
        public float repairAnimLength;

        /// <summary>
        /// These strings must match the parameter names defined in the Animator controller.
        /// </summary>
        public const string REPAIR_ID = "RepairAmount";
        public const string RESET_ID = "Reset";
        public const string PLACE_ID = "Place";

        public float _amount;
        public bool _inRepairState;

        public void SetRepairAmount(float repairAmount)
        {
            animator.SetFloat(REPAIR_ID, repairAmount);
            _amount = repairAmount;
            _inRepairState = true;
        }

        public void PlacePlate()
        {
            animator.SetTrigger(PLACE_ID);
            _inRepairState = false;
        }

        public void ResetPlate()
        {
            // Clearing a pending Place trigger first keeps a queued placement from firing after
            // the reset.
            animator.ResetTrigger(PLACE_ID);
            animator.SetTrigger(RESET_ID);
            SetRepairAmount(0);
        }

        public void Update()
        {
            if (_inRepairState == false)
            {
                return;
            }

            // Drains repairAnimLength units per second and stays clamped to 0–1; for example, at 2
            // an amount of 1 reaches 0 after 0.5 seconds. PlacePlate stops the drain.
            var nextAmount = _amount - (repairAnimLength * Time.deltaTime);

            nextAmount = Mathf.Clamp(nextAmount, 0, 1f);
            _amount = nextAmount;
            
            animator.SetFloat(REPAIR_ID, _amount);
        }
    }
}
