using System;

/// <summary>
/// Shapes of the answers the game's services give.
/// </summary>
public static class Schemas
{
    /// <summary>
    /// A failed request, as an exception a promise can be rejected with.
    /// </summary>
    public class ErrorResponse : Exception
    {
        public string ErrorMessage { get; set; }

        public override string Message => ErrorMessage ?? base.Message;
    }
}
