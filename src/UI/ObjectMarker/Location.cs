using UnityEngine;

namespace Gameplay.Location
{
    /// <summary>
    /// A place in a star system that opens to the crew during play.
    /// </summary>
    public class Location : MonoBehaviour
    {
        public LocationState Status = new LocationState();

        public bool IsOpen => Status.IsOpen;
    }
}
