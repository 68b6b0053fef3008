/*
 * Applies a player's cosmetics to the character's renderers and keeps them in step with Photon
 * custom properties. Awake maps skin keys to renderers and hooks first/third-person switching.
 * Start hands the component to PlayerCharacterData, saving cosmetics for the local owner and
 * loading them for other players. While enabled, the component receives Photon room callbacks.
 * Property changes for the tracked player re-apply the projection, color scheme and armor pattern,
 * each resolved from preset overrides before the player's own unlockables. CharacterProjection
 * keeps a per-instance projection material copy and swaps it into matching renderer slots.
 */
using SYSALIN.Game;
using SYSALIN.Game.Player;
using SYSALIN.Network;
using SYSALIN.Ship.Object;
using SYSALIN.Client.PlayerData;
using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;
using ResourceAssets;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;
using UnityEngine.Rendering;
using System;

namespace SYSALIN.Client.Player
{
    public partial class PlayerCharacterCustomization : MonoBehaviour, IInRoomCallbacks
    {
        /// <summary>
        /// Static, so shared by every instance; OnDestroy of any instance resets it to false.
        /// </summary>
        public static bool _showLocalPlayerHelmet;
        
        public static bool ShowLocalPlayerHelmet
        {
            get { return _showLocalPlayerHelmet; }
            set { _showLocalPlayerHelmet = value; }
        }

        [SerializeField]
        public PhotonView photonView;

        [Header("Projection variation")]
        [SerializeField]
        public PlayerCharacterProjectionController projectionController;

        [Header("Head/Helmet renderers")]
        [SerializeField]
        public SkinnedMeshRenderer helmetRenderer;

        [Header("Shoulder/Detail")]
        [SerializeField]
        public SkinnedMeshRenderer shoulderRenderer;

        [Header("Chest/Bust/Collar/Torso renderers")]
        [SerializeField]
        public SkinnedMeshRenderer chestRenderer;

        [Header("Suit renderers")]
        [SerializeField]
        public SkinnedMeshRenderer suitRenderer;
        [SerializeField]
        public SkinnedMeshRenderer armRenderer;

        [Header("Flashlight")]
        [SerializeField]
        public Light flashlight;

        public readonly AutoUnsubscribeCollection _listeners = new AutoUnsubscribeCollection();

        public bool IsMyPlayableCharacter
        {
            get { return photonView.IsMine; }
        }

        /// <summary>
        /// True when IsPlayerLocal is false, or when it is true but this client does not own the
        /// PhotonView.
        /// </summary>
        public bool IsPlayerColorApplicable
        {
            get {
                var colorApplicableForNonIslanders = IsPlayerLocal == false;
                var colorApplicableForLocalCharClonedIslander = IsPlayerLocal && !photonView.IsMine;
                return colorApplicableForNonIslanders || colorApplicableForLocalCharClonedIslander;
            }
        }

        public Photon.Realtime.Player _player;
        public bool _isCharacterUCC;

        /// <summary>
        /// Each skin container maps to the renderers it affects; the helmet renderer is listed
        /// under three keys.
        /// </summary>
        public Dictionary<IUnlockableDataContainer, List<SkinnedMeshRenderer>> MeshRends;

        public Opsive.UltimateCharacterController.ThirdPersonController.Character.PerspectiveMonitor perspectiveMonitor;

        public readonly Dictionary<string, GUIDUnion> _previewOverrides = new Dictionary<string, GUIDUnion>();

