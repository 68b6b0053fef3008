using SYSALIN.Ship.Modules;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.PilotHUD
{
    /// <summary>
    /// The booster display as the pilot's HUD drives it: tied to the ship's booster controller,
    /// laid out on an arc, and filled by the speed boost's cooldown and state.
    /// </summary>
    public partial class BoosterDisplayer
    {
        public float gizmoSize;
        public float arcAngle;
        public float arcRadius;
        public float arcStartAngle;
        public float arcEndAngle;

        /// <summary>
        /// Ties the display to the controller: shows its boosters now and each booster added or
        /// removed later. The five numbers lay the gizmos out: their size, the arc's angle and
        /// radius, and where the arc starts and ends (degrees).
        /// </summary>
        public void Init(ThrusterBoosterController logic, float size, float angle, float radius, float startAngle, float endAngle)
        {
            if (this.logic != null)
            {
                this.logic.OnBoosterAdded -= BoosterAdded;
                this.logic.OnBoosterRemoved -= BoosterRemoved;
            }
            this.logic = logic;
            gizmoSize = size;
            arcAngle = angle;
            arcRadius = radius;
            arcStartAngle = startAngle;
            arcEndAngle = endAngle;
            if (container == null)
            {
                container = this;
            }
            if (logic == null)
            {
                return;
            }
            logic.OnBoosterAdded += BoosterAdded;
            logic.OnBoosterRemoved += BoosterRemoved;
            if (boosterPrefab == null)
            {
                return;
            }
            foreach (var thrusterBooster in logic.ThrusterBoosters)
            {
                if (!boosters.ContainsKey(thrusterBooster))
                {
                    SpawnGizmo(thrusterBooster);
                }
            }
        }

        /// <summary>
        /// Fills every gizmo by how far the cooldown has come: empty with all of it left, full
        /// when none is left (full too when the cooldown has no length).
        /// </summary>
        public void SetCooldown(float remaining, float cooldown)
        {
            float filled = cooldown > 0f ? Mathf.Clamp01(1f - remaining / cooldown) : 1f;
            foreach (var gizmo in boosters.Values)
            {
                gizmo.SetFill(filled);
            }
        }

        /// <summary>Stops the charging animation of every gizmo.</summary>
        public void StopCharge()
        {
            foreach (var gizmo in boosters.Values)
            {
                gizmo.boosterAnimation?.Pause();
            }
        }

        /// <summary>Stops the discharging animation of every gizmo.</summary>
        public void StopDischarge()
        {
            foreach (var gizmo in boosters.Values)
            {
                gizmo.boosterAnimation?.Pause();
            }
        }

        /// <summary>Shows every gizmo empty.</summary>
        public void SetEmpty()
        {
            foreach (var gizmo in boosters.Values)
            {
                gizmo.SetEmpty();
            }
        }
    }
}
