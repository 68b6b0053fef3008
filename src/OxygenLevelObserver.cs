/*
 * Drives oxygen screen effects from the character's fraction of oxygen left. Awake builds the
 * effect profiles through Init. Each Update finds every active profile whose sequence is an oxygen
 * post effect. Below that effect's threshold, it raises both the sequence and its rigidbody
 * post-process intensity as oxygen falls. It subscribes to local game-state changes only while
 * enabled, and the handler body is empty.
 */
using SYSALIN;
using SYSALIN.GameLoopStateMachine;
using Presentation.PlayerDamageEffects;
using UnityEngine;

public class OxygenLevelObserver : ScreenEffectApplier
{
    public CharacterOxygen _characterOxygen;
    public IncomingDamageAudioController _audioController;
    [SerializeField] public float oxygenDangerLevel;
    public bool _disabled;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Awake()
    {
        Init();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnEnable()
    {
        GameLoopStateMachineController.OnLocalGameStateChanged += OnLocalGameStateChanged;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnLocalGameStateChanged(IState oldState, IState newState)
    {
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Update()
    {
        // Skips the update when no oxygen source is assigned or when disabled.
        if (_characterOxygen == null || _disabled)
        {
            return;
        }
        var oxygenLeft = _characterOxygen.GetFractionLeft();
        foreach (var activeProfile in ActivePEProfiles)
        {
            if (activeProfile.CurrentSequence is Presentation.PlayerDamageEffects.PostEffects.OxygenPlayerPostEffect oxp)
            {
                // Above the threshold nothing is written, so the intensity stays at the last value
                // set.
                if (oxygenLeft < oxp.oxygenLevelPercentage)
                {
                    // With a threshold of 0.3 and 0.15 oxygen left, the intensity is 1 - 0.5 =
                    // 0.5; with none left it is 1.
                    activeProfile.CurrentSequence.UpdateIntensity(1.0f - (oxygenLeft/oxp.oxygenLevelPercentage));
                    oxp.oxygenRigidbodyLp.SetPostProcessIntensity(1.0f - (oxygenLeft/oxp.oxygenLevelPercentage));
                }
            }
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnDisable()
    {
        GameLoopStateMachineController.OnLocalGameStateChanged -= OnLocalGameStateChanged;
    }
}
