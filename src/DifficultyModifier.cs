/*
 * Difficulty levels as bit flags in a byte, so they combine; Any is 7, all three levels set (1 | 2
 * | 4).
 */
using System;

[Flags]
public enum DifficultyModifier : byte
{
    None = 0,
    Normal = 1,
    Hard = 2,
    Insane = 4,
    Any = 7
}
