using SYSALIN.Objects;
using UnityEngine;

namespace Gameplay.Factory
{
    /// <summary>
    /// One input socket of the fabricator: the carryable put in, and the bundle slot it feeds.
    /// </summary>
    public class FabricatorIngredientInput : MonoBehaviour, IFactoryIngredientSocket
    {
        [SerializeField]
        public CarryableObject carryableObject;

        /// <summary>
        /// The bundle slot the input feeds; none when it feeds no bundle.
        /// </summary>
        public BundleIngredientSlot BundleSocket;

        public CarryableObject CarryableObject => carryableObject;

        public FactoryIngredient Carryable => new FactoryIngredient(carryableObject);

        /// <summary>
        /// Puts the carryable in at once, in place of what was there; none empties the input.
        /// </summary>
        public void InsertImmediate(CarryableObject carryable)
        {
            carryableObject = carryable;
        }
    }
}
