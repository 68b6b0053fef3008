/*
 * Settings for three layers of a tactical map icon, fill, outline and detail, each with a show
 * flag, sprite and color.
 */
using UnityEngine;

namespace SYSALIN.Client.UI.Terminals.TacticalMap
{
    public partial class MapIconConfig
    {
        public bool showFill;
        public Sprite fillSprite;
        public Color fillColor;

        public bool showOutline;
        public Sprite outlineSprite;
        public Color outlineColor;

        public bool showDetail;
        public Sprite detailSprite;
        public Color detailColor;
    }
}
