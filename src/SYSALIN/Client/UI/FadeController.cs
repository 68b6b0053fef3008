/*
 * Fades the screen by tweening the alpha of a UGUI Image to 1 or 0 with DOTween, and copies that
 * alpha onto a UI Toolkit element every frame. Every public fade call ends in DoFadeRoutine, which
 * replaces any running tween, records the target state, waits for the tween and then runs the
 * callback. The copying loop starts only after a five-second real-time wait, so until then the UI
 * Toolkit element does not follow the image.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Cinemachine;
using DG.Tweening;
using FMODUnity;
using SYSALIN.Client.UI.Terminals;
using STOP_MODE = FMOD.Studio.STOP_MODE;
using Sirenix.OdinInspector;
using TMPro;
using ToolClasses;
using UnityEngine;
using UnityEngine.UI;


namespace SYSALIN.Client.UI
{
	public class FadeController : Singleton<FadeController>
	{
		[SerializeField]
		public Image _blackImage;
		public Tweener _fadeTweener;

		public bool IsClear { get; }

		public const float DefaultFadeToBlackDuration = 1f;
		public const float DefaultFadeToClearDuration = 1f;

		public UnityEngine.UIElements.VisualElement _black;

		public bool isFadedOut;
		public IEnumerator Start()
		{
			// Real-time wait, so a Time.timeScale of 0 does not hold it back.
			yield return new WaitForSecondsRealtime(5);

			StartCoroutine(MatchCanvasColor());
		}

		public IEnumerator MatchCanvasColor()
		{
			while (true)
			{
				_black.style.backgroundColor = new Color(0, 0, 0, _blackImage.color.a);
				yield return null;
			}
		}

		public void FadeToBlack(Action callback = null, float duration = DefaultFadeToBlackDuration)
		{
			StartCoroutine(DoFadeRoutine(callback, duration, true));
		}

		public void FadeToClear(Action callback = null, float duration = DefaultFadeToClearDuration)
		{
			StartCoroutine(DoFadeRoutine(callback, duration, false));
		}

		public void FadeToClearDelayed(Action callback = null, float delay = 0, float duration = DefaultFadeToClearDuration)
		{
			StartCoroutine(FadeToClearDelayedInternal(callback, delay, duration));
		}

		public IEnumerator FadeToClearDelayedInternal(Action callback = null, float delay = 0, float duration = DefaultFadeToClearDuration)
		{
			// Scaled-time wait: while Time.timeScale is 0 this delay never ends.
			yield return new WaitForSeconds(delay);

			FadeToClear(callback, duration);
		}

		public IEnumerator DoFadeRoutine(Action callback = null, float duration = DefaultFadeToClearDuration, bool blackState = false)
		{
			// Killing the previous tween first stops two fades from fighting over the same alpha.
			_fadeTweener?.Kill();
			_fadeTweener = _blackImage.DOFade(blackState ? 1f : 0f, duration);
			// Set when the fade starts, not when it finishes, so it already shows the target state
			// mid-fade.
			isFadedOut = blackState;
		    
			yield return _fadeTweener.WaitForCompletion();

			callback?.Invoke();
		}
	}
}
