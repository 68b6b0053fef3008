using System.Collections.Generic;
using Client.Player.Interactions;
using Gameplay.Chat;
using Opsive.UltimateCharacterController.Traits;
using Presentation.PlayerDamageEffects;
using Presentation.PlayerDamageEffects.PostEffects;
using SYSALIN.Client;
using SYSALIN.Client.Player.Interactions;
using UI.MainHUD;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// Text chat (gameplay job 37), context info, prompts and
/// reticle (ui-code-client-root job 23) and the screen effects of environmental hazards (28).
/// </summary>
[Collection("Engine")]
public class ReticleOxygenEffectTests
{
    /// <summary>
    /// ui-code-client-root job 23, reticle: when the interaction mode changes, the reticle HUD
    /// shows the local player's current reticle in its container, replacing the previous one.
    /// </summary>
    [Fact]
    public void AnInteractionModeChangeShowsTheCurrentReticleInPlaceOfTheLastOne()
    {
        Engine.Reset();
        ClientManager.SetInteractionMode(InteractionMode.NotSet);
        var hud = new GameObject("HUD");
        var document = hud.AddComponent<UIDocument>();
        document.visualTreeAsset = VisualTreeAsset.Load("src/UI/MainHUD/ReticleDisplayHUD.uxml");
        // The player HUD makes the local player's HUD controller that the reticle reads.
        hud.AddComponent<PlayerHUD>();
        Engine.RunFrames(1);
        var interactions = LocalPlayerHUDController.Instance.localPlayerInteractions;
        interactions.defaultSeatedInteractions.Add(Reticle(InteractionMode.NotSet));
        interactions.defaultReticleInfo = Reticle(InteractionMode.NotSet);
        var reticles = hud.AddComponent<ReticleDisplayHUD>();
        Engine.RunFrames(1);
        var reticleContainer = document.rootVisualElement.Q("ReticleContainer");

        interactions.reticleInfo = Reticle(InteractionMode.Cursor);
        ClientManager.SetInteractionMode(InteractionMode.Cursor);
        Assert.Same(interactions.reticleInfo.reticleTemplate, ((TemplateContainer)Assert.Single(reticleContainer.Children())).templateSource);

        interactions.reticleInfo = null;
        ClientManager.SetInteractionMode(InteractionMode.Regular);
        Assert.Same(interactions.defaultReticleInfo.reticleTemplate, ((TemplateContainer)Assert.Single(reticleContainer.Children())).templateSource);
    }

    static InteractionInfo Reticle(InteractionMode mode)
    {
        var info = ScriptableObject.CreateInstance<InteractionInfo>();
        info.interactionMode = mode;
        info.reticleTemplate = ScriptableObject.CreateInstance<VisualTreeAsset>();
        return info;
    }

    /// <summary>
    /// Ui-code-client-root job 28, environmental hazards: with the character's oxygen below an
    /// oxygen effect's level, the observer raises that effect on its material and on its local
    /// post-process volume, rising to 1 as the oxygen runs out.
    /// </summary>
    [Fact]
    public void LowOxygenRaisesTheOxygenScreenEffect()
    {
        Engine.Reset();
        var material = new Material(Shader.Find("Hidden/Oxygen"));
        var materials = new GameObject("PostEffects");
        materials.SetActive(false);
        materials.AddComponent<PlayerDamagePostEffects>().materials = new[] { material };
        materials.SetActive(true);
        var volume = new GameObject("OxygenVolume").AddComponent<LocalPostProcessIntensity>();
        volume.volume = volume.gameObject.AddComponent<Volume>();
        var effect = new OxygenPlayerPostEffect { oxygenLevelPercentage = 0.4f, oxygenRigidbodyLp = volume, Intensity = 1f };
        var postEffects = ScriptableObject.CreateInstance<PlayerPostEffectsType>();
        postEffects.effectProfiles.Add(effect);
        // The character is left inactive: only its oxygen attribute matters here.
        var character = new GameObject("Character");
        character.SetActive(false);
        var attributes = character.AddComponent<AttributeManager>();
        attributes.Attributes = new[] { new Attribute("Oxygen", 100f) };
        var oxygen = character.AddComponent<CharacterOxygen>();
        oxygen.AttributeManager = attributes;
        var observerObject = new GameObject("OxygenObserver");
        observerObject.SetActive(false);
        var observer = observerObject.AddComponent<OxygenLevelObserver>();
        observer.PostEffects = postEffects;
        observer._characterOxygen = oxygen;
        observerObject.SetActive(true);

        attributes.GetAttribute("Oxygen").Value = 10f;
        Engine.RunFrames(1);
        Assert.Equal(0.75f, effect.CurrentIntensity, 3);
        Assert.Equal(0.75f, volume.volume.weight, 3);
        Assert.Equal(0.75f, material.GetFloat("_Intensity"), 3);

        attributes.GetAttribute("Oxygen").Value = 0f;
        Engine.RunFrames(1);
        Assert.Equal(1f, effect.CurrentIntensity, 3);
    }
}
