/*
 * Keeps a duration line for one Enhancement and shows it in the costs block. It can also replace
 * the subtitle with a modifier's tooltip text for a target module. Init subscribes to enhancement
 * state changes, to the active state's duration changes and to locale changes, and Dispose removes
 * those subscriptions, so the two must be paired. UpdateDurationString and OnEnhancementChanged
 * both write durationString and raise DataChanged, so whichever ran last decides the text that
 * Modify appends. Modify itself only reads cached state.
 */
using SYSALIN.Ship.Modules;
using Code.Utilities.Attributes;
using Gameplay.Enhancements;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Localization.Settings;
using UnityEngine.Serialization;
using SYSALIN.Client.Player.Interactions;

namespace Client.Player.Interactions
{
    [Serializable]
    public class EnhancementContextModifier : ContextInfoModifier
    {
        /// <summary>
        /// Localization table and key for the label shown in front of the duration value.
        /// </summary>
        public const string DURATION_TABLENAME = "ContextInfo";
        public const string DURATION_KEYNAME = "ContextInfo_ModDescription_Duration";

        [SerializeField]
        public Enhancement enhancement;

        [SerializeField]
        public bool useEnhancementTargetAsSubtitle;

        /// <summary>
        /// When true, Modify appends no duration and OnEnhancementChanged does nothing.
        /// </summary>
        [BoolToggleButtons("Hide Duration", "Show Duration")]
        [SerializeField]
        public bool hideDuration;

        /// <summary>
        /// Cached text built by UpdateDurationString or OnEnhancementChanged. It is null when there
        /// is no active state.
        /// </summary>
        public string durationString = default;
        
        /// <summary>
        /// Used only when useEnhancementTargetAsSubtitle is set. A null target leaves the subtitle
        /// alone.
        /// </summary>
        public CellModule enhancementTarget;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init(GameObject go)
        {
            if (this.enhancement != null)
            {
                // Captured before subscribing so the current state can be replayed once below.
                var activeState = this.enhancement.Instance?.ActiveState;
                this.enhancement.OnEnhancementStateChanged += this.OnEnhancementChanged;
                
                if (this.enhancement.Instance?.ActiveState != null)
                {
                    this.enhancement.Instance.ActiveState.OnDurationChanged += this.UpdateDurationString;
                }

                // Replays the current state. UpdateDurationString runs after this, so at startup
                // the localized duration text overwrites the "Active" or "Cooldown" text.
                if (activeState != null)
                {
                    this.OnEnhancementChanged(activeState);
                }

                this.UpdateDurationString();
            }

            // Subscribed even when there is no enhancement, so Dispose always has this
            // subscription to remove.
            LocalizationSettings.SelectedLocaleChanged += this.OnLocaleChanged;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Dispose()
        {
            // LocalizationSettings is static, so without this removal the event would keep this
            // modifier alive and keep calling it.
            LocalizationSettings.SelectedLocaleChanged -= this.OnLocaleChanged;

            if (this.enhancement?.Instance?.ActiveState != null)
            {
                this.enhancement.Instance.ActiveState.OnDurationChanged -= this.UpdateDurationString;
            }
            
            if (this.enhancement != null)
            {
                this.enhancement.OnEnhancementStateChanged -= this.OnEnhancementChanged;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateDurationString()
        {
            // With no active state the text is cleared, so Modify skips the duration line.
            if (this.enhancement?.Instance?.ActiveState == null)
            {
                this.durationString = null;
                return;
            }

            // An infinite duration is shown as the ∞ sign. Any other value is rounded up to whole
            // seconds, so 4.2 becomes 5s.
            bool isInfinite = float.IsInfinity(this.enhancement.Instance.ActiveState.Duration);
            this.durationString = isInfinite
                ? $"<b>{StringTable.GetString(DURATION_TABLENAME, DURATION_KEYNAME)}:</b> <color=green>∞</color>"
                : $"<b>{StringTable.GetString(DURATION_TABLENAME, DURATION_KEYNAME)}:</b> <color=green>{Mathf.CeilToInt(this.enhancement.Instance.ActiveState.Duration)}s</color>";

            this.DataChanged?.Invoke();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnLocaleChanged(UnityEngine.Localization.Locale obj)
        {
            // Rebuilds the text so the label is read from the new locale's string table.
            this.UpdateDurationString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Modify(ContextInfoViewModel c)
        {
            // Appended on a new line so earlier cost text is kept.
            if (!hideDuration && !string.IsNullOrWhiteSpace(this.durationString))
            {
                c.CostsBlock += $"{Environment.NewLine}" +
                                $"{this.durationString}";
            }

            if (this.enhancement != null)
            {
                foreach (var modifier in this.enhancement.GetModifier())
                {
                    // For each modifier the short tooltip text is tried first and the full one
                    // second. If neither gives text, the subtitle is unchanged. With several
                    // modifiers, the last one that gives text wins.
                    if (this.useEnhancementTargetAsSubtitle && this.enhancementTarget is CellModule module)
                    {
                        string text = null;
                        c.Subtitle = (modifier.GetShortTooltipTextProvider()?.TryGetText(module, out text) ?? false)
                                     || (modifier.GetTooltipTextProvider()?.TryGetText(module, out text) ?? false ) ? text : c.Subtitle;
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnEnhancementChanged(EnhancementState enhancementState)
        {
            // Acts only in play mode, with a live instance, while the duration is shown.
            if (Application.isPlaying && this.enhancement.Instance != null && this.hideDuration == false)
            {
                // Reset first, so a state type not handled below leaves an empty string and raises
                // no DataChanged.
                this.durationString = $"";
                switch (enhancementState.Type)
                {
                    case EnhancementStateType.Activate:
                        // Activate and Reactivate both show the remaining duration, rounded up.
                        this.durationString = $"Active: {Mathf.CeilToInt(enhancementState.Duration)}s";
                        this.DataChanged?.Invoke();

                        break;
                    case EnhancementStateType.Reactivate:
                        this.durationString = $"Active: {Mathf.CeilToInt(enhancementState.Duration)}s";
                        this.DataChanged?.Invoke();

                        break;
                    case EnhancementStateType.Deactivate:
                        // Deactivate shows the cooldown instead of the duration, so a Cooldown of
                        // 9.5 gives "Cooldown: 10s".
                        this.durationString = $"Cooldown: {Mathf.CeilToInt(enhancementState.Cooldown)}s";
                        this.DataChanged?.Invoke();

                        break;
                }
            }
        }
    }
}
