/*
 * Shows a cryptic core's interval timer on the HUD as a slider for elapsed duration and a
 * threshold bar scaled from its width at Awake. Activate hides the panel when the core has no
 * interval timer; otherwise it fills in the texts and bars. EndOfUpdate refreshes the slider.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay.Cryptic
{
	public class HUD_CrypticIntervalTimer : MonoBehaviour, IHUDCrypticCore
	{
		[SerializeField] public Slider timeSlider;
		[SerializeField] public RectTransform thresholdRect;
		[SerializeField] public HUD_CrypticInfo _crypticInfo;

		[SerializeField] public TextMeshProUGUI _activityInfo;
		[SerializeField] public TextMeshProUGUI _interactingInfo;
		[SerializeField] public TextMeshProUGUI _quittingInfo;

		public CrypticIntervalTimer _intervalTimer;

		public HUD_CrypticInfo CrypticInfo => _crypticInfo;

		public float _startingWidth;

		public void Awake()
		{
			_startingWidth = thresholdRect.rect.width;
		}

		public void Activate(CrypticCore core)
		{
			if (!core.TimerEventApplyDictionary.ContainsKey(typeof(CrypticIntervalTimer)))
			{
				gameObject.SetActive(false);
				return;
			}

			gameObject.SetActive(true);

			// An entry of another type gives null here, which leaves the panel active with its old
			// contents.
			_intervalTimer = core.TimerEventApplyDictionary[typeof(CrypticIntervalTimer)] as CrypticIntervalTimer;
			
			if (_intervalTimer == null)
				return;

			ApplyCrypticInfo();
			
			_activityInfo.text = _intervalTimer.ActivityInteractionInfo;
			_interactingInfo.text = _intervalTimer.ActivityInteractingInfo;
			_quittingInfo.text = _intervalTimer.ActivityQuittingInfo;

			// With width 200, Duration 5, TimerMax 8 and ThreshodMax 1, the ratio is 5 / 10 = 0.5,
			// so the right edge moves in by 100.
			thresholdRect.offsetMax = new Vector2(
				-_startingWidth * (1 - _intervalTimer.Duration / (_intervalTimer.TimerMax +_intervalTimer.ThreshodMax + 1)),
				thresholdRect.offsetMax.y);

			// The slider value is Duration / (TimerMax + 1), so 5 / 9 gives about 0.56.
			timeSlider.value = _intervalTimer.Duration / (_intervalTimer.TimerMax + 1f);
		}

		public void ApplyCrypticInfo()
		{
			if (_intervalTimer == null)
			{
				_crypticInfo.Deactivate();
				return;
			}
			
			_crypticInfo.ApplyCrypticInfo(_intervalTimer.HUDDisplayParams);
		}

		public void Deactivate()
		{
			gameObject.SetActive(false);
		}

		public void EndOfUpdate()
		{
			if(_intervalTimer != null)
				timeSlider.value = _intervalTimer.Duration / (_intervalTimer.TimerMax + 1f);
		}
	}
}
