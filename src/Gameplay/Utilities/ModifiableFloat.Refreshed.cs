using UnityEngine.Events;

namespace Gameplay.Utilities
{
    public partial class ModifiableFloat
    {
        private UnityEvent<ModifiableFloat> _onRefreshed;

        /// <summary>
        /// Raised with this value each time it changes (after its modifiers are worked out again),
        /// for listeners that add and remove themselves.
        /// </summary>
        public UnityEvent<ModifiableFloat> OnRefreshed
        {
            get
            {
                if (_onRefreshed == null)
                {
                    var refreshed = new UnityEvent<ModifiableFloat>();
                    _onRefreshed = refreshed;
                    OnValueChange += () => refreshed.Invoke(this);
                }
                return _onRefreshed;
            }
        }
    }
}
