using UnityEngine;

/// <summary>
/// A body in space that platforms stand on. The one enabled last is the active one, until it is
/// disabled.
/// </summary>
public class SpaceBody : MonoBehaviour
{
    public static SpaceBody ActiveSpaceBody { get; private set; }

    public void OnEnable()
    {
        ActiveSpaceBody = this;
    }

    public void OnDisable()
    {
        if (ActiveSpaceBody == this)
        {
            ActiveSpaceBody = null;
        }
    }
}
