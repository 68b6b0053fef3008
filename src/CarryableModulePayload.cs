using System;

/// <summary>
/// A ship module kept in a socket, with what it was picked from.
/// </summary>
[Serializable]
public class CarryableModulePayload : CarryablePayload
{
    /// <summary>
    /// What the module was picked from.
    /// </summary>
    public object ModuleSource;
}
