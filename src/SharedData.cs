/// <summary>
/// Data shared by every client about the loaded scene: what the host set for the level.
/// </summary>
public static class SharedData
{
    /// <summary>
    /// The values of the loaded scene that the host shares.
    /// </summary>
    public class SceneValues
    {
        public MissionDifficulty LEVEL_DIFFICULTY = MissionDifficulty.eNormal;
    }

    private static SceneValues s_sceneData = new SceneValues();

    /// <summary>
    /// The shared values of the loaded scene.
    /// </summary>
    public static SceneValues SceneData()
    {
        return s_sceneData;
    }

    /// <summary>
    /// Replaces the shared values when a scene is loaded or the host sends new ones.
    /// </summary>
    public static void SetSceneData(SceneValues values)
    {
        s_sceneData = values ?? new SceneValues();
    }
}
