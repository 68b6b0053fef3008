using System;
using SYSALIN.Client.PlayerData;
using SYSALIN.Profile;
using UnityEngine.UIElements;

namespace Client
{
    /// <summary>
    /// The client's running game, with the local player's data.
    /// </summary>
    public class ClientGameManager
    {
        public static ClientGameManager Instance { get; } = new ClientGameManager();

        /// <summary>
        /// Whether a client game runs in the scene.
        /// </summary>
        public static bool InstanceExists => SYSALIN.ClientGameManager.Get.Exists;

        public ClientPlayerData PlayerData { get; } = new ClientPlayerData();
    }

    /// <summary>
    /// The local player's data as the client game holds it.
    /// </summary>
    public class ClientPlayerData
    {
        public PlayerProgression Progression => PlayerProgression.OfLocalPlayer();
    }

    /// <summary>
    /// The local player's progression, for the screens that show it.
    /// </summary>
    public class ProgressionModel
    {
        public PlayerProgression Progression => PlayerProgression.OfLocalPlayer();
    }

    /// <summary>
    /// Experience in all, and within the current rank: how much is gathered and how much the rank
    /// spans.
    /// </summary>
    public class PlayerProgression
    {
        public int ProgressionExp;
        public int CurrentLevelExp;
        public int ExpTillNextLevel;

        /// <summary>
        /// The local profile's progression; all zero without a profile.
        /// </summary>
        public static PlayerProgression OfLocalPlayer()
        {
            var progression = new PlayerProgression();
            IPlayerProfileData profile = PlayerProfile.Instance != null ? PlayerProfile.PlayerData : null;
            if (profile == null)
                return progression;
            long from = ExperienceFunctions.LevelToExperience(profile.Rank);
            progression.ProgressionExp = (int)profile.Xp;
            progression.CurrentLevelExp = (int)(profile.Xp - from);
            progression.ExpTillNextLevel = (int)(ExperienceFunctions.LevelToExperience(profile.Rank + 1) - from);
            return progression;
        }
    }

    /// <summary>
    /// The tally's team panel element; it hands on to the scene's tally menu.
    /// </summary>
    public class TallyMenu : VisualElement
    {
        public new class UxmlFactory : UxmlFactory<TallyMenu, UxmlTraits> { }

        public SYSALIN.Client.UI.Tally.TallyMenu Menu;

        public static implicit operator SYSALIN.Client.UI.Tally.TallyMenu(TallyMenu element) =>
            element == null ? null : element.Menu ??= UnityEngine.Object.FindObjectOfType<SYSALIN.Client.UI.Tally.TallyMenu>();
    }
}

namespace Client.UI
{
    /// <summary>
    /// Moves between the menus and opens popups over them.
    /// </summary>
    public class MenuNavigation
    {
        public static MenuNavigation Instance { get; } = new MenuNavigation();

        /// <summary>
        /// Makes the popup and sets it up, which shows it.
        /// </summary>
        public T CreatePopup<T>(Action<T> setup) where T : new()
        {
            var popup = new T();
            setup?.Invoke(popup);
            return popup;
        }
    }
}
