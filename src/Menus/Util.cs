using System;
using System.Collections.Generic;

/// <summary>
/// Small shared helpers: lists lent from a pool.
/// </summary>
public static class Util
{
    /// <summary>
    /// An empty list from the pool, given back when the returned value is disposed.
    /// </summary>
    public static PooledList<T> GetPooled<T>() => new PooledList<T>(ListPool<T>.Take());

    internal static class ListPool<T>
    {
        private static readonly Stack<List<T>> pool = new Stack<List<T>>();

        public static List<T> Take() => pool.Count > 0 ? pool.Pop() : new List<T>();

        public static void Give(List<T> list)
        {
            list.Clear();
            pool.Push(list);
        }
    }
}

/// <summary>
/// A list lent from Util's pool.
/// </summary>
public struct PooledList<T> : IDisposable
{
    public readonly List<T> value;

    public PooledList(List<T> list)
    {
        value = list;
    }

    public void Dispose()
    {
        if (value != null)
            Util.ListPool<T>.Give(value);
    }
}
