using System;

/// <summary>
/// Blocks the menu's own input while an overlay (the virtual keyboard) it opens stays open.
/// </summary>
[Serializable]
public class InputBlockManipuator
{
    public bool IsBlocking;

    /// <summary>
    /// Runs the action that opens or closes the overlay; input stays blocked while it reports open.
    /// </summary>
    public void BlockUntilClosed(Func<bool> openOverlay)
    {
        IsBlocking = openOverlay != null && openOverlay();
    }
}
