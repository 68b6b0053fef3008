using UnityEngine;

/// <summary>
/// The player model shown in the main menu and the animation it plays.
/// </summary>
public class PlayerModelManager : MonoBehaviour
{
    public static PlayerModelManager Instance { get; private set; }

    [SerializeField] public Animator playerAnimator;
    [SerializeField] public string basicStateName = "Basic";

    /// <summary>
    /// The animation state last played.
    /// </summary>
    public string CurrentState { get; private set; }

    public void Awake()
    {
        Instance = this;
    }

    public void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }

    /// <summary>
    /// Plays the model's basic idle.
    /// </summary>
    public void PlayPlayerBasic()
    {
        CurrentState = basicStateName;
        if (playerAnimator != null)
            playerAnimator.Play(basicStateName);
    }
}
