using System.Collections.Generic;
using System.Linq;
using Gameplay.Quests;
using ResourceAssets;

namespace PELRENIX.DothCore.Assets
{
    public partial class DyLoader
    {
        /// <summary>
        /// The registered assets of type T with the tags given, treating an asset that lacks one
        /// as <paramref name="mode"/> says.
        /// </summary>
        public List<T> GetAll<T>(List<string> tags, TagMode mode) where T : class
        {
            switch (mode)
            {
                case TagMode.IGNORE_ON_MISSING:
                default:
                    return GetAll<T>((IEnumerable<string>)tags);
            }
        }

        /// <summary>
        /// The registered asset of type T whose own id is <paramref name="id"/>; null when none is.
        /// </summary>
        public T Get<T>(AssetGUID id) where T : class
        {
            var union = id.ToGUIDUnion();
            return GetAll<T>().FirstOrDefault(asset => asset is ISelfReferencingResourceAsset selfReferencing && selfReferencing.ContainerGuid == union);
        }
    }
}
