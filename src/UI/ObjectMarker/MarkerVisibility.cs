/*
 * Asset holding the visibility rules for one marker type. It picks the active distance and scale
 * config for the current interaction mode: the default config, or the first matching override
 * merged over the default. It then answers separate visibility questions by distance, by mode, by
 * the local player's state and by the player's marker settings, and callers combine these answers.
 * The shared static fields carry the marker size setting and the radii across all instances.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Client.Player;
using SYSALIN.Client.Player.Interactions;
using SYSALIN.Client.Utils;
using SYSALIN.Objects;
using SYSALIN.Ship.Scanning;
using SYSALIN.Space;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Serialization;
using PlatformSystem;
using Player = SYSALIN.Game.Player.Player;

namespace UI.ObjectMarker
{
    [CreateAssetMenu(fileName = "MarkerVisibility", menuName = "CG/UI/Marker Visibility")]
    [System.Serializable]
    public partial class MarkerVisibility : ScriptableObject
    {
        /// <summary>
        /// The names match the MarkerVisibilityConfig field names exactly, because
        /// UpdateActiveConfig maps fields to keys by parsing the field name.
        /// </summary>
        public enum MarkerConfigKey
        {
            BaseScale,
            FocusRadius,
            FadeoutRadius,
            NearDistance,
            FarDistance
        }
        
        /// <summary>
        /// Distances and radii for one mode. Only public fields take part in the override copy.
        /// </summary>
        [System.Serializable]
        public class MarkerVisibilityConfig
        {
            public float BaseScale;
            public float FocusRadius;
            public float FadeoutRadius;
            public float NearDistance;
            public float FarDistance;
        }

        /// <summary>
        /// The override applies when OverrideModes contains the current mode. Only the keys present
        /// in KeyOverrides replace default values.
        /// </summary>
        [System.Serializable]
        public class MarkerVisibilityOverrides
        {
            [EnumFlags]
            public InteractionMode OverrideModes;
            public MarkerConfigKeySerializedDictionary KeyOverrides;
        }

        /// <summary>
        /// Compared with MarkerType and cast to int to look up this type's display toggle in the
        /// settings.
        /// </summary>
        public ObjectMarkerData.EMarkerType MarkerType;

        /// <summary>
        /// Shared by every marker type: the player's marker size setting and the radii the
        /// marker positioner last set.
        /// </summary>
        public static float markerMultiplierSetting = 1f;
        public static float fadeoutRadius;
        public static float focusRadius;
        /// <summary>
        /// The sort order used for markers of this type.
        /// </summary>
        public EMarkerSortOrder SortOrder;
        
        /// <summary>
        /// A mode must be fully contained in these flags for the marker to show in it.
        /// </summary>
        [EnumFlags]
        public InteractionMode RequiredModes;
        [EnumFlags]
        public InteractionMode HiddenByModes; //takes precedence over required modes

        /// <summary>
        /// Used as is in the None mode and when no override matches. In that case _activeConfig
        /// refers to this same instance.
        /// </summary>
        public MarkerVisibilityConfig DefaultConfig;
        
        /// <summary>
        /// Searched in list order; the first match wins.
        /// </summary>
        [Tooltip("Will take first override entry with matching modes.")]
        public List<MarkerVisibilityOverrides> ConfigOverrides = new List<MarkerVisibilityOverrides>();

        /// <summary>
        /// The config the properties below read from, set by UpdateActiveConfig.
        /// </summary>
        public MarkerVisibilityConfig _activeConfig;

        public float BaseScale => _activeConfig.BaseScale;
        public float FocusRadius => _activeConfig.FocusRadius;
        public float FadeoutRadius => _activeConfig.FadeoutRadius;
        public float NearDistance => _activeConfig.NearDistance;
        public float FarDistance => _activeConfig.FarDistance;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateActiveConfig(InteractionMode m)
        {
            // None always selects the default config, and no override is searched.
            if (m == InteractionMode.None)
            {
                _activeConfig = DefaultConfig;
                return;
            }
            
            for (var i = 0; i < ConfigOverrides.Count; i++)
            {
                // HasFlag(m) requires every bit of m to be set in OverrideModes.
                if (ConfigOverrides[i].OverrideModes.HasFlag(m))
                {
                    // A new instance is created so that applying override values never writes into
                    // DefaultConfig.
                    _activeConfig = new MarkerVisibilityConfig();

                    // Each public field is copied from the default, then replaced if a key
                    // override exists. Example: default NearDistance 100 and FarDistance 300 with
                    // an override {FarDistance: 500} gives NearDistance 100 and FarDistance 500.
                    var values = _activeConfig.GetType().GetFields();
                    for (var index = 0; index < values.Length; index++)
                    {
                        var field = values[index];
                        if (field == null)
                            continue;

                        field.SetValue(_activeConfig, field.GetValue(DefaultConfig));

                        // A field whose name does not parse as a MarkerConfigKey keeps the default
                        // value.
                        if (System.Enum.TryParse(field.Name, out MarkerConfigKey key) && ConfigOverrides[i].KeyOverrides.ContainsKey(key))
                        {
                            field.SetValue(_activeConfig, ConfigOverrides[i].KeyOverrides[key]);
                        }
                    }
                    return;
                }
            }

            // No override matched this mode, so the default config is used.
            _activeConfig = DefaultConfig;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool VisibleBasedOnDistance(float distance)
        {
            // The cutoff is the sum of the two distances. With NearDistance 50 and FarDistance
            // 200, the marker shows below 250 and not at 250.
            return distance < NearDistance + FarDistance;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool VisibleBasedOnMode(InteractionMode m)
        {
            // Hidden takes precedence over required, and both need every bit of m to be present.
            if (m == InteractionMode.None) return true; //docked/in-horizon, show all markers

            if(HiddenByModes.HasFlag(m)) return false; //if this marker is hidden by this mode, return false

            return RequiredModes.HasFlag(m); //return true if m is in require modes flags
        }

        /// <summary>
        /// The checks run in order, and the first decisive one wins. The local player must have an
        /// embodied craft; the ability marker tied to AbilityMarkers always shows; a hidden marker
        /// with no target lock is hidden; otherwise the current mode decides.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool VisibleBasedOnPlatform(ObjectMarkerData marker, ScanComponent scanner)
        {
            // Without an embodied local craft, no marker is shown.
            if (Player.LocalPlayer == null ||
                Player.LocalPlayer.SpaceCraft == null ||
                Player.LocalPlayer.SpaceCraft.embodiment == false)
                return false;

            if (marker.MarkerType.HasFlag(ObjectMarkerData.EMarkerType.Ability) && UI.Ingame.HUD.MaterialDisplay.MarkerSystem.AbilityMarkers.Instance.AffiliatedData == marker)
                return true;

            // A target lock keeps a hidden marker in play.
            if (marker.TargetLock == null && marker.MarkerHidden)
                return false;

            InteractionMode currentMode;
            
            try
            {
                // Without a scan component the marker is not shown in any mode.
                if (scanner == null)
                    return false;

                var carry = scanner.GetComponent<CarryableObject>();

                // An object carried by the local player is always shown, whatever the mode.
                var carried = carry != null && carry.Carrier is Player p && p == Player.LocalPlayer;

                if (carried)
                    return true;

                currentMode = Player.LocalPlayer.Mode;
            }
            catch (System.Exception e)
            {
                // Any exception thrown while reading the carrier or the mode is logged as a
                // warning and hides the marker.
                Debug.LogWarning($"Unhandled error for marker visibility determination: {e}");
                
                return false;
            }

            // Modes other than Dogfight, Focus and None hide the marker.
            return currentMode switch
            {
                InteractionMode.Dogfight => GetIsVisibleInDogfightMode(marker, scanner),
                InteractionMode.Focus => GetIsVisibleInFocusMode(marker),
                InteractionMode.None => GetIsVisibleInNormalMode(marker, scanner),
                _ => false
            };
        }

        /// <summary>
        /// The type's display toggle must be checked first. If it is, isHiding narrows visibility
        /// to structures while HideStructures is off.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool VisibleBasedOnSettings(bool isHiding)
        {
            if (!SettingsHolder.Instance.MarkerToggles.ShouldDisplayAsChecked((int)MarkerType))
                return false;

            if (isHiding)
                return MarkerType == ObjectMarkerData.EMarkerType.Structure && !SettingsHolder.Instance.MarkerToggles.HideStructures;

            // Structures are hidden when HideStructures is set.
            if (MarkerType == ObjectMarkerData.EMarkerType.Structure && SettingsHolder.Instance.MarkerToggles.HideStructures)
                return false;
            else if (MarkerType == ObjectMarkerData.EMarkerType.Defect && 
                     (!SettingsHolder.Instance.MarkerToggles.ShowHostileDefects && 
                      OrbitObject.Find(SettingsHolder.Instance.MarkerToggles.SelectedDefect) is SpaceCraftEVA &&
                      PlatformManager.Instance.CurrentScene != null) && PlatformManager.Instance.CurrentScene.InService.Value!= "HorizonScene")
                return false;

            return true;
        }
        
        
        /// <summary>
        /// Only the local carrier or a known position allows the marker. Any one of the three scan
        /// checks is enough.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ScanFlagsCarryableCheck(CarryableObject carryable, ScanComponent scanner)
        {
            // No carryable component means the check fails at once, before the scanner is read.
            if(carryable == null)
                return false;

            if (carryable.Carrier is Player p && p == Player.LocalPlayer)
                return true;

            if (scanner.HasMeta(ScanFlags.Position, out var _))
                return true;

            if (scanner.GetModuleFlag(PlayerDesiredFlags.RadarPosition))
                return true;

            if (scanner.PlayerHasMeta(ScanFlags.Position, out var _))
                return true;

            return false;
        }
    }
}
