using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Client.Ship
{
    public partial class Airlock
    {
        /// <summary>
        /// The points where the airlock's jetpack racks hold their jetpacks, one for each rack
        /// under the airlock.
        /// </summary>
        public IEnumerable<Transform> JetpackRacks
        {
            get
            {
                foreach (JetpackRack rack in GetComponentsInChildren<JetpackRack>(true))
                {
                    if (rack != null && rack.interactClicker != null)
                    {
                        yield return rack.JetpackRackPoint;
                    }
                }
            }
        }
    }
}