        public void Awake()
        {
            // A capacity of 8 leaves room for the six keys added below.
            MeshRends = new Dictionary<IUnlockableDataContainer, List<SkinnedMeshRenderer>>(8);
            SetMeshRef(SkinKeys.ARM, armRenderer);
            SetMeshRef(SkinKeys.CHEST, chestRenderer);
            SetMeshRef(SkinKeys.HELMET_BASE, helmetRenderer);
            SetMeshRef(SkinKeys.HELMET, helmetRenderer);
            SetMeshRef(SkinKeys.face, helmetRenderer);
            SetMeshRef(SkinKeys.shoulder, shoulderRenderer);

            _isCharacterUCC = false;
            // Characters with Ultimate Character Controller locomotion get first/third-person
            // callbacks from its PerspectiveMonitor. All others go straight to the third-person
            // setup.
            if (gameObject.GetComponent<Opsive.UltimateCharacterController.ThirdPersonController.Character.UltimateCharacterLocomotion>() is not null)
            {
                _isCharacterUCC = true;
                perspectiveMonitor = gameObject.GetComponent<Opsive.UltimateCharacterController.ThirdPersonController.Character.PerspectiveMonitor>();
                perspectiveMonitor.AnimationStarted += OnFirstPerson;
                perspectiveMonitor.AnimationCompleted += OnThirdPerson;
            } else
            {
                OnThirdPerson();
            }
        }

        public void Start()
        {
            // The owning local character refreshes its render material on each perspective switch
            // and saves its cosmetics. Every other character only registers with
            // PlayerCharacterData.
            if (IsPlayerLocal && IsMyPlayableCharacter)
            {
                if (_isCharacterUCC)
                {
                    perspectiveMonitor.AnimationStarted += delegate (bool v)
                    {
                        if (v)
                        {
                            UpdateRenderMaterial();
                            Log.Debug("Upp.");
                        } else
                        {
                            UpdateRenderMaterial();
                            Log.Debug("Down.");
                        }
                    };
                }


                PlayerData.PlayerCharacterData.SetPlayer(this);

                if (IsPlayerLocal)
                    PlayerData.PlayerCharacterData.SaveCosmetic(false, false);
            } else
            {
                PlayerData.PlayerCharacterData.SetPlayer(this);
            }

            // Cosmetics of non-local characters are loaded from their player data.
            if (!IsPlayerLocal)
                LoadPlayerCosmetics();
        }

        public bool _helmetMask;
        public void OnLifeformStateChanged(ILifeform lifeform, LifeState state, DeathCause arg3)
        {
            // Only a switch to Alive updates helmet visibility.
            if (state != LifeState.Alive)
                return;

            // Acts only when _helmetMask equals the flag. With ShowLocalPlayerHelmet true and
            // _helmetMask true, the mask becomes false, the helmet renderer is hidden and the
            // shoulder renderer is shown. When the two already differ, nothing changes.
            if (_helmetMask == ShowLocalPlayerHelmet)
            {
                _helmetMask = !ShowLocalPlayerHelmet;
                helmetRenderer.enabled = _helmetMask;

                shoulderRenderer.enabled = ShowLocalPlayerHelmet;
            }
        }

        public void OnEnable()
        {
            // Registered for IInRoomCallbacks only while enabled, so a disabled character gets no
            // property updates.
            PhotonNetwork.AddCallbackTarget(this);
        }

        public void OnDisable()
        {
            PhotonNetwork.RemoveCallbackTarget(this);
        }

        public void OnDestroy()
        {
            _listeners.UnsubscribeAll();
            // Clears the shared helmet flag for every character.
            PlayerCharacterCustomization._showLocalPlayerHelmet = false;
        }


        public void SetPlayer(Photon.Realtime.Player player)
        {
            _player = player;
        }

        public void OnPlayerCloned(global::SYSALIN.Game.Player.Player player)
        {
        }

        /// <summary>
        /// An empty GUID drops the stored preview for that container key, and any other value
        /// replaces it. The owning character skips the swap when local or in first person.
        /// </summary>
        public void PreviewCategory(string containerKey, GUIDUnion guid)
        {
            // Set to preview list
            if (guid.IsEmpty) _previewOverrides.Remove(containerKey);
            else _previewOverrides[containerKey] = guid;

            // Swap category temporarily
            if (IsMyPlayableCharacter && (IsPlayerLocal || perspectiveMonitor.FirstPerson)) 
                return;

            // The GUID must resolve to an ItemClothingCosmetic, whose default asset is then
            // applied; otherwise nothing changes.
            if (!ClientData.iGetPointer<ItemClothingCosmetic>(guid, out var category))
                return;

            SetItem(category);
        }

