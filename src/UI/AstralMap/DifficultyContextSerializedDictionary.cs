using System;
using SYSALIN.Ship;
using ContextInfo = Client.Player.Interactions.ContextInfo;

namespace UI.AstralMap
{
    /// <summary>
    /// Per difficulty modifier, the text the astral map shows for it.
    /// </summary>
    [Serializable]
    public class DifficultyContextSerializedDictionary : DictionarySerializable<DifficultyModifier, ContextInfo>
    {
    }
}
