using Gameplay.Ship.VoidJump;
using UnityEngine.UIElements;

namespace UI.MainHUD
{
	public partial class ThreatPanelController
	{
		public const string THREAT_PANEL_ROOT = "ThreatPanel";

		/// <summary>
		/// Binds the panel to its document (its own or the HUD's, holding ThreatPanel.uxml's panel) and to the jump of the local ship:
		/// the panel's jump state is the system's state now.
		/// </summary>
		public void Awake()
		{
			VisualElement root = GetComponentInParent<UIDocument>().rootVisualElement;
			_root = root.Q<StateVE>(THREAT_PANEL_ROOT);
			container = _root;
			_bottomHeader = _root.Q<Label>("Header__Lbl");
			_bottomBody = _root.Q<Label>("Body__Lbl");
			_value = _root.Q<Label>("Value__Lbl");
			_patrols = _root.Q<Label>("Threat_Count_Distribution");
			_topHeader = _root.Q<Label>("header");
			_topBody = _root.Q<Label>("body");
			_stabilityTextController = new TunnelStabilityTextController { _tunnelStabilityValue = _root.Q<Label>("StabilityValue__Lbl"), _enabled = true };

			VoidJumpSystem system = VoidJumpSystem.LocalInstance;
			if (system != null)
			{
				_jumpState = system.ActiveState;
				_jumpState.evtOnStateChanged += OnBoundStateChanged;
			}
		}

		private void OnBoundStateChanged(SYSALIN.Space.PlayerControlledShip ship, VoidJumpState nextState, VoidJumpState previousState) => _jumpState = nextState;
	}
}
