/*
 * Drives temperature screen effects, post-process intensities and damage audio from the
 * character's temperature level. Every Update first zeroes all effects. Only inside a hazardous
 * section does it then apply freezing progress to cold profiles and fire progress to hot profiles,
 * and hot profiles are skipped in icy sections. FreezingProgress and FireProgress map the level
 * onto 0 to 1 using the safe thresholds from ModuleHealthDB, treating 100 as the top of the scale.
 * Awake builds the profiles, and _atmosphereData, _characterTemperature and _audioController must
 * be assigned before the first Update.
 */
using SYSALIN.Ship.Modules;
using Presentation.PlayerDamageEffects;
using UnityEngine;

public class TemperatureObserver : ScreenEffectApplier
{
    public CharacterTemperature _characterTemperature;
    public IncomingDamageAudioController _audioController;
    public CharacterAtmosphericDataTracker _atmosphereData;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Awake()
    {
        Init();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Update()
    {
        // Zeroing first means every effect stays at 0 outside hazardous sections, and inside one
        // any profile not matched below stays at 0 for this frame.
        DisableAllEffects();
        if (_atmosphereData.IsInsideHazardousSection)
        {
            var minTemperatureThreshold = 0f;
            var maxTemperatureThreshold = 0f;

            // The section's icy flag decides whether the hot updates are allowed to run.
            bool isIcyEvent = _atmosphereData.CurrentSection.Resolve()._isIcyBiome;

            if (isIcyEvent) {
                
                minTemperatureThreshold = 0f;
                maxTemperatureThreshold = ModuleHealthDB.INSTANCE.SafeColdThreshold();
            } 
            else
            {
                minTemperatureThreshold = 100f - ModuleHealthDB.INSTANCE.SafeHotThreshold();
                maxTemperatureThreshold = 100f;
            }
            
            // Unclamped Temperature Intensity
            var temperatureIntensity = (_characterTemperature.DURrate_CharacterTemperatureLevel - minTemperatureThreshold) 
                                     / (maxTemperatureThreshold - minTemperatureThreshold);
            
                foreach(var pe in ActivePEProfiles)
                {
                    // Only sequences of type PlayerTemperaturePostEffects are handled; all other
                    // profiles stay at the zero set above.
                    if(pe.CurrentSequence is PlayerTemperaturePostEffects peT)
                    {
                        // The cold profile's type picks which of the five rigidbody post-process
                        // targets receives the freezing progress; only body 1 also sets the audio
                        // parameter.
                        if(peT._coldEffectProfile.BaseEffectType == Presentation.PlayerDamageEffects.PlayerPostEffectsType.PlayerEffectType.FreezingRigidBody1)
                        {
                            // The audio parameter is progress × 0.01, so a progress of 0.6 sends
                            // 0.006.
                            _audioController.TemperatureDamageAudio.SetParameter("TemperatureIntensity", FreezingProgress() * 0.01f);
                            // FreezingProgress is recomputed on every call from the current level
                            // and thresholds.
                            peT.temperatureRigidbody1LP.SetPostProcessIntensity(FreezingProgress());
                            peT._coldEffectProfile.UpdateIntensity(FreezingProgress());
                        }
                        if(peT._coldEffectProfile.BaseEffectType ==Presentation.PlayerDamageEffects.PlayerPostEffectsType.PlayerEffectType.FreezingRigidBody2)
                        {
                            peT.temperatureRigidbody2LP.SetPostProcessIntensity(FreezingProgress());
                            peT._coldEffectProfile.UpdateIntensity(FreezingProgress());
                        }
                        if(peT._coldEffectProfile.BaseEffectType ==Presentation.PlayerDamageEffects.PlayerPostEffectsType.PlayerEffectType.FreezingRigidBody3)
                        {
                            peT.temperatureRigidbody3LP.SetPostProcessIntensity(FreezingProgress());
                            peT._coldEffectProfile.UpdateIntensity(FreezingProgress());
                        }
                        if(peT._coldEffectProfile.BaseEffectType == Presentation.PlayerDamageEffects.PlayerPostEffectsType.PlayerEffectType.FreezingRigidBody4)
                        {
                            peT.temperatureRigidbody4LP.SetPostProcessIntensity(FreezingProgress());
                            peT._coldEffectProfile.UpdateIntensity(FreezingProgress());
                        }
                        if(peT._coldEffectProfile.BaseEffectType == Presentation.PlayerDamageEffects.PlayerPostEffectsType.PlayerEffectType.FreezingRigidBody5)
                        {
                            peT.temperatureRigidbody5LP.SetPostProcessIntensity(FreezingProgress());
                            peT._coldEffectProfile.UpdateIntensity(FreezingProgress());
                        }

                        // Cold and hot profiles are checked independently. When both match, the
                        // hot update runs second and sets the shared LP last, except that the
                        // hot updates, body 1's also setting the audio, are skipped in icy sections.
                        if(!isIcyEvent && peT._hotEffectProfile.BaseEffectType == Presentation.PlayerDamageEffects.PlayerPostEffectsType.PlayerEffectType.HeatingRigidBody1)
                        {
                            // Scaled the same way as the cold audio: a fire progress of 1 sends
                            // 0.01.
                            _audioController.TemperatureDamageAudio.SetParameter("TemperatureIntensity", FireProgress() * 0.01f);
                            
                            peT.temperatureRigidbody1LP.SetPostProcessIntensity(FireProgress());
                            peT._hotEffectProfile.UpdateIntensity(FireProgress());
                        }
            
                        if(!isIcyEvent && peT._hotEffectProfile.BaseEffectType == Presentation.PlayerDamageEffects.PlayerPostEffectsType.PlayerEffectType.HeatingRigidBody2)
                        {
                            peT.temperatureRigidbody2LP.SetPostProcessIntensity(FireProgress());
                            peT._hotEffectProfile.UpdateIntensity(FireProgress());
                        }
                        
                        if(!isIcyEvent && peT._hotEffectProfile.BaseEffectType == Presentation.PlayerDamageEffects.PlayerPostEffectsType.PlayerEffectType.HeatingRigidBody3)
                        {
                            peT.temperatureRigidbody3LP.SetPostProcessIntensity(FireProgress());
                            peT._hotEffectProfile.UpdateIntensity(FireProgress());
                        }
                        
                        if(!isIcyEvent && peT._hotEffectProfile.BaseEffectType == Presentation.PlayerDamageEffects.PlayerPostEffectsType.PlayerEffectType.HeatingRigidBody4)
                        {
                            peT.temperatureRigidbody4LP.SetPostProcessIntensity(FireProgress());
                            peT._hotEffectProfile.UpdateIntensity(FireProgress());
                        }
                        if(!isIcyEvent && peT._hotEffectProfile.BaseEffectType == Presentation.PlayerDamageEffects.PlayerPostEffectsType.PlayerEffectType.HeatingRigidBody5)
                        {
                            peT.temperatureRigidbody5LP.SetPostProcessIntensity(FireProgress());
                            peT._hotEffectProfile.UpdateIntensity(FireProgress());
                        }
                    }
                }
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public float FreezingProgress()
    {

        // Below the safe cold threshold the result is 1 - level / threshold: with a threshold of
        // 20, level 5 gives 0.75 and level 0 gives 1. At or above the threshold it is 0.
        var temperatureLevel = _characterTemperature.DURrate_CharacterTemperatureLevel;
        var SuitSafeColdThreshold = ModuleHealthDB.INSTANCE.SafeColdThreshold();

        if(temperatureLevel < SuitSafeColdThreshold)
        {
            return 1.0f - (temperatureLevel / SuitSafeColdThreshold);
        }
        return 0;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public float FireProgress()
    {
        var temperatureLevel = _characterTemperature.DURrate_CharacterTemperatureLevel;
        // The hot limit sits SafeHotThreshold below 100: a SafeHotThreshold of 30 gives a limit of
        // 70.
        var SuitSafeHotThreshold = 100f - ModuleHealthDB.INSTANCE.SafeHotThreshold();

        if(temperatureLevel > SuitSafeHotThreshold)
        {
            // With a limit of 70, level 85 gives 1 - 15 / 30 = 0.5 and level 100 gives 1; at or
            // below the limit the result is 0.
            return 1.0f - ((100f - temperatureLevel) / (100f - SuitSafeHotThreshold));
        }
        return 0;
    }
}
