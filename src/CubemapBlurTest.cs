/*
 * Runs in both edit and play mode, and holds only a source cubemap field.
 */
using UnityEngine;
using UnityEngine.Rendering;

[ExecuteAlways]
public class CubemapBlurTest : MonoBehaviour
{

    public Cubemap source;

}
