namespace SYSALIN.Client.Player.HUD
{
    public partial class HUD_WeaponControlScreen
    {
        private static HUD_WeaponControlScreen _instance;

        /// <summary>
        /// The weapon control screen in the scene, or null.
        /// </summary>
        public static HUD_WeaponControlScreen Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<HUD_WeaponControlScreen>();
                }

                return _instance;
            }
        }
    }
}
