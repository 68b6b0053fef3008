using UnityEngine.Playables;
using UnityEngine.Timeline;

/// <summary>
/// A clip of a TimeMachineTrack; the track's mixer keeps the clips' marker times for the director.
/// </summary>
public class TimeMachineClip : PlayableAsset, ITimelineClipAsset
{
    public ClipCaps clipCaps => ClipCaps.None;
}
