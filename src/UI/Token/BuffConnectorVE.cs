namespace UI.Token
{
    using UnityEngine.UIElements;
    using UnityEngine;
    using System.Collections.Generic;

    public class BuffConnectorVE : VisualElement
    {
        public const string CONNECTOR = "perk-connector";

        public List<StateVE> connections = new();

        /// <summary>
        /// The sides the connector is drawn to.
        /// </summary>
        public ConnectorStates State = ConnectorStates.NONE;

        /// <summary>
        /// Draws the connector to the given sides: one class per side that is set, e.g.
        /// "perk-connector--UP".
        /// </summary>
        public void UpdateWith(ConnectorStates state)
        {
            foreach (ConnectorStates side in System.Enum.GetValues(typeof(ConnectorStates)))
            {
                if (side == ConnectorStates.NONE)
                    continue;

                EnableInClassList($"{CONNECTOR}--{side}", (state & side) == side);
            }

            State = state;
        }

        /// <summary>
        /// Logs the name, controller name and source data name, then the parent name when there is
        /// a parent.
        /// </summary>
        public void PreLog(StateVE ve)
        {
            Debug.Log(ve.name + " :: " + ve.controller.name + " :: " + ve.SourceData.name);
            if (ve.parent != null)
            {
                Debug.Log(ve.parent.name);
            }
        }
    }
}
