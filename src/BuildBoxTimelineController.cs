/*
 * Plays a build box's activation and construction timelines and routes their completion markers
 * back to the owning BuildBoxActor. PlayFromTimelines takes the timeline whose list index is the
 * PlayableType ordinal, adds a callback on its "Complete" marker, and then builds material tracks
 * and clips against the attached PlayableDirector. Initialize must run first. It stores the actor
 * and hooks the Construct and Deconstruct markers, and both signal handlers dereference that
 * actor.
 */
using System;
using System.Collections.Generic;
using Client.Ship.Actor;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Playables;
using UnityEngine.Rendering.HighDefinition;
using UnityEngine.Timeline;

[RequireComponent(typeof(PlayableDirector))]
public partial class BuildBoxTimelineController : MonoBehaviour
{
    /// <summary>
    /// Ordinals 0 to 3 index timelineAsset, so the list must hold at least four assets in this
    /// order.
    /// </summary>
    public enum PlayableType
    {
        Activate, Deactivate, Construct, Deconstruct
    }

    public const string COMPLETE_MARKER = "Complete";

    [Header("Components")]
    [SerializeField] public Transform buttonPoint;
    public Transform ButtonPoint => buttonPoint;
    [SerializeField] public Transform diodesPoint;
    public Transform DiodesPoint => diodesPoint;

    [Header("Assets")]
    [SerializeField] public List<TimelineAsset> timelineAsset;

    /// <summary>
    /// Looked up on each access; RequireComponent keeps a director on the same object.
    /// </summary>
    public PlayableDirector Director => GetComponent<PlayableDirector>();
    
    public BuildBoxActor _buildBoxActor;

    public void PlayFromTimelines(PlayableType type)
    {
        timelineAsset[(int)type]
            .CreateMarkerTrackAndMarkerCallback<MarkerCallBackEncoder>(COMPLETE_MARKER)
            .CreateMaterialTracksAndClips<MaterialControllerPlayableAsset, MaterialControllerPlayable>(Director);
    }

    public void Initialize(BuildBoxActor buildBoxActor)
    {
        _buildBoxActor = buildBoxActor;
        
        // The Construct timeline's marker completes the actor's process through its
        // second-encounter callback, while the Deconstruct timeline's marker re-enables the
        // construction button.
        timelineAsset[(int)PlayableType.Construct].CreateMarkerTrackAndMarkerCallback<MarkerCallBackEncoder>(COMPLETE_MARKER)
            .iterator.OnCallbackSecondEncountered = OnSwitchToStaticBox;
        
        timelineAsset[(int)PlayableType.Deconstruct].CreateMarkerTrackAndMarkerCallback<MarkerCallBackEncoder>(COMPLETE_MARKER)
            .iterator.OnCallback = OnEnableConstructionButton;
    }

    [ContextMenu("Play Activate")]
    public void PlayActivate()
    {
        PlayFromTimelines(PlayableType.Activate);
    }

    [ContextMenu("Play Deactivate")]
    public void PlayDeactivate()
    {
        PlayFromTimelines(PlayableType.Deactivate);
    }
    
    [ContextMenu("Play Construct")]
    public void PlayConstruct()
    {
        PlayFromTimelines(PlayableType.Construct);
    }
    
    [ContextMenu("Play Deconstruct")]
    public void PlayDeconstruct()
    {
        PlayFromTimelines(PlayableType.Deconstruct);
    }
    
    public void CompleteCurrentPlayable()
    {
        Director.Stop();
    }

    #region Signal Functions

    [JetBrains.Annotations.UsedImplicitly]
    public void OnSwitchToStaticBox()
    {
        _buildBoxActor.CompleteProcess();
    }
    
    [JetBrains.Annotations.UsedImplicitly]
    public void OnEnableConstructionButton()
    {
        _buildBoxActor.SetButtonState(BuildBoxButtonState.VisibleAndEnabled);
    }
    
    #endregion
}
