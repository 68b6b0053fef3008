/*
 * These tests check two game classes whose work runs through DOTween and FMOD Studio. A scale
 * transition shrinks its target and deactivates it, then brings it back. A parameter emitter sets
 * a parameter on its emitter's playing instance. An FMOD manager module is reached through
 * Opsive's audio clip info, with refusal and stopping checked on the FMOD instances themselves.
 * Each test starts from a reset engine.
 */
using DG.Tweening;
using FMOD.Studio;
using FMODUnity;
using SYSALIN.Client.Audio;
using UnityEngine;
using VFX;
using Xunit;

/// <summary>
/// Game classes whose work rests on the tween and audio libraries: a scale transition and a parameter emitter.
/// </summary>
public class TweenAndAudioTests
{
    public TweenAndAudioTests()
    {
        Engine.Reset();
    }

    [Fact]
    public void ScaleTransitionShrinksAndDeactivatesItsTargetThenBringsItBack()
    {
        var transition = new GameObject("Transition").AddComponent<TweenObjectScaleTransition>();
        var target = new GameObject("Target");
        transition.target = target.transform;
        transition.durationIn = 0.5f;
        transition.durationOut = 0.5f;
        // OutBack overshoots the end scale while it runs, so scale is checked only after the tween
        // has ended.
        transition.easeIn = Ease.OutBack;
        transition.easeOut = Ease.Linear;
        transition.onlineVector = Vector3.one;
        transition.offlineVector = Vector3.zero;

        // TweenOut goes to offlineVector (zero) over durationOut and then deactivates the target.
        // TweenIn reactivates it and scales it to onlineVector.
        transition.TweenOut();
        Engine.RunFrames(60);
        Assert.Equal(0f, target.transform.localScale.x, 3);
        Assert.False(target.activeSelf);

        transition.TweenIn();
        Engine.RunFrames(60);
        Assert.True(target.activeSelf);
        Assert.Equal(1f, target.transform.localScale.y, 3);
    }

    [Fact]
    public void ParameterEmitterSetsItsParameterOnThePlayingInstance()
    {
        var go = new GameObject("Geiger");
        var emitter = go.AddComponent<StudioEventEmitter>();
        emitter.EventReference = EventReference.Find("event:/SFX/Geiger");
        var parameter = go.AddComponent<ParameterAudioEmitter>();
        parameter.emitter = emitter;
        parameter.parameterName = "Radiation";
        parameter.threshold = 0.25f;
        emitter.Play();
        // One frame runs after Play so the emitter has its event instance before the parameter is
        // set.
        Engine.RunFrames(1);

        parameter.SetParameterValue(0.8f);

        // The value is read back from the instance itself, so the test shows SetParameterValue
        // reached FMOD and not only a field on the component.
        emitter.EventInstance.getParameterByName("Radiation", out float value);
        Assert.Equal(0.8f, value);
    }

    [Fact]
    public void FmodModuleDoesNotStartAClipItRefuses()
    {
        var module = ScriptableObject.CreateInstance<FMODManagerModule>();
        var source = new GameObject("Speaker").AddComponent<AudioSource>();
        source.clip = AudioClip.Create("Beep", 44100, 1, 44100, false);
        // Each call builds a new event instance, so the second play has its own instance to
        // inspect.
        FMODAudioSourceData Data() => new FMODAudioSourceData { Source = source, Instance = RuntimeManager.CreateInstance("event:/SFX/Beep") };
        module.PlayAudio(source.gameObject, new Opsive.Shared.Audio.AudioClipInfo { FullName = "Beep", AudioSourceData = Data() });
        var second = Data();

        // A second play on the same source while the first is held returns null, and its instance
        // must not be playing.
        var result = module.PlayAudio(source.gameObject, new Opsive.Shared.Audio.AudioClipInfo { FullName = "Beep", AudioSourceData = second });

        Assert.Null(result);
        second.Instance.getPlaybackState(out var state);
        Assert.NotEqual(PLAYBACK_STATE.PLAYING, state);
    }

    [Fact]
    public void FmodModuleStopsTheClipItPlayed()
    {
        var module = ScriptableObject.CreateInstance<FMODManagerModule>();
        var source = new GameObject("Speaker").AddComponent<AudioSource>();
        source.clip = AudioClip.Create("Hum", 44100, 1, 44100, false);
        var data = new FMODAudioSourceData { Source = source, Instance = RuntimeManager.CreateInstance("event:/SFX/Hum") };
        var result = module.PlayAudio(source.gameObject, new Opsive.Shared.Audio.AudioClipInfo { FullName = "Hum", AudioSourceData = data });

        // Stop takes the handle that PlayAudio returned; the underlying instance then reports
        // STOPPED.
        module.Stop(source.gameObject, result);

        data.Instance.getPlaybackState(out var state);
        Assert.Equal(PLAYBACK_STATE.STOPPED, state);
    }
}
