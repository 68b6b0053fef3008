using UnityEngine;

namespace SYSALIN.Client.UI.Terminals.TacticalMap
{
    public partial class MapIconConfig
    {
        /// <summary>
        /// Where each layer sits (x from the left, y from the bottom) and how large it is, in
        /// pixels.
        /// </summary>
        public Vector2 OffsetFill;
        public Vector2 SizeFill;
        public Vector2 OffsetDetail;
        public Vector2 SizeDetail;
        public Vector2 OffsetOutline;
        public Vector2 SizeOutline;
    }
}
