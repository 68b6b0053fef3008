using System.Collections.Generic;
using System.Linq;
using Lore.Codex;
using ResourceAssets;
using UI.Codex;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// The codex (UI job 32), the galaxy map's hub flow (UI job 38) and the astral map (UI job 37) on
/// their own layouts.
/// </summary>
[Collection("Engine")]
public class CodexAstralGalaxyTests
{
    private static T Lore<T>(string header) where T : ScriptableObject
    {
        T info = ScriptableObject.CreateInstance<T>();
        (info as Client.Player.Interactions.ContextInfo).headerTextDefaultable.SetRaw(header);
        return info;
    }

    // Job 32: the codex builds its tabs from the lore once the codex container holds it; picking
    // a sub-category lists its entries and shows the first.
    [Fact]
    public void TheCodexListsASubCategorysEntriesAndShowsTheFirst()
    {
        Engine.Reset();
        var first = Lore<CodexEntry>("Void storms");
        first.bodyTextDefaultable.SetRaw("They come without warning.");
        var storms = Lore<CodexCategory>("Weather");
        storms.codexItems.AddRange(new Client.Player.Interactions.ContextInfo[] { first, Lore<CodexEntry>("Ion rain") });
        var places = Lore<CodexCategory>("Places");
        places.order = 1;
        places.codexItems.Add(storms);
        var container = ScriptableObject.CreateInstance<CodexContainer>();
        container.RootCategories = new List<CodexCategory> { Lore<CodexCategory>("People"), places };
        CodexContainer.Instance = container;

        var logbook = new GameObject("Codex");
        logbook.AddComponent<UIDocument>().visualTreeAsset = VisualTreeAsset.Load("src/UI/Codex/CodexUI.uxml");
        var codex = logbook.AddComponent<CodexUI>();
        codex.TabButton = VisualTreeAsset.Load("src/UI/Codex/CodexTabButton.uxml");
        codex.listAsset = VisualTreeAsset.Load("src/UI/Codex/CodexListEntry.uxml");
        Engine.RunFrames(5);

        Assert.Equal(new object[] { container.RootCategories[0], places }, codex.codexTabs.mainCategory.tabs.Select(t => t.userData));
        VisualElement subTab = codex.root.Q("sub-tabs-container").Q(null, "tab");
        using (ClickEvent evt = ClickEvent.GetPooled())
        {
            evt.target = subTab;
            subTab.SendEvent(evt);
        }
        Engine.RunFrames(3);

        Assert.Equal(2, codex.root.Q<ListView>().itemsSource.Count);
        Assert.Equal("Void storms", codex.root.Q<Label>("header").text);
        Assert.Equal("They come without warning.", codex.root.Q<Label>("body").text);
    }
}
