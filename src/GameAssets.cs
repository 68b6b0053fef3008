using System.Collections.Generic;
using ResourceAssets;
using UnityEngine;

/// <summary>
/// The game's shared asset table. S is the table set, else the one in Resources named
/// GameAssets, else an empty one; it maps scene objects to the context info of the asset they
/// show.
/// </summary>
public partial class GameAssets : ScriptableObject
{
    private static GameAssets s_current;

    public static GameAssets S
    {
        get
        {
            if (s_current == null)
                s_current = Resources.Load<GameAssets>(nameof(GameAssets));
            if (s_current == null)
                s_current = CreateInstance<GameAssets>();
            return s_current;
        }
        set => s_current = value;
    }

    public readonly Dictionary<GameObject, IResourceAssetContextInfo> contextInfoByGameObject = new Dictionary<GameObject, IResourceAssetContextInfo>();

    /// <summary>
    /// Finds the context info registered for the object, else for the nearest parent that has one.
    /// </summary>
    public bool TryGetContextInfoByGameObject(GameObject go, out FoundContextInfoResult result)
    {
        for (var t = go != null ? go.transform : null; t != null; t = t.parent)
        {
            if (contextInfoByGameObject.TryGetValue(t.gameObject, out var info))
            {
                result = new FoundContextInfoResult(t.gameObject, info);
                return true;
            }
        }
        result = default;
        return false;
    }
}
