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
