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
    public partial class QuestProgressionPanel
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

        public const string ITEM_CURRENT = "quest-progression-item--current";
        public const string ALL_COMPLETE = "quest-progression--complete";
        public const string MOVEMENT_LOCKED = "quest-progression--locked";
        public const string ITEM_HOVERED = "hovered";

        /// <summary>
        /// One section slot of the route as set up for the panel, with the text shown for it
        /// while its sector is not known yet.
        /// </summary>
        [System.Serializable]
        public class DisplayVisual
        {
            public ContextInfo _progressionPlaceHolderInfo;
        }

        public List<DisplayVisual> _sectionComponentList = new List<DisplayVisual>();

        /// <summary>
        /// Index of the section the panel points at.
        /// </summary>
        public int _sectionIndex;
        public bool IsSoloDockingBay;
        public bool opens;
        public bool _movementAllowed = true;

        public bool AreAllSectionsComplete()
        {
            return _objs != null && _objs.Count > 0
                && _objs.TrueForAll(x => x._uiObj != null && x._uiObj.State == UIObjective.MapObjectState.Completed);
        }

        public void OnAllSectionsCompleted()
        {
            if (_objs != null && _objs.Count > 0)
                _sectionIndex = _objs.Count - 1;
            _root?.AddToClassList(ALL_COMPLETE);
            MoveOnSection();
        }

        public void MoveOnFirst()
        {
            _sectionIndex = 0;
            MoveOnSection();
        }

        /// <summary>
        /// Marks the entry at _sectionIndex as the current one.
        /// </summary>
        public void MoveOnSection()
        {
            if (_objs == null)
                return;

            for (int i = 0; i < _objs.Count; i++)
                _objs[i]._root?.EnableInClassList(ITEM_CURRENT, i == _sectionIndex);
        }

        /// <summary>
        /// Points the panel at the first section that is not completed yet, or the last one.
        /// </summary>
        public void FetchCurrentSystemProgression()
        {
            if (_objs == null || _objs.Count == 0)
                return;

            int index = _objs.FindIndex(x => x._uiObj == null || x._uiObj.State != UIObjective.MapObjectState.Completed);
            _sectionIndex = index < 0 ? _objs.Count - 1 : index;
        }

        /// <summary>
        /// Shows the current section's entry as hovered, the others not.
        /// </summary>
        public void UpdateHoveredContext()
        {
            if (_objs == null)
                return;

            for (int i = 0; i < _objs.Count; i++)
                _objs[i]._root?.EnableInClassList(ITEM_HOVERED, i == _sectionIndex);
        }

        /// <summary>
        /// While movement is not allowed, the selection stays where it is.
        /// </summary>
        public void AllowMovement(bool allowed)
        {
            _movementAllowed = allowed;
            _root?.EnableInClassList(MOVEMENT_LOCKED, !allowed);
        }
    }
}
