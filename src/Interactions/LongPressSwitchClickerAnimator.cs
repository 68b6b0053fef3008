/*
 * Drives an Animator from a LongPressSwitchClicker: every hold-progress report becomes the
 * NormalizedTime float parameter, and a switch jumps the state to its last or first frame.
 */
using FMOD.Studio;
using FMODUnity;
using UnityEngine;
using UnityEngine.Serialization;
using FMODInstance = FMOD.Studio.EventInstance;
using FMODPlayback = FMOD.Studio.PLAYBACK_STATE;

namespace Interactions
{
  public class LongPressSwitchClickerAnimator : MonoBehaviour
  {
    [FormerlySerializedAs("_holdSwitchClicker")][SerializeField] public LongPressSwitchClicker LongPressSwitchClicker;
    [SerializeField] public Animator _animator;
    
    public const string NORMALIZED_TIME_KEY = "NormalizedTime";
    /// <summary>
    /// Hashed once so each SetFloat call avoids hashing the string.
    /// </summary>
    public static readonly int _normalizedTimeKey = Animator.StringToHash(NORMALIZED_TIME_KEY);

    public bool _animationPlayingBackwards = false;

    public void Start()
    {
      LongPressSwitchClicker.OnHoldProgressChange += OnHoldProgressChange;
      LongPressSwitchClicker.OnSwitched += OnSwitched;
    }

    public void OnHoldProgressChange(float newNormalizedTime)
    {
      _animator.SetFloat(_normalizedTimeKey, newNormalizedTime);
    }

    public void OnSwitched()
    {
      // State hash 0 on layer -1 with normalized time 1 jumps to the end of the clip; the else
      // branch jumps to its start.
      if (_animationPlayingBackwards == false) _animator.Play(0, -1, 1.0f);
      else _animator.Play(0, -1, 0.0f);
    }

    public void OnDestroy()
    {
      LongPressSwitchClicker.OnHoldProgressChange -= OnHoldProgressChange;
    }
  }
}
