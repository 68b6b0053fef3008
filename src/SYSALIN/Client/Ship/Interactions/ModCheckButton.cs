using System.Collections.Generic;
using Gameplay.Utilities;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Client.Ship.Interactions
{
    /// <summary>
    /// A button beside a switch that puts a set of stat mods on the ship it sits on ("mod checks")
    /// and shows which one is marked; it reports whether it is held down.
    /// </summary>
    public class ModCheckButton : ClickerInteractable, IModifierSource
    {
        public ButtonStates state = ButtonStates.ButtonUp;

        /// <summary>
        /// The mods of each check put on the ship, in the order they were added.
        /// </summary>
        public readonly List<StatMod[]> ModChecks = new List<StatMod[]>();

        /// <summary>
        /// The check shown as marked; -1 when none is.
        /// </summary>
        public int MarkedIndex = -1;

        /// <summary>
        /// True while the button shows its "add" face without a marked check.
        /// </summary>
        public bool ShowsAdd;

        public bool activeInHierarchy => gameObject.activeInHierarchy;

        public override void HandleClickStart()
        {
            state = ButtonStates.ButtonDown;
        }

        public override void HandleClickEnd()
        {
            state = ButtonStates.ButtonUp;
        }

        /// <summary>
        /// Puts the mods on the stats of the ship the button sits on, with this button as their
        /// source; the index of the new check, or -1 when there is no ship to put them on.
        /// </summary>
        public int AddModCheck(StatMod[] mods)
        {
            OrbitObject ship = GetComponentInParent<OrbitObject>();
            if (ship == null || ship.Stats == null || mods == null)
            {
                return -1;
            }
            foreach (StatMod mod in mods)
            {
                mod.SetSource(this);
                ship.Stats.ApplyModifier(mod);
            }
            ModChecks.Add(mods);
            return ModChecks.Count - 1;
        }

        public void MarkBinaryButton(int index)
        {
            MarkedIndex = index;
            ShowsAdd = false;
        }

        /// <summary>
        /// Takes every check's mods off the ship again.
        /// </summary>
        public void RemoveModCheck()
        {
            OrbitObject ship = GetComponentInParent<OrbitObject>();
            if (ship != null && ship.Stats != null)
            {
                ship.Stats.RemoveModifier(this);
            }
            ModChecks.Clear();
            MarkedIndex = -1;
        }

        public void ClearVisuals()
        {
            MarkedIndex = -1;
            ShowsAdd = false;
        }

        public void ClearVisualsClient() => ClearVisuals();

        public void SwitchToAddNoMarkedClient()
        {
            MarkedIndex = -1;
            ShowsAdd = true;
        }
    }
}
