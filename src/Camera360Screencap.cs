/*
 * A component with an image width, a JPEG-save flag and a TakePhoto method.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class Camera360Screencap : MonoBehaviour
{
    public int imageWidth;
    public bool saveAsJPEG;

    public void TakePhoto()
    {
    }
}
