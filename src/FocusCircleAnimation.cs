/*
 * Plays a short focus pulse on a marker: Start unhides the focus element at zero opacity with a
 * 0.15 s transition, schedules Show to raise opacity after animationShowTime, and schedules Stop
 * to pause that item and hide the element again. The Show item is made once and then resumed and
 * rescheduled on later starts, and the running flag lets Stop act only once per start.
 */
using System.Collections.Generic;
using SYSALIN;
using UI.ObjectMarker;
using UnityEngine.UIElements;

public partial class FocusCircleAnimation
{
    public readonly long animationShowTime = 100;
    public long AnimationHideTime = 150; //not readonly because time is set from situation

    public bool running = false;

    public readonly VisualElement _markerRoot;
    public readonly VisualElement focusRoot;

    public IVisualElementScheduledItem animation;

    public void Start()
    {
        _markerRoot.RemoveFromClassList("marker-focused");
        focusRoot.RemoveFromClassList(BaseMarkerVE.MARKER_CONTAINER_HIDDEN);
        focusRoot.style.transitionDuration = new StyleList<TimeValue>(new List<TimeValue>
                {
                    new TimeValue(0.15f, TimeUnit.Second)
                });
        focusRoot.style.opacity = 0.0f;

        running = true;
        if (animation == null)
        {
            animation = _markerRoot.schedule.Execute(Show);
        } else
            animation.Resume();
        animation.ExecuteLater(animationShowTime);
        // Stop is scheduled on each Start, at animationShowTime + AnimationHideTime.
        // With the defaults that is 100 + 150 = 250 ms.
        _markerRoot.schedule.Execute(Stop).ExecuteLater(animationShowTime + AnimationHideTime);
    }

    public void Show()
    {
        focusRoot.style.opacity = 1;
    }

    public void Hide()
    {
        focusRoot.style.opacity = 0.0f;
    }

    public void Stop()
    {
        // Extra Stop items left by earlier Start calls return here once the pulse is already
        // stopped.
        if (!running)
            return;
        animation?.Pause();
        focusRoot.AddToClassList(BaseMarkerVE.MARKER_CONTAINER_HIDDEN);
        running = false;
    }
}
