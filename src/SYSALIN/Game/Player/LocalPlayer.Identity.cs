using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// LocalPlayer's identity and kept values: the main player, its key and view ids, its health
    /// as last synced, the camera and follow targets, the tag-visual flags and the last signature
    /// strength sent.
    /// </summary>
    public partial class LocalPlayer
    {
        /// <summary>
        /// The local player of this client: the same object as Instance.
        /// </summary>
        public static LocalPlayer MainPlayer => Instance;

        /// <summary>
        /// The player's key; zero while the player is not yet set up.
        /// </summary>
        public int MyKey;
        public int MyPhotonViewId => photonView.ViewID;
        public int photonId;

        /// <summary>
        /// The key and view id joined, e.g. "12_1001".
        /// </summary>
        public string PlayerId;

        public int MyHealth;
        public int MyMaxHealth;
        public int LastHealth;

        public Camera cam;
        public Transform followTarget;
        public Transform decalOrigin;

        /// <summary>
        /// True when the player joined as the chad platform's pilot.
        /// </summary>
        public bool chadtuated;

        public bool ShowTagVisuals;
        public bool RefreshTagVisuals;

        public ulong lastSignatureStrength;

        /// <summary>
        /// A system message's header is posted on the HUD's warning panel.
        /// </summary>
        public void OnSystemMessageReceived(CgGlobal.SystemMessageEventArgs args)
        {
            HUD.I?.warningPanel?.PostWarning(args.Header, null);
        }

        /// <summary>
        /// Put the captain's command in this mode.
        /// </summary>
        public void SetCommandMode(CaptainHand.CommandState mode)
        {
            CaptainHand.I.State = mode;
        }

        /// <summary>
        /// Logs the player's health with the moment it was taken at.
        /// </summary>
        public void LogHealth(string moment)
        {
            Debug.Log($"LocalPlayer health {moment}: {MyHealth}/{MyMaxHealth}");
        }
    }
}
