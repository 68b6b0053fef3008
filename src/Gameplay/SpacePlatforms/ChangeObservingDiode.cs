/*
 * Shows a watched bool on a child diode: each state update starts a flash coroutine that goes from
 * the unavailable color and animation to the on or off pair, chosen by the new value. With not4C
 * set, the base class's UpdateState runs first; otherwise the base is skipped.
 */
using SYSALIN.Client.Ship;
using SYSALIN.Client.Ship.Views;
using UnityEngine;

namespace Gameplay.SpacePlatforms {
    public class ChangeObservingDiode : ChangeObservingObject {
        [SerializeField]
        public DiodeSetting.ColorState switchedOnColor;
        [SerializeField]
        public DiodeSetting.AnimState switchedOnAnimation;
        
        [SerializeField]
        public DiodeSetting.ColorState switchedOffColor;
        [SerializeField]
        public DiodeSetting.AnimState switchedOffAnimation;

        [SerializeField]
        public DiodeSetting.ColorState unavailableColor;
        [SerializeField]
        public DiodeSetting.AnimState unavailableAnimation;

        [SerializeField]
        public Diode diode;

        /// <summary>
        /// Runs the base update before the flash.
        /// </summary>
        [SerializeField]
        public bool not4C;
        
        public override void Awake() {
            base.Awake();
            // Replaces any diode assigned in the inspector with the first Diode found on this
            // object or its children; base.Awake runs before the lookup.
            diode = GetComponentInChildren<Diode>();
        }

        public override void UpdateState(bool b) {
            if (not4C) {
                base.UpdateState(b);
                // Example: b true flashes toward switchedOnColor and switchedOnAnimation, false
                // toward the switched-off pair; both start from the unavailable pair.
                switch (b) {
                    case true:
                        StartCoroutine(diode.flashSingle(unavailableColor, switchedOnColor, unavailableAnimation, switchedOnAnimation, 20, 40f, false, false, true));
                        break;
                    default:
                        StartCoroutine(diode.flashSingle(unavailableColor, switchedOffColor, unavailableAnimation, switchedOffAnimation, 20, 40f, false, false, true));
                        break;
                }
                return;
            }
            // This path flashes the same way but never calls base.UpdateState.
            switch (b) {
                case true:
                    StartCoroutine(diode.flashSingle(unavailableColor, switchedOnColor, unavailableAnimation, switchedOnAnimation, 20, 40f, false, false, true));
                    break;
                default:
                    StartCoroutine(diode.flashSingle(unavailableColor, switchedOffColor, unavailableAnimation, switchedOffAnimation, 20, 40f, false, false, true));
                    break;
            }
        }

        public override string ToString() {
            return base.ToString() + " " + name;
        }
    }
}
