/*
 * Static helpers that turn Photon custom properties and serialized PlayerPerk JSON into HUD
 * values: colors, role, projection cosmetics and rank. OnPlayerPropertiesUpdate is the entry point
 * the buddy panel calls, and it applies only the keys present in the changed set. The static
 * constructor sets the projection key names, which PlayerMarkerVE also reads from remote data.
 */
using System.Collections.Generic;
using SYSALIN.Client;
using SYSALIN.Client.PlayerData;
using SYSALIN.Ship.Modules;
using ExitGames.Client.Photon;

namespace UI.MainHUD
{
    public class PlayerDataHelper
    {
        static PlayerDataHelper()
        {
            projectionColorKey = "ProjectionColor";

            projectionKey = "Projection";
        }

        /// <summary>
        /// Keys absent from changedProps leave the data untouched. When SecondaryColor_Hex and
        /// CurrentCosmetic arrive together, the cosmetic's tertiaryTint is written second and wins.
        /// </summary>
        public static void OnPlayerPropertiesUpdate(Hashtable changedProps, SharedPlayerHUDData data)
        {
            if (changedProps.TryGetValue("SecondaryColor_Hex", out var hexColor1))
            {
                data.hexColor1 = JsonManager.FromJson<string>((string)hexColor1);
            }

            if (changedProps.TryGetValue("CurrentCosmetic", out var serializedPerks))
            {
                // CurrentCosmetic is an object array whose first element is PlayerPerk JSON; its
                // tryParse member feeds the role and projection lookups.
                PlayerPerk perks = JsonManager.FromJson<PlayerPerk>((string)((object[])serializedPerks)[0]);
                data.hexColor1 = perks.tertiaryTint;
                data.Role.Value = PlayerDataHelper.GetPlayerRole(perks.tryParse);
                data.ProjectionColor.Value = GetProjectionColor(perks.tryParse);
                data.Projection.Value = GetProjection(perks.tryParse);
            }

            if (changedProps.TryGetValue("Rank", out var rank))
            {
                data.Rank.Value = (int)rank;
            }
        }

        /// <summary>
        /// Parses one PlayerPerk into a one-entry perk map. The key is the numeric catalogItemID
        /// when it is non-default, otherwise stringCatalogItemID, and the value is the perk's
        /// level.
        /// </summary>
        public static EPlayerRole GetPlayerRole(object serializedPerks)
        {
            PlayerPerk perks = JsonManager.FromJson<PlayerPerk>((string)serializedPerks);
            Dictionary<GUIDUnion, int> currentPerks = new()
            {
                {
                    new GUIDUnion(perks.catalogItemID != default ? perks.catalogItemID.ToString() : perks.stringCatalogItemID), perks.level
                }
            };

            return GetPlayerRole(currentPerks);
        }

        /// <summary>
        /// Checks modules in the fixed order SUPPORT, DAMAGE, MOBILITY, UTILITY, and the first with
        /// a matching perk decides. A map holding both a damage and a utility perk therefore yields
        /// DAMAGE, and no match gives None.
        /// </summary>
        public static EPlayerRole GetPlayerRole(Dictionary<GUIDUnion, int> currentPerks)
        {
            if (PlayerProgressManager.instance.ContainsPerkOfModule(EModuleType.SUPPORT, currentPerks) != null)
            {
                return EPlayerRole.SUPPORT;
            }
            else if (PlayerProgressManager.instance.ContainsPerkOfModule(EModuleType.DAMAGE, currentPerks) != null)
            {
                return EPlayerRole.DAMAGE;
            }
            else if (PlayerProgressManager.instance.ContainsPerkOfModule(EModuleType.MOBILITY, currentPerks) != null)
            {
                return EPlayerRole.MOBILITY;
            }
            else if (PlayerProgressManager.instance.ContainsPerkOfModule(EModuleType.UTILITY, currentPerks) != null)
            {
                return EPlayerRole.UTILITY;
            }
            else
            {
                return EPlayerRole.None;
            }
        }

        /// <summary>
        /// Reads the PlayerPerk JSON stored under the ProjectionColor key and returns its catalog
        /// item when that is a ProjectionColorCosmetic, otherwise null.
        /// </summary>
        public static ProjectionColorCosmetic GetProjectionColor(Hashtable props)
        {
            PlayerPerk perks = JsonManager.FromJson<PlayerPerk>((string)props[PlayerDataHelper.projectionColorKey]);
            return perks.ToCatalogItem() as ProjectionColorCosmetic;
        }

        public static ProjectionCosmetic GetProjection(Hashtable props)
        {
            PlayerPerk perks = JsonManager.FromJson<PlayerPerk>((string)props[PlayerDataHelper.projectionKey]);
            return perks.ToCatalogItem() as ProjectionCosmetic;
        }

        /// <summary>
        /// The stored value is unboxed straight to int, so it must be a boxed int.
        /// </summary>
        public static int GetRank(Hashtable props)
        {
            return (int)props["Rank"];
        }

        public static int GetEndgameRank(Hashtable props)
        {
            return (int)props["SeasonRank"];
        }

        public static string GetPlayerCloudID()
        {
            return VoipManager.Instance.cloudID;
        }

        public static string projectionColorKey;
        public static string projectionKey;
    }
}
