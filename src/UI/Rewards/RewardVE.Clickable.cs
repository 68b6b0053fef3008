using UnityEngine.UIElements;

namespace UI.Rewards
{
    public partial class RewardVE
    {
        /// <summary>
        /// The click handling of the reward; its manipulator's activators say which buttons click.
        /// </summary>
        public ClickHandle clickable => _clickable ??= new ClickHandle(this);

        private ClickHandle _clickable;

        /// <summary>
        /// A Clickable attached to the reward element.
        /// </summary>
        public class ClickHandle
        {
            public readonly Clickable manipulator;

            public ClickHandle(VisualElement target)
            {
                manipulator = new Clickable(() => { });
                target.AddManipulator(manipulator);
            }
        }
    }
}
