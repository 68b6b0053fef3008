using System;

/// <summary>
/// PlayerShipDeathSequence's end: its listeners hear when the whole sequence has played.
/// </summary>
public partial class PlayerShipDeathSequence
{
    public event Action OnSequenceFinished;

    public void SequenceFinished()
    {
        OnSequenceFinished?.Invoke();
    }
}
