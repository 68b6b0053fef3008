/*
 * Apply takes a color from ColorDictionary.ColorTable by index, splits it into a base color and an
 * exposure, and puts only the base color on the Center image. DecomposeHdrColor uses the largest
 * RGB channel as the exposure and divides every channel by it.
 */
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using ToolClasses;
using UnityEngine.UIElements;
using UnityEngine.VFX;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.Networking;
using IngameDebugConsole;
using UnityEngine.Rendering.HighDefinition;
using System.IO;

public class SingleColorRenderer : MonoBehaviour
{
    public string Path;
    
    public Camera aCamera;

    public RenderTexture RenderTexture;

    public UnityEngine.UI.Image Center;
    
    public void Apply(int i)
    {
        DecomposeHdrColor(ColorDictionary.ColorTable[i], out Color bcolor, out float exposure);
        
        Center.color = bcolor;
    }

    public static void DecomposeHdrColor(Color linearColorHdr, out Color baseLinearColor, out float exposure)
    {
        float colorMagnitude = Mathf.Max(linearColorHdr.r, Mathf.Max(linearColorHdr.g, linearColorHdr.b));

        // Colors whose channels are all below 1 pass through unchanged with exposure 0.
        if (colorMagnitude < 1)
        {
            baseLinearColor = linearColorHdr;
            exposure = 0;
        }
        else
        {
            // Alpha is kept as is. Example: (2, 1, 0.5) becomes (1, 0.5, 0.25) with exposure 2.
            baseLinearColor = new Color(
                linearColorHdr.r / colorMagnitude,
                linearColorHdr.g / colorMagnitude,
                linearColorHdr.b / colorMagnitude,
                linearColorHdr.a);

            exposure = colorMagnitude;
        }
    }
}
