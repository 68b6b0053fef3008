using System.Collections.Generic;
using System.Linq;
using RSG;
using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// Loads the game's main assets through its loader when the scene starts; IsComplete is done
    /// once every listed load has resolved. The main controller is the one GSLoading waits for.
    /// </summary>
    public class RSGAssetController : MonoBehaviour
    {
        public static RSGAssetController MainRSGAssetController;

        [SerializeField] public bool isMain = true;
        [SerializeField] public List<string> assetPaths = new List<string>();

        public readonly RSGAssetLoader Loader = new RSGAssetLoader();
        public readonly Dictionary<string, Object> LoadedAssets = new Dictionary<string, Object>();

        public AssetLoadEvent IsComplete { get; } = new AssetLoadEvent();

        public void Awake()
        {
            if (isMain)
            {
                MainRSGAssetController = this;
            }
        }

        public void Start()
        {
            Promise.All(assetPaths.Select(path => Loader.Load(path).Then(asset => { LoadedAssets[path] = asset; })))
                .Then(() => IsComplete.Done());
        }

        public void OnDestroy()
        {
            if (MainRSGAssetController == this)
            {
                MainRSGAssetController = null;
            }
        }
    }
}
