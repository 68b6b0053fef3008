using System;
using Sirenix.OdinInspector;
using UnityEngine.Serialization;

//base class for a simple stat modified by a level
[Serializable]
public abstract class LevelStat
{
    /// <summary>
    /// A stat type id selected through the stat type picker.
    /// </summary>
    [StatTypeField]
    public int Type;
    /// <summary>
    /// Turns on fallback scaling for this stat.
    /// </summary>
    public bool UseFallbackScaling;
}
