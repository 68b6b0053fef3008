/*
 * Emote asset made of a sound, a set of weighted variants, a duration and locomotion effects.
 * GetVariantIndex passes each variant's Weight, in list order, to The.Dice.RandomWeightedSelect
 * and asserts that the returned index is in range. OnValidate keeps weightSum equal to the total
 * of those weights.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Profile;
using FMODUnity;
using Opsive.UltimateCharacterController.Character;
using UnityEngine;
using UnityEngine.Assertions;


/// <summary>
/// Represents an emote that a player can express.
/// </summary>
[CreateAssetMenu(fileName = "Emote", menuName = "CG/Emote")]
public partial class Emote : SelfReferencingScriptableObject
{
    /// <summary>
    /// The FMOD attribute marks this string field for migration into SoundEventReference.
    /// </summary>
    [FMODUnity.EventRef(MigrateTo = "SoundEventReference")]
    public string SoundEventName;
    public EventReference SoundEventReference;
    public List<EmoteVariant> Variations;
    public float Duration;
    public EmoteLocomotionEffects locomotionEffects;

    /// <summary>
    /// Hidden in the inspector but still serialized, so the total computed in OnValidate is saved
    /// with the asset.
    /// </summary>
    [SerializeField, HideInInspector]
    public float weightSum;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetVariantIndex(int exclude)
    {
        // The weight list is rebuilt on every call, so weight changes take effect at once.
        var selected = The.Dice.RandomWeightedSelect(Variations.ConvertAll(x => x.Weight), exclude);

        Assert.IsTrue(selected >= 0 && selected < Variations.Count, $"Emote [{name}] failed to get variation");

        return selected;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetVariantIndex()
    {
        var selected = The.Dice.RandomWeightedSelect(Variations.ConvertAll(x => x.Weight));

        Assert.IsTrue(selected >= 0 && selected < Variations.Count, $"Emote [{name}] failed to get variation");

        return selected;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnValidate()
    {
        // The total is reset before summing; variant weights 1, 1 and 2 give 4.
        weightSum = 0f;

        foreach (var variant in Variations)
        {
            weightSum += variant.Weight;
        }
    }
}
