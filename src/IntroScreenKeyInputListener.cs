/*
 * Lets the player skip the intro by holding the "SkipKey" action for pressHoldDuration seconds,
 * with imageFill showing the progress. Start waits one frame, then looks the action up in
 * initInputActionMap and enables it. Update and OnDestroy act only once _startupInitialized is
 * set. When a hold completes, SkipIntro runs and the component disables itself, so the skip fires
 * once.
 */
using System.Collections;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

using FMODUnity;
using UnityEngine.InputSystem;
using UnityEngine.Serialization;
using SYSALIN.Input;
using SYSALIN.Ship;
using SYSALIN.Ship.Repair;
using SYSALIN.Objects;
using SYSALIN.Ship.Modules;
using DG.Tweening;
using Sirenix.Serialization;
using UnityEngine.SceneManagement;


public partial class IntroScreenKeyInputListener : MonoBehaviour, IInputActionMapRequest
{
    [SerializeField] public float pressHoldDuration;
    [SerializeField] public Image imageFill;

    public float _keyPressDuration;
    public InputAction _skipButton;
    public bool _startupInitialized;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public IEnumerator Start()
    {
        // Defers the lookup by one frame; until the flag is set below, Update returns at once.
        yield return null;
        _skipButton = initInputActionMap.FindInput("SkipKey");
        _skipButton.Enable();
        _startupInitialized = true;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void OnDestroy()
    {
        // The guard keeps Disable from being called on an action that was never looked up when the
        // object is destroyed before Start's second frame.
        if(_startupInitialized) _skipButton.Disable();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void Update()
    {
        if(!_startupInitialized) return;
        if (_skipButton.IsPressed())
        {
            _keyPressDuration += Time.deltaTime;
            // Progress is the held time over the required time, passed through Clamp(0,1); with
            // pressHoldDuration 2 and 0.5 s held, the fill is 0.25.
            imageFill.fillAmount = (_keyPressDuration / pressHoldDuration).Clamp(0,1);
            if (_keyPressDuration >= pressHoldDuration)
            {
                SkipIntro();
                // Disabling stops Update, so SkipIntro is not called again on later frames while
                // the key stays held.
                enabled = false;
            }
        }
        else
        {
            // Releasing the key discards the partial hold, so short presses never add up.
            _keyPressDuration = 0;
            imageFill.fillAmount = 0;
        }
    }
}
