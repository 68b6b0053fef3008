using System.Collections.Generic;
using Opsive.UltimateCharacterController.Character.Abilities;

/// <summary>
/// The carryable interaction abilities handed to a class ability.
/// </summary>
public class CarryableInteractionPrefab
{
    /// <summary>The interaction abilities; the first is the carryable interact ability.</summary>
    public List<Ability> Types = new List<Ability>();
}

public static partial class BalanceData
{
    /// <summary>The carryable interaction abilities that class abilities use.</summary>
    public static CarryableInteractionPrefab prefabCarryableInteraction = new CarryableInteractionPrefab();
}
