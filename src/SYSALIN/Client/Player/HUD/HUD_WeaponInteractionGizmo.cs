/*
 * Holds the weapon the player is currently interacting with and notifies subscribers through
 * OnWeaponChanged only when SetWeapon is given a different module; the scene's single instance is
 * found on first access and cached.
 */
using System;
using Gameplay.CompositeWeapons;
using UnityEngine;

namespace SYSALIN.Client.Player.HUD
{
    /// <summary>
    /// The HUD's view of the weapon the player interacts with; tells its listeners when that
    /// weapon changes.
    /// </summary>
    public class HUD_WeaponInteractionGizmo : MonoBehaviour
    {
        private static HUD_WeaponInteractionGizmo _instance;

        public static HUD_WeaponInteractionGizmo Instance
        {
            get
            {
                // Unity's overloaded null check also treats a destroyed instance as null, so
                // access after destruction searches the scene again.
                if (_instance == null)
                {
                    _instance = FindObjectOfType<HUD_WeaponInteractionGizmo>();
                }

                return _instance;
            }
        }

        public CompositeWeaponModule CurrentWeapon { get; private set; }

        public event Action<CompositeWeaponModule> OnWeaponChanged;

        public void SetWeapon(CompositeWeaponModule weaponModule)
        {
            if (CurrentWeapon == weaponModule)
            {
                return;
            }

            CurrentWeapon = weaponModule;
            OnWeaponChanged?.Invoke(weaponModule);
        }
    }
}
