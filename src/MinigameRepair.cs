using UnityEngine;

/// <summary>
/// The repair minigame: runs on one object at a time (such as a transportable container being
/// recharged).
/// </summary>
public class MinigameRepair : MonoBehaviour
{
    public static MinigameRepair Instance { get; private set; }

    public GameObject CurrentTarget;
    public bool IsRunning;

    public void Awake()
    {
        if (Instance == null)
            Instance = this;
    }

    public void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }

    /// <summary>
    /// Starts the minigame on the transportable object, in place of the one running.
    /// </summary>
    public void StartRepairMinigameTransportable(GameObject target)
    {
        CurrentTarget = target;
        IsRunning = target != null;
    }

    /// <summary>
    /// Stops the minigame when it runs on that object.
    /// </summary>
    public void StopIfCurrentMinigameIfObject(GameObject target)
    {
        if (!IsRunning || CurrentTarget != target)
            return;
        IsRunning = false;
        CurrentTarget = null;
    }
}
