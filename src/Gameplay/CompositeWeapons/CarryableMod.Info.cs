using Client.Player.Interactions;
using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    public partial class CarryableMod
    {
        /// <summary>
        /// The context info that describes this mod; its actor picks the material of the info's rarity.
        /// </summary>
        [SerializeField]
        public ContextInfo Info;
    }
}
