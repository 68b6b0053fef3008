using System;

/// <summary>
/// One saved key binding override: the action's name and the binding path put on it.
/// </summary>
[Serializable]
public class CustomKeyBind
{
    public string Action;
    public string Path;
}
