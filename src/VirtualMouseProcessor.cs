/*
 * Vector2 input processor with one static switch shared by all instances.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public partial class VirtualMouseProcessor : InputProcessor<Vector2> {
    public static bool Enabled;
}
