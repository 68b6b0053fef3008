using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Factory
{
    /// <summary>
    /// The fabricator's input side: the sockets that ingredients and payment go into, as found
    /// below it.
    /// </summary>
    public class FabricatorInputs
    {
        public readonly List<FabricatorIngredientInput> InputSockets = new List<FabricatorIngredientInput>();

        public FabricatorInputs(Component root)
        {
            if (root != null)
            {
                InputSockets.AddRange(root.GetComponentsInChildren<FabricatorIngredientInput>(true));
            }
        }

        /// <summary>
        /// Every socket of the input side.
        /// </summary>
        public List<FabricatorIngredientInput> carryablesSockets => InputSockets;
    }
}
