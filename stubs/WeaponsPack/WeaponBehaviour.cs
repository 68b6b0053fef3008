// Stand-in for an asset-store weapons pack (namespace WeaponsPack): the weapon component keeps its firing flag.
using UnityEngine;

namespace WeaponsPack
{
    /// <summary>
    /// A weapon model's behaviour; the game sets whether it fires.
    /// </summary>
    public class WeaponBehaviour : MonoBehaviour
    {
        public bool _isFiring;
    }
}
