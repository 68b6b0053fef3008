using UnityEngine;

namespace SYSALIN.Game
{
    /// <summary>
    /// Gameplay settings shared by the game states: the names of the gameplay events they register
    /// with the event handler. One instance, created on first use.
    /// </summary>
    public class GameplaySettings : ScriptableObject
    {
        static GameplaySettings s_Instance;

        public static GameplaySettings Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = CreateInstance<GameplaySettings>();
                }
                return s_Instance;
            }
        }

        /// <summary>
        /// Raised with the new ClientGameState when the group's record of the game changes, e.g.
        /// when the game is won or lost.
        /// </summary>
        public string EVENTGROUPRECORDCHANGED = "OnGroupRecordChanged";
    }
}
