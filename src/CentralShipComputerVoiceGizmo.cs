/*
 * Shows a waveform while the speaker manager plays a voice line. On a play event, the timer is set
 * to the time of the curve's last key and counts down each frame. Each frame's curve value is
 * written to the renderer material's amplitude property. When the timer leaves the curve's range,
 * or the speaker reports the end, playback stops and the wave root is hidden.
 */
using SYSALIN.Network;
using UnityEngine;

public class CentralShipComputerVoiceGizmo : MonoBehaviour
{
    public const string materialId = "_AudioFeedbackAmplitude";

    [SerializeField]
    public float visualTimeInterval;

    [SerializeField]
    public AnimationCurve waveCurve;

    [SerializeField]
    public Renderer waveRenderer;

    [SerializeField]
    public Transform waveRoot;

    public readonly AutoUnsubscribeCollection listeners = new();

    public bool isPlayingAudio;

    public float sampleTimer;

    /// <summary>
    /// Reads the last key, so it needs at least one key; OnSpeakerEvent starts playback only when
    /// the curve has one.
    /// </summary>
    public float CurveDuration => waveCurve[waveCurve.length - 1].time;

    public void OnDestroy()
    {
        listeners.ClearSubscriptions();
    }

    public void Start()
    {
        listeners.Subscribe(SpeakerManager.onPlayEvent.AddListener(OnSpeakerEvent));
        listeners.Subscribe(SpeakerManager.onPlayEnd.AddListener(OnSpeakerEventEnded));

        waveRoot.gameObject.SetActive(false);
    }

    public void Update()
    {
        if (isPlayingAudio)
        {
            sampleTimer -= Time.deltaTime;
            // The curve is sampled backwards from its end: for a 2 s curve the timer runs 2 → 0,
            // and once it drops below 0 the visual ends.
            if (sampleTimer < 0 || sampleTimer > CurveDuration)
            {
                OnSpeakerEventEnded();
                sampleTimer = 0;
                return;
            }

            float intensity = waveCurve.Evaluate(sampleTimer);
            waveRenderer.material.SetFloat(materialId, intensity);
        }
    }

    public void OnSpeakerEvent(string voiceKey, short characterPortraitIndex)
    {
        if (waveCurve.length > 0)
        {
            sampleTimer = CurveDuration;
            // If playback was not already running, this call does nothing, because isPlayingAudio
            // is set only afterwards.
            Update();
            isPlayingAudio = true;
            waveRoot.gameObject.SetActive(true);
        }
    }

    public void OnSpeakerEventEnded()
    {
        isPlayingAudio = false;
        waveRoot.gameObject.SetActive(false);
    }
}
