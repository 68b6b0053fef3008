using System.Collections.Generic;
using SYSALIN.Ship.Hull;

namespace Gameplay.Tags
{
    public partial class CsTag
    {
        /// <summary>
        /// Where the tag leads: the sockets registered under it.
        /// </summary>
        public class TagAddress
        {
            public readonly List<CarryablesSocket> dst = new List<CarryablesSocket>();
        }

        /// <summary>
        /// The tag as a binding to its address.
        /// </summary>
        public class TagBinding
        {
            public readonly TagAddress address = new TagAddress();
        }

        [System.NonSerialized] private TagBinding _binding;

        public TagBinding tag => _binding ??= new TagBinding();
    }
}
