using System.Collections.Generic;
using System.IO;
using ResourceAssets;
using UnityEngine;
using UnityEngine.Rendering;
#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine.Serialization;
using Utilities;

namespace Photobooth
{
    public class PhotoboothControl : MonoBehaviour
    {
        public const int SUIT_INDEX = 0;
        public const int TORSO_INDEX = 1;
        public const int DETAIL_INDEX = 2;
        public const int COLLAR_INDEX = 3;
        
        [SerializeField] public string DestinationFolder;

        [SerializeField] public bool ItemsSuit;
        [SerializeField] public bool ItemsHelmet;
        [SerializeField] public bool ItemsShoulder;
        [SerializeField] public bool ItemsChest;

        [SerializeField] public int IconResolution = 512;
        [SerializeField, Range(1, 16)] public int MSAA = 8;
        [SerializeField] public GameObject PhotoboothSet;
        [SerializeField] public Camera CameraPrefab;

        [FormerlySerializedAs("PlayerColorPreset")] 
        [SerializeField] public ColorSchemeCosmetic playerColorScheme;
        
        public Dictionary<int, List<PhotoBoothSetup>> _spawnedItems = new Dictionary<int, List<PhotoBoothSetup>>();
        
        public static readonly int primaryColorShaderID = Shader.PropertyToID("_primaryColor");
        public static readonly int secondaryColorShaderID = Shader.PropertyToID("_secondaryColor");
        public static readonly int tertiaryColorShaderID = Shader.PropertyToID("_tertiaryColor");

        public Transform _parent;

        public Transform Parent
        {
            get
            {
                if (_parent == null)
                {
                    _parent = InternalGetParent();
                }

                return _parent;
            }
        }

        #region Runtime Old

        public void ClearAll()
        {
            List<PhotoBoothSetup> list;
            int count;
            PhotoBoothSetup setup;
            GameObject setupAsGameObject;

            for (int i = 0; i < 4; i++)
            {
                list = GetPhotoBoothSetupList(i);
                count = list.Count;

                for (int j = 0; j < count; j++)
                {
                    Debug.Log(i + " " + j);
                    
                    setup = list[j];
                    setupAsGameObject = setup.gameObject;
                    
                    if (!Application.isPlaying)
                        DestroyImmediate(setupAsGameObject);
                    else
                        Destroy(setupAsGameObject);
                }
                
                list.Clear();
            }
        }

        public void SpawnAll()
        {
            Transform parent = Parent;
            
            if (ItemsSuit)
            {
                SpawnContainer(CosmeticsManager.SuitCosmetics.cosmetics, SuitCosmetics.OutgoingParent.position);
            }
            
            if (ItemsHelmet)
            {
                SpawnContainer(CosmeticsManager.HelmetCosmetics.cosmetics, HelmetCosmetics.OutgoingParent.position);
            }
            
            if (ItemsShoulder)
            {
                SpawnContainer(CosmeticsManager.ShoulderCosmetics.cosmetics, ShoulderCosmetics.OutgoingParent.position);
            }
            
            if (ItemsChest)
            {
                SpawnContainer(CosmeticsManager.ChestCosmetics.cosmetics, ChestCosmetics.OutgoingParent.position);
            }
        }

