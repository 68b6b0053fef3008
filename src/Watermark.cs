using UnityEngine;
using UnityEngine.UIElements;

/// <summary>
/// Attaches to the dynamic watermark ui toolkit gameObject
/// </summary>
public class Watermark : MonoBehaviour
{
    public UIDocument Document;

    /// <summary>
    /// Setup runs once. Later changes need a direct SetUpWatermark call.
    /// </summary>
    public void Start()
    {
        SetUpWatermark();
    }

    public void SetUpWatermark()
    {
    }
}