        public void SetProjection(ProjectionCosmetic proj, ProjectionColorCosmetic colorPresetDef = null)
        {
            // The projection controller is optional. The color is still synced, taken from the
            // argument or else looked up under SHIP_PROJECTION_COLOR.
            if (projectionController != null)
            {
                projectionController.SetProjection(proj);
            }
            (this as IPlayerControl).SynPlayerColor(colorPresetDef ?? GetProjectionColor(PlayerCustomizationKeys.SHIP_PROJECTION_COLOR));
        }

        [ContextMenu("Dump Players' Variation IDs")]
        public void DumpCustomVarsAllPlayers()
        {
            // Editor menu helper that prints each room property key with the SHIP_PROJECTION_COLOR
            // entry of its value, which it casts to a Hashtable.
            var data = PhotonNetwork.CurrentRoom.CustomProperties;

            var sb = new StringBuilder();
            foreach (KeyValuePair<object, object> p in (Dictionary<object, object>)data)
            {
                sb.AppendLine($"Player {p.Key}: ${((Hashtable)p.Value)[PlayerData.PlayerCustomizationKeys.SHIP_PROJECTION_COLOR]}");
            }

            Debug.Log($"Found data: {sb.ToString()}");
        }

        public void SetItem(IResourceAsset obj, IUnlockableDataContainer category, ColorSchemeCosmetic colorScheme = null, ArmorPatternCosmetic patternTexture = null, ProjectionColorCosmetic colorSinglePreset = null, bool isVisible = true)
        {
            // The color scheme, pattern and projection color are synced only when syncing the part
            // itself returns false.
            if (!(this as IPlayerControl).SynPlayerPart(obj, isVisible))
            {
                (this as IPlayerControl).SynPlayerPart(colorScheme);
                (this as IPlayerControl).SynPlayerPart(patternTexture);
                (this as IPlayerControl).SynPlayerPart(colorSinglePreset);
            }
        }

        public void SetItem(IUnlockableDataContainer category)
        {
            SetItem(category.GetDefaultAsset(), category);
        }

        public void SetItem(IUnlockableDataContainer category, bool itemVisible)
        {
            // A hidden item passes a null asset instead of the container's default.
            SetItem(itemVisible ? category.GetDefaultAsset() : null, category);
        }

        public void ApplyColorScheme(ColorSchemeCosmetic colorScheme)
        {
            // The fresh block holds only what the scheme writes, and a null scheme leaves it
            // empty. It goes to every mapped renderer and to the arm renderer.
            var mpb = new MaterialPropertyBlock();
            colorScheme?.Apply(mpb);

            foreach (var meshes in MeshRends.Values)
            {
                foreach (var r in meshes) r.SetPropertyBlock(mpb);
            }
            armRenderer.SetPropertyBlock(mpb);
        }

        public void ApplyArmorPattern(ArmorPatternCosmetic texturePattern)
        {
            var mpb = new MaterialPropertyBlock();
            // Same approach as ApplyColorScheme, but over the mapped renderers only.
            texturePattern?.Apply(mpb);

            foreach (var meshes in MeshRends.Values) 
             foreach (var r in meshes) r.SetPropertyBlock(mpb);
        }

        public void SetAsLocalPlayer()
        {
            // Clears the Player layer bit so the local flashlight does not light objects on that
            // layer.
            flashlight.cullingMask &= ~(1 << LayerMask.NameToLayer("Player"));
            GetComponent<CharacterUtilities>().OwnerSpace = LocalPlayer.Instance.clientShip;


            // The HUD camera is added only when an AnimatedPanelInteractable exists in the scene,
            // and it takes that object's camera prefabs.
            if (UnityEngine.Object.FindFirstObjectByType<global::SYSALIN.Client.Player.Interactions.AnimatedPanelInteractable>() is var cont and not null)
                gameObject.AddComponent<PlayerRootLocalCamera>().hudPrefabs = cont.fcameraPrefabs;
        }

