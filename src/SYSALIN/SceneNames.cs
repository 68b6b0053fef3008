namespace SYSALIN
{
    /// <summary>
    /// The names of the levels and test scenes, as the scene list spells them.
    /// </summary>
    public static class SceneNames
    {
        public const string LEVEL_INITIAL_SETUP = "InitialSetup";
        public const string TESTING_ENVIRONMENT_2021 = "TestingEnvironment2021";
        public const string TESTING_ENVIRONMENT_2022 = "TestingEnvironment2022";
        public const string TESTING_ENVIRONMENT_2023 = "TestingEnvironment2023";
        public const string TESTING_ENVIRONMENT_2024 = "TestingEnvironment2024";
        public const string SHIPPING_BAY_LEVEL_1 = "ShippingBay_Level1";
        public const string SPACE_STATION_LEVEL_2 = "SpaceStation_Level2";
        public const string LEVEL_3 = "Level3";
        public const string SERVICE_LVL6_BRIDGE = "Service_Lvl6_Bridge";
    }
}
