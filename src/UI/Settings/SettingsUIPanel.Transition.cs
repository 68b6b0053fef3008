using UnityEngine.Localization;
using UnityEngine.UIElements;

namespace UI.Settings
{
    public partial class SettingsUIPanel
    {
        /// <summary>Transition progress at which the screen is fully in.</summary>
        public const float TWEEN_ANIM_LIMIT = 1f;

        /// <summary>The scale the screen grows from while it comes in.</summary>
        public const float MENU_SCREEN_FARAWAY_SCALE = 0.9f;

        /// <summary>How far the screen's transition has gone, 0 to 1.</summary>
        public float _screenTransitionTime;

        private MenuScreenComponent _menuComponent;

        /// <summary>The screen's document as its transition animates it.</summary>
        public MenuScreenComponent _comp
        {
            get
            {
                _menuComponent ??= new MenuScreenComponent();
                _menuComponent.doc = _doc;
                return _menuComponent;
            }
        }

        /// <summary>
        /// Shown by the menu stack: sets the screen up once, which enters it, or enters it again.
        /// </summary>
        public void OnEnable()
        {
            if (_hasInitialized)
                OnEnter();
            else
                Initialize();
        }

        /// <summary>
        /// Hidden by the menu stack: leaves, applying the settings.
        /// </summary>
        public void OnDisable()
        {
            if (_hasInitialized)
                OnExit(true);
        }

        /// <summary>
        /// The tabs redraw their lists and the tooltips are read again in the new locale.
        /// </summary>
        public void OnLocaleChanged(Locale locale)
        {
            _settings.ForEach(x =>
            {
                if (x.panel?.Q<ListView>() != null)
                    x.OnLocaleChanged(locale);
            });
            if (TooltipsList != null)
                SetLocalizedPlatformStrings();
        }
    }
}
