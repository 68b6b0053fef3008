using Photon.Pun;
namespace SYSALIN.Ship.LogEvents
{
    /// <summary>
    /// Implements IPunObservable, but the serialize method is empty, so none of these fields are
    /// sent over the network here.
    /// </summary>
    public partial class LogEvent : IPunObservable
    {
        public LogEventType eventType;
        public string message;
        public float timeStamp;

        /// <summary>
        /// The type of log event. Used to identify the log event and the priority of the events.
        /// </summary>
        public LogEventType EventType
        {
            get => eventType;
            set => eventType = value;
        }

        /// <summary>
        /// Message to show on the log event.
        /// </summary>
        public string Message
        {
            get => message;
            set => message = value;
        }

        /// <summary>
        /// Time stamp when the log event was sent.
        /// </summary>
        public float TimeStamp
        {
            get => timeStamp;
            set => timeStamp = value;
        }

        /// <inheritdoc />
        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            // This should be implemented on sub classes
        }

        /// <summary>
        /// Mixes field and property access; both return the same values.
        /// </summary>
        public override string ToString() => $"[LogEvent (EventType: {eventType}, Message: {Message}, TimeStamp: {TimeStamp})]";
    }
}
