using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.HighDefinition;

[CreateAssetMenu(menuName = "ScriptableObjects/Graphics/GraphicsServiceConfig")]
public class GraphicsServiceConfig : ScriptableObject
{
    public const string PATH = "GraphicsServiceConfig";

    public static GraphicsServiceConfig _instance;

    /// <summary>
    /// Loaded lazily from a Resources asset named PATH; it stays null if the asset is missing.
    /// </summary>
    public static GraphicsServiceConfig Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Resources.Load<GraphicsServiceConfig>(PATH);
            }
            return _instance;
        }
    }

    public GameObject HDRPGlobalVolume;
    public HDRenderPipelineAsset HDRenderPipelineAsset;
}

public class HDRPResourceHandle
{
    public GameObject _gameObject;

    private VolumeProfile _hdGlobalVolumeProfile;
    public VolumeProfile HDGlobalVolumeProfile
    {
        get
        {
            return _hdGlobalVolumeProfile;
        }
        set
        {
            _hdGlobalVolumeProfile = value;
        }

    }

    /// <summary>
    /// Instantiates a clone so edits to its own profile stay local to this copy; the clone is
    /// kept across scene loads.
    /// </summary>
    public void Initialize()
    {
        //clone to locally modify externally loaded assets
        _gameObject = Object.Instantiate(GraphicsServiceConfig.Instance.HDRPGlobalVolume);

        HDGlobalVolumeProfile = _gameObject.GetComponent<Volume>().profile;
        Object.DontDestroyOnLoad(_gameObject);
    }

    public void Shutdown()
    {
    }
}
