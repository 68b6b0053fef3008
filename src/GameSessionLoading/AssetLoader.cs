using UnityEngine;

/// <summary>
/// Loads an asset by its Resources path; the handle holds it (null when nothing stands there).
/// </summary>
public static class AssetLoader
{
    public static AssetLoadHandle<T> LoadAsset<T>(string path) where T : Object
    {
        return new AssetLoadHandle<T>(path, Resources.Load<T>(path));
    }
}

/// <summary>
/// An asset loaded by its path.
/// </summary>
public class AssetLoadHandle<T> where T : Object
{
    public AssetLoadHandle(string path, T result)
    {
        Path = path;
        Result = result;
    }

    public string Path { get; }

    public T Result { get; }
}
