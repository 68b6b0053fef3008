using UnityEngine;
using Room = Gameplay.Atmosphere.Room;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A cell of the ship: the part a module sits in, with the room that fills it.
    /// </summary>
    public partial class Cell : MonoBehaviour
    {
        [SerializeField] public Room room;
    }
}
