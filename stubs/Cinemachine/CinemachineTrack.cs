// Stand-in for Cinemachine's Timeline track (global namespace, as Cinemachine 2 declares it): a track bound to a brain; its shots are kept as clips.
using UnityEngine.Timeline;

/// <summary>A Timeline track whose clips are camera shots; bound to a CinemachineBrain.</summary>
public class CinemachineTrack : TrackAsset
{
}
