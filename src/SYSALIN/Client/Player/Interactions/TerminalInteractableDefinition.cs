using SYSALIN.Client.Ship.Modules.Mediators;
using SYSALIN.Network;
using UnityEngine;

namespace SYSALIN.Client.Player.Interactions
{
    /// <summary>
    /// The hub terminal a player works at: whether it is open now, and its openings and closings
    /// as its mediator reports them.
    /// </summary>
    public class TerminalInteractableDefinition : MonoBehaviour
    {
        [SerializeField] public TerminalModuleMediator mediator;

        public readonly HubEvent<TerminalModuleMediator, bool> OnTerminalModuleToggle = new HubEvent<TerminalModuleMediator, bool>();

        public bool IsActive => mediator != null && mediator.IsTerminalOpen;

        public void Awake()
        {
            if (mediator == null)
            {
                mediator = GetComponent<TerminalModuleMediator>();
            }

            if (mediator != null)
            {
                mediator.OnTerminalToggle += OnMediatorToggle;
            }
        }

        public void OnDestroy()
        {
            if (mediator != null)
            {
                mediator.OnTerminalToggle -= OnMediatorToggle;
            }
        }

        private void OnMediatorToggle(bool open)
        {
            OnTerminalModuleToggle.Publish(mediator, open);
        }
    }
}
