using System;
using System.Collections;
using Gameplay.Quests;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.AstralMap
{
    /// <summary>
    /// The progression panel's card selection: a card picked or let go, the section it points
    /// at, and the panel shown or hidden as the map's own part.
    /// </summary>
    public partial class QuestProgressionPanel
    {
        /// <summary>
        /// The section the panel's selection points at, with a notice when it changes.
        /// </summary>
        public class SectionSelection
        {
            public event Action<GameSessionSection, GameSessionSection> OnSectionChange;

            public void ChangeSection(GameSessionSection current, GameSessionSection next)
            {
                OnSectionChange?.Invoke(current, next);
            }
        }

        /// <summary>
        /// The card being looked at, in the panel that holds it.
        /// </summary>
        public class CardContext
        {
            public QuestProgressionPanel _parent;
            public QuestProgressionItem _context;
        }

        /// <summary>
        /// Picks the panel's cards: picking one opens the map on it, letting go closes it.
        /// </summary>
        public class CardSelector
        {
            public readonly SectionSelection _sec = new SectionSelection();
            public CardContext _currentContext;

            /// <summary>
            /// Raised with whether a card is picked and whether to play the sound for it.
            /// </summary>
            public event Action<bool, bool> OnCardSelection;

            public void Select(CardContext context, bool playSound = true)
            {
                _currentContext = context;
                OnCardSelection?.Invoke(context != null, playSound);
            }
        }

        /// <summary>
        /// Shows or hides an element as the engine does a scene object.
        /// </summary>
        public class ElementActivity
        {
            public readonly VisualElement _element;

            public ElementActivity(VisualElement element)
            {
                _element = element;
            }

            public void SetActive(bool active)
            {
                _element.style.display = active ? DisplayStyle.Flex : DisplayStyle.None;
            }
        }

        public readonly CardSelector _selector = new CardSelector();

        public ElementActivity gameObject => new ElementActivity(this);

        /// <summary>
        /// Adds the section's entry to the route: a card with its sector's title, which a click
        /// picks.
        /// </summary>
        public QuestProgressionItem AddItem(UIObjective obj, GameSessionSection section)
        {
            obj.Section = section;
            var item = new QuestProgressionItem(_prefab) { _uiObj = obj };
            if (item.Name != null)
                item.Name.text = obj.title;
            item._root.RegisterCallback<ClickEvent>(_ =>
            {
                if (_movementAllowed)
                    _selector.Select(new CardContext { _parent = this, _context = item });
            });
            (_objs ??= new System.Collections.Generic.List<QuestProgressionItem>()).Add(item);
            (_container ?? this).Add(item._root);
            return item;
        }

        /// <summary>
        /// Closes the panel at once: no card stays picked and it can't move.
        /// </summary>
        public IEnumerator forceclose()
        {
            AllowMovement(false);
            _selector.Select(null, false);
            yield break;
        }

        /// <summary>
        /// The local player leaves the terminal the panel is shown on.
        /// </summary>
        public IEnumerator Leave()
        {
            yield return null;
            InSessionService.ForPlayer()?.ExitTerminal();
        }
    }
}
