using UnityEngine;

/// <summary>
/// The figurehead handrail's interaction controller: the command prompts shown to the player.
/// </summary>
public class FigurehandrailInteractionController : MonoBehaviour
{
    public static FigurehandrailInteractionController instance;

    public Commands commands = new Commands();

    public void Awake()
    {
        instance = this;
    }

    public void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// The command prompt objects.
    /// </summary>
    [System.Serializable]
    public class Commands
    {
        public GameObject SitStand;
    }
}
