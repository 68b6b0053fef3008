using UnityEngine;
using UnityEngine.UIElements;

/// <summary>
/// The game's root UI object: its UIDocument holds every screen of the player UI.
/// </summary>
public class CG_Root : MonoBehaviour
{
    public static CG_Root Instance { get; private set; }

    [SerializeField] public UIDocument document;

    /// <summary>
    /// The root of the player UI; null while there is no root object.
    /// </summary>
    public static VisualElement UIRoot => Instance != null && Instance.document != null ? Instance.document.rootVisualElement : null;

    /// <summary>
    /// Shows the element, or hides it and takes it out of the layout.
    /// </summary>
    public static void SetVisible(VisualElement element, bool visible)
    {
        element.SetVisible(visible);
    }

    public void Awake()
    {
        Instance = this;
        if (document == null)
            document = GetComponent<UIDocument>();
    }

    public void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }
}
