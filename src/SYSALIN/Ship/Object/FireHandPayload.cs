using FMODUnity;
using UnityEngine;

namespace SYSALIN.Ship.Object
{
    /// <summary>
    /// The sound a launcher plays when a payload is primed in it.
    /// </summary>
    public class FireHandPayload : MonoBehaviour
    {
        [SerializeField] public EventReference Event;

        /// <summary>
        /// Plays the sound once, following <paramref name="attachTo"/> when given, else at this
        /// object's position.
        /// </summary>
        public void TriggerEvent(GameObject attachTo)
        {
            if (attachTo != null)
            {
                RuntimeManager.PlayOneShotAttached(Event, attachTo);
            }
            else
            {
                RuntimeManager.PlayOneShot(Event, transform.position);
            }
        }
    }
}
