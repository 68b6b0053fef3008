/*
 * Scenario action that shows or hides a context info panel for a sector. Add points the info at a
 * new DynamicSector that wraps the stored session sector and shows it. Remove only hides the info.
 * The sector and info normally come from the constructor.
 */
using System;
using SYSALIN.Client.UI;
using Client.Player.Interactions;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    [Serializable]
    public class ChangeSectorInfo : AbstractOrbitAction
    {
        [SerializeField]
        public ContextInfo sectorInfo;

        [SerializeField]
        public ChangeType changeType;

        public GameSessionSector aSector;

        public ChangeSectorInfo(ChangeType changeType, GameSessionSector sector, ContextInfo sectorInfo = null)
        {
            this.changeType = changeType;
            aSector = sector;
            this.sectorInfo = sectorInfo;
        }

        public override void Invoke(Classifier.ClassifierContext context)
        {
            // A ChangeType value outside Add and Remove matches no case, so the invoke does
            // nothing.
            switch (changeType)
            {
                case ChangeType.Add:
                    // A fresh DynamicSector is built on each Add. Precondition: sectorInfo is set,
                    // because the constructor's default for it is null.
                    sectorInfo.Sector = new DynamicSector(aSector);
                    sectorInfo.Show();
                    break;
                case ChangeType.Remove:
                    sectorInfo.Hide();
                    break;
            }
        }
        
        public enum ChangeType
        {
            Add, 
            Remove
        }
    }
}
