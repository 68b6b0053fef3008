using System;
using SYSALIN.Ship;

namespace Gameplay.Quests
{
    /// <summary>
    /// Per difficulty level, the change to the enemy level of an endless quest's sectors.
    /// </summary>
    [Serializable]
    public class DifficultyLevelSerializedDictionary : DictionarySerializable<DifficultyModifier, int>
    {
    }
}
