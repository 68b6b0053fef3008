using System.Collections.Generic;
using UnityEngine.Events;

namespace SYSALIN.Client.Player.Interactions
{
    /// <summary>
    /// The local player's way of interacting: the mode it is in, who is told when the mode or the
    /// menus change, the prompts shown to the player, and the recyclables it has learned.
    /// </summary>
    public class InteractionManager
    {
        private static InteractionManager s_Instance;

        public static InteractionManager SingleInstance => s_Instance ??= new InteractionManager();

        public static readonly UnityEvent<InteractionMode> OnInteractionModeChanged = new UnityEvent<InteractionMode>();

        public static readonly UnityEvent<bool> OnMenuVisibilityChanged = new UnityEvent<bool>();

        /// <summary>
        /// The local player's interaction mode as the HUD follows it: the mode last set on the
        /// manager.
        /// </summary>
        public static readonly ObservableValue<InteractionMode> ActiveMode = new ObservableValue<InteractionMode>();

        private InteractionMode _interactionMode;

        /// <summary>
        /// The mode the local player interacts in; setting another tells OnInteractionModeChanged.
        /// </summary>
        public InteractionMode InteractionMode
        {
            get => _interactionMode;
            set
            {
                if (EqualityComparer<InteractionMode>.Default.Equals(_interactionMode, value)) return;
                _interactionMode = value;
                ActiveMode.Value = value;
                OnInteractionModeChanged.Invoke(value);
            }
        }

        /// <summary>
        /// The prompts triggered so far, in order.
        /// </summary>
        public readonly List<string> TriggeredPrompts = new List<string>();

        public void TriggerPrompt(string promptName)
        {
            TriggeredPrompts.Add(promptName);
        }

        /// <summary>
        /// The recyclability tags whose blueprints the player has already learned by dissolving.
        /// </summary>
        public static readonly HashSet<Gameplay.Tags.CsTag> LearnedTags = new HashSet<Gameplay.Tags.CsTag>();

        /// <summary>
        /// Whether dissolving an item of the tag still teaches its blueprint: it has a tag not
        /// yet learned.
        /// </summary>
        public static bool IsDissolvable(Gameplay.Tags.CsTag recyclabilityTag)
        {
            return recyclabilityTag != null && !LearnedTags.Contains(recyclabilityTag);
        }
    }
}
