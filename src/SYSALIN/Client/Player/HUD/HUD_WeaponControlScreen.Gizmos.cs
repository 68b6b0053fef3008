using UnityEngine;

namespace SYSALIN.Client.Player.HUD
{
    public partial class HUD_WeaponControlScreen
    {
        /// <summary>
        /// The bullet ammo gizmo; weapons whose magazine shows its own gizmo hide it.
        /// </summary>
        [SerializeField]
        public GameObject ammoGizmo;
    }
}
