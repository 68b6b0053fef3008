using Opsive.UltimateCharacterController.Inventory;

namespace Client.Player.Interactions
{
    /// <summary>
    /// Finds the carryable interaction of the item an inventory belongs to.
    /// </summary>
    public static class CarryableInteractionLookup
    {
        public static CarryableInteraction GetCarryableInteraction(this Inventory inventory)
        {
            return inventory != null ? inventory.GetComponentInChildren<CarryableInteraction>() : null;
        }
    }
}
