/*
 * Builds this object's UI at Awake from a copy of the panel settings asset, so this component owns
 * its own settings instance. It clears the document root's style sheets, clones the tree asset
 * into the root, and makes the clone's "Root" element ignore picking. It creates a UTKManager from
 * a Resources prefab if none exists and registers with its document count; OnDestroy undoes the
 * count and the settings copy.
 */
using UnityEngine;
using UnityEngine.UIElements;

public class EventRegisteredDocument : MonoBehaviour
{
    [SerializeField] public UIDocument document;
    [SerializeField] public VisualTreeAsset treeAsset;
    [SerializeField] public PanelSettings settings;

    public PanelSettings settingsInstance;
    public VisualElement rootElement;
    
    public void Awake()
    {
        // Without a document the component disables itself, and OnDestroy makes the same check, so
        // the count is raised and lowered in pairs.
        if (document == null)
        {
            this.enabled = false;
            return;
        }
        
        settingsInstance = Instantiate(settings);
        document.rootVisualElement.styleSheets.Clear();
        
        var copy = treeAsset.Instantiate();
        rootElement = copy.Q<VisualElement>("Root");
        rootElement.pickingMode = PickingMode.Ignore;
        
        document.panelSettings = settingsInstance;
        document.rootVisualElement.Add(copy);
        
        if (UTKManager.Instance == null)
        {
            Instantiate(Resources.Load("UTkManagerPrefab"));
        }
        
        UTKManager.Instance.IncreaseDocumentCount();
    }

    public void OnDestroy()
    {
        if (document == null)
        {
            return;
        }

        UTKManager.Instance.DecreaseDocumentCount();
        Destroy(settingsInstance);
    }
}
