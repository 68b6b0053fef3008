// Stand-in for the FSR 3 upscaler plug-in for HDRP (FSR3_HDRP component): a plain camera component that keeps its settings; it upscales nothing.
using System;
using UnityEngine;

/// <summary>
/// The FSR 3 upscaler on an HDRP camera: the screen percentage range it may render at and its
/// extra full-screen pass switch.
/// </summary>
public class FSR3_HDRP : MonoBehaviour
{
    /// <summary>
    /// The plug-in's extra settings.
    /// </summary>
    [Serializable]
    public class FSR3Settings
    {
        public bool enableFullScreenPass;
    }

    public FSR3Settings settings = new FSR3Settings();
    public float minScreenPercentage = 100f;
    public float maxScreenPercentage = 100f;
}
