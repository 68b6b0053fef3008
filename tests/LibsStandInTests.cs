using DG.Tweening;
using FMOD.Studio;
using FMODUnity;
using SYSALIN.Client.Audio;
using UnityEngine;
using VFX;
using Xunit;

namespace Game.Tests
{
    /// <summary>Game classes whose work rests on the FMOD and DOTween stand-ins.</summary>
    [Collection("Engine")]
    public class LibsStandInTests
    {
        public LibsStandInTests()
        {
            Engine.Reset();
        }

        [Fact]
        public void ScaleTransitionTweensTheTargetOutAndDeactivatesIt()
        {
            GameObject host = new GameObject("Transition");
            GameObject target = new GameObject("Target");
            TweenObjectScaleTransition transition = host.AddComponent<TweenObjectScaleTransition>();
            transition.target = target.transform;
            transition.durationIn = 0.5f;
            transition.durationOut = 0.5f;
            transition.easeIn = Ease.OutBack;
            transition.easeOut = Ease.Linear;
            transition.onlineVector = Vector3.one;
            transition.offlineVector = Vector3.zero;

            transition.TweenOut();
            Assert.True(transition.tween.IsActive());
            Engine.RunFrames(2);
            float halfway = target.transform.localScale.x;
            Assert.InRange(halfway, 0.01f, 0.99f);

            Engine.RunFrames(60);
            Assert.Equal(0f, target.transform.localScale.x, 3);
            Assert.False(target.activeSelf);
            Assert.False(transition.tween.IsActive());

            transition.TweenIn();
            Engine.RunFrames(60);
            Assert.True(target.activeSelf);
            Assert.Equal(1f, target.transform.localScale.y, 3);
        }

        [Fact]
        public void ParameterEmitterSetsItsParameterOnThePlayingInstance()
        {
            GameObject go = new GameObject("Geiger");
            StudioEventEmitter emitter = go.AddComponent<StudioEventEmitter>();
            emitter.EventReference = EventReference.Find("event:/SFX/Geiger");
            ParameterAudioEmitter parameter = go.AddComponent<ParameterAudioEmitter>();
            parameter.emitter = emitter;
            parameter.parameterName = "Radiation";
            parameter.threshold = 0.25f;

            emitter.Play();
            Engine.RunFrames(1);

            EventInstance instance = emitter.EventInstance;
            Assert.True(instance.isValid());
            instance.getParameterByName("Radiation", out float value);
            Assert.Equal(0.25f, value);

            parameter.SetParameterValue(0.8f);
            instance.getParameterByName("Radiation", out value);
            Assert.Equal(0.8f, value);

            instance.getPlaybackState(out PLAYBACK_STATE state);
            Assert.Equal(PLAYBACK_STATE.PLAYING, state);
            Assert.True(emitter.IsPlaying());

            bool stoppedCallback = false;
            instance.setCallback((type, e, p) =>
            {
                stoppedCallback |= type == EVENT_CALLBACK_TYPE.STOPPED;
                return FMOD.RESULT.OK;
            }, EVENT_CALLBACK_TYPE.STOPPED);
            emitter.Stop();
            Assert.True(stoppedCallback);
            Assert.False(emitter.IsPlaying());
            Assert.False(instance.isValid());
        }
    }
}
