/*
 * Drives a weapon health bar from its parent control screen: it subscribes to health and
 * screen-active events while enabled, shows or hides the gizmo with the screen, and sets the fill
 * to the new health as a share of MaxHP.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SYSALIN.Client.Player.HUD
{
    public class HUD_WeaponHealth : UnityEngine.MonoBehaviour
    {

        [SerializeField]
        public HUD_WeaponControlScreen controller;
        [SerializeField]
        public GameObject gizmo;
        [SerializeField]
        public Image hpSlider;

        public void OnEnable()
        {
            if (controller == null)
            {
                // Falls back to the nearest parent screen; if none exists it warns and subscribes
                // to nothing.
                controller = GetComponentInParent<HUD_WeaponControlScreen>();
                
                if (controller == null) { Debug.LogWarning($"Could not find HUD controller in parents of {name}"); return; }
            }
            
            controller.weaponHealthStates += OnWeaponHealthChange;
            controller.OnScreenActive += OnScreenActive;
        }

        public void OnDisable()
        {
            if (controller == null) return;
            
            controller.weaponHealthStates -= OnWeaponHealthChange;
            controller.OnScreenActive -= OnScreenActive;
        }

        public void OnScreenActive(bool on)
        {
            gizmo.SetActive(on);
        }

        public void OnWeaponHealthChange(float oldHP, float newHP)
        {
            // Example: 30 of 120 HP gives a fill of 0.25.
            hpSlider.fillAmount = newHP / controller.MaxHP;
        }
    }
}
