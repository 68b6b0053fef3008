/*
 * On Start, enables the listed debug components and activates the listed objects in the editor, in
 * debug builds, or when DISABLE_DEBUG is set. Otherwise it disables and deactivates them.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class ReleaseBuildController : MonoBehaviour
{
    [FormerlySerializedAs("ToDestroyOnRelease")] [Tooltip("Enabled on debug, destroyed on release")]
    public MonoBehaviour[] DebugComponents;

    public GameObject[] ToSpawnOnDebug;
    public static bool DISABLE_DEBUG = false;

    // Start is called before the first frame update
    public void Start()
    {
        var debugMode = Application.isEditor || Debug.isDebugBuild || DISABLE_DEBUG;
        foreach (MonoBehaviour debugComponent in DebugComponents)
        {
            debugComponent.enabled = debugMode;
        }

        foreach (GameObject debugGameObject in ToSpawnOnDebug)
        {
            debugGameObject.SetActive(debugMode);
        }
    }
}
