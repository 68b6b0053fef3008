using UnityEngine;

/// <summary>
/// The prefabs that code creates without a scene reference, assigned on the one instance in the
/// scene.
/// </summary>
public class PrefabUtility : MonoBehaviour
{
    public static PrefabUtility Instance { get; private set; }

    [SerializeField] public GameObject moddingRedAlert;

    /// <summary>
    /// The alert shown to clients in a room whose host uses a developer mode.
    /// </summary>
    public static GameObject ModdingRedAlert => Instance != null ? Instance.moddingRedAlert : null;

    public void Awake()
    {
        Instance = this;
    }
}
