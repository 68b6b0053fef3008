using System;
using UnityEngine;

namespace Gameplay.Defects
{
    /// <summary>
    /// All defect damage controllers at once: a handler injected here hears the defect changes of
    /// every defect system that the controllers in the scene hold.
    /// </summary>
    public static class IDefectDamageControllerMultiton
    {
        public static void InitInjectF(Action<Defect> onDefectStateChanged)
        {
            if (onDefectStateChanged == null)
            {
                return;
            }
            foreach (DefectDamageController controller in UnityEngine.Object.FindObjectsOfType<DefectDamageController>())
            {
                foreach (DefectSystem system in controller._defectSystems)
                {
                    system.OnDefectStateChanged -= onDefectStateChanged;
                    system.OnDefectStateChanged += onDefectStateChanged;
                }
            }
        }

        public static void RemoveInjectF(Action<Defect> onDefectStateChanged)
        {
            foreach (DefectDamageController controller in UnityEngine.Object.FindObjectsOfType<DefectDamageController>())
            {
                foreach (DefectSystem system in controller._defectSystems)
                {
                    system.OnDefectStateChanged -= onDefectStateChanged;
                }
            }
        }
    }
}
