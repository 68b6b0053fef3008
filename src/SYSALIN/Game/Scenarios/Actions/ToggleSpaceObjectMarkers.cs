/*
 * Shows or hides object markers through the assigned ObjectMarkerViewer, either all at once or
 * only for the types listed in targetTypes.
 */
using Code.Utilities.Attributes;
using System.Collections.Generic;
using UI.ObjectMarker;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// Scenario action to toggle whether markers of a given type or set of types are displayed in the main cockpit
    /// screen.
    /// </summary>
    [System.Serializable]
    public class ToggleSpaceObjectMarkers : AbstractScenarioClassifierAction
    {
        #region Inspector
        [System.Serializable]
        public enum SelectionMode : byte { All, Specific }

        [BoolToggleButtons("Show", "Hide")]
        [SerializeField] public bool enable;
        [SerializeField] public SelectionMode selectionMode;
        [SerializeField] public List<ObjectMarkerData.EMarkerType> targetTypes;
        #endregion Inspector

        #region Members
        /// <summary>
        /// Viewer that receives every enable or disable call made by Invoke.
        /// </summary>
        public ObjectMarkerViewer markerViewer;
        #endregion Members

        #region IClassifierAction
        public override void Invoke(Classifier.ClassifierContext context)
        {
            // All sets every marker to enable; Specific sends targetTypes to the enable or the
            // disable call depending on enable. Any other byte value changes nothing.
            switch (selectionMode)
            {
                case SelectionMode.All:
                    markerViewer.SetEnableAllMarkers(enable);
                    break;
                case SelectionMode.Specific:
                    if (enable)
                        markerViewer.SetEnableSpecificMarkerTypes(targetTypes);
                    else
                        markerViewer.SetDisableSpecificMarkerTypes(targetTypes);
                    break;
            }
        }
        #endregion IClassifierAction
    }
}
