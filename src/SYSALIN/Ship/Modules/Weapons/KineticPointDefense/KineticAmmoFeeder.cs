using UnityEngine;

namespace SYSALIN.Ship.Modules.Weapons.KineticPointDefense
{
    /// <summary>
    /// The point defense's ammo feed: which kind of round it loads next. It loads anti-projectile
    /// rounds until a torpedo is struck, then torpedo rounds.
    /// </summary>
    public class KineticAmmoFeeder : MonoBehaviour
    {
        public bool IsTorpedoAmmo { get; private set; }

        public void SetAmmoTypeToTorpedo()
        {
            IsTorpedoAmmo = true;
        }
    }
}
