/*
 * Holds the state of one object marker as a set of EventVariables (level, hit points, shields,
 * distance, flags) that views bind to. It also holds the marker's type, affiliation, modifiers,
 * aggro state, name and icon. Derived properties such as LockedOn and ShowHealthBarCondition
 * combine these values. The health bar helpers, the distance label and the destroyed check read
 * them, and Dispose releases every variable that was created.
 */
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Game.Player;
using SYSALIN.Objects;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Object;
using SYSALIN.Ship.TargetLocking;
using SYSALIN.Space;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.UIElements;
using UnityEngine.Video;
using VFX.Stealth;
using Sirenix.OdinInspector;
using SYSALIN.Ship;
using SYSALIN.Client.Player;
using SYSALIN.Ship.Modules.Weapons.SpacecraftTurrets;
using SYSALIN.Input;
using SYSALIN.Client.UI;
using Gameplay;
using Gameplay.Tags;
using UnityEngine.Events;
using SYSALIN.Ship.Scanning;
using SYSALIN.Game.SpaceObjects;

namespace UI.ObjectMarker
{
    [Serializable]
    public partial class ObjectMarkerData : MarkerPosition, IDisposable
    {
        /// <summary>
        /// The class name for the modifier styling.
        /// </summary>
        public const string MARKER_MODIFIER = "marker-modifier";

        /// <summary>
        /// Maps each modifier flag to its style class, so a combined value such as Highlight |
        /// Elite can map to both classes.
        /// </summary>
        public StyleFlagDictionary<EMarkerModifiers> MarkerModifierStyles = new()
        {
            {
                EMarkerModifiers.Highlight,
                "marker-mod-highlight"
            },
            {
                EMarkerModifiers.Elite,
                "marker-mod-elite"
            }
        };
        /// <summary>
        /// Bit flags, so a marker can hold more than one type, for example Turret | Structure.
        /// </summary>
        [Flags]
        public enum EMarkerType
        {
            None = 0,
            /// <summary>
            /// Bit 0 is not used. The first type starts at 1 &lt;&lt; 1, so every type keeps a
            /// distinct bit.
            /// </summary>
            Ability = 1 << 1,
            Quest = 1 << 2,
            SpaceCraft = 1 << 3,
            Item = 1 << 4,
            Structure = 1 << 5,
            Turret = 1 << 6,
            Defect = 1 << 7,
            Player = 1 << 8,
            HullBreach = 1 << 9,
            CarePackage = 1 << 10,
            Urgency = 1 << 11,
            Activity = 1 << 12,
            PlayerShip = 1 << 13,
            NPCShip = 1 << 14,
            NPCDerelict = 1 << 15,
            NPC = 1 << 16,
            Vehicle = 1 << 17,
            Power = 1 << 18,
            PiraEncounter = 1 << 19,
            InProgress = 1 << 20,
            GhostShip = 1 << 21,
            /// <summary>
            /// DEFAULT is zero, so HasFlag(DEFAULT) is true for every value.
            /// </summary>
            DEFAULT = None,
        }
        public EMarkerType MarkerType;

        [Flags]
        public enum EAffiliation
        {
            None = 0,
            Enemy = 1 << 1,
            Neutral = 1 << 2,
            Ally = 1 << 3,
            Quest = 1 << 4,
            Defect = 1 << 5,
            Metem = 1 << 6,
            Wreck = 1 << 7,
            Urgency = 1 << 8,
            Friendly = 1 << 9,
            Test = 1 << 10,
            /// <summary>
            /// Any sets every bit, so every affiliation flag, present or future, is contained in
            /// it.
            /// </summary>
            Any = ~0,
        }
        public EAffiliation Affiliation;

        /// <summary>
        /// Highlight uses bit 0, unlike the other two flag enums here.
        /// </summary>
        [Flags]
        public enum EMarkerModifiers
        {
            None = 0,
            Highlight = 1 << 0,
            Elite = 1 << 1,
        }
        public EMarkerModifiers MarkerModifiers;

        /// <summary>
        /// A plain enum, not marked as flags.
        /// </summary>
        public enum EAggro
        {
            None,
            Player,
            Other,
            Investigating,
            Neutral
        }
        public EAggro AggroState = EAggro.None;

        public RarityType Rarity;
        public bool IsStealthed = false;
        public long AbilityChannelTimeMS = 0;
        public bool AbilityDirectionInverted = false;
        public bool MarkerHidden = false;
        public bool ForceHideLabel = false;
        public bool ForceHideHealthBar = false;
        public bool IsFocused = false;

        public EventVariable<int> Level;
        public EventVariable<float> MaxShieldEnergy;
        public EventVariable<float> ShieldEnergy;
        public EventVariable<float> HitPoints;
        public EventVariable<float> MaxHp;
        public EventVariable<float> Distance;
        public EventVariable<string> DistanceLabel;

        /// <summary>
        /// Each is created by the subclass that fills the marker. Any that is never created stays
        /// null.
        /// </summary>
        public EventVariable<bool> ShowHealthBar, Invulnerable, Enabled, Scanned;

        /// <summary>
        /// A null TargetLock means LockedOn is false and ShowHealthBarCondition relies on damage or
        /// focus alone.
        /// </summary>
        public TargetLock TargetLock;

        public DefaultableLocalizedString AdditionalText;

        public GUIDUnion FollowTargetGuid;

        /// <summary>
        /// Unique id of the marked object, -1 once looked up and none was found; 0 until looked
        /// up (see IsCached).
        /// </summary>
        public int Id;
        /// <summary>
        /// -1 until a lock-on target id is stored.
        /// </summary>
        public int lockOnTargetId = -1;
        public Tri IsVisible = Tri.Yes;
        public bool SpawnMarker;
        public float AbilityTime;
        public float DistanceToObject;

