/*
 * Carryable that adds health and oxygen to its carrier when the interaction completes, then
 * destroys itself.
 */
using SYSALIN.Ship.Modules;
using Opsive.Shared.Game;
using Opsive.UltimateCharacterController.Objects;
using Opsive.UltimateCharacterController.Traits;
using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Ship.Object
{
    public class InteractiveCarryableCharacterAttributeModifier : InteractiveCarryable
    {
        [SerializeField] public float HealthToAdd = 0f;
        [SerializeField] public float OxygenToAdd = 0f;

        public override Vector3? TargetPosition
        {
            get
            {
                // The cell's y and z become the offset's x and y, each less 0.25. Example: a cell
                // position with y 2 and z 3 gives an offset of (1.75, 2.75, 0.5) from this object.
                var x = targetModuleCell.CellPosition;
                return transform.position + new Vector3(x.y - 0.5f * 0.5f, x.z - 0.5f * 0.5f, 0.5f);
            }
        }

        public override void CompleteInteraction()
        {
            // The attributes are applied only while this object is alive and has a target cell;
            // the object is destroyed either way.
            if (this != null &&
                targetModuleCell != null)
            {
                base.CompleteInteraction();

                var attributeController = Carrier.GameObject.GetCachedComponent<AttributeController>();
                // The attribute names come from the AttributeApplyType value names, so they must
                // match the names in the carrier's AttributeController.
                attributeController.AddAttributeAmount(AttributeApplyType.Health.ToString(), HealthToAdd);
                attributeController.AddAttributeAmount(AttributeApplyType.Oxygen.ToString(), OxygenToAdd);
            }

            Destroy(gameObject);
        }
    }
}
