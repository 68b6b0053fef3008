using System;
using UnityEngine;

public partial class RepeatEventScheduler
{
    private static RepeatEventScheduler _instance;

    /// <summary>
    /// The scheduler that ticks the events, made on first use and kept across scene loads. The
    /// event list is static, so these instance forms share it with the static ones.
    /// </summary>
    public static RepeatEventScheduler Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<RepeatEventScheduler>();
            }
            if (_instance == null)
            {
                var host = new GameObject(nameof(RepeatEventScheduler));
                DontDestroyOnLoad(host);
                _instance = host.AddComponent<RepeatEventScheduler>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Calls function every interval seconds, the first time after initialDelay.
    /// </summary>
    public RepeatEventHandle AddRepeatEvent(Action function, float interval, float initialDelay = 0f)
    {
        return RegisterEvent(interval, function, initialDelay);
    }

    public RepeatEventHandle Schedule(Action function, float interval) => RegisterEvent(interval, function);

    /// <summary>
    /// Calls function after interval seconds when delayFirstCall is set (else at once), and then
    /// again every interval only when repeat is set.
    /// </summary>
    public RepeatEventHandle CreateRepeatEvent(Action function, float interval, bool repeat, bool delayFirstCall)
    {
        RepeatEventHandle handle = null;
        Action call = function;
        if (!repeat)
        {
            call = () =>
            {
                UnregisterEvent(handle);
                function();
            };
        }
        handle = RegisterEvent(interval, call, delayFirstCall ? interval : 0f);
        return handle;
    }

    /// <summary>
    /// Ties the event to the owner: it stops once the owner is destroyed or inactive.
    /// </summary>
    public RepeatEventHandle RegisterEvent(MonoBehaviour owner, float interval, Action function)
    {
        return RegisterEvent(interval, () => owner != null && owner.isActiveAndEnabled, function);
    }

    public void UnregisterEvent(MonoBehaviour owner, RepeatEventHandle handle) => UnregisterEvent(handle);

    public void RemoveFromSchedule(RepeatEventHandle handle) => UnregisterEvent(handle);

    public void Remove(RepeatEventHandle handle) => UnregisterEvent(handle);
}
