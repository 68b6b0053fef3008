/*
 * A data-table asset, created from the editor asset menu, that gathers shared UI resources. It
 * holds cursor textures, context-info entries for locked, host-only or unavailable states, an
 * input action asset, localized strings for room and connection status, and a list that pairs
 * referenced objects with large sprites. Only GetBigSprite contains logic.
 */
using System.Collections.Generic;
using Client.Player.Interactions;
using ResourceAssets;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.InputSystem;

namespace UI.Core
{
    /// <summary>
    /// Container for special communication lines for various states of being
    /// </summary>
    [CreateAssetMenu(fileName = "UIHelperData", menuName = "SYSALIN/Data Tables/UI Helper Context Info Table")]
    public class UIHelperData : DataTable<UIHelperData>
    {
        [System.Serializable]
        public class BigSpriteReference
        {
            public CloneStarObjectRef Reference;
            public Sprite Sprite;
        }

        public Texture2D MouseCursorTexture;
        public Texture2D EmptyCursorTexture;

        /// <summary>
        /// FormerlySerializedAs lets assets saved under the earlier field name load into this
        /// field.
        /// </summary>
        [FormerlySerializedAs("LockedContextInfo")]
        public ContextInfo LockedByRankContextInfo;
        public ContextInfo LockedByPerkContextInfo;
        public ContextInfo LockedByAchievementContextInfo;
        public ContextInfo HostOnlyContextInfo;
        public ContextInfo ShareSessionUnlockContextInfo;
        public ContextInfo PlayerSharedUnlockContextInfo;
        public ContextInfo NotAvailableInContextInfo;
        public ContextInfo EndRunContextInfo;
        public ContextInfo SaveProgressContextInfo;
        public ContextInfo EmptyContextInfo;
        public InputActionAsset InputAsset;

        public DefaultableLocalizedString RoomDoesNotExist;
        public DefaultableLocalizedString RoomFull;
        public DefaultableLocalizedString RoomPrivate;
        public DefaultableLocalizedString RoomIsModded;
        public DefaultableLocalizedString NoRoomsFound;
        public DefaultableLocalizedString Connecting;
        public DefaultableLocalizedString Connected;
        public DefaultableLocalizedString Disconnected;

        public List<BigSpriteReference> BigSpriteReferences;

        /// <summary>
        /// Searches BigSpriteReferences in order, comparing each entry's AssetGUID with the given
        /// GUID. The first match is returned, so a later duplicate is never reached. Null means no
        /// entry matched.
        /// </summary>
        public Sprite GetBigSprite(GUIDUnion guid)
        {
            foreach (var reference in BigSpriteReferences) {
                if (reference.Reference.AssetGUID == guid)
                    return reference.Sprite;
            }

            return null;
        }
    }
}
