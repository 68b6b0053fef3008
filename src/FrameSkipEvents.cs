using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// This is a behavior that emits events based on what frame the event
/// is executed on.
/// </summary>
public class FrameSkipEvents : MonoBehaviour
{
    /// <summary>
    /// The event that fires when this
    /// is executed on the set frame
    /// </summary>
    public UnityEvent OnFrameEvent;
    
    /// <summary>
    /// An event made precisely for when a frame
    /// count is skipped, ONLY FIRES ONCE, DOES NOT RESET
    /// </summary>
    public UnityEvent OnFrameSkipped;
    
    /// <summary>
    /// The frame count to do the event on
    /// </summary>
    [SerializeField] public int framesToSkip;
    
    /// <summary>
    /// The current frame counter
    /// </summary>
    public int frameCounter = 0;
    
    /// <summary>
    /// Bool indicating whether or not the skip event was called
    /// </summary>
    public bool skippedCalled;

    /// <summary>
    /// Simple game loop function to check if the frame count is greater than or equal to the frame count desired,
    /// if so, fire the frame event, the first time the frame count is greater, fire the frame skip event
    /// if the frame counter is less than the frame counts desired, add one to the counter
    /// </summary>
    public void Update()
    {
        // The counter stops at framesToSkip, so OnFrameEvent then fires on every Update. With
        // framesToSkip 3 it first fires on the fourth Update. With 0 or less it fires on the
        // first.
        if (frameCounter >= framesToSkip)
        {
            OnFrameEvent.Invoke();
            if (!skippedCalled)
            {
                OnFrameSkipped.Invoke();
                // Clearing frameCounter alone does not re-arm OnFrameSkipped. skippedCalled must
                // be cleared as well.
                skippedCalled = true;
            }
        }
        else
        {
            frameCounter += 1;
        }
    }
}
