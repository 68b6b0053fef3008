using UnityEngine;

/// <summary>
/// The local player's avatar as the settings see it: the camera it looks through now.
/// </summary>
public class PlayerAvatar : MonoBehaviour
{
    public static PlayerAvatar cache;

    [SerializeField] public Camera CurrentCamera;

    public void Awake()
    {
        cache = this;
    }

    public void OnDestroy()
    {
        if (cache == this)
        {
            cache = null;
        }
    }
}
