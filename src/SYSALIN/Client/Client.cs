namespace SYSALIN.Client
{
    /// <summary>
    /// This client's services for the game: its mission states and its notifications.
    /// </summary>
    public partial class Client
    {
        public static Client Instance { get; } = new Client();

        public readonly SYSALIN.Game.Missions.ClientMissions missions = new SYSALIN.Game.Missions.ClientMissions();

        public readonly SYSALIN.Game.Missions.MissionNotifications notification = new SYSALIN.Game.Missions.MissionNotifications();
    }
}
