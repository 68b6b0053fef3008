/*
 * On Start, logs the document root and sets its picking mode to Ignore, so pointer picking skips
 * the root element itself.
 */
using UnityEngine;
using UnityEngine.UIElements;

public class DisablePanelRaycaster : MonoBehaviour
{
    public UIDocument doc;
    public void Start()
    {
        Debug.Log("start");
        Debug.Log(doc.rootVisualElement);
        doc.rootVisualElement.pickingMode = PickingMode.Ignore;
    }
}
