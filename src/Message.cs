using System;

/// <summary>
/// A message passed up to whoever handles its kind: the kind is a marker type (Message_ShowCursor,
/// ...) and the data is what the sender hands along, often the sender itself.
/// </summary>
public class Message
{
    public Type messageType;
    public object data;

    /// <summary>
    /// Where the message was sent from.
    /// </summary>
    public object parent;
}

/// <summary>
/// Asks for the context info in the data to be shown.
/// </summary>
public class Message_ContextInfo
{
}

/// <summary>
/// Asks for the context info in the data to be taken away again.
/// </summary>
public class Message_RemoveContextInfo
{
}

/// <summary>
/// Asks for the mouse cursor to be shown for the sender (an IShowCursorSource) in the data.
/// </summary>
public class Message_ShowCursor
{
}