        public void SetFlashlightCookie(PlayerFlashlight playerFlashlight)
        {
            var cookie = playerFlashlight.lightCookie;

            flashlight.cookie = cookie;
            if (cookie is null)
                flashlight.cookieSize = 10f;
        }

        public void OnPlayerEnteredRoom(Photon.Realtime.Player newPlayer)
        {
        }

        public void OnPlayerLeftRoom(Photon.Realtime.Player otherPlayer)
        {

        }

        public void OnRoomPropertiesUpdate(Hashtable propertiesThatChanged)
        {

        }

        public void OnMasterClientSwitched(Photon.Realtime.Player newMasterClient)
        {

        }

        public void OnPlayerPropertiesUpdate(Photon.Realtime.Player targetPlayer, Hashtable changedProps)
        {
            // Reference comparison: only updates about the player set through SetPlayer are
            // handled.
            if (_player == targetPlayer)
                OnPlayerLocalCustomizationUpdate(changedProps);
        }

        public void OnPlayerLocalCustomizationUpdate(Hashtable changedProps)
        {
            // Each key is handled on its own, so one update can re-apply several cosmetics.
            if (changedProps.ContainsKey(PlayerCustomizationKeys.SHIP_PROJECTION_COLOR))
            {
                // Re-applies the projection already on the controller, so its color is looked up
                // again.
                SetProjection(projectionController.projectionCosmeticData);
            }

            if (changedProps.ContainsKey(PlayerCustomizationKeys.PLAYER_COLOR))
            {
                // A null result is logged and the renderers keep their current block.
                ColorSchemeCosmetic con = GetPlayerColorScheme(PlayerCustomizationKeys.PLAYER_COLOR);

                if (con != null)
                {
                    // Apply selected color
                    ApplyColorScheme(con);
                }
                else
                {
                    Debug.LogError("Given color scheme is null for the given key " + PlayerCustomizationKeys.PLAYER_COLOR);
                }
            }

            if (changedProps.ContainsKey(PlayerCustomizationKeys.PLAYER_ARMOR_PATTERN))
            {
                ArmorPatternCosmetic con = GetPlayerArmorPattern(PlayerCustomizationKeys.PLAYER_ARMOR_PATTERN);

                if (con != null)
                {
                    ApplyArmorPattern(con);
                }
                else
                {
                    Debug.LogError("Given armor pattern is null for the given key " + PlayerCustomizationKeys.PLAYER_ARMOR_PATTERN);
                }
            }
        }

        public ColorSchemeCosmetic GetPlayerColorScheme(string key)
        {
            // A preset on PlayerPresetProperties is returned as is; the key is used only for the
            // per-player lookup.
            if (PlayerData.PlayerPresetProperties.cosPlayerColorScheme is not null)
                return PlayerData.PlayerPresetProperties.cosPlayerColorScheme;

            else return PlayerData.PlayerCharacterData.GetUnlockable<ColorSchemeCosmetic>(key, _player);
        }

        public ArmorPatternCosmetic GetPlayerArmorPattern(string key)
        {
            if (PlayerData.PlayerPresetProperties.cosArmorPattern is not null)
                return PlayerData.PlayerPresetProperties.cosArmorPattern;

            else return PlayerData.PlayerCharacterData.GetUnlockable<ArmorPatternCosmetic>(key, _player);
        }
     
        public ProjectionColorCosmetic GetProjectionColor(string key)
        {
            if (PlayerData.PlayerPresetProperties.cosProjectionColor is not null)
                return PlayerData.PlayerPresetProperties.cosProjectionColor;

            else return PlayerData.PlayerCharacterData.GetUnlockable<ProjectionColorCosmetic>(key, _player);
        }
    }

    /// <summary>
    /// Swaps a projection material into a renderer's slots and animates it every frame through the
    /// cosmetic's modifiers.
    /// </summary>
    public abstract class CharacterProjection : MonoBehaviour
    {
        [SerializeField]
        public Renderer meshRenderer;
        [SerializeField]
        public UnityEngine.UI.Image imagePreviewRenderer;
        [SerializeField]
        public int fallbackIndexOfProjectionMaterial;

