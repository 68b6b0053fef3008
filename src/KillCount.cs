using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The kills of the session, by kind of enemy ("ALL", "BOSS", "SWARMER_MINION"...) and by killer.
/// </summary>
public class KillCount : MonoBehaviour
{
    public const string ALL = "ALL";

    private static KillCount _instance;

    /// <summary>
    /// Kills by kind, then by killer. Every kill also counts under ALL.
    /// </summary>
    public readonly Dictionary<string, Dictionary<string, float>> Records = new Dictionary<string, Dictionary<string, float>>();

    public static bool TryGetInstance(out KillCount instance)
    {
        instance = _instance;
        return instance != null;
    }

    public void Awake()
    {
        _instance = this;
        Records[ALL] = new Dictionary<string, float>();
    }

    public void OnDestroy()
    {
        if (_instance == this)
            _instance = null;
    }

    public void Record(string kind, string killer, float count = 1f)
    {
        Add(kind, killer, count);
        if (kind != ALL)
            Add(ALL, killer, count);
    }

    private void Add(string kind, string killer, float count)
    {
        if (!Records.TryGetValue(kind, out Dictionary<string, float> byKiller))
            Records[kind] = byKiller = new Dictionary<string, float>();
        byKiller.TryGetValue(killer, out float before);
        byKiller[killer] = before + count;
    }
}
