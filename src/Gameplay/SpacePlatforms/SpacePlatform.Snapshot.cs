using SYSALIN.Network;

namespace Gameplay.SpacePlatforms
{
    public partial class SpacePlatform
    {
        private SpacePlatformEvents _platformEvents;
        private PlatformActionController _actionController;

        /// <summary>
        /// Holds the subscriptions made for this platform's air scrubbing; disposing it drops them all.
        /// </summary>
        public readonly AutoUnsubscribeCollection ScrubberListener = new AutoUnsubscribeCollection();

        /// <summary>
        /// The names of this platform's own message hub events.
        /// </summary>
        public SpacePlatformEvents PlatformEvents => _platformEvents ??= new SpacePlatformEvents(GetInstanceID());

        /// <summary>
        /// The platform's animated actions (doors, airlocks).
        /// </summary>
        public PlatformActionController actionController => _actionController ??= new PlatformActionController();
    }

    /// <summary>
    /// The message hub event names of one platform.
    /// </summary>
    public class SpacePlatformEvents
    {
        public readonly string ObjectCountUpdated;

        public SpacePlatformEvents(int platformId)
        {
            ObjectCountUpdated = "SpacePlatform." + platformId + ".ObjectCountUpdated";
        }
    }

    /// <summary>
    /// A platform's animated actions.
    /// </summary>
    public class PlatformActionController
    {
        public readonly PlatformActionAnimator actionAnimator = new PlatformActionAnimator();
    }

    /// <summary>
    /// Plays a platform's named actions; keeps the last one played and how strongly.
    /// </summary>
    public class PlatformActionAnimator
    {
        public string LastAction { get; private set; }
        public float LastWeight { get; private set; }
        public bool LastOverrideActionVolume { get; private set; }

        public event System.Action<string, float> OnAnimate;

        public void Animate(string action, float weight, bool overrideActionVolume = false)
        {
            LastAction = action;
            LastWeight = weight;
            LastOverrideActionVolume = overrideActionVolume;
            OnAnimate?.Invoke(action, weight);
        }
    }
}