        public ProjectionCosmetic projectionCosmeticData;

        // Copy of material.
        public Material projectionMaterialCopy;
        public Material[] _materials;
        public const string CUSTOM_MATERIAL_MAINTEX = "_MainTex2";

        /// <summary>
        /// Property ID cached once for the custom main texture slot.
        /// </summary>
        public static readonly int MainTex2 = Shader.PropertyToID(CUSTOM_MATERIAL_MAINTEX);

        public ProjectionCosmetic GetProjection()
        {
            return projectionCosmeticData;
        }

        public void SetProjection(ProjectionCosmetic projection, bool isStencilMasked = false)
        {
            this.projectionCosmeticData = projection;
            UpdateMaterial(isStencilMasked);
        }

        public void Update()
        {
            // Runs every frame; with no cosmetic set, nothing happens.
            ApplyMaterialAnimationModifiers();
        }

        public void InitializeAnimationModifiers()
        {
            projectionCosmeticData?.InitializeAnimationModifiers();
        }

        public void ApplyMaterialAnimationModifiers()
        {
            projectionCosmeticData?.ApplyMaterialAnimationModifiers(projectionMaterialCopy);
        }

        /// <summary>
        /// Will get a copy of the projection material
        /// </summary>
        public void UpdateMaterial(bool isMaskedStencil = false)
        {
            if (projectionCosmeticData == null)
                return;

            // The copy is created from the first cosmetic's material and reused afterwards, so
            // later calls change only its modifiers and shader. A cosmetic without a material
            // leaves the renderer untouched.
            if (projectionMaterialCopy == null)
            {
                Material gameCoreMat = projectionCosmeticData.ProjectionMaterial;
                if(gameCoreMat == null)
                    return;
                projectionMaterialCopy = Instantiate(gameCoreMat);
                projectionMaterialCopy.name = gameCoreMat.name + "(instance)";
            }

            var mat = projectionMaterialCopy;
            projectionCosmeticData.ApplyMaterialAnimationModifiers(mat);

            // The stencil-masked variant uses the cosmetic's replacement shader; otherwise the
            // source material's shader is used.
            if (isMaskedStencil)
                mat.shader = projectionCosmeticData.replacementProjectionShader;
            else mat.shader = projectionCosmeticData.ProjectionMaterial.shader;

            // The returned array is edited and assigned back, because changing the array alone
            // does not affect the renderer.
            _materials = meshRenderer.materials;
            if (_materials != null && _materials.Length > 0)
            {
                for (int i = 0; i < _materials.Length; i++)
                {
                    // With an index list only those slots are replaced. Without one, slots are
                    // matched by name against the source material's name.
                    if (projectionCosmeticData.indexes != null)
                    {
                        if (projectionCosmeticData.indexes.Contains(i))
                            _materials[i] = mat;
                    }
                    else
                    {
                        // Instanced renderer materials carry an " (Instance)" suffix, so a slot
                        // matches when its name contains the source name; for example, "Holo
                        // (Instance)" contains "Holo".
                        if (_materials[i].name.Contains(projectionCosmeticData.ProjectionMaterial.name))
                        {
                            _materials[i] = mat;
                        }
                    }
                }
            }
            else
            {
                Debug.Log("Did you make sure to set the material (" + projectionMaterialCopy.name + ") of the projection controller to an original reference copy?");
            }
            meshRenderer.materials = _materials;
            if (imagePreviewRenderer)
            {
                // The UI preview shows the same material copy.
                imagePreviewRenderer.material = mat;
            }
        }

        public void OnDestroy()
        {
            // An instantiated material is not freed with the object, so the copy is destroyed
            // here.
            if (projectionMaterialCopy != null)
                Destroy(projectionMaterialCopy);
        }
    }

    public partial class PlayerCharacterProjectionController : CharacterProjection
    {
        public Material GetMaterial()
        {
            // Null until UpdateMaterial has created the copy.
            return base.projectionMaterialCopy;
        }
    }

}
