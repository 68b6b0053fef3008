using System.Collections.Generic;
using UnityEngine;

namespace PlatformSystem
{
    public partial class PlatformManager
    {
        /// <summary>
        /// The platform icons, in the order of PlatformIcons.
        /// </summary>
        public List<Texture2D> platformIcons = new List<Texture2D>();
    }
}
