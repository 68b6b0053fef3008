using UnityEngine;

/// <summary>
/// The scene object that restarts the game; it also tells whether the running game is the demo,
/// where loot does not run.
/// </summary>
public class GameRestarter : MonoBehaviour
{
    /// <summary>
    /// The restarter of the loaded scene; null when the scene has none.
    /// </summary>
    public static GameRestarter Instance { get; private set; }

    /// <summary>
    /// Set on the demo build's restarter.
    /// </summary>
    [SerializeField]
    public bool demoMode;

    public void Awake()
    {
        Instance = this;
    }

    public void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public bool IsInDemoMode()
    {
        return demoMode;
    }
}
