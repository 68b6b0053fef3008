using System;

public partial class DataManager
{
    /// <summary>
    /// The texts the HUD shows for the build socket actions.
    /// </summary>
    public static readonly HUDTexts HUDTextData = new HUDTexts();

    /// <summary>
    /// The HUD's texts for the build socket actions; each starts as the action's name.
    /// </summary>
    [Serializable]
    public class HUDTexts
    {
        public string Demolish = "Demolish";
        public string Upgrade = "Upgrade";
        public string ConstructDoor = "Construct Door";
        public string ConstructAirlock = "Construct Airlock";
        public string EnableFlug = "Flugs";
        public string InsertDrone = "Insert Drone";
    }
}
