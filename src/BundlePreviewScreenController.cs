using UnityEngine;
using UnityEngine.UIElements;

/// <summary>
/// The shop screen that previews the bundles on sale; the title screen's shop label opens it.
/// </summary>
public class BundlePreviewScreenController : MonoBehaviour
{
    public static BundlePreviewScreenController Instance;

    public void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Shows the shop screen (its object and its document's root); does nothing without one.
    /// </summary>
    public static void OpenShop()
    {
        if (Instance == null)
            return;

        Instance.gameObject.SetActive(true);
        UIDocument document = Instance.GetComponent<UIDocument>();
        if (document != null)
            document.rootVisualElement.SetVisible(true);
    }
}
