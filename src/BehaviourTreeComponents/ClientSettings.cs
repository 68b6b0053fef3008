namespace BehaviourTreeComponents
{
    /// <summary>
    /// The client's graphics quality as the detail switchers read it, and the name of the Opsive
    /// event raised when the graphics options change.
    /// </summary>
    public class ClientSettings
    {
        public const string graphicsOptionsChangedEvent = "OnGraphicsOptionsChanged";

        private static ClientSettings _instance;

        public static ClientSettings Instance => _instance ??= new ClientSettings();

        public QualityConfiguration CurrentSettings { get; set; } = new QualityConfiguration();
    }
}
