using System;
using System.Collections.Generic;

public abstract partial class CrypticCore
{
    /// <summary>
    /// The timer events applied to this core, one per concrete type (an interval timer is found
    /// under typeof(CrypticIntervalTimer)).
    /// </summary>
    public readonly Dictionary<Type, object> TimerEventApplyDictionary = new Dictionary<Type, object>();
}
