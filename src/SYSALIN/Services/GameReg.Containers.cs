using System.Linq;
using UnityEngine;

namespace SYSALIN
{
    public partial class GameReg
    {
        public static GameReg Get { get; } = new GameReg();

        /// <summary>
        /// The container rewards are given from.
        /// </summary>
        public static IResourceAssetContainer Rewards => AlloyRewardContainer.Instance;

        /// <summary>
        /// The loaded asset container with that name; the rewards container when none has it.
        /// </summary>
        public IResourceAssetContainer ContainerForName(string containerName)
        {
            var found = Resources.FindObjectsOfTypeAll<ResourceAssets.ResourceAssetContainerBase>()
                .OfType<IResourceAssetContainer>()
                .FirstOrDefault(container => container.ContainerName == containerName);
            return found ?? Rewards;
        }
    }
}
