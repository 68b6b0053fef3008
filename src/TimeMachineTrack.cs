using System.Collections.Generic;
using UnityEngine.Playables;
using UnityEngine.Timeline;

public class TimeMachineMixerBehaviour : PlayableBehaviour{
	public Dictionary<string, double> markerClips;
	public PlayableDirector director;
}

[TrackColor(0.7366781f, 0.3261246f, 0.8529412f)]
[TrackClipType(typeof(TimeMachineClip))]
public class TimeMachineTrack : TrackAsset{
	public TimeMachineMixerBehaviour _mixerBehaviour;
}
