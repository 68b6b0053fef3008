using SYSALIN.Game.Configuration;
using SYSALIN.Game.Scenarios;
using UnityEngine;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// The scenario a hull is built in: its building limits, the resource chosen to build on, its
    /// kind and the settings it shares.
    /// </summary>
    public class BoundScenarioData
    {
        /// <summary>
        /// A resource offered to build on: its data names the body type it belongs to.
        /// </summary>
        public class ResourceWidget
        {
            public class WidgetData
            {
                public ScriptableObject bodyTypeData;
            }

            public readonly WidgetData RezWidgetData = new WidgetData();
        }

        public BuildingConstraints BuildingConstraints = BuildingConstraints.Default;
        public readonly ResourceWidget SelectedResourceWidget = new ResourceWidget();
        public ScenarioDataType ScenarioDataType = ScenarioDataType.Standard;
        public readonly SharedConfiguration SharedConfiguration = new SharedConfiguration();
    }
}
