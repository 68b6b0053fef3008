using UnityEngine;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// A door that opens between spaces, marked by where it sits: inside the hull, on its outside,
    /// and whether it is part of an airlock.
    /// </summary>
    public class OpenableDoor : AbstractDoor
    {
        [SerializeField] public bool Interior;
        [SerializeField] public bool Exterior;
        [SerializeField] public bool Airlock;
    }
}
