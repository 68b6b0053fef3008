// Stand-in for AMD FidelityFX FSR 3 upscaler for HDRP: a plain camera component that keeps its settings; it upscales nothing.
using UnityEngine;

/// <summary>
/// The FSR 3 upscaler on a camera; its presence tells that the camera can use FSR 3.
/// </summary>
public class FfxFsr3Upscaler : MonoBehaviour
{
    public float ScreenPercentage { get; set; } = 1f;
}
