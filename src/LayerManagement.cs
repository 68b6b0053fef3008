using UnityEngine;

/// <summary>
/// The layers the game puts its objects on.
/// </summary>
public static class LayerManagement
{
    public const string STATIONS_LAYER_NAME = "Stations";

    public static int LAYER_STATIONS => LayerMask.NameToLayer(STATIONS_LAYER_NAME);

    /// <summary>
    /// Puts the object on the given layer.
    /// </summary>
    public static void SetLayerMask(GameObject gameObject, int layer)
    {
        gameObject.layer = layer;
    }
}
