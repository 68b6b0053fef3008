using System;

/// <summary>
/// GameSessionSector as the session loading reads it: the path of its definition, the definition
/// as an asset, and the loading of its assets.
/// </summary>
public partial class GameSessionSector
{
    /// <summary>
    /// The Resources path of the definition; null without one.
    /// </summary>
    public string ResourcePath => Definition != null ? Definition.assetGuid.ToResourceName() : null;

    public T GetResourceAsset<T>() where T : class
    {
        return Definition as T;
    }

    /// <summary>
    /// Resolves <paramref name="promise"/> once the definition has no loading left.
    /// </summary>
    public void LoadAssets(GameSessionLoadAssetPromise promise)
    {
        if (Definition == null || !Definition.IsLoading)
        {
            promise.Resolve();
            return;
        }

        Action<Code.Gameplay.Sector> onFinished = null;
        onFinished = sector =>
        {
            Definition.LoadingFinished -= onFinished;
            promise.Resolve();
        };
        Definition.LoadingFinished += onFinished;
    }
}
