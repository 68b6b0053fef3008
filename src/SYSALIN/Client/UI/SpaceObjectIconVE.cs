/*
 * A map icon built from three stacked layers: fill, detail and outline. UpdateIcons copies each
 * layer's image, position and size from a MapIconConfig, and the tint for fill and detail. All
 * three element fields must be assigned before UpdateIcons runs, because it dereferences them
 * without checks.
 */
using UnityEngine;
using UnityEngine.UIElements;
using static SYSALIN.Client.UI.Terminals.TacticalMap.MapIconConfig;
using SYSALIN.Game.Scenarios;
using UnityEngine.Scripting;
using UnityEngine.TextCore.Text;
using Newtonsoft.Json.Linq;
using SYSALIN.Client.Player;
using static SYSALIN.Client.UI.Terminals.TacticalMap.OrbitObjectCategory;
using SYSALIN.Client.UI.Terminals.TacticalMap;

namespace SYSALIN.Client.UI
{
    public class SpaceObjectIconVE : VisualElement
    {
        public VisualElement _fillIcon;
        public VisualElement _detailIcon;
        public VisualElement _outlineIcon;

        public void OnAttach(AttachToPanelEvent evt)
        {
            
        }

        public void UpdateIcons(MapIconConfig config)
        {
            // With no sprite, ?. yields a null texture, so the layer shows no image instead of
            // throwing.
            _fillIcon.style.backgroundImage = config.fillSprite?.texture;
            _fillIcon.style.unityBackgroundImageTintColor = config.fillColor;
            // Offsets are written to bottom and left, so a positive y moves the layer up from its
            // parent's bottom edge.
            _fillIcon.style.bottom = config.OffsetFill.y;
            _fillIcon.style.left = config.OffsetFill.x;
            // Padding is reset on every update, so only SizeFill and OffsetFill decide where the
            // fill image sits.
            _fillIcon.style.paddingBottom = 0f;
            _fillIcon.style.paddingLeft = 0f;
            _fillIcon.style.paddingRight = 0f;
            _fillIcon.style.paddingTop = 0f;
            // Size x goes to width and size y to height; the same pattern holds for the other two
            // layers.
            _fillIcon.style.height = config.SizeFill.y;
            _fillIcon.style.width = config.SizeFill.x;

            _detailIcon.style.backgroundImage = config.detailSprite?.texture;
            _detailIcon.style.unityBackgroundImageTintColor = config.detailColor;
            _detailIcon.style.bottom = config.OffsetDetail.y;
            _detailIcon.style.left = config.OffsetDetail.x;
            _detailIcon.style.paddingLeft = 0f;
            _detailIcon.style.paddingRight = 0f;
            _detailIcon.style.paddingTop = 0f;
            _detailIcon.style.paddingBottom = 0f;
            _detailIcon.style.height = config.SizeDetail.y;
            _detailIcon.style.width = config.SizeDetail.x;

            // The outline gets no tint, unlike fill and detail, so it keeps whatever tint its
            // style already has.
            _outlineIcon.style.backgroundImage = config.outlineSprite?.texture;
            _outlineIcon.style.bottom = config.OffsetOutline.y;
            _outlineIcon.style.left = config.OffsetOutline.x;
            _outlineIcon.style.paddingBottom = 0f;
            _outlineIcon.style.paddingLeft = 0f;
            _outlineIcon.style.paddingRight = 0f;
            _outlineIcon.style.paddingTop = 0f;
            _outlineIcon.style.height = config.SizeOutline.y;
            _outlineIcon.style.width = config.SizeOutline.x;
        }
    }
}
