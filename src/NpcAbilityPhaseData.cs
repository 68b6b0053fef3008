using ResourceAssets;
using UnityEngine.Localization;

/// <summary>
/// Base class for NPC ability phase data; each phase carries its index.
/// </summary>
public abstract class NpcAbilityPhaseData
{
    public int PhaseIndex;
}
