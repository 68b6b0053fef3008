namespace Gameplay.Enhancements
{
    /// <summary>
    /// Labels of a developer telemetry entry.
    /// </summary>
    public static class EventDevLogAction
    {
        public enum Category
        {
            Empty,
            Enhancement
        }

        public enum Not
        {
            Empty
        }

        public enum Result
        {
            Empty
        }
    }

    /// <summary>
    /// One developer telemetry entry.
    /// </summary>
    public class Telemetry
    {
        public EventDevLogAction.Category category;
        public string action;
        public EventDevLogAction.Not not;
        public string additionalInformation;
        public EventDevLogAction.Result result;
        public string test;
        public EventDevLogAction.Not notResult;
    }

    /// <summary>
    /// Carries a telemetry entry over the message bus.
    /// </summary>
    public class ClientTelemetryMessage
    {
        public Telemetry payload;
    }

    /// <summary>
    /// A debug log request sent over the message bus.
    /// </summary>
    public class DebugActionMessage
    {
        public enum Action
        {
            LogPlain
        }

        public readonly Action action;
        public readonly string message;

        public DebugActionMessage(Action action, string message)
        {
            this.action = action;
            this.message = message;
        }
    }
}
