/*
 * Tracks how long a switch is held and turns it into a 0..1 progress value. Press and release set
 * the timing flags. Update then eases progress toward 1 while held, or back toward 0 after
 * release. A hold lasting _holdTime with progress at _autoCompleteThreshold fires
 * OnThresholdReached, then OnResetReached, and restarts the cycle. Update writes the field
 * directly, so OnHoldProgressChange listeners hear only the property setter and OnChange.
 */
using System;
using SYSALIN.Client.Ship.Interactions;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

namespace Interactions
{
  public partial class LongPressSwitchClicker : SwitchClicker
  {
    [SerializeField] public float _holdTime = 1.0f;
    [FormerlySerializedAs("_requiredHoldTimePercent")] [SerializeField] public float _autoCompleteThreshold;
    [Tooltip("Whether the switch should instantly reset and snap to 1 after crossing the threshold"), SerializeField] public bool _instantReset;
    [FormerlySerializedAs("_resetCoeffecient"), Tooltip("1 = Normal Speed, >1 = Faster than Normal Speed"), SerializeField] public float _resetCoefficient;
    [SerializeField] public UnityEvent OnThresholdReached;
    [SerializeField] public UnityEvent OnResetReached;
    public float _normalizedHoldProgress = 0.0f;
    public float _timeClickStart;
    public float _timeClickEnd;
    public bool _isBeingHeld = false;
    public float NormalizedHoldProgress { get { return _normalizedHoldProgress; } set { _normalizedHoldProgress = value; OnHoldProgressChange(value); } }
    public float HoldTime => _holdTime;
    public Action<float> OnHoldProgressChange;

    public Action OnSwitched;
    public Action ExternalStart;
    public Action ExternalEnd;
    public bool isCompleting = false;
    public bool isHandlingCompletion = false;
    public float _progressWhenClickEnded = 0f;
    
    public bool GreaterOrEqualToOne(float value)
    {
      return value >= 1.0f;
    }

    public bool GreaterOrEqualToZero(float value)
    {
      return value >= 0.0f;
    }

    public bool _localActivationState = false;

    public override void Start()
    {
      onSwitched.AddListener(OnChange);
      // += copies OnSwitched's handlers as they are at this moment; handlers added to OnSwitched
      // after this Start, such as from another component's later Start, are not reached through
      // ValueCommited.
      ValueCommited += OnSwitched;
      ClickStarted += ExternalStart;
      ClickEnded += ExternalEnd;

      base.Start();
    }
    
    public void OnChange(bool newStatus)
    {
      _normalizedHoldProgress = newStatus ? 1.0f : 0.0f;
      _localActivationState = newStatus;
      // Turning on stops here with progress at 1; only turning off resets the transition, commits
      // the value and reports progress 0.
      if (_normalizedHoldProgress != 0.0f) return;
      transition = 0.0f;
      ValueCommit();
      OnHoldProgressChange(_normalizedHoldProgress);
    }

    public override void HandleClickStart()
    {
      _timeClickStart = Time.time;
      _isBeingHeld = true;
      isHandlingCompletion = false;
    }

    public void OnClickEnded()
    {
      isCompleting = true;
      _timeClickEnd = Time.time;
      _isBeingHeld = false;
      isHandlingCompletion = true;
    }

    // We still need this to update variables since we're also LERPING ON Player's Client Here
    public void Update()
    {
      if (_isBeingHeld == false && isHandlingCompletion == false) return;
      if (_localActivationState == true && _isBeingHeld == true)
      {
        _normalizedHoldProgress = 1.0f;
        return;
      }

      float time = Time.time;
      float holdTime = time - _timeClickStart;
      // Elapsed time since the press as a fraction of _holdTime: held 0.4 s with _holdTime 1 gives
      // 0.4. _timeClickStart is not reset on release, so this value keeps growing during the
      // release phase.
      float holdProgress = Mathf.Clamp01(holdTime / _holdTime);

      if (isHandlingCompletion == true)
      {
        var previousProgress = _normalizedHoldProgress;
        // Each frame removes _resetCoefficient * dt of the remaining progress: a coefficient of 5
        // at dt 0.02 takes 10% off.
        _normalizedHoldProgress = Mathf.Lerp(_normalizedHoldProgress, 0.0f, _resetCoefficient * Time.deltaTime);
        Debug.LogWarning($"Normalized Progress Before: {previousProgress}");
        Debug.LogWarning($"Normalized Progress After: {_normalizedHoldProgress}");
        Debug.LogWarning("Is Completing More than 1");
      }
      else
      {
        // Rises by 10 * dt of the remaining gap, about 16% per frame at 60 fps.
        _normalizedHoldProgress = Mathf.Lerp(_normalizedHoldProgress, 1.0f, Time.deltaTime * 10);
      }


      if (_normalizedHoldProgress >= _autoCompleteThreshold && holdProgress >= 1.0f)
      {
        OnThresholdReached.Invoke();
        _timeClickStart = time;
        _normalizedHoldProgress = 0.0f;
        isCompleting = false;
        isHandlingCompletion = false;
        OnResetReached.Invoke();
      }
    }

    public override void HandleFlipState()
    {
    }
  }
}
