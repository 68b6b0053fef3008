using UnityEngine;

/// <summary>
/// Base of the uGUI menu windows and popups: a window is filled from its parameters in Setup and
/// hides its own game object when it closes.
/// </summary>
public abstract class AbstractMenuWindow : MonoBehaviour
{
    public virtual void Setup(AbstractPopupParameters parameters)
    {
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
