using Client.Player.Interactions;
using System.Collections.Generic;
using UI.Core;
using UI.Vector;
using UnityEngine.UIElements;

namespace UI.AstralMap
{
    /// <summary>
    /// Row of route entries joined by lines, showing the route travelled so far.
    /// </summary>
    public class QuestProgressionPanel
    {
        public const string QUEST_HISTORY_SEPARATOR = "quest-progression-separator";

        public List<QuestProgressionItem> _objs;
        public VisualElement _container;
        public VisualTreeAsset _prefab;
        public VisualElement _root;
        public List<LineVE> _connections;
        /// <summary>
        /// Text for entries standing in for the boss and the next system before those are known.
        /// </summary>
        public ContextInfo _bossPlaceholderInfo;
        public ContextInfo _nextSystemPlaceholderInfo;
    }
}
