using System.Collections.Generic;
using ResourceAssets;
using SYSALIN.Client.PlayerData;
using UnityEngine;
using UnityEngine.Rendering;

namespace SYSALIN.Client.Player
{
    public partial class PlayerCharacterCustomization : IPlayerControl
    {
        /// <summary>
        /// True while the owned character shows its first-person view.
        /// </summary>
        public bool _firstPerson;

        /// <summary>
        /// Whether the player this character belongs to is the local client. Before a player is
        /// set, the photon view's ownership decides.
        /// </summary>
        public bool IsPlayerLocal
        {
            get { return _player != null ? _player.IsLocal : photonView != null && photonView.IsMine; }
        }

        /// <summary>
        /// Adds the renderer to the list kept for the skin key; a missing renderer is skipped.
        /// </summary>
        public void SetMeshRef(IUnlockableDataContainer key, SkinnedMeshRenderer renderer)
        {
            if (key == null || renderer == null)
                return;
            if (!MeshRends.TryGetValue(key, out var list))
            {
                list = new List<SkinnedMeshRenderer>();
                MeshRends[key] = list;
            }
            if (!list.Contains(renderer))
                list.Add(renderer);
        }

        /// <summary>
        /// Applies the cosmetics found in the player's own properties, as a property update would.
        /// </summary>
        public void LoadPlayerCosmetics()
        {
            if (_player == null)
                return;
            OnPlayerLocalCustomizationUpdate(_player.CustomProperties);
        }

        public void OnFirstPerson(bool firstPerson)
        {
            _firstPerson = firstPerson;
            UpdateRenderMaterial();
        }

        public void OnThirdPerson()
        {
            _firstPerson = perspectiveMonitor != null && perspectiveMonitor.FirstPerson;
            UpdateRenderMaterial();
        }

        /// <summary>
        /// In first person the owned character's body (all but the arms) only casts shadows, so it
        /// does not block the camera; otherwise every renderer draws normally.
        /// </summary>
        public void UpdateRenderMaterial()
        {
            var mode = _firstPerson && IsMyPlayableCharacter ? ShadowCastingMode.ShadowsOnly : ShadowCastingMode.On;
            foreach (var r in new Renderer[] { helmetRenderer, shoulderRenderer, chestRenderer, suitRenderer })
            {
                if (r != null)
                    r.shadowCastingMode = mode;
            }
            if (armRenderer != null)
                armRenderer.shadowCastingMode = ShadowCastingMode.On;
        }

        /// <summary>
        /// Tints the projection copy with the color; a null color leaves it as it is.
        /// </summary>
        void IPlayerControl.SynPlayerColor(ProjectionColorCosmetic color)
        {
            if (color == null || projectionController == null)
                return;
            var mat = projectionController.GetMaterial();
            if (mat != null)
                mat.color = color.color;
        }

        /// <summary>
        /// Applies a color scheme, armor pattern, projection color, projection or mesh part (a
        /// listed asset as its asset) directly and returns true; for anything else (null) returns
        /// false. A mesh part takes the player's colour scheme and pattern.
        /// </summary>
        bool IPlayerControl.SynPlayerPart(object part, bool isVisible)
        {
            switch (part)
            {
                case IResourceAsset listed when listed.Asset != null:
                    return (this as IPlayerControl).SynPlayerPart(listed.Asset, isVisible);
                case IMeshCosmetic mesh:
                    var key = mesh is HelmetCosmetic ? SkinKeys.HELMET : mesh is ShoulderCosmetic ? SkinKeys.shoulder : mesh is ChestCosmetic ? SkinKeys.CHEST : SkinKeys.ARM;
                    var renderers = CharacterCustomizationUtils.ApplyMeshItem(mesh, key, GetPlayerColorScheme(PlayerCustomizationKeys.PLAYER_COLOR), GetPlayerArmorPattern(PlayerCustomizationKeys.PLAYER_ARMOR_PATTERN), MeshRends);
                    if (renderers != null && projectionController != null)
                    {
                        projectionController.SetMaterialRenderers(renderers);
                        projectionController.UpdateMaterialIndex();
                    }
                    return true;
                case ColorSchemeCosmetic scheme:
                    ApplyColorScheme(scheme);
                    return true;
                case ArmorPatternCosmetic pattern:
                    ApplyArmorPattern(pattern);
                    return true;
                case ProjectionColorCosmetic projectionColor:
                    (this as IPlayerControl).SynPlayerColor(projectionColor);
                    return true;
                case ProjectionCosmetic projection when projectionController != null:
                    projectionController.SetProjection(projection);
                    return true;
                default:
                    return false;
            }
        }
    }
}
