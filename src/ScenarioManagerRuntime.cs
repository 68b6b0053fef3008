using System.Collections.Generic;

/// <summary>
/// Runtime data of the scenario scenes, as the debug tools read it: one entry a ship, its name first.
/// </summary>
public static class ScenarioManagerRuntime
{
    /// <summary>
    /// The loaded scene data: the list of its entries.
    /// </summary>
    public class SceneData
    {
        public List<Entry> i = new List<Entry>();
    }

    /// <summary>
    /// One entry of the scene data; s0 is its name.
    /// </summary>
    public class Entry
    {
        public string s0;
    }

    public static SceneData rSceneData = new SceneData();
}
