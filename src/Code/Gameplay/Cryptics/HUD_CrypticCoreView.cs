using SYSALIN.Client;
using SYSALIN.Network;
using UnityEngine;

namespace Code.Gameplay.Cryptics
{
    /// <summary>
    /// The HUD Core view: holds the cryptic HUDs among its children and connects a console that
    /// starts its play to them, each HUD showing only a console of its own kind; when the play
    /// stops, every HUD is deactivated.
    /// </summary>
    public class HUD_CrypticCoreView : MonoBehaviour
    {
        public readonly AutoUnsubscribeCollection listeners = new AutoUnsubscribeCollection();
        public IHUDCrypticCore[] _huds;

        public void Start()
        {
            _huds = GetComponentsInChildren<IHUDCrypticCore>(true);
            ViewEventBus.Instance.OnCrypticGameplayStarted.Subscribe(Activate, listeners);
            ViewEventBus.Instance.OnCrypticGameplayStopped.Subscribe(Deactivate, listeners);
        }

        public void Activate(CrypticCore core)
        {
            foreach (var hud in _huds)
            {
                hud.Activate(core);
            }
        }

        public void Deactivate()
        {
            foreach (var hud in _huds)
            {
                hud.Deactivate();
            }
        }

        public void OnDestroy()
        {
            listeners.Dispose();
        }
    }
}
