using Client.Player.Interactions;
using UnityEngine.UIElements;

namespace UI
{
    /// <summary>
    /// A key prompt: the key of an interaction hint in its key container, the hint's description
    /// beside it, and a progress bar for hold and scan actions. A new hint blinks in for the given
    /// time.
    /// </summary>
    public class KeyBindVE : VisualElement
    {
        public new class UxmlFactory : UxmlFactory<KeyBindVE, UxmlTraits> { }

        public const string KEYBIND_STYLE = "keybind";
        public const string BLINK_STYLE = "keybind--blink";

        public VisualElement keyContainer;
        public Label keyLabel;
        public Label descriptionLabel;
        public ProgressBar progress;
        public InteractionDescription Hint;

        /// <summary>
        /// The input action whose key the prompt shows.
        /// </summary>
        public InputActionBinding BindingPath = new InputActionBinding();

        public KeyBindVE()
        {
            AddToClassList(KEYBIND_STYLE);
            keyContainer = new VisualElement { name = "key-container" };
            descriptionLabel = new Label { name = "description" };
            progress = new ProgressBar { name = "progress" };
            Add(keyContainer);
            Add(descriptionLabel);
            Add(progress);
        }

        /// <summary>
        /// A null hint clears the prompt. A blink time below float.MaxValue shows the prompt in the
        /// blink style for that many seconds.
        /// </summary>
        public void SetHint(InteractionDescription hint, float blinkSpeed = float.MaxValue)
        {
            Hint = hint;
            if (hint == null)
            {
                keyContainer.Clear();
                keyLabel = null;
                descriptionLabel.text = string.Empty;
                RemoveFromClassList(BLINK_STYLE);
                return;
            }

            if (keyLabel == null || keyLabel.parent != keyContainer)
            {
                keyLabel = new Label { name = "key" };
                keyContainer.Add(keyLabel);
            }
            keyLabel.text = hint.Key?.String;
            descriptionLabel.text = hint.Description?.String;

            if (blinkSpeed < float.MaxValue)
            {
                AddToClassList(BLINK_STYLE);
                schedule.Execute(() => RemoveFromClassList(BLINK_STYLE)).StartingIn((long)(blinkSpeed * 1000f));
            }
        }

        public void SetActive(bool active)
        {
            style.display = active ? DisplayStyle.Flex : DisplayStyle.None;
        }
    }
}
