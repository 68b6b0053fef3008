// Stand-in for LeanTween (Dented Pixel's tweening library, asset store): value tweens that advance with the frame loop and report each step.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts and cancels value tweens. A tween belongs to a game object, runs linearly from its start
/// to its end value over its time, in the frame's Update, and ends with its end value.
/// </summary>
public static class LeanTween
{
    private static readonly List<LTDescr> s_Tweens = new List<LTDescr>();

    static LeanTween()
    {
        Engine.Updated += () => Advance(Time.deltaTime);
        Engine.Resetting += () => s_Tweens.Clear();
    }

    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        return Add(new LTDescr(gameObject, time, t => Mathf.LerpUnclamped(from, to, t)));
    }

    public static LTDescr value(GameObject gameObject, Vector2 from, Vector2 to, float time)
    {
        return Add(new LTDescr(gameObject, time, t => Vector2.LerpUnclamped(from, to, t)));
    }

    /// <summary>
    /// Stops every tween of the game object where it stands; their callbacks are not called again.
    /// </summary>
    public static void cancel(GameObject gameObject)
    {
        s_Tweens.RemoveAll(tween => ReferenceEquals(tween.gameObject, gameObject));
    }

    private static LTDescr Add(LTDescr tween)
    {
        s_Tweens.Add(tween);
        return tween;
    }

    private static void Advance(float deltaTime)
    {
        foreach (var tween in s_Tweens.ToArray())
        {
            if (tween.gameObject == null || tween.Step(deltaTime))
            {
                s_Tweens.Remove(tween);
            }
        }
    }
}

/// <summary>
/// One running tween: its owner, its time and what it calls on each step.
/// </summary>
public class LTDescr
{
    private readonly Func<float, object> _valueAt;
    private readonly float _time;
    private float _elapsed;
    private Action<object> _onUpdate;

    internal LTDescr(GameObject gameObject, float time, Func<float, object> valueAt)
    {
        this.gameObject = gameObject;
        _time = time;
        _valueAt = valueAt;
    }

    public GameObject gameObject { get; }

    public LTDescr setOnUpdate(Action<float> onUpdate)
    {
        _onUpdate = value => onUpdate((float)value);
        return this;
    }

    public LTDescr setOnUpdate(Action<Vector2> onUpdate)
    {
        _onUpdate = value => onUpdate((Vector2)value);
        return this;
    }

    /// <summary>
    /// Moves the tween on; true when it has reached its end.
    /// </summary>
    internal bool Step(float deltaTime)
    {
        _elapsed += deltaTime;
        var t = _time > 0f ? Mathf.Clamp01(_elapsed / _time) : 1f;
        _onUpdate?.Invoke(_valueAt(t));
        return t >= 1f;
    }
}
