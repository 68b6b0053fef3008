using SYSALIN.Client.Ship.Interactions;
using UnityEngine;
using UnityEngine.Events;

namespace SYSALIN.Client.Ship
{
    /// <summary>
    /// A rack whose clicker sets where the jetpack rests, with events for equipping and
    /// unequipping.
    /// </summary>
    public class JetpackRack : MonoBehaviour
    {
        [SerializeField] public ClickerInteractable interactClicker;
        [SerializeField] public UnityEvent equippedJetpack;
        [SerializeField] public UnityEvent unequippedJetpack;

        /// <summary>
        /// Gets the point the rack should at which the jetpack rests in.
        /// </summary>
        public Transform JetpackRackPoint => interactClicker.anchorPoint;
    }
}
