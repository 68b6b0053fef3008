using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// A place ships jump in or out at, named by its categories (say "JumpOut"), with the volume
    /// the warp shows in and the fade effect of a jump to black.
    /// </summary>
    public class SpawnPoint : MonoBehaviour
    {
        public List<string> SpawnCategories = new List<string>();
        public GameObject WarpVolume;
        public GameObject JumpToBlack;
    }
}
