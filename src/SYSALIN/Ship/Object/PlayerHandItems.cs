using UnityEngine;

namespace SYSALIN.Ship.Object
{
    /// <summary>
    /// Marks the transform of a character's hands, below the character, that held items and carried
    /// effects are attached to.
    /// </summary>
    public class PlayerHandItems : MonoBehaviour
    {
    }
}
