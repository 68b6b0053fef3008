using UnityEngine.UIElements;

namespace UI.AstralMap
{
    public partial class QuestProgressionItem
    {
        public ItemObjective _objective;

        public QuestProgressionItem()
        {
        }

        /// <summary>
        /// An item made from the template: its element stands for it (userData), with the template's
        /// icon and name.
        /// </summary>
        public QuestProgressionItem(VisualTreeAsset template)
        {
            _root = new StateVE();
            template?.CloneTree(_root);
            _root.AddToClassList(PROGRESSION_ITEM);
            _root.userData = this;
            Icon = _root.Q("icon");
            Name = _root.Q<Label>("name");
        }

        /// <summary>
        /// The objective the item shows, as its labels tell it.
        /// </summary>
        public ItemObjective Objective => _objective ??= new ItemObjective(this);

        public T Q<T>(string name = null, string className = null) where T : VisualElement => _root?.Q<T>(name, className);

        public void RemoveFromClassList(string className) => _root?.RemoveFromClassList(className);

        /// <summary>
        /// An item's objective: its name is its title and its identity, its source its description.
        /// </summary>
        public class ItemObjective
        {
            public readonly QuestProgressionItem _item;

            public ItemObjective(QuestProgressionItem item)
            {
                _item = item;
            }

            public string guid => GetTitle();

            public string GetTitle() => _item.Q<Label>("name")?.text;

            public string GetDescription() => _item.Q<Label>("source")?.text;
        }
    }
}
