using UnityEngine;

/// <summary>
/// A countable resource that a run hands out, such as alloys, biomass, experience or gene points;
/// QuantifiableContainer lists them.
/// </summary>
[CreateAssetMenu(fileName = "Quantifiable_", menuName = "CG/Quantifiable")]
public class Quantifiable : SelfReferencingScriptableObject
{
}
