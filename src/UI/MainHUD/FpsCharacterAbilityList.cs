namespace Client.Player.Interactions
{
    using System.Collections.Generic;
    using Opsive.UltimateCharacterController.Character.Abilities;
    using UnityEngine;

    /// <summary>
    /// The abilities an on-foot character has.
    /// </summary>
    public class FpsCharacterAbilityList : MonoBehaviour
    {
        public List<Ability> abilities = new List<Ability>();

        /// <summary>
        /// Whether the list holds an ability of the type.
        /// </summary>
        public bool HasAbility<T>() where T : Ability
        {
            foreach (var ability in abilities)
            {
                if (ability is T)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
