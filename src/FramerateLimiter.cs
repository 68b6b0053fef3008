using System.Diagnostics;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UIElements;

public class FramerateLimiter : MonoBehaviour
{
    //set to stop application from running faster than realtime by intentional sleeping
    public float MaxFPS;

    /// <summary>
    /// Seconds taken from the Stopwatch timestamp, not Unity time, so they can be compared with the
    /// next frame's timestamp.
    /// </summary>
    public float _lastFrameTime = 0;

    private long _lastTimestamp;

    /// <summary>
    /// Frame budget in seconds: MaxFPS 60 gives about 0.0167; MaxFPS 0 gives infinity.
    /// </summary>
    public float FrameTime => 1.0f / MaxFPS;

    public void Update()
    {
        // Calculate the elapsed time since the last frame.
        float elapsedTime = (float)((double)(Stopwatch.GetTimestamp() - _lastTimestamp) / Stopwatch.Frequency);

        // Calculate how much time we should wait before the next frame.
        float timeToWait = (1.0f / MaxFPS) - elapsedTime;

        // If we should wait, wait.
        if (timeToWait > 0 && !float.IsInfinity(timeToWait))
        {
            // Thread.Sleep takes whole milliseconds, so 16.7 ms of waiting becomes 16 and the
            // frame can run slightly fast.
            System.Threading.Thread.Sleep((int)(timeToWait * 1000));
        }

        // Store the current time for the next frame.
        _lastTimestamp = Stopwatch.GetTimestamp();
        _lastFrameTime = (float)((double)_lastTimestamp / Stopwatch.Frequency);
    }
}
