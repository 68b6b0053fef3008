using ToolClasses;
using UnityEngine;

namespace SYSALIN.UI
{
    /// <summary>
    /// The loading screen shown over the game while the local player waits to be spawned; hidden
    /// once the player's spawn info has arrived.
    /// </summary>
    public class OverwatchLoadingUI : Singleton<OverwatchLoadingUI>
    {
        [SerializeField] public GameObject root;

        public bool IsShown { get; private set; }

        public void Show()
        {
            SetShown(true);
        }

        public void OnPlayerSpawnInfoReceived()
        {
            SetShown(false);
        }

        void SetShown(bool shown)
        {
            IsShown = shown;
            if (root != null)
            {
                root.SetActive(shown);
            }
        }
    }
}
