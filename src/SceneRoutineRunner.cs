using ToolClasses;
using UnityEngine;

/// <summary>
/// The scene's runner of timed routines: the scheduler whose repeating events the scene's systems
/// (such as the spawn queue) create.
/// </summary>
public partial class SceneRoutineRunner : Singleton<SceneRoutineRunner>
{
    /// <summary>
    /// The scheduler on this object; added when the scene holds none.
    /// </summary>
    public RepeatEventScheduler SIO_Scheduler;

    public override void Awake()
    {
        base.Awake();
        if (SIO_Scheduler == null)
        {
            SIO_Scheduler = GetComponent<RepeatEventScheduler>();
        }
        if (SIO_Scheduler == null)
        {
            SIO_Scheduler = gameObject.AddComponent<RepeatEventScheduler>();
        }
    }
}
