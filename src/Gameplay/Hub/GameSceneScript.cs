using ResourceAssets;
using UnityEngine;

namespace Gameplay.Hub
{
    /// <summary>
    /// Sits in a game scene and names the quest the scene was opened for.
    /// </summary>
    public class GameSceneScript : MonoBehaviour
    {
        [SerializeField]
        public QuestAssetRef _questAssetRef;
    }
}
