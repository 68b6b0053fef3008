/*
 * A dynamic value counting the defect stacks held by the player ship's defect damage controller.
 * While initialized it listens for defect state changes and reports each one through
 * InformValueChange, after which listeners read the count from the controller again.
 */
namespace Gameplay.Utilities
{
    using Code.Utilities.Attributes;
    using Gameplay.Defects;
    using Gameplay.Power;
    using System;
    using UnityEngine;

    [Serializable]
    public class ModValueDefectCount : ModDynamicScalingValue
    {
        [BoolToggleButtons("Active Defects", "Inactive Defects")]
        public bool ActiveDefects;

        public PlayerShipDefectDamageController _defectDamageController;

        public override void OnInitialize()
        {
            IDefectDamageControllerMultiton.InitInjectF(OnDefectStateChanged);
        }

        /// <summary>
        /// Removes the same callback that OnInitialize added, so it must follow Init.
        /// </summary>
        public override void OnDestroy()
        {
            IDefectDamageControllerMultiton.RemoveInjectF(OnDefectStateChanged);
        }

        public override int GetCount()
        {
            return _defectDamageController.DefectStackCount();
        }

        public void OnDefectStateChanged(Defect defect)
        {
            InformValueChange();
        }

        public override string Description()
        {
            return GetValue() + " ACTIVE DEFECTS";
        }
    }
}
