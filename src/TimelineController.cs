using System.Runtime.CompilerServices;
using DG.Tweening;
using Opsive.Shared.Utility;
using TMPro;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;
using UnityEngine.Localization;
using UnityEngine.InputSystem;
using Cinemachine;
using UnityEngine.Timeline;
using System;

public class MainMenuTimelineController : MonoBehaviour, SYSALIN.Input.IShowCursorSource, SYSALIN.Input.IInputActionMapRequest{
	#region Setup
	[NonSerialized]
	public bool InLobby = false;
	public static MainMenuTimelineController Instance
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get;
		[MethodImpl(MethodImplOptions.NoInlining)]
		set;
	}
	public PlayableDirector _director;
	public bool _skipIntro = false;
	public bool _skippedIntro = false;
	[SerializeField] public float skipToPointInTimeline = 8f;
	[SerializeField] public float pressHoldDuration = 1f;
	[SerializeField] public Image imageFill;
	[SerializeField] public CinemachineVirtualCamera virtualCamera;
	[SerializeField] public Transform nestedVisualGroup;
	#endregion
	#region Event Engine
	public InputAction _skipButton;
	public bool _enableSkip = false;
	public float _keyPressDuration = default;
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Awake() {
		Instance = this;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start() {
		DOTween.Kill(MainMenuController.Instance._controllerTransform);
		
		// The cinematic is loaded at time 0 and paused when the stored version differs or in debug
		// builds. ContinueTimeline resumes it.
		if(!FlagMenu.DevMainMenuSkipTimeline && (Changelog.rawVersion != CGPlayerPrefs.User.Persistent.hasSeenCinematic || Debug.isDebugBuild)) {
			SetCinemachineBrain(_director, CinemachineCore.Instance.GetActiveBrain(0));
			PlayerModelManager.Instance.PlayPlayerBasic();
			_director.Play();
			_director.time = 0f;
			_director.Pause();
		}

		if(FlagMenu.DevMainMenuSkipTimeline){
			// This dev path binds the camera track, jumps the director to 999 seconds, and
			// destroys the intro camera and visuals.
			SetCinemachineBrain(_director, CinemachineCore.Instance.GetActiveBrain(0));
			PlayerModelManager.Instance.PlayPlayerBasic();
			_director.Play();
			_director.time = 999f;
			InLobby = true;
			Destroy(virtualCamera.gameObject);
			Destroy(nestedVisualGroup.gameObject);
		}

		_skipButton = CGInput.FindInputAction(true, "Main Menu/Jump", "Jump");
		_skipButton?.Enable();
	}
	
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDestroy() {
		_skipButton?.Disable();
	}
	#endregion

	#region Timeline Triggers
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void ContinueTimeline() {
		_director.Resume();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void EnableTimelineSkip() {
		_enableSkip = true;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void PauseTimeline() {
		if(_director.isActiveAndEnabled)
			_director.Pause();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Update(){
		// Skipping works only after the timeline calls EnableTimelineSkip, and only once.
		if(!_enableSkip || _skippedIntro || _skipButton == null)
			return;

		_skipIntro = _skipButton.IsPressed();
		if(_skipIntro){
			// Unscaled time keeps the hold working at timescale 0. Release drains at the same
			// rate: with a 1 s hold, 0.6 s held then 0.3 s released leaves a 30% fill.
			_keyPressDuration += Time.unscaledDeltaTime;
			if(_keyPressDuration >= pressHoldDuration){
				_keyPressDuration = pressHoldDuration;
				TransitionToLobbyPerspective();
			}
		}
		else{
			_keyPressDuration -= Time.unscaledDeltaTime;
			if(_keyPressDuration <= 0f)
				_keyPressDuration = 0f;
		}

		imageFill.fillAmount = Mathf.Abs(_keyPressDuration / pressHoldDuration);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void TransitionToLobbyPerspective() {
		_skippedIntro = true;
		// The changelog opens only when the stored version is older. The check reads the value
		// before line 777 overwrites it.
		if(CGPlayerPrefs.User.Persistent.hasSeenCinematic < Changelog.rawVersion || FlagMenu.DevShowAllChanges){
			MainMenuController.Instance.OpenMenu(PanelName.Changelog);
		}
		else{
			MainMenuController.Instance.OpenMenu(PanelName.Title);
		}
		InLobby = true;    
		CGPlayerPrefs.User.Persistent.hasSeenCinematic = Changelog.rawVersion;
		_director.Stop();
	}
	
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetCinemachineBrain(PlayableDirector director, CinemachineBrain brain) {
		// The cast assumes a TimelineAsset. Every Cinemachine track is bound to the brain so the
		// cinematic drives the active camera.
		TimelineAsset asset = (TimelineAsset)director.playableAsset;
		foreach(var track in asset.GetOutputTracks()){
			if(track is CinemachineTrack){
				director.SetGenericBinding(track, brain);
			}
		}
	}
    #endregion
}

public class OpenTitleMenuOnStart : MonoBehaviour{
}
