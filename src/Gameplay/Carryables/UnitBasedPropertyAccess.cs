using UnityEngine;

namespace Gameplay.Carryables
{
    /// <summary>
    /// Access to a unit's properties through its socket: enabled here locally, and its
    /// components follow that state.
    /// </summary>
    public class UnitBasedPropertyAccess : MonoBehaviour
    {
        public bool LocalEnabled = true;

        /// <summary>
        /// The components switched with the access.
        /// </summary>
        public Behaviour[] components = new Behaviour[0];

        public void SetLocalEnabled(bool enabledLocally)
        {
            LocalEnabled = enabledLocally;
        }

        /// <summary>
        /// Turns the access's components on or off to match its local state.
        /// </summary>
        public void UpdateComponentState()
        {
            foreach (var component in components)
            {
                if (component != null && component != this)
                    component.enabled = LocalEnabled;
            }
        }
    }
}
