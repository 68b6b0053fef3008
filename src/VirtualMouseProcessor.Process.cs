using UnityEngine;
using UnityEngine.InputSystem;

public partial class VirtualMouseProcessor
{
    /// <summary>
    /// Lets the stick move the virtual mouse only while Enabled.
    /// </summary>
    public override Vector2 Process(Vector2 value, InputControl control)
    {
        return Enabled ? value : Vector2.zero;
    }
}
