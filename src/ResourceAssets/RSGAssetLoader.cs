using RSG;
using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// Loads one asset by its Resources path, as an RSG promise that resolves with the asset once
    /// the load has completed (with null when nothing stands at that path).
    /// </summary>
    public class RSGAssetLoader
    {
        public IPromise<Object> Load(string path)
        {
            var promise = new Promise<Object>();
            var request = Resources.LoadAsync(path);
            request.completed += operation => promise.Resolve(request.asset);
            return promise;
        }
    }
}
