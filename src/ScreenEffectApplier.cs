/*
 * Base for observers that turn game state into player screen effects. Init must run before the
 * update methods, because it builds one active profile per entry in PostEffects and gives each one
 * its material. UpdateAllEffectIntensity and DisableAllEffects then push one intensity to every
 * profile that has a sequence.
 */
using System.Collections.Generic;
using UnityEngine;
using Presentation.PlayerDamageEffects;

public abstract class ScreenEffectApplier : MonoBehaviour
{
    [SerializeField] public PlayerPostEffectsType PostEffects;

    public List<ActivePostEffectProfile> ActivePEProfiles;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Init()
    {
        // Each Init replaces the list, so profiles built earlier are dropped.
        ActivePEProfiles = new List<ActivePostEffectProfile>();
        foreach(var effectProfile in PostEffects.effectProfiles)
        {
            var activeProfile = new ActivePostEffectProfile<PlayerPostEffectSequence>(effectProfile);
            // The material is chosen by the effect type's integer value, so the enum order must
            // match the order of AllMaterials.
            activeProfile.TargetMaterial = PlayerDamagePostEffects.AllMaterials[(int)effectProfile.BaseEffectType];
            ActivePEProfiles.Add(activeProfile);
            // The profile's sequence is its effect profile, initialised with the material chosen
            // above.
            activeProfile.CurrentSequence = effectProfile;
            activeProfile.CurrentSequence.Init(activeProfile.TargetMaterial);
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateAllEffectIntensity(float intensity)
    {
        foreach (var effectProfile in ActivePEProfiles)
        {
            if(effectProfile.CurrentSequence != null)
            {
                effectProfile.CurrentSequence.UpdateIntensity(intensity);
            }
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void DisableAllEffects()
    {
        foreach (var effectProfile in ActivePEProfiles)
        {
            if (effectProfile.CurrentSequence != null)
            {
                // Same result as UpdateAllEffectIntensity(0).
                effectProfile.CurrentSequence.UpdateIntensity(0);
            }
        }
    }
}
