using System.Collections.Generic;
using FMOD.Studio;
using FMODUnity;
using Gameplay.Ship.VoidJump;
using SYSALIN.Client.Audio;
using SYSALIN.Client.Utils;
using SYSALIN.Space;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs J20-J39 of the core part, each from its entry: music, voice, ambience, twists, EVA,
/// occlusion, input and the shared helpers.
/// </summary>
public class CoreLateJobsTests
{
    public CoreLateJobsTests()
    {
        Engine.Reset();
    }

    private static bool IsPlaying(EventInstance instance)
    {
        instance.getPlaybackState(out PLAYBACK_STATE state);
        return instance.isValid() && state != PLAYBACK_STATE.STOPPED;
    }

    [Fact]
    public void TypeReferenceMatchesDefinitionsOfThatTypeOrDerived()
    {
        var reference = CsObjectReference.FromType(typeof(SpaceCraft));

        Assert.True(reference.HasValue());
        Assert.Equal("SpaceCraft", reference.ToString());
        Assert.True(reference.type.TypeMatch(typeof(PlayerControlledShip)));
        Assert.False(reference.type.TypeMatch(typeof(GameObject)));
    }

    [Fact]
    public void MusicZoneStartsItsTrackOnEnterAndTheTravelTrackFollowsTheVoidJump()
    {
        var controller = new GameObject("Music").AddComponent<MusicController>();
        var zoneTrack = new Music { eventName = "event:/Music/Zone", priority = 1 };
        var travelTrack = new Music
        {
            eventName = "event:/Music/VoidTravel",
            priority = 5,
            customTriggerType = new TypeReferences.ClassTypeReference(typeof(VoidJumpTravelMusicTrigger)),
        };
        controller.musicList = new List<Music> { zoneTrack, travelTrack };
        var zone = new GameObject("Zone").AddComponent<MusicTrigger>();
        zone.musicEvent = "event:/Music/Zone";
        var ship = new GameObject("Ship").AddComponent<PlayerControlledShip>();
        Engine.RunFrames(2);

        var visitor = new GameObject("Visitor").AddComponent<BoxCollider>();
        zone.OnTriggerEnter(visitor);
        Assert.True(IsPlaying(zoneTrack.instance));
        Assert.True(zoneTrack.isPlaying);

        ship.SetVoidJumpState(new VoidJumpTravellingStable());
        Assert.True(IsPlaying(travelTrack.instance));
        Assert.Same(travelTrack, controller._activeStack[0]);

        zone.OnTriggerExit(visitor);
        Assert.False(IsPlaying(zoneTrack.instance));
        Assert.Null(controller.GetMusic(new EventReference { Path = "event:/Music/Unknown" }));
    }
}
