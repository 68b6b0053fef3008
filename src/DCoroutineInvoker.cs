using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs coroutines for objects that are not running them themselves, on the shared coroutine
/// runner, and keeps them by owner so an owner can stop all of its own at once.
/// </summary>
public class DCoroutineInvoker
{
    private static DCoroutineInvoker _instance;

    public static DCoroutineInvoker Instance => _instance ??= new DCoroutineInvoker();

    private readonly Dictionary<object, List<Coroutine>> _byOwner = new Dictionary<object, List<Coroutine>>();

    /// <summary>
    /// Starts the routine on the shared runner on behalf of the owner.
    /// </summary>
    public Coroutine StartCoroutine(IEnumerator routine, object owner)
    {
        var coroutine = CoroutineHelper.Current.RunCoroutine(routine);
        if (coroutine != null && owner != null)
        {
            if (!_byOwner.TryGetValue(owner, out var list))
            {
                list = new List<Coroutine>();
                _byOwner[owner] = list;
            }
            list.Add(coroutine);
        }
        return coroutine;
    }

    /// <summary>
    /// Stops every routine started for the owner.
    /// </summary>
    public void StopAllCoroutines(object owner)
    {
        if (owner == null || !_byOwner.TryGetValue(owner, out var list))
        {
            return;
        }
        _byOwner.Remove(owner);
        foreach (var coroutine in list)
        {
            CoroutineHelper.Current.Stop(coroutine);
        }
    }
}
