using System;

namespace Gameplay.Quests
{
    /// <summary>
    /// Byte-backed with implicit values 0 to 5; Endless is last at 5.
    /// </summary>
    [Serializable]
    public enum QuestType : byte
    {
        Generic,
        Tutorial,
        Survivor,
        Special,
        Pilgrimage,
        Endless
    }
}
