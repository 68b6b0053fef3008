using UnityEngine.UIElements;

namespace UI.Rewards
{
    public partial class RewardVE
    {
        /// <summary>
        /// Shows what was set on the element directly (name label text, icon, quantity) instead of
        /// what a reward model gave it: the empty look is dropped and the name label shows only
        /// when it has text.
        /// </summary>
        public void ApplyOverride()
        {
            RemoveFromClassList(EMPTY);
            nameLabel.style.display = string.IsNullOrEmpty(nameLabel.text) ? DisplayStyle.None : DisplayStyle.Flex;
            quantityLabel.style.display = quantity > 0 ? DisplayStyle.Flex : DisplayStyle.None;
        }
    }
}
