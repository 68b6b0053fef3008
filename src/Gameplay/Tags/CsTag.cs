/*
 * Defines a tag asset, created from the asset menu, that carries a container guid for resource
 * lookup and a set of player-facing display properties. Name and tagText both return the asset's
 * own name, while ToString returns the localized display name. As a result, code using Name and
 * code using ToString show different text for the same tag.
 */
using System;
using System.Runtime.CompilerServices;
using Code.Utilities.Attributes;
using ResourceAssets;
using UnityEngine;

namespace Gameplay.Tags
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tag")]
    public partial class CsTag : ScriptableObject, ISelfReferencingResourceAsset
    {
        public enum DisplayType
        {
            Minor,
            Major
        }
        /// <summary>
        /// All information about how to display this tag to the player
        /// </summary>
        [Serializable]
        public struct PlayerFacingProperties
        {
            /// <summary>
            /// Is this tag visible to the player in any way
            /// </summary>
            [BoolToggleButtons("Show on Tooltip", "Hide")]
            public bool PlayerFacing;
            /// <summary>
            /// The name that would be shown to players for this word.
            /// </summary>
            public DefaultableLocalizedString Name;
            /// <summary>
            /// The color that would be shown to players for this word
            /// </summary>
            public Color Color;
            /// <summary>
            /// If the word should be a major or minor tag
            /// </summary>
            public DisplayType DisplayType;
        }
        
        
        /// <summary>
        /// Decides how and whether players see the tag, and ToString reads its Name.
        /// </summary>
        public PlayerFacingProperties DisplayProperties;

        /// <summary>
        /// The tag's own name, as lists and logs show it.
        /// </summary>
        public string Name => name;

        /// <summary>
        /// Gives the same value as Name, which is the asset name rather than the display name.
        /// </summary>
        public string tagText => name;
        
        [SerializeField]
        public GUIDUnion containerGuid;

        /// <summary>
        /// Reads and writes the serialized containerGuid field directly.
        /// </summary>
        public GUIDUnion ContainerGuid { [MethodImpl(MethodImplOptions.NoInlining)] get => containerGuid; [MethodImpl(MethodImplOptions.NoInlining)] set => containerGuid = value; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Returns the localized player-facing name, not the asset name.
            return DisplayProperties.Name.String;
        }
    }
}
