/*
 * Plays FMOD emitters in response to a LongPressSwitchClicker. Start first refills the emitter
 * fields from a child named Source, then subscribes handlers to the clicker's callbacks. OnDestroy
 * removes the same handlers so the clicker holds no references to a destroyed component. A press
 * plays one of two hold sounds at random, and a release plays the off sound.
 */
using System;
using FMOD.Studio;
using FMODUnity;
using UnityEngine;
using UnityEngine.Serialization;
using FMODInstance = FMOD.Studio.EventInstance;

namespace Interactions
{
	public partial class LongPressSwitchClickerAudioPlayer : MonoBehaviour
	{
		[FormerlySerializedAs("holdSwitchClicker")] 
		[SerializeField]
		public LongPressSwitchClicker LongPressSwitchClicker;
		[SerializeField] 
		public StudioEventEmitter onHoldProgressToOn;
		[SerializeField] 
		public StudioEventEmitter onHoldProgressToOff;
		[SerializeField] 
		public StudioEventEmitter onSwitchOn;
		[SerializeField] 
		public StudioEventEmitter onSwitchOff;
		[SerializeField] 
		public StudioEventEmitter onAutoCompleteThresholdReached;

		public bool _audioIsTriggered = false;
		public bool holdingToOn = false;
		public bool externalStart = false;

		/// <summary>
		/// Emitters are taken by component order on Source: the first to onHoldProgressToOn, then
		/// to-off, switch on, switch off and threshold; with fewer than five, the later fields keep
		/// their values.
		/// </summary>
		public void Reset() {
			var source = this.transform.FindChildByName("Source");
			if (source != null) {
				var components = source.GetComponents<StudioEventEmitter>();
				if (components.Length >= 1) onHoldProgressToOn = components[0];
				if (components.Length >= 2) onHoldProgressToOff = components[1];
				if (components.Length >= 3) onSwitchOn = components[2];
				if (components.Length >= 4) onSwitchOff = components[3];
				if (components.Length >= 5) onAutoCompleteThresholdReached = components[4];
			}
		}
		
		public void Start()
		{
			// Runs Reset again so that, whenever a Source child exists, its emitters replace those
			// set in the inspector.
			Reset();

			// Without a clicker there is nothing to subscribe to, and OnDestroy makes the same
			// check.
			if (LongPressSwitchClicker == null) return;
			LongPressSwitchClicker.OnHoldProgressChange += OnHoldProgressChange;
			LongPressSwitchClicker.ClickStarted += ClickStarted;
			LongPressSwitchClicker.OnSwitched += OnSwitched;
			LongPressSwitchClicker.ClickEnded += ClickEnded;
			LongPressSwitchClicker.OnAutoCompleteThresholdReached += OnAutoCompleteThresholdReached;
			LongPressSwitchClicker.ResetReached += ResetReached;
			LongPressSwitchClicker.ExternalStart += ExternalStart;
			LongPressSwitchClicker.ExternalEnd += ExternalEnd;
		}
		
		public void ExternalEnd() {
			externalStart = false;
			Debug.LogError("awww2345");
		}

		public void ExternalStart() {
			externalStart = true;
		}
		
		public void OnAutoCompleteThresholdReached()
		{
			Debug.LogError("awww2");
		}

		public void ResetReached()
		{
			Debug.LogError("awww4");
		}

		public void ClickStarted()
		{
			// Range(0, 100) returns 0..99, so 50 of the 100 values are at or above 50, giving an
			// even chance for either sound.
			if(UnityEngine.Random.Range(0, 100) >= 50) { 
            onHoldProgressToOn.Play();
				Debug.LogError("ClickStarted t");
			}else{
				onHoldProgressToOff.Play();
				Debug.LogError("ClickStarted f");
			}
		}

		public void ClickEnded()
		{
			onHoldProgressToOff.Play();
		
			Debug.LogError("awww1");
		}


		public void OnSwitched()
		{
		}

		public void OnDestroy()
		{
			if (LongPressSwitchClicker == null) return;

			LongPressSwitchClicker.OnHoldProgressChange -= OnHoldProgressChange;
			LongPressSwitchClicker.ClickStarted -= ClickStarted;
			LongPressSwitchClicker.OnSwitched -= OnSwitched;
			LongPressSwitchClicker.ClickEnded -= ClickEnded;
			LongPressSwitchClicker.OnAutoCompleteThresholdReached -= OnAutoCompleteThresholdReached;
			LongPressSwitchClicker.ResetReached -= ResetReached;
			LongPressSwitchClicker.ExternalStart -= ExternalStart;
			LongPressSwitchClicker.ExternalEnd -= ExternalEnd;
		}
	}
}
