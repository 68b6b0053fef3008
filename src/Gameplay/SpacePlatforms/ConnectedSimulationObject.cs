/*
 * A component that holds one GameObject reference and exposes it unchanged through the
 * IConnectedSimulationObject property.
 */
using UnityEngine;

namespace Gameplay.SpacePlatforms
{
    public class ConnectedSimulationObject : MonoBehaviour, IConnectedSimulationObject
    {
        public GameObject connectedObject;

        public GameObject ConnectedObject
        {
            get => connectedObject;
            set
            {
                connectedObject = value;
            }
        }
    }
}
