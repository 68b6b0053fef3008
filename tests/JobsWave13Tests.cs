using System;
using System.Collections.Generic;
using System.Linq;
using Gameplay.Quests;
using PELRENIX.DothCore.Assets;
using ResourceAssets;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs whose files came in with wave 13: applying the screen settings (ui-code-client-root job 11) and the
/// survivor quest's generation (gameplay job 25).
/// </summary>
[Collection("Engine")]
public class JobsWave13Tests
{
    /// <summary>
    /// A list setting as the settings asset holds it, on its first choice.
    /// </summary>
    static StringListSetting Choices(List<string> values) => new StringListSetting
    {
        choices = values.AsReadOnly(),
        defaultValue = values[0],
        mementoValue = values[0],
        currentValue = values[0],
    };

    [Fact]
    public void LoadedScreenSettingsPutTheWindowModeVsyncAndFrameCapOnTheScreen()
    {
        Engine.Reset();
        Screen.fullScreenMode = FullScreenMode.FullScreenWindow;
        var screen = new SettingScreen { _resolutionsAndRefreshRates = new ResolutionsAndRefreshRates() };
        // In the order of the ID_ slots: monitor, screen mode, vsync, resolution, refresh rate, frame cap.
        screen.settings.AddRange(new ISetting[]
        {
            Choices(new List<string> { "" }),
            Choices(SettingScreen.ScreenModeStrings),
            Choices(SettingScreen.VsyncModes),
            Choices(new List<string> { "" }),
            Choices(new List<string> { "" }),
            new IntSetting(90, 30, 240, true),
        });
        screen.Load();
        screen.SetAsMemento();

        screen.Load(new SettingsModel { Monitor = 0, ScreenMode = 0, VSync = SettingScreen.VSYNC_OPTION_FIXED_LIMIT });
        Engine.RunFrames(2);

        Assert.Equal(FullScreenMode.Windowed, Screen.fullScreenMode);
        Assert.Equal(0, QualitySettings.vSyncCount);
        Assert.Equal(90, Application.targetFrameRate);
        Assert.True(ResolutionOverrider.cache.IsOverriding);
        Assert.Equal(Screen.currentResolution.width + "x" + Screen.currentResolution.height, screen.Resolution.ListValues[screen.Resolution.Index]);
    }

    [Fact]
    public void ASurvivorQuestStartsInTheSpawnSectorThenVisitsDistinctListedSectors()
    {
        Engine.Reset();
        var locations = ScriptableObject.CreateInstance<UniverseLocationContainer>();
        var asset = ScriptableObject.CreateInstance<QuestAsset>();
        asset.SectorAssets = new List<ScriptableObjectRef>();
        foreach (var name in new[] { "SECTOR-A", "SECTOR-B", "SECTOR-C", "SECTOR-D" })
        {
            var sector = ScriptableObject.CreateInstance<Code.Gameplay.Sector>();
            sector.name = name;
            Assert.True(locations.TryRegisterAsset(sector));
            asset.SectorAssets.Add(ScriptableObjectRef.GetReferenceImmediate(name));
        }
        // Without a spawn sector no quest can start.
        Assert.Throws<Exception>(() => SurvivorQuestGenerator.Create(asset, 7));

        var spawn = new SpawnSector();
        DyLoader.instance.Register(spawn);
        try
        {
            var quest = SurvivorQuestGenerator.Create(asset, 7);

            Assert.Same(spawn, quest.currentSector);
            Assert.Same(spawn, quest.sectorSequence[0]);
            var visited = quest.sectorSequence.Skip(1).Select(sector => sector.Definition.name).ToList();
            Assert.Equal(SurvivorQuestGenerator.questSectorCount, visited.Count);
            Assert.Equal(visited.Count, visited.Distinct().Count());
            Assert.All(visited, name => Assert.StartsWith("SECTOR-", name));
            Assert.Equal(new[] { 1, 2, 3 }, quest.sectorSequence.Skip(1).Select(sector => sector.Index));
        }
        finally
        {
            DyLoader.instance.Unregister(spawn);
        }
    }
}
