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
