using System.Collections.Generic;
using Opsive.UltimateCharacterController.Character.Abilities;

public partial class SwimZeroGrav
{
    /// <summary>
    /// The abilities whose starts and stops this ability follows.
    /// </summary>
    public readonly List<Ability> listenedAbilities = new List<Ability>();

    public void AddAbilityFSMStateListener(Ability ability)
    {
        if (ability != null && !listenedAbilities.Contains(ability))
            listenedAbilities.Add(ability);
    }
}
