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

    /// <summary>
    /// The toast on screen: its title, text and colour.
    /// </summary>
    public string CurrentTitle { get; private set; }
    public string CurrentBody { get; private set; }
    public Color CurrentColor { get; private set; }

    /// <summary>
    /// Puts the toast on screen for <paramref name="duration"/> seconds.
    /// </summary>
    public void Show(string title, string body, Color color, float duration)
    {
        CurrentTitle = title;
        CurrentBody = body;
        CurrentColor = color;
        ToastMessagesCurrentlyShown = true;
        CancelInvoke(nameof(Hide));
        Invoke(nameof(Hide), duration);
    }

    public void Hide()
    {
        ToastMessagesCurrentlyShown = false;
        CurrentTitle = null;
        CurrentBody = null;
    }
}
