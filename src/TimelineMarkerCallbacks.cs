using System.Collections.Generic;
using System.Linq;
using UnityEngine.Playables;
using UnityEngine.Timeline;

/// <summary>
/// A track that holds one named marker and the encoder that calls back when it is reached.
/// </summary>
public class MarkerCallbackTrack : TrackAsset
{
    public string markerName;

    public INotificationReceiver receiver;
}

/// <summary>
/// A timeline with its marker track and the marker's callback encoder (iterator), ready to get its
/// material tracks and be played by a director.
/// </summary>
public class MarkerCallbackTimeline<T> where T : MarkerCallBackEncoder, new()
{
    public readonly TimelineAsset timeline;

    public readonly MarkerCallbackTrack track;

    public readonly T iterator;

    public MarkerCallbackTimeline(TimelineAsset timeline, MarkerCallbackTrack track, T iterator)
    {
        this.timeline = timeline;
        this.track = track;
        this.iterator = iterator;
    }

    /// <summary>
    /// Adds a material track with one TAsset clip (once per timeline), binds the director's
    /// object to it and plays the timeline on the director.
    /// </summary>
    public MarkerCallbackTimeline<T> CreateMaterialTracksAndClips<TAsset, TPlayable>(PlayableDirector director)
        where TAsset : PlayableAsset
        where TPlayable : PlayableBehaviour, new()
    {
        MaterialControllerTrack materialTrack = timeline.GetRootTracks().OfType<MaterialControllerTrack>().FirstOrDefault();
        if (materialTrack == null)
        {
            materialTrack = timeline.CreateTrack<MaterialControllerTrack>(typeof(TAsset).Name);
            TimelineClip clip = materialTrack.CreateDefaultClip();
            clip.asset = UnityEngine.ScriptableObject.CreateInstance<TAsset>();
            clip.displayName = typeof(TPlayable).Name;
        }

        if (director != null)
        {
            director.SetGenericBinding(materialTrack, director.gameObject);
            director.Play(timeline);
        }

        return this;
    }
}

/// <summary>
/// The track of material animation clips.
/// </summary>
public class MaterialControllerTrack : TrackAsset
{
}

/// <summary>
/// Builds timelines with a callback on a named marker.
/// </summary>
public static class TimelineMarkerCallbacks
{
    /// <summary>
    /// The timeline's track for the marker, made on first use with a new T encoder; later calls
    /// hand back the same track and encoder.
    /// </summary>
    public static MarkerCallbackTimeline<T> CreateMarkerTrackAndMarkerCallback<T>(this TimelineAsset timeline, string markerName)
        where T : MarkerCallBackEncoder, new()
    {
        MarkerCallbackTrack track = timeline.GetRootTracks().OfType<MarkerCallbackTrack>().FirstOrDefault(t => t.markerName == markerName);
        if (track == null || !(track.receiver is T))
        {
            track ??= timeline.CreateTrack<MarkerCallbackTrack>(markerName);
            track.markerName = markerName;
            track.receiver = new T { markerName = markerName };
        }

        return new MarkerCallbackTimeline<T>(timeline, track, (T)track.receiver);
    }
}
