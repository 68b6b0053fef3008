/*
 * Animates bars under waveRoot as a voice visualiser while speaker audio plays. A SPEAKER_SAY_FMOD
 * message, subscribed in Start, sets isPlayingAudio, and OnCompleted and OnSpeakerInterrupted
 * clear it. OnEnable makes sure there is one child Transform per bar and caches them. Update then
 * rescales their heights from random samples of waveCurve.
 */
using FMOD.Studio;
using SYSALIN.Client.Player.HUD;
using FMODUnity;
using UnityEngine;

public class HUD_PiPAudioVisualiser : AbstractHUDGizmo
{
    [SerializeField] public int amnVisual = 10;
    [SerializeField] public GameObject pictureRoot;
    [SerializeField] public GameObject visualGizmoPrefab;
    [SerializeField] public float visualModifier = 1f;
    [SerializeField] public float visualTimeInterval = 0.1f;
    [SerializeField] public AnimationCurve waveCurve;
    [SerializeField] public Transform waveRoot;

    public bool isPlayingAudio = false;
    
    /// <summary>
    /// The largest key time in waveCurve, or 0 when the curve is null or has no keys. It bounds the
    /// random sample time in UpdateVisuals.
    /// </summary>
    public float CurveDuration {
        get
        {
            if (waveCurve == null)
                return 0f;

            float time = 0f;
            for(int i = 0; i < waveCurve.keys.Length; i++)
            {
                if(waveCurve.keys[i].time > time)
                    time = waveCurve.keys[i].time;
            }

            return time;
        }
    }

    public float sampleTimer = 0f;
    public Transform[] visualList;
    public float[] visualScale;

    public void OnCompleted() => isPlayingAudio = false;
    public void OnSpeakerEvent(string voiceKey, short characterPortraitIndex) => isPlayingAudio = true;
    public void OnSpeakerInterrupted() => isPlayingAudio = false;

    public override void OnEnable()
    {
        if (waveRoot.childCount > 0)
            amnVisual = waveRoot.childCount;

        // The serialized count is overwritten only when children exist, so with no children
        // the serialized count of bars is spawned.
        if (waveRoot.childCount == 0 && visualGizmoPrefab != null)
        {
            SpawnVisualGizmos();
        }

        if (waveRoot != null)
        {
            visualList = new Transform[amnVisual];
            visualScale = new float[amnVisual];

            // The arrays are sized to amnVisual, and any missing child up to that count is
            // instantiated so GetChild(i) stays within the child list.
            for (int i = 0; i < amnVisual; i++)
            {
                if (waveRoot.childCount <= i)
                {
                    Instantiate(visualGizmoPrefab, waveRoot);
                }

                visualList[i] = waveRoot.GetChild(i);
            }
        }
    }

    public override void Start()
    {
        base.Start();
        _listeners.Add(LocalMessenger.SpeakerChannel.Subscribe<string, short>("SPEAKER_SAY_FMOD", OnSpeakerEvent));
    }

    public void Update()
    {
        if (isPlayingAudio == false)
            return;

        sampleTimer += Time.unscaledDeltaTime;

        float duration = 1;

        // The threshold is one second of unscaled time, so the bars refresh about once per second
        // even while time is slowed. The timer resets to 0 and drops any overshoot.
        if (sampleTimer > duration)
        {
            sampleTimer = 0;

            if (isPlayingAudio)
            {
                UpdateVisuals();
                CameraShake.Shake(0.21f, 0.05f, 0.01f, 50);
            }
        }
    }

    public void UpdateVisuals()
    {
        if (visualList == null)
            return;

        float curveDuration = CurveDuration;
        for (int i = 0; i < visualList.Length; i++)
        {
            float wave = waveCurve != null ? waveCurve.Evaluate(Random.Range(0f, curveDuration)) : 0f;
            // Height is (sample + 0.01) × visualModifier; for example, a sample of 0.5 with a
            // modifier of 2 gives 1.02. The 0.01 keeps the height above zero when the sample is 0.
            // Only the y scale changes.
            visualScale[i] = (wave + .01f) * visualModifier;

            visualList[i].localScale = new Vector3(visualList[i].localScale.x, visualScale[i], visualList[i].localScale.z);
        }
    }

    public void SpawnVisualGizmos()
    {
        for (int i = 0; i < amnVisual; i++)
        {
            Instantiate(visualGizmoPrefab, waveRoot);
        }
    }
}
