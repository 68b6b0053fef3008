using SYSALIN.Client.Player.Interactions;
using UnityEngine;

namespace Client.Player.Interactions
{
    /// <summary>
    /// How a player deals with a carryable item: the context info shown for it.
    /// </summary>
    public class CarryableInteraction : MonoBehaviour
    {
        public ContextInfoViewModel Context = new ContextInfoViewModel();
    }
}
