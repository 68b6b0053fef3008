/*
 * Shows the CanvasGroup, with raycasts and interaction, only while the menu stack has an open
 * screen, checked every frame.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasGroup))]
public class ToggleUGUIWithMenuScreenController : MonoBehaviour
{
    public CanvasGroup _canvasGroup;
    public void Awake()
    {
        _canvasGroup = _canvasGroup != null ? _canvasGroup : GetComponent<CanvasGroup>();
    }

    public void Update()
    {
        ToggleGui(MenuScreenController.IsOpen());
    }

    public void ToggleGui(bool enabled)
    {
        // Off means fully transparent and ignoring pointer input; the object stays active.
        _canvasGroup.alpha = enabled ? 1 : 0;
        _canvasGroup.blocksRaycasts = enabled;
        _canvasGroup.interactable = enabled;
    }
}
