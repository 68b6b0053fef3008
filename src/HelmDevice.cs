using UnityEngine;

/// <summary>
/// A device on a ship's helm.
/// </summary>
public class HelmDevice : MonoBehaviour
{
}
