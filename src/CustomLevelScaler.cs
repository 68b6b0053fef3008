/*
 * Abstract serializable base whose subclasses compute a float for a level stat at a given level.
 */
using System;
using UnityEngine;

[Serializable]
public abstract class CustomLevelScaler
{
    public abstract float GetValue(LevelStatFloat levelStat, int level);
}
