/*
 * Float input processor set per stick and axis, with a maximum of 1 and default sensitivity on.
 */
using UnityEngine.InputSystem;

public partial class PlayerSettingsStickCompoundProcessor : InputProcessor<float> {
    public Sticks Stick;
    public Axes Axis;
    public bool SensitivityApplyDefault = true;

    public const float max = 1;
    
    public enum Sticks {
        Left,
        Right
    }
    
    public enum Axes {
        X,
        Y
    }
}
