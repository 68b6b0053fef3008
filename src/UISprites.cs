using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The UI's sprites by key, as the code registers them.
/// </summary>
public class UISprites
{
    public static UISprites Instance { get; } = new UISprites();

    private readonly Dictionary<string, Sprite> _sprites = new Dictionary<string, Sprite>();

    public void Register(string key, Sprite sprite)
    {
        _sprites[key] = sprite;
    }

    public bool TryGetSprite(string key, out Sprite sprite)
    {
        return _sprites.TryGetValue(key, out sprite) && sprite != null;
    }
}
