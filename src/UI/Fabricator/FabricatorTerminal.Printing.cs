using System.Collections.Generic;
using Gameplay.Factory;
using SYSALIN.Objects;

namespace UI.Fabricator
{
    /// <summary>
    /// The terminal's side of a print started from the factory: whether it takes input, the
    /// alloy paid, and printing an item straight from the ingredients put in.
    /// </summary>
    public partial class FabricatorTerminal
    {
        /// <summary>
        /// True while the terminal takes the player's input.
        /// </summary>
        public bool allowInput;

        /// <summary>
        /// The alloy paid in for the print now.
        /// </summary>
        public int payment;

        private FabricatorInputs _terminal;

        /// <summary>
        /// The input sockets of the fabricator this terminal works; those below the terminal
        /// when it has no fabricator.
        /// </summary>
        public FabricatorInputs terminal => _terminal ??= new FabricatorInputs(Fabricator != null ? (UnityEngine.Component)Fabricator : this);

        /// <summary>
        /// Prints the item at no alloy cost, its ingredients being in the slots, and shows the
        /// terminal's figures again.
        /// </summary>
        public void AutoPrintItem(CarryableObject item, List<BundleIngredientSlot> ingredientSlots)
        {
            if (Logic != null && item != null)
            {
                Logic.Print(item, 0);
            }

            UpdateStats();
        }

        public void UpdatePayment(int amount)
        {
            payment = amount;
            UpdateStats();
        }
    }
}
