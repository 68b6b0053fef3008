using UnityEngine;

/// <summary>
/// The engine's visible model, whose animator shows charging, and its index in the drive's bank.
/// </summary>
public partial class VoidDriveEnginePart
{
    /// <summary>
    /// The model the engine's animations play on; the engine itself when unset.
    /// </summary>
    [SerializeField]
    public GameObject engineModel;

    public GameObject model => engineModel != null ? engineModel : gameObject;

    public int index => EngineIndex;
}
