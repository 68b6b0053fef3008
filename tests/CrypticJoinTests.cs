using Code.Gameplay.Cryptics;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Job 41 of ui-code-client-root: a console joined to its HUD through the view bus and the HUD
/// Core view.
/// </summary>
[Collection("Engine")]
public class CrypticJoinTests
{
    /// <summary>
    /// Job 41: a hold console taken up by the player shows the hold HUD of the HUD Core view, not
    /// the hammer HUD beside it; leaving the console unsolved hides it again.
    /// </summary>
    [Fact]
    public void AStartedConsoleShowsTheHudOfItsKindUntilItStops()
    {
        Engine.Reset();
        new GameObject("Buses").AddComponent<SYSALIN.Client.ViewEventBus>();
        var hold = new GameObject("HoldConsole").AddComponent<CrypticHold>();
        hold.HoldProfileData = ScriptableObject.CreateInstance<CrypticHoldProfileData>();
        hold.HoldProfileData.Profile = new CrypticHoldProfile
        {
            ProgressPerSecond = 1,
            SkillChecks = new System.Collections.Generic.List<InputSkillCheck> { new() { LowerEnd = 0.4f, UpperEnd = 0.6f } },
        };
        var view = new GameObject("CrypticHUDs").AddComponent<HUD_CrypticCoreView>();
        var holdHud = NewHud<HUD_CrypticHold>(view.transform);
        holdHud._minigameField = new GameObject("Slider").AddComponent<Slider>();
        holdHud.fillArea = new GameObject("FillArea").AddComponent<RectTransform>();
        holdHud.obstaclePrefab = new GameObject("Marker").AddComponent<RectTransform>();
        var hammerHud = NewHud<HUD_CrypticHammer>(view.transform);
        hammerHud._minigameField = new GameObject("Slider").AddComponent<Slider>();
        Engine.RunFrame();

        hold.Activate();

        Assert.True(holdHud.gameObject.activeSelf);
        Assert.False(hammerHud.gameObject.activeSelf);
        Assert.Equal("Hacking", holdHud._interactingInfo.text);
        Assert.Single(holdHud.ActiveSkillChecks);

        hold.StopCrypticGameplay();

        Assert.False(holdHud.gameObject.activeSelf);
        Assert.Empty(holdHud.ActiveSkillChecks);
    }

    /// <summary>
    /// Job 41: the key-combo HUD shows one key a key of the combo, turned to its direction, with
    /// the next key highlighted; a right key fades it and moves the highlight on, a wrong one
    /// starts over, and the solved console hides the HUD with its keys.
    /// </summary>
    [Fact]
    public void TheKeyComboHudFollowsTheKeysPressed()
    {
        Engine.Reset();
        new GameObject("Buses").AddComponent<SYSALIN.Client.ViewEventBus>();
        var console = new GameObject("KeyComboConsole").AddComponent<Gameplay.Cryptic.CrypticKeyCombo>();
        console.combo = new System.Collections.Generic.List<AbilityInputAction> { AbilityInputAction.Up, AbilityInputAction.Left, AbilityInputAction.Down };
        var view = new GameObject("CrypticHUDs").AddComponent<HUD_CrypticCoreView>();
        var hud = NewHud<HUD_CrypticKeyCombo>(view.transform);
        var template = new GameObject("Key").AddComponent<HUD_CrypticKeyGizmo>();
        template.transform.SetParent(hud.transform);
        template.baseImage = template.gameObject.AddComponent<Image>();
        template.baseImage.color = Color.white;
        template.arrowHighlight = new GameObject("Arrow");
        template.arrowHighlight.transform.SetParent(template.transform);
        hud.keyTemplate = template;
        hud.DeactivatedAlpha = 0.25f;
        Engine.RunFrame();

        console.Activate();

        Assert.True(hud.gameObject.activeSelf);
        Assert.Equal(3, hud.instances.Count);
        Assert.Equal(90, hud.instances[1].transform.localEulerAngles.z, 3);
        Assert.True(hud.instances[0].arrowHighlight.activeSelf);
        Assert.False(hud.instances[1].arrowHighlight.activeSelf);

        console.OnAbilityInput(new AbilityInputData(AbilityInputAction.Up, AbilityInputActionType.Down));
        Assert.Equal(0.25f, hud.instances[0].GetColor().a, 3);
        Assert.True(hud.instances[1].arrowHighlight.activeSelf);

        console.OnAbilityInput(new AbilityInputData(AbilityInputAction.Right, AbilityInputActionType.Down));
        Assert.Equal(1f, hud.instances[0].GetColor().a, 3);
        Assert.True(hud.instances[0].arrowHighlight.activeSelf);

        foreach (var key in console.combo)
        {
            console.OnAbilityInput(new AbilityInputData(key, AbilityInputActionType.Down));
        }
        Assert.True(console.CompletedSuccessfully);
        Assert.False(hud.gameObject.activeSelf);
        Assert.Empty(hud.instances);
    }

    private static T NewHud<T>(Transform parent) where T : MonoBehaviour
    {
        var hudObject = new GameObject(typeof(T).Name);
        hudObject.SetActive(false);
        hudObject.transform.SetParent(parent);
        var hud = hudObject.AddComponent<T>();
        var info = ScriptableObject.CreateInstance<HUD_CrypticInfo>();
        info.ActivityInfo = new DefaultableLocalizedString("Hold the key", null);
        info.InteractingInfo = new DefaultableLocalizedString("Hacking", null);
        info.QuittingInfo = new DefaultableLocalizedString("Leave", null);
        typeof(T).GetField("_crypticInfo").SetValue(hud, info);
        typeof(T).GetField("_activityInfo").SetValue(hud, new GameObject("Activity").AddComponent<TextMeshProUGUI>());
        typeof(T).GetField("_interactingInfo").SetValue(hud, new GameObject("Interacting").AddComponent<TextMeshProUGUI>());
        typeof(T).GetField("_quittingInfo").SetValue(hud, new GameObject("Quitting").AddComponent<TextMeshProUGUI>());
        return hud;
    }
}
