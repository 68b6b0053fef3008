using UnityEngine;

namespace SYSALIN.Game.OrbitEffect
{
    /// <summary>
    /// Put on the player's ship by an orbit hazard while it is enabled: holds the hazard's effect
    /// flags and its warning message. Several hazards add one handler each.
    /// </summary>
    public class OrbitEffectHandler : MonoBehaviour
    {
        [SerializeField] public OrbitEffectFlag effectType;
        [SerializeField] public string message;

        /// <summary>
        /// Starts the hazard's effect on this ship: later calls add their flags and replace the
        /// message.
        /// </summary>
        public void TakeEffect(OrbitEffectFlag effect, string effectMessage)
        {
            effectType |= effect;
            message = effectMessage;
        }
    }
}
