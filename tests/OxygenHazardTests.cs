/*
 * A platform whose own air holds oxygen gets an airless child room, and a character standing at
 * the world origin, inside that room's bounds, is given Oxygen and Health attributes, a player, an
 * atmosphere tracker and a CharacterOxygen. An observer links that oxygen to a post effect on a
 * local volume. Connecting the player to the platform must drain oxygen and raise the effect's
 * intensity, and making the room breathable must bring oxygen back to its starting 100. A second
 * test checks the room volume taken from a box collider.
 */
using Gameplay.Atmosphere;
using Gameplay.SpacePlatforms;
using Opsive.UltimateCharacterController.Traits;
using Photon.Pun;
using Presentation.PlayerDamageEffects;
using Presentation.PlayerDamageEffects.PostEffects;
using SYSALIN.Game.Player;
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;

/// <summary>
/// Ui-code-client-root job 28, environmental hazards: oxygen in the rooms of a platform.
/// </summary>
[Collection("Engine")]
public class OxygenHazardTests
{
    /// <summary>
    /// A player who boards a platform and stands in its airless room loses oxygen and the
    /// low-oxygen effect rises; once the room's air is breathable his oxygen comes back.
    /// </summary>
    [Fact]
    public void APlayerLosesOxygenInAnAirlessRoomAndGetsItBackInBreathableAir()
    {
        Engine.Reset();
        var platform = new GameObject("Wreck").AddComponent<SpacePlatform>();
        platform.gameObject.AddComponent<RoomAtmosphereController>();
        // The platform itself has breathable air, so the drain seen below comes from the room's
        // zero oxygen where the character stands.
        platform.Atmosphere = new AtmosphereValues { Oxygen = 1f };
        var room = new GameObject("Airlock").AddComponent<Room>();
        room.transform.SetParent(platform.transform);
        // The room and platform both sit at the origin, so these bounds centre on the origin and
        // contain the character, which is never moved.
        room._bounds = new Bounds(Vector3.zero, new Vector3(4f, 3f, 4f));
        room.AtmosphereValues = new AtmosphereValues { Oxygen = 0f };
        var character = new GameObject("Character");
        // The character stays inactive until its attributes, player and oxygen are wired and is
        // activated further down.
        character.SetActive(false);
        var attributes = character.AddComponent<AttributeManager>();
        attributes.Attributes = new[] { new Attribute("Oxygen", 100f), new Attribute("Health", 100f) };
        character.AddComponent<PhotonView>();
        var locomotion = character.AddComponent<CustomCharacterLocomotion>();
        character.AddComponent<PlayerParameters>();
        var player = character.AddComponent<Player>();
        player.Locomotion = locomotion;
        var trackerObject = new GameObject("AtmosphereTracker");
        trackerObject.transform.SetParent(character.transform);
        trackerObject.AddComponent<CharacterAtmosphericDataTracker>();
        var oxygen = character.AddComponent<CharacterOxygen>();
        oxygen._player = player;
        var materials = new GameObject("PostEffects");
        materials.SetActive(false);
        // The materials are set while the object is inactive, so they are already in place when
        // the component wakes.
        materials.AddComponent<PlayerDamagePostEffects>().materials = new[] { new Material(Shader.Find("Hidden/Oxygen")) };
        materials.SetActive(true);
        var volume = new GameObject("OxygenVolume").AddComponent<LocalPostProcessIntensity>();
        volume.volume = volume.gameObject.AddComponent<Volume>();
        var effect = new OxygenPlayerPostEffect { oxygenLevelPercentage = 0.9f, oxygenRigidbodyLp = volume, Intensity = 1f };
        var observerObject = new GameObject("OxygenObserver");
        observerObject.SetActive(false);
        var observer = observerObject.AddComponent<OxygenLevelObserver>();
        observer.PostEffects = ScriptableObject.CreateInstance<PlayerPostEffectsType>();
        observer.PostEffects.effectProfiles.Add(effect);
        observer._characterOxygen = oxygen;
        character.SetActive(true);
        // The observer is activated only after the character, with its oxygen reference already
        // set.
        observerObject.SetActive(true);
        Engine.RunFrames(1);

        player.SetConnectedSpacePlatform(3, platform);
        Engine.RunFrames(40);
        // Oxygen started at 100, so it must lose more than 20 within these 40 frames.
        Assert.True(attributes.GetAttribute("Oxygen").Value < 80f);
        Assert.True(effect.CurrentIntensity > 0.1f);

        room.AtmosphereValues = new AtmosphereValues { Oxygen = 1f };
        Engine.RunFrames(60);
        // An exact 100 means the refill stops at the starting value and does not overshoot it.
        Assert.Equal(100f, attributes.GetAttribute("Oxygen").Value);
    }

    /// <summary>
    /// A new room's editor init stores the volume of its collider's size.
    /// </summary>
    [Fact]
    public void ARoomsEditorInitStoresTheVolumeOfItsCollider()
    {
        Engine.Reset();
        var roomObject = new GameObject("Cargo");
        roomObject.AddComponent<BoxCollider>().size = new Vector3(2f, 3f, 4f);
        var room = roomObject.AddComponent<Room>();

        room.OnEditorInit();
        // A 2 by 3 by 4 box gives 2 × 3 × 4 = 24.
        Assert.Equal(24f, room._volume);
    }
}
