using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The in-game UI panels: attached to the character the local player plays.
    /// </summary>
    public class UIPanelManager : MonoBehaviour
    {
        public static UIPanelManager Instance;

        public Character AttachedCharacter;

        public void Awake()
        {
            Instance = this;
        }

        public void AttachToCharacter(Character character)
        {
            AttachedCharacter = character;
        }
    }
}
