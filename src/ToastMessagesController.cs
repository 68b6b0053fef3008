using UnityEngine;

/// <summary>
/// Shows short toast messages on the HUD; while one is up, hints stay hidden.
/// </summary>
public class ToastMessagesController : MonoBehaviour
{
    private static ToastMessagesController s_Instance;

    /// <summary>
    /// The controller of the scene, made on first use.
    /// </summary>
    public static ToastMessagesController Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType<ToastMessagesController>();
            }
            if (s_Instance == null)
            {
                s_Instance = new GameObject(nameof(ToastMessagesController)).AddComponent<ToastMessagesController>();
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// Whether a toast message is on screen.
    /// </summary>
    public bool ToastMessagesCurrentlyShown { get; set; }
}
