using System;

namespace Gameplay.Quests
{
    /// <summary>
    /// Byte-backed with implicit values 0 to 6; Vengeance is last at 6.
    /// </summary>
    [Serializable]
    public enum QuestType : byte
    {
        Generic,
        Tutorial,
        Survivor,
        Special,
        Pilgrimage,
        Endless,
        Vengeance
    }
}
