using UnityEngine;
using UnityEngine.VFX;
using UnityEngine.Events;

public class VFX_InitGraph : MonoBehaviour
{
    public VisualEffect _vfx;

    [SerializeField] float _timeScale;

    // Start is called before the first frame update
   public void Start()
    {
        SlowmoTime();
    }

    /// <summary>
    /// playRate scales the graph's simulation speed: 1 is normal, 0.5 is half speed, and 0 freezes
    /// it. An unset _timeScale is 0.
    /// </summary>
    public void SlowmoTime()
    {
        _vfx.playRate = (_timeScale);
    }
}
