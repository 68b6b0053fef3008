using System;
using System.Collections.Generic;
using ResourceAssets;
using UnityEngine;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// A quest's scenario data: the ships offered, one for each number of players.
    /// </summary>
    public class ScenarioData : ScriptableObject
    {
        public List<ScenarioShipOption> ShipsAvailable = new List<ScenarioShipOption>();
    }

    /// <summary>
    /// A ship a scenario offers.
    /// </summary>
    [Serializable]
    public class ScenarioShipOption
    {
        public ShipLoadoutDataRef ShipRef = new ShipLoadoutDataRef();
    }
}