        public void RenderAll()
        {
            RenderTexture rtMSAA = new RenderTexture(IconResolution, IconResolution, 0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Linear);
            rtMSAA.dimension = TextureDimension.Tex2D;
            rtMSAA.antiAliasing = MSAA;
            rtMSAA.wrapMode = TextureWrapMode.Repeat;
            rtMSAA.filterMode = FilterMode.Bilinear;
            rtMSAA.anisoLevel = 8;
            rtMSAA.autoGenerateMips = false;

            RenderTexture rtTargetSize = new RenderTexture(IconResolution, IconResolution, 0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
            rtTargetSize.dimension = TextureDimension.Tex2D;
            rtTargetSize.wrapMode = TextureWrapMode.Repeat;
            rtTargetSize.filterMode = FilterMode.Bilinear;
            rtTargetSize.anisoLevel = 16;
            rtTargetSize.autoGenerateMips = true;

            GameObject cameraGameObject = Instantiate(CameraPrefab.gameObject, CameraPrefab.transform.parent);
            Camera camera = cameraGameObject.GetComponent<Camera>();
            camera.targetTexture = rtMSAA;
            camera.gameObject.SetActive(true);
            camera.enabled = true;
            
            Directory.CreateDirectory(DestinationFolder + "\\" + CosmeticsManager.SuitCosmetics.name);
            Directory.CreateDirectory(DestinationFolder + "\\" + CosmeticsManager.HelmetCosmetics.name);
            Directory.CreateDirectory(DestinationFolder + "\\" + CosmeticsManager.ShoulderCosmetics.name);
            Directory.CreateDirectory(DestinationFolder + "\\" + CosmeticsManager.ChestCosmetics.name);

            if (ItemsSuit)
            {
                RenderSeries(camera, SUIT_INDEX, CosmeticsManager.SuitCosmetics.name, rtMSAA, rtTargetSize);
            }
            
            if (ItemsHelmet)
            {
                RenderSeries(camera, TORSO_INDEX, CosmeticsManager.HelmetCosmetics.name, rtMSAA, rtTargetSize);
            }
            
            if (ItemsShoulder)
            {
                RenderSeries(camera, DETAIL_INDEX, CosmeticsManager.ShoulderCosmetics.name, rtMSAA, rtTargetSize);
            }
            
            if (ItemsChest)
            {
                RenderSeries(camera, COLLAR_INDEX, CosmeticsManager.ChestCosmetics.name, rtMSAA, rtTargetSize);
            }
        }

        public void AddIconToContainer<T>(ResourceAssetContainerBase container, List<T> containerAssets, int listIndex, string filePrefix) where T : class, IResourceAsset
        {
            List<PhotoBoothSetup> list = GetPhotoBoothSetupList(listIndex);
            int count = list.Count;
            PhotoBoothSetup setup;
            Texture2D icon;
            IResourceAsset resourceAsset;

            for (int j = 0; j < count; j++)
            {
                setup = list[j];

                int index = setup.Meshes.Length == 1 ? containerAssets.IndexOf(setup.Meshes[0].CosmeticObject as T) : j;
                icon = ImageOperations.LoadImage(DestinationFolder + "\\" + filePrefix + "\\" + filePrefix + ((index < 99) ? (index < 9 ? "__0" : "__") : "_") + (index + 1) + ".png", 100);
                resourceAsset = containerAssets[index];

                container.RegisterAssetIcon_Editor(resourceAsset, icon);
            }
        }

        public void ChangeImportSettings(int listIndex, string filePrefix)
        {
            List<PhotoBoothSetup> list = GetPhotoBoothSetupList(listIndex);
            int count = list.Count;

            for (int j = 0; j < count; j++)
            {
                if (j < 99)
                {
                    if (j == 9)
                    {
                        DirectoryInfo info = new DirectoryInfo(DestinationFolder + "\\" + filePrefix);
                        FileInfo[] infos = info.GetFiles("*_0.png");

                        if (infos.Length > 1)
                        {
                            infos[0].MoveTo(infos[0].FullName.Replace("_0", "__09"));
                            infos[1].MoveTo(infos[1].FullName.Replace("_0", "__09"));
                        }
                    }

                    string icon = DestinationFolder + "\\" + filePrefix + "\\" + filePrefix + ((j < 9) ? "__0" : "__") + (j + 1) + ".png";
#if UNITY_EDITOR
                    TextureImporter importer = AssetImporter.GetAtPath(icon) as TextureImporter;
                    importer.spriteBorder = Vector4.zero;
                    AssetDatabase.ImportAsset(icon, ImportAssetOptions.Default);
#endif

                }
                else
                {
                    if(j == 99)
                    {
                        DirectoryInfo info = new DirectoryInfo(DestinationFolder + "\\" + filePrefix);
                        FileInfo[] infos = info.GetFiles("*_00.png");

                        if (infos.Length > 3)
                        {
                            infos[0].MoveTo(infos[0].FullName.Replace("_00", "__99"));
                            infos[1].MoveTo(infos[1].FullName.Replace("_00", "__99"));
                            infos[2].MoveTo(infos[2].FullName.Replace("_00", "__99"));
                            infos[3].MoveTo(infos[3].FullName.Replace("_00", "__99"));
                        }
                    }
                    
                    string icon = DestinationFolder + "\\" + filePrefix + "\\" + filePrefix + "_" + (j + 1) + ".png";
#if UNITY_EDITOR
                    TextureImporter importer = AssetImporter.GetAtPath(icon) as TextureImporter;
                    importer.spriteBorder = Vector4.zero;
                    AssetDatabase.ImportAsset(icon, ImportAssetOptions.Default);
#endif
                }
            }
        }

        public void RenderSeries(Camera camera, int listIndex, string filePrefix, RenderTexture rtMSAA, RenderTexture rtTargetSize)
        {
            List<PhotoBoothSetup> list = GetPhotoBoothSetupList(listIndex);
            int count = list.Count;
            PhotoBoothSetup setup;
            GameObject item;
            Texture2D output;

            for (int j = 0; j < count; j++)
            {
                setup = list[j];

                int index = setup.Meshes.Length == 1 ? j : 0;
                int current = j;
                PhotoBoothSetup currentSetup = setup;

                StartCoroutine(CoroutineHelper.RunAfterDelay(() =>
                {
                    CosmeticsManager.Instance.PlayerCosmetics = CosmeticsManager.Instance.defaultPlayerCosmetics;

                    switch (listIndex)
                    {
                        case SUIT_INDEX:
                            CosmeticsManager.Instance.PlayerCosmetics.suitCosmetic = CosmeticsManager.SuitCosmetics.cosmetics[index];
                            break;
                        case TORSO_INDEX:
                            CosmeticsManager.Instance.PlayerCosmetics.helmetCosmetic = CosmeticsManager.HelmetCosmetics.cosmetics[index];
                            break;
                        case DETAIL_INDEX:
                            CosmeticsManager.Instance.PlayerCosmetics.shoulderCosmetic = CosmeticsManager.ShoulderCosmetics.cosmetics[index];
                            break;
                        case COLLAR_INDEX:
                            CosmeticsManager.Instance.PlayerCosmetics.chestCosmetic = CosmeticsManager.ChestCosmetics.cosmetics[index];
                            break;
                    }

                    CosmeticsManager.Instance.PlayerCosmetics.colorScheme = playerColorScheme;
                
                    MeshesSetup.ConstructCosmetics(Parent, CosmeticsManager.Instance.PlayerCosmetics, isMaskedSuit: false, isPlayerBody: true, isFirstPerson: false);

                    item = currentSetup.gameObject;

                    camera.transform.SetPositionAndRotation(currentSetup.CameraTransform.position, currentSetup.CameraTransform.rotation);
                    item.SetActive(true);

                    StartCoroutine(CoroutineHelper.RunAfterDelay(() =>
                    {
                        camera.Render();

                        Translucency.RenderSignedLocalThickness();

                        if (rtMSAA.antiAliasing > 1)
                            rtMSAA.ResolveAntiAliasedSurface(rtTargetSize);
                        else
                            Graphics.CopyTexture(rtMSAA, 0, 0, rtTargetSize, 0, 0);

                        output = ImageOperations.RenderTextureToTexture(rtTargetSize);
        
                        byte[] pngOutput = output.EncodeToPNG();

                        Destroy(output);

                        if (current > 98)
                        {
                            string p = DestinationFolder + "\\" + filePrefix + "\\" + filePrefix + "_" + (current + 1) + ".png";
                            System.IO.File.WriteAllBytes(p, pngOutput);

                            if (current == count - 1)
                                ChangeImportSettings(listIndex, filePrefix);
                        }
                        else
                        {
                            string p = DestinationFolder + "\\" + filePrefix + "\\" + filePrefix + ((current < 9) ? "__0" : "__") + (current + 1) + ".png";
                            System.IO.File.WriteAllBytes(p, pngOutput);

                            if (current == count - 1)
                                ChangeImportSettings(listIndex, filePrefix);
                        }

                        item.SetActive(false);

                    }, 0.5f));
                }, 0.1f + current * 0.6f));



            }

        }

        public void SpawnContainer<T>(List<T> list, Vector3 basePosition) where T : IResourceAsset
        {
            T item;
            IMeshCosmetic meshItem;
            Vector3 gridPosition, gridCalcBase, gridCalcIt;
            Vector3 Right = Parent.right * 0.08f;

            for (int i = 0; i < list.Count; i++)
            {
                item = list[i];

                if (item is IMeshCosmetic)
                {
                    meshItem = item as IMeshCosmetic;
                    PhotoBoothSetup meshSetup = Instantiate(PhotoboothSet, Parent).AddOrGetComponent<PhotoBoothSetup>();
                    switch (meshItem)
                    {
                        case SuitCosmetic suitCosmetic:
                            SpawnSuit(suitCosmetic, meshSetup);
                            GetPhotoBoothSetupList(SUIT_INDEX).Add(meshSetup);
                            break;
                        case HelmetCosmetic helmCosmetic:
                            SpawnHelmet(helmCosmetic, meshSetup);
                            GetPhotoBoothSetupList(TORSO_INDEX).Add(meshSetup);
                            break;
                        case ShoulderCosmetic shoulder:
                            SpawnShoulder(shoulder, meshSetup);
                            GetPhotoBoothSetupList(DETAIL_INDEX).Add(meshSetup);
                            break;
                        case ChestCosmetic chest:
                            SpawnChest(chest, meshSetup);
                            GetPhotoBoothSetupList(COLLAR_INDEX).Add(meshSetup);
                            break;
                    }

                    continue;
                }

                gridCalcBase = new Vector3(0, (float)(i / 7) * -0.14f, 0);

                gridCalcIt = new Vector3(Right.x + ((float)i % 7) * 0.04f, Right.y + ((float)i % 7) * 0.09f, Right.z + ((float)i % 7) * 0.04f);

                gridPosition = Right + gridCalcBase + gridCalcIt;

                if (basePosition != null)
                {
                    gridPosition += basePosition;
                }

                List<ResourceMeshRenderer> meshes = new List<ResourceMeshRenderer>();
                ResourceMeshRenderer mesh = new ResourceMeshRenderer();
                mesh.CosmeticObject = item;
                mesh.Material = CosmeticsManager.Instance.playerCosmeticInventory.whiteFullyisoGlossClothMaterial;
                meshes.Add(mesh);

                Transform bsParent = new GameObject(item.name).transform;
                bsParent.transform.SetParent(Transform.FindObjectOfType<MeshesTest>().transform.GetChild(0));
                bsParent.transform.position = gridPosition + new Vector3(0, 1.5f, 0);
                bsParent.transform.rotation = Quaternion.Euler(90, 0, 0);
                bsParent.transform.localScale = Vector3.one * 0.1f;

                Transform photoboothObject = Instantiate(PhotoboothSet, bsParent).transform;

                PhotoBoothSetup setup = photoboothObject.gameObject.AddOrGetComponent<PhotoBoothSetup>();
                setup.SetMeshes(meshes.ToArray());
                Color colorScheme = new Color(0, 1, 1, 1);

                if (item is IColoredMeshResourceAsset)
                {
                    colorScheme = (item as IColoredMeshResourceAsset).GetColorScheme();
                }
                setup.SetMeshesMaterialArgs(primaryColorShaderID, colorScheme.r, secondaryColorShaderID, colorScheme.g, tertiaryColorShaderID, colorScheme.b);
            }

        }

        public void SpawnSuit(SuitCosmetic suitCosmetic, PhotoBoothSetup photoBoothSetup)
        {
            SuitCosmetic copy = (SuitCosmetic)ScriptableObject.CreateInstance("SuitCosmetic");

            copy.side = suitCosmetic.side;
            copy.collarMesh = null;
            copy.torsoMesh = null;
            copy.detailMesh = suitCosmetic.detailMesh;
            copy.mat = suitCosmetic.mat;
            copy.torsoPrefab = null;
            copy.detailPrefab = suitCosmetic.detailPrefab;
            copy.collarPrefab = null;
            copy.icon = null;

            copy.transparencyType = suitCosmetic.transparencyType;
            copy.mesh = suitCosmetic.mesh;
            copy.armMesh = suitCosmetic.armMesh;
            copy.chestPatchMesh = suitCosmetic.chestPatchMesh;
            copy.list_SuitArmor = suitCosmetic.list_SuitArmor;
            copy.localizationKey = suitCosmetic.localizationKey;
            copy.material = suitCosmetic.material;
            copy.lodMaterial = suitCosmetic.lodMaterial;
            copy.type = suitCosmetic.type;
            copy.icon = suitCosmetic.icon;

            copy.colorScheme = suitCosmetic.colorScheme;
            copy.colorizationWeight = suitCosmetic.colorizationWeight;
            copy.priceResource = suitCosmetic.priceResource;
            copy.priceAmount = suitCosmetic.priceAmount;
            copy.dlcID = suitCosmetic.dlcID;
            copy.name = suitCosmetic.name;

            List<ResourceMeshRenderer> meshes = new List<ResourceMeshRenderer>();

            SetMaterial(copy, 0, copy.mesh.meshFilter, copy.mesh.meshRenderer);
            SetMaterial(copy, 0, copy.armMesh.meshFilter, copy.armMesh.meshRenderer);
            SetMaterial(copy, 0, copy.chestPatchMesh.meshFilter, copy.chestPatchMesh.meshRenderer);

            meshes.Add(copy.mesh);
            if (copy.armMesh.meshFilter.sharedMesh)
            {
                meshes.Add(copy.armMesh);
            }
            if (copy.chestPatchMesh.meshFilter.sharedMesh)
            {
                meshes.Add(copy.chestPatchMesh);
            }
            if (copy.list_SuitArmor != null)
            {
                foreach (var meshStructure in copy.list_SuitArmor)
                {
                    meshes.Add(meshStructure);
                }
            }

#if UNITY_EDITOR
            Undo.RecordObject(photoBoothSetup, "Photo Booth Setup Settings");
#endif
            photoBoothSetup.SetMeshes(meshes.ToArray());
#if UNITY_EDITOR
            PrefabUtility.RecordPrefabInstancePropertyModifications(photoBoothSetup);
#endif
        }

        public void SpawnHelmet(HelmetCosmetic helmCosmetic, PhotoBoothSetup photoBoothSetup)
        {
            HelmetCosmetic copy = ScriptableObject.CreateInstance<HelmetCosmetic>();

            copy.transparencyType = helmCosmetic.transparencyType;
            copy.mesh = helmCosmetic.mesh;
            copy.list_Decals = helmCosmetic.list_Decals;
            copy.localizationKey = helmCosmetic.localizationKey;
            copy.lockedLocalizationKey = helmCosmetic.lockedLocalizationKey;

            copy.material = helmCosmetic.material;
            copy.lodMaterial = helmCosmetic.lodMaterial;
            copy.type = helmCosmetic.type;
            copy.icon = helmCosmetic.icon;
            copy.colorScheme = helmCosmetic.colorScheme;
            copy.emblemDecalScale = helmCosmetic.emblemDecalScale;
            copy.emblemDecalPos = helmCosmetic.emblemDecalPos;

            copy.emblems = helmCosmetic.emblems;
            copy.colorizationWeight = helmCosmetic.colorizationWeight;

            copy.listedInParent = helmCosmetic.listedInParent;
            copy.rarity = helmCosmetic.rarity;

            copy.priceResource = helmCosmetic.priceResource;
            copy.priceAmount = helmCosmetic.priceAmount;
            copy.channelLockBadges = helmCosmetic.channelLockBadges;
            copy.dlcID = helmCosmetic.dlcID;
            copy.name = helmCosmetic.name;
            copy.justForPhotobooth = true;

            List<ResourceMeshRenderer> meshes = new List<ResourceMeshRenderer>();

            SetMaterial(copy, 0, copy.mesh.meshFilter, copy.mesh.meshRenderer);

            meshes.Add(copy.mesh);
            if (copy.list_Decals != null)
            {
                foreach (var meshStructure in copy.list_Decals)
                {
                    meshes.Add(meshStructure);
                }
            }

#if UNITY_EDITOR
            Undo.RecordObject(photoBoothSetup, "Photo Booth Setup Settings");
#endif
            photoBoothSetup.SetMeshes(meshes.ToArray());
#if UNITY_EDITOR
            PrefabUtility.RecordPrefabInstancePropertyModifications(photoBoothSetup);
#endif
        }

        public void SpawnShoulder(ShoulderCosmetic shoulderCosmetic, PhotoBoothSetup photoBoothSetup)
        {
            ShoulderCosmetic copy = ScriptableObject.CreateInstance<ShoulderCosmetic>();

            copy.leftPadMesh = shoulderCosmetic.leftPadMesh;
            copy.rightPadMesh = shoulderCosmetic.rightPadMesh;
            copy.mat = shoulderCosmetic.mat;

            copy.transparencyType = shoulderCosmetic.transparencyType;
            copy.mesh = shoulderCosmetic.mesh;
            copy.list_ShoulderDecals = shoulderCosmetic.list_ShoulderDecals;
            copy.localizationKey = shoulderCosmetic.localizationKey;

            copy.material = shoulderCosmetic.material;
            copy.lodMaterial = shoulderCosmetic.lodMaterial;
            copy.type = shoulderCosmetic.type;
            copy.icon = shoulderCosmetic.icon;

            copy.colorScheme = shoulderCosmetic.colorScheme;
            copy.colorizationWeight = shoulderCosmetic.colorizationWeight;
            copy.emblemDecalScale = shoulderCosmetic.emblemDecalScale;
            copy.emblemDecalPos = shoulderCosmetic.emblemDecalPos;
            copy.emblems = shoulderCosmetic.emblems;

            copy.priceResource = shoulderCosmetic.priceResource;
            copy.priceAmount = shoulderCosmetic.priceAmount;
            copy.dlcID = shoulderCosmetic.dlcID;
            copy.name = shoulderCosmetic.name;

            List<ResourceMeshRenderer> meshes = new List<ResourceMeshRenderer>();

            SetMaterial(copy, 0, copy.mesh.meshFilter, copy.mesh.meshRenderer);

            meshes.Add(copy.mesh);
            if (copy.list_ShoulderDecals != null)
            {
                foreach (var meshStructure in copy.list_ShoulderDecals)
                {
                    meshes.Add(meshStructure);
                }
            }

#if UNITY_EDITOR
            Undo.RecordObject(photoBoothSetup, "Photo Booth Setup Settings");
#endif
            photoBoothSetup.SetMeshes(meshes.ToArray());
#if UNITY_EDITOR
            PrefabUtility.RecordPrefabInstancePropertyModifications(photoBoothSetup);
#endif
        }

        public void SpawnChest(ChestCosmetic chestCosmetic, PhotoBoothSetup photoBoothSetup)
        {
            ChestCosmetic copy = ScriptableObject.CreateInstance<ChestCosmetic>();

            copy.mesh = chestCosmetic.mesh;
            copy.list_ChestDecals = chestCosmetic.list_ChestDecals;
            copy.mat = chestCosmetic.mat;

            copy.localizationKey = chestCosmetic.localizationKey;

            copy.material = chestCosmetic.material;
            copy.lodMaterial = chestCosmetic.lodMaterial;
            copy.type = chestCosmetic.type;
            copy.icon = chestCosmetic.icon;

            copy.colorScheme = chestCosmetic.colorScheme;
            copy.emblemDecalScale = chestCosmetic.emblemDecalScale;
            copy.emblemDecalPos = chestCosmetic.emblemDecalPos;
            copy.emblems = chestCosmetic.emblems;
            copy.colorizationWeight = chestCosmetic.colorizationWeight;

            copy.priceResource = chestCosmetic.priceResource;
            copy.priceAmount = chestCosmetic.priceAmount;
            copy.dlcID = chestCosmetic.dlcID;
            copy.name = chestCosmetic.name;

            List<ResourceMeshRenderer> meshes = new List<ResourceMeshRenderer>();

            SetMaterial(copy, 0, copy.mesh.meshFilter, copy.mesh.meshRenderer);

            meshes.Add(copy.mesh);
            if (copy.list_ChestDecals != null)
            {
                foreach (var meshStructure in copy.list_ChestDecals)
                {
                    meshes.Add(meshStructure);
                }
            }


#if UNITY_EDITOR
            Undo.RecordObject(photoBoothSetup, "Photo Booth Setup Settings");
#endif
            photoBoothSetup.SetMeshes(meshes.ToArray());
#if UNITY_EDITOR
            PrefabUtility.RecordPrefabInstancePropertyModifications(photoBoothSetup);
#endif
        }

        #endregion

        #region Runtime
        public void SetMaterial(IMeshCosmetic cosmetic, int meshIndex, MeshFilter meshFilter, MeshRenderer meshRenderer)
        {
            cosmetic.GetOrCreateMaterial();

            if (cosmetic.material == null)
            {
                Debug.LogError("The material is null!");
                return;
            }
            
            // Apply the Cosmetic's material to the mesh.
            cosmetic.SetMaterial(meshFilter, meshRenderer, meshIndex);

            // Assign the material to all of the material arguments.
            cosmetic.SetMaterial(meshRenderer, cosmetic.material);
        }
        #endregion

        #region Utilities
        public Transform InternalGetParent()
        {
            return this.transform;
        }

        public List<PhotoBoothSetup> GetPhotoBoothSetupList(int ID)
        {
            if (!_spawnedItems.TryGetValue(ID, out List<PhotoBoothSetup> list))
            {
                list = new List<PhotoBoothSetup>();
                _spawnedItems.Add(ID, list);
            }

            return list;
        }

        #endregion
    }
}
