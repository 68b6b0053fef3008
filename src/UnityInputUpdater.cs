/*
 * Switches an InputSystemUIInputModule to manual updating and drives it from whichever Unity
 * callback UpdateMethod names. Each callback runs the same three module steps, so only one
 * callback does work for a given setting.
 */
using UnityEngine;
using UnityEngine.InputSystem.UI;
using Time = UnityEngine.Time;

public class UnityInputUpdater : MonoBehaviour
{
    public UpdateCall UpdateMethod = UpdateCall.Update;
    public InputSystemUIInputModule inputModule;

    public void Awake()
    {
        // A module assigned in the inspector is kept as it is, without changing its update mode.
        if (inputModule != null) return;

        inputModule = GetComponent<InputSystemUIInputModule>();
        // In manual mode the module processes input only when this component calls it.
        inputModule.updateMode = InputSystemUIInputModule.UpdateMode.Manual;
    }

    public void Update()
    {
        if (UpdateMethod == UpdateCall.Update)
        {
            // Updates the module first, then the cursor state, then processes events.
            inputModule.UpdateModule();
            inputModule.UpdateCursorStateAndVisibility();
            inputModule.Process();
        }
    }

    public void FixedUpdate()
    {
        if (UpdateMethod == UpdateCall.FixedUpdate)
        {
            inputModule.UpdateModule();
            inputModule.UpdateCursorStateAndVisibility();
            inputModule.Process();
        }
    }

    public void LateUpdate()
    {
        if (UpdateMethod == UpdateCall.LateUpdate)
        {
            inputModule.UpdateModule();
            inputModule.UpdateCursorStateAndVisibility();
            inputModule.Process();
        }
    }
}
