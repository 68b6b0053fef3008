/*
 * Plays the intro video and then starts the intro animation. IntroScreenAnimator subscribes to
 * VideoSwitcher's completion event in Start, calls PlayVideo after startingDelay seconds, and sets
 * the "start" trigger when the video reaches its loop point. VideoSwitcher needs a VideoPlayer on
 * its own GameObject, which it fetches in Awake. It picks the high-resolution clip for screens
 * taller than 1080 pixels, prepares the clip in a coroutine, then plays it together with a
 * one-shot FMOD sound.
 */
using System;
using System.Collections;
using FMODUnity;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.Video;

public class IntroScreenAnimator : MonoBehaviour
{
    [SerializeField] public float startingDelay;
    [SerializeField] public VideoSwitcher videoPlayer;
    [SerializeField] public Animator      animator;
    [SerializeField] public CanvasGroup   canvasGroupDivider;

    public static readonly int               StartAnim;

    static IntroScreenAnimator()
    {
        // The trigger name is hashed once here, and SetTrigger uses the integer.
        StartAnim = Animator.StringToHash("start");
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void Start()
    {
        // Subscribing before the delayed start means the completion event cannot fire with no
        // listener attached.
        videoPlayer.OnVideoPlaybackComplete += VideoPlaybackComplete;
        // Invoke calls the method by name after startingDelay seconds of scaled game time.
        Invoke(nameof(DelayedStart), startingDelay);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void DelayedStart()
    {
        videoPlayer.PlayVideo();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void VideoPlaybackComplete()
    {
        animator.SetTrigger(StartAnim);
    }
}

public class VideoSwitcher : MonoBehaviour
{
    /// <summary>
    /// Raised from OnVideoFinished; the null-conditional call makes having no subscriber harmless.
    /// </summary>
    public Action OnVideoPlaybackComplete;

    /// <summary>
    /// The FMOD EventRef attribute marks this string for migration into videoSoundEventReference;
    /// only the reference is played.
    /// </summary>
    [EventRef(MigrateTo = "videoSoundEventReference")]
    [SerializeField] public string         videoSoundEvent;
    [SerializeField] public EventReference videoSoundEventReference;
    [SerializeField] public VideoClip      clipLowRes;
    [SerializeField] public VideoClip      clipHighRes;

    public VideoPlayer _videoPlayer;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void Awake()
    {
        _videoPlayer = GetComponent<VideoPlayer>();
        // loopPointReached fires when playback reaches the end of the clip.
        _videoPlayer.loopPointReached += OnVideoFinished;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void PlayVideo()
    {
        SetupAndPlayVideo();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public IEnumerator PrepareAndPlayVideo()
    {
        _videoPlayer.Prepare();

        // Yields each frame until preparation completes; if it never completes, neither the video
        // nor the sound starts.
        while (!_videoPlayer.isPrepared)
        {
            yield return null;
        }

        _videoPlayer.Play();
        // The sound starts in the same frame as Play.
        RuntimeManager.PlayOneShot(videoSoundEventReference);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void OnVideoFinished(VideoPlayer vp)
    {
        OnVideoPlaybackComplete?.Invoke();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void SetupAndPlayVideo()
    {
        // A height of exactly 1080 gets the low-resolution clip; 1440 gets the high-resolution
        // one.
        _videoPlayer.clip = Screen.height > 1080 ? clipHighRes : clipLowRes;
        // The coroutine runs on this component, so disabling or destroying its GameObject stops
        // it.
        StartCoroutine(PrepareAndPlayVideo());
    }
}
