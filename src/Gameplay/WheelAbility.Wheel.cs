using UnityEngine;

namespace Gameplay
{
    public abstract partial class WheelAbility
    {
        /// <summary>
        /// The game object of the wheel menu this ability opens; null when the menu is not a component.
        /// </summary>
        public GameObject SpawnedWheel => wheelMenu is Component component ? component.gameObject : null;
    }
}
