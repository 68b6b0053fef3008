using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Switches a module's class modifiers into overdrive while the void drive is fully charged,
    /// and back to the modifiers the crew chose.
    /// </summary>
    public class NetworkObjectSupportComponent : MonoBehaviour
    {
        /// <summary>
        /// True while the overdrive modifiers are active.
        /// </summary>
        public bool IsOverdriveActive { get; private set; }

        public void Switch_Over_To_Class_Mods_Active_Overdrive()
        {
            SetOverdrive(true);
        }

        public void Switch_Back_from_Ovedrive_Active_To_Desired_Mods()
        {
            SetOverdrive(false);
        }

        private void SetOverdrive(bool active)
        {
            IsOverdriveActive = active;
        }
    }
}
