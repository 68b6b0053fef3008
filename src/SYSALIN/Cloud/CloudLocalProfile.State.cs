using SYSALIN.Profile;

namespace SYSALIN.Cloud
{
    public partial class CloudLocalProfile
    {
        public int Level;
        public int Team;
        public string Name;
        public int Prestige;

        /// <summary>
        /// The player's data this profile was set up from.
        /// </summary>
        public PlayerData Data;

        /// <summary>
        /// Whether the player may use the admin tools; no account is one offline.
        /// </summary>
        public bool IsAdmin { get; private set; }

        /// <summary>
        /// Writes the profile to the local save.
        /// </summary>
        public void SaveDataLocally()
        {
            PlayerProfileLocalSave.SaveProfile(this);
        }

        /// <summary>
        /// Works out again whether the player is an admin: nothing grants it on this machine.
        /// </summary>
        public void UpdateIsAdmin()
        {
            IsAdmin = false;
        }

        /// <summary>
        /// Runs what waits on the profile once it is set up: tells its listeners it is ready.
        /// </summary>
        public void LateInitRun()
        {
            IsInitalized = true;
            Initialized();
        }
    }
}
