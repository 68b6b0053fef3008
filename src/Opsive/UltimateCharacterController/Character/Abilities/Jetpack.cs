using UnityEngine;

namespace Opsive.UltimateCharacterController.Character.Abilities
{
    /// <summary>
    /// The game's jetpack ability component on the character's moveset: its speed and whether it
    /// is equipped. (Opsive has no jetpack ability of its own; the game adds it in Opsive's
    /// namespace.)
    /// </summary>
    public class Jetpack : MonoBehaviour
    {
        public float Speed = 1f;
        public bool Equipped;

        public void ToggleEquip()
        {
            Equipped = !Equipped;
        }
    }
}
