/*
 * Component that holds the parts of an icon render: a path, a camera, a render texture, three
 * images, a toggle for rendering the whole container, and color scheme presets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UI.SpriteRender
{
    public class ColorIconRender : MonoBehaviour
    {
        public string path;
        public Camera aCamera;
        public RenderTexture renderTexture;
        public Image center;
        public Image left;
        public Image right;
        public bool RenderEntireContainer;
        public List<ColorSchemeCosmetic> targetPresets;
    }
}
