using System;

public abstract partial class ChangeResponsive<T>
{
    /// <summary>
    /// Raised by CastNetworkChangeMessage, for the network side to send the change to the other clients.
    /// </summary>
    public event Action<CRUD, T> NetworkChangeMessage;

    /// <summary>
    /// Sets the value without validation and without telling the reactions, for a value that
    /// another client has already decided.
    /// </summary>
    public void SilentSet(T newValue)
    {
        currentValue = newValue;
    }

    /// <summary>
    /// Announces a change of this value to the network side.
    /// </summary>
    public void CastNetworkChangeMessage(CRUD operation, T value)
    {
        NetworkChangeMessage?.Invoke(operation, value);
    }
}