        /// <summary>
        /// What the marker stands for (an Activity, a spawner...), read back with pattern tests.
        /// </summary>
        public object DataCarrier;

        public string MarkerName;
        public string IconName;
        public string SpriteName;
        public string WorldSpriteName;
        public string IconBundle;
        public string SpriteBundle;
        public string WorldSpriteBundle;
        public string AdditionalIconPath;
        public Sprite Sprite;

        public bool shouldScan;
        public string bestName;
        public string description;
        public MarkerCluster cluster;

        public bool DistanceVisibility;
        public UIDocument Doc;
        public bool IsInRange;
        public string MarkerPath;
        public Transform MarkerTarget;
        public bool Visibility;
        public Client.Player.Interactions.ContextInfo ContextInfo;

        /// <summary>
        /// Markers grouped together on screen; outOfRange tells the tooltip to show the out of
        /// range text.
        /// </summary>
        public class MarkerCluster
        {
            public bool outOfRange;
        }

        /// <summary>
        /// Left empty for serialization and for subclasses such as OrbitObjectMarker, which fill
        /// the variables themselves.
        /// </summary>
        public ObjectMarkerData()
        {
        }

        /// <summary>
        /// A marker described by a context info; its name and description follow the info's texts.
        /// </summary>
        public ObjectMarkerData(Client.Player.Interactions.ContextInfo contextInfo)
        {
            ContextInfo = contextInfo;
            // Reads the texts at construction time. The locale argument is not used by Localize.
            Localize(null);
        }

        /// <summary>
        /// Takes the name and description again from the context info's texts, for the current
        /// locale.
        /// </summary>
        public void Localize(Locale locale)
        {
            // A marker without context info keeps the names it has.
            if (ContextInfo == null)
                return;

            // A missing header or body text yields null rather than an empty string.
            bestName = ContextInfo.headerTextDefaultable?.GetLocalizedString();
            description = ContextInfo.bodyTextDefaultable?.GetLocalizedString();
            // MarkerName follows bestName, so a null header clears it as well.
            MarkerName = bestName;
        }

        public bool IsNPC => MarkerType.HasFlag(EMarkerType.NPC);

        /// <summary>
        /// True once the unique id of the marked object has been looked up.
        /// </summary>
        public bool IsCached() => Id != 0;

        /// <summary>
        /// True only in the Locked state. Every other lock state counts as not locked.
        /// </summary>
        public bool LockedOn
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get  
            {
                if (TargetLock is null) return false;

                return TargetLock.State is TargetLockState.Locked;
            }
        }

        /// <summary>
        /// Needs HitPoints and MaxHp to be set. For example, 80 of 100 counts as damaged, and 100
        /// of 100 does not.
        /// </summary>
        public bool HasReceivedDamage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => HitPoints.Value < MaxHp.Value;
        }
        
        public bool HasHealth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => MaxHp.Value > 0;
        }
        
        /// <summary>
        /// With the bar set but HitPoints equal to MaxHp, the result is false unless the target is
        /// locked or focused.
        /// </summary>
        public bool ShowHealthBarCondition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => (ShowHealthBar.Value && HasReceivedDamage) || LockedOn || IsFocused;
        }
        
        /// <summary>
        /// Disposes every EventVariable that exists, including Icon from the base class, and skips
        /// any that were never created.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Dispose()
        {
            if (Level != null)
                Level.Dispose();
            if (MaxHp != null)
                MaxHp.Dispose();
            if (HitPoints != null)
                HitPoints.Dispose();
            if (Distance != null)
                Distance.Dispose();
            if (DistanceLabel != null)
                DistanceLabel.Dispose();
            if (ShowHealthBar != null)
                ShowHealthBar.Dispose();
            if (Icon != null)
                Icon.Dispose();
            if (Enabled != null)
                Enabled.Dispose();
            if (Scanned != null)
                Scanned.Dispose();
            if (ShieldEnergy != null)
                ShieldEnergy.Dispose();
            if (MaxShieldEnergy != null)
                MaxShieldEnergy.Dispose();
            if (Invulnerable != null)
                Invulnerable.Dispose();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Level must be set, or reading Level.Value throws.
            return $"{MarkerType} - {FollowTargetGuid} - Level: {Level.Value}";
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateDistance()
        {
            // With no follow target the label is empty. Otherwise it is the distance truncated to
            // an integer, so 123.7 becomes "123m".
            DistanceLabel.Value = FollowTarget == null ? "" : $"{(int)Distance.Value}m";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TryHideHealthBar()
        {
            // Can only turn the bar off, and only when nothing still calls for it.
            if (!ShowHealthBarCondition)
                ShowHealthBar.Value = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void TryShowHealthBar(bool focused = false)
        {
            // Elite markers always show the bar. Other markers show it only when focused and
            // locked on; otherwise the value is left as it is.
            if (MarkerModifiers.HasFlag(EMarkerModifiers.Elite))
                ShowHealthBar.Value = true;
            else if(focused && LockedOn)
                ShowHealthBar.Value = true;
        }

        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CheckIfTargetDestroyed()
        {
            // Defect markers are never reported as destroyed.
            if (Affiliation.HasFlag(EAffiliation.Defect))
                return false;

            if (HitPoints.Value <= 0f)
                return true;

            // A missing Enabled variable counts as destroyed, the same as an Enabled value of
            // false.
            if (Enabled != null)
            {
                if (Enabled.Value == false)
                    return true;
            }
            else
                return true;

            return false;
        }
    }
}
