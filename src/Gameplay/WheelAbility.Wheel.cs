using UnityEngine;

namespace Gameplay
{
    public abstract partial class WheelAbility
    {
        /// <summary>
        /// The game object of the wheel menu this ability opens; null when the menu is not a component.
        /// </summary>
        public GameObject SpawnedWheel => wheelMenu is Component component ? component.gameObject : null;

        /// <summary>
        /// Whether the held press has opened the wheel; a release then closes it with the choice.
        /// </summary>
        [System.NonSerialized]
        public bool wheelOpened;

        /// <summary>
        /// The wheel is the menu component under the character.
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            wheelMenu ??= m_GameObject != null ? m_GameObject.GetComponentInChildren<IWheelMenu>(true) : null;
        }
    }
}
